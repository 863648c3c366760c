// Stand-in for UnityEngine.Application, Time, Debug, PlayerPrefs and the editor attributes (Unity engine): time from the Engine frame loop, logs to Engine.Log, prefs and data paths under GAME_DATA_DIR.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Time
	{
		internal static float s_time, s_deltaTime, s_unscaledDelta, s_realtime, s_levelLoadTime;
		internal static int s_frameCount;
		public static float time { get { return s_time; } }
		public static float deltaTime { get { return s_deltaTime; } }
		public static float realtimeSinceStartup { get { return s_realtime; } }
		public static float timeSinceLevelLoad { get { return s_time - s_levelLoadTime; } }
		public static int frameCount { get { return s_frameCount; } }
		public static float timeScale = 1f;
	}

	public static class Debug
	{
		static void Write(string level, object message)
		{
			string s = (level.Length > 0 ? level + ": " : "") + (message == null ? "Null" : message.ToString());
			Action<string> log = Engine.Log;
			if (log != null) log(s);
		}
		public static void Log(object message) { Write("", message); }
		public static void Log(object message, Object context) { Write("", message); }
		public static void LogWarning(object message) { Write("Warning", message); }
		public static void LogWarning(object message, Object context) { Write("Warning", message); }
		public static void LogError(object message) { Write("Error", message); }
		public static void LogError(object message, Object context) { Write("Error", message); }
		// Nothing is drawn headless.
		public static void DrawLine(Vector3 start, Vector3 end) { }
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
		public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration) { }
	}

	public enum SystemLanguage { Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian, Faroese, Finnish, French, German, Greek, Hebrew, Hugarian, Icelandic, Indonesian, Italian, Japanese, Korean, Latvian, Lithuanian, Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian, Spanish, Swedish, Thai, Turkish, Ukrainian, Vietnamese, Unknown }
	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

	public static class Application
	{
		internal static string s_loadedLevelName = "";
		internal static int s_loadedLevel = -1;
		internal static bool s_quitRequested;
		static string s_dataDir;

		internal static string DataDir
		{
			get
			{
				if (s_dataDir == null)
				{
					string d = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
					if (string.IsNullOrEmpty(d)) d = Path.Combine(Directory.GetCurrentDirectory(), ".gamedata");
					Directory.CreateDirectory(d);
					s_dataDir = Path.GetFullPath(d);
				}
				return s_dataDir;
			}
		}

		public static string persistentDataPath { get { return DataDir; } }
		public static string temporaryCachePath { get { string d = Path.Combine(DataDir, "cache"); Directory.CreateDirectory(d); return d; } }
		public static string loadedLevelName { get { return s_loadedLevelName; } }
		public static bool isEditor { get { return false; } }
		public static bool HasProLicense() { return false; }
		// the language of this machine's user interface culture (invariant: English)
		public static SystemLanguage systemLanguage
		{
			get
			{
				SystemLanguage lang;
				System.Globalization.CultureInfo c = System.Globalization.CultureInfo.CurrentUICulture;
				if (!c.IsNeutralCulture && c.Name.Length > 0) c = c.Parent;
				string name = c.Name.Length == 0 ? "English" : c.EnglishName.Split(' ')[0];
				return Enum.TryParse(name, out lang) ? lang : SystemLanguage.Unknown;
			}
		}
		public static NetworkReachability internetReachability { get { return NetworkReachability.ReachableViaLocalAreaNetwork; } }
		public static void LoadLevel(string name) { Engine.RequestLevel(name); }
		public static void Quit() { s_quitRequested = true; Debug.Log("Application.Quit"); }
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, string> s_values;
		static string FilePath { get { return Path.Combine(Application.DataDir, "PlayerPrefs.txt"); } }

		static Dictionary<string, string> Values
		{
			get
			{
				if (s_values == null)
				{
					s_values = new Dictionary<string, string>();
					if (File.Exists(FilePath))
						foreach (string line in File.ReadAllLines(FilePath))
						{
							int tab = line.IndexOf('\t');
							if (tab > 0) s_values[Unescape(line.Substring(0, tab))] = Unescape(line.Substring(tab + 1));
						}
				}
				return s_values;
			}
		}
		static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r"); }
		static string Unescape(string s)
		{
			System.Text.StringBuilder b = new System.Text.StringBuilder();
			for (int i = 0; i < s.Length; i++)
			{
				if (s[i] == '\\' && i + 1 < s.Length)
				{
					char c = s[++i];
					b.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
				}
				else b.Append(s[i]);
			}
			return b.ToString();
		}
		public static void Save()
		{
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, string> kv in Values) lines.Add(Escape(kv.Key) + "\t" + Escape(kv.Value));
			File.WriteAllLines(FilePath, lines);
		}
		static void Set(string key, string value) { Values[key] = value; Save(); }

		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue) { string v; return Values.TryGetValue(key, out v) ? v : defaultValue; }
		public static void SetString(string key, string value) { Set(key, value ?? ""); }
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { string v; int r; return Values.TryGetValue(key, out v) && int.TryParse(v, out r) ? r : defaultValue; }
		public static void SetInt(string key, int value) { Set(key, value.ToString(System.Globalization.CultureInfo.InvariantCulture)); }
		public static float GetFloat(string key) { return GetFloat(key, 0f); }
		public static float GetFloat(string key, float defaultValue)
		{
			string v; float r;
			return Values.TryGetValue(key, out v) && float.TryParse(v, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out r) ? r : defaultValue;
		}
		public static void SetFloat(string key, float value) { Set(key, value.ToString("R", System.Globalization.CultureInfo.InvariantCulture)); }
		public static bool HasKey(string key) { return Values.ContainsKey(key); }
		public static void DeleteKey(string key) { if (Values.Remove(key)) Save(); }
		public static void DeleteAll() { Values.Clear(); Save(); }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute { }
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		public Type m_Type0;
		public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
	}
	[AttributeUsage(AttributeTargets.Class)]
	public sealed class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName) { }
	}
}
