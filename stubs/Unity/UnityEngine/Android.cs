// Stand-in for UnityEngine.AndroidJavaClass / AndroidJavaObject (Unity engine): there is no Java VM headless; calls are logged and give default values, but for the in-app billing module's class, which its stand-in answers (Plugins/InAppUnityPlugin), and the game's main activity's GetLanguage, which answers this device's language.
using System;

namespace UnityEngine
{
	public class AndroidJavaObject
	{
		protected readonly string m_className;
		readonly InAppUnityPlugin m_inApp;		// the billing module's Java class: its stand-in
		public AndroidJavaObject(string className, params object[] args) { m_className = className; if (className == InAppUnityPlugin.ClassName) m_inApp = new InAppUnityPlugin(args); }
		public void Call(string methodName, params object[] args) { Call<object>(methodName, args); }
		public T Call<T>(string methodName, params object[] args)
		{
			if (m_inApp != null) { object r = m_inApp.Call(methodName, args); return r == null ? default(T) : (T)r; }
			Debug.Log("AndroidJavaObject " + m_className + "." + methodName + " (no Java VM)");
			return default(T);
		}
		public T GetStatic<T>(string fieldName) { return default(T); }
		public T CallStatic<T>(string methodName, params object[] args)
		{
			System.Globalization.CultureInfo c = System.Globalization.CultureInfo.CurrentUICulture;	// the device's language (invariant: English)
			if (methodName == "GetLanguage" && typeof(T) == typeof(string)) return (T)(object)(c.Name.Length == 0 ? "en" : c.TwoLetterISOLanguageName);
			Debug.Log("AndroidJavaClass " + m_className + "." + methodName + " (no Java VM)"); return default(T);
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}
}
