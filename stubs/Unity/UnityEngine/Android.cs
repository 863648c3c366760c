// Stand-in for UnityEngine.AndroidJavaClass / AndroidJavaObject (Unity engine): there is no Java VM headless; calls are logged and give default values.
using System;

namespace UnityEngine
{
	public class AndroidJavaObject
	{
		protected readonly string m_className;
		public AndroidJavaObject(string className, params object[] args) { m_className = className; }
		public void Call(string methodName, params object[] args) { Debug.Log("AndroidJavaObject " + m_className + "." + methodName + " (no Java VM)"); }
		public T Call<T>(string methodName, params object[] args) { Call(methodName, args); return default(T); }
		public T GetStatic<T>(string fieldName) { return default(T); }
		public T CallStatic<T>(string methodName, params object[] args) { Debug.Log("AndroidJavaClass " + m_className + "." + methodName + " (no Java VM)"); return default(T); }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}
}
