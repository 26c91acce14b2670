// Stand-in for Unity's static services (Unity 4): Time, Input, Screen, Application, PlayerPrefs
// (kept in a file), Debug (to the console), Resources and SystemInfo.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;

namespace UnityEngine
{
	public static class Time
	{
		static readonly Stopwatch _clock = Stopwatch.StartNew();
		public static float time { get; private set; }
		public static float deltaTime { get; private set; }
		public static float unscaledDeltaTime { get; private set; }
		public static float fixedDeltaTime { get; set; }
		public static float timeScale { get; set; }
		public static int frameCount { get; private set; }
		public static float realtimeSinceStartup { get { return (float)_clock.Elapsed.TotalSeconds; } }
		static Time() { timeScale = 1f; fixedDeltaTime = 0.02f; }

		internal static void Advance(float step)
		{
			unscaledDeltaTime = step;
			deltaTime = step * timeScale;
			time += deltaTime;
			frameCount++;
		}
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public Vector2 deltaPosition { get; set; }
		public float deltaTime { get; set; }
		public TouchPhase phase { get; set; }
	}

	/// <summary>Touches and key presses come from the host (EngineHost) for one frame; the mouse
	/// follows the first touch, as on a phone.</summary>
	public static class Input
	{
		static Touch[] _touches = new Touch[0];
		static Vector3 _mouse;
		public static bool multiTouchEnabled { get; set; }
		public static Vector3 acceleration { get; set; }
		public static Touch[] touches { get { return (Touch[])_touches.Clone(); } }
		public static int touchCount { get { return _touches.Length; } }
		public static Vector3 mousePosition { get { return _mouse; } }
		public static bool GetMouseButtonDown(int button) { return button == 0 && _touches.Any(t => t.phase == TouchPhase.Began); }
		public static bool GetMouseButtonUp(int button) { return button == 0 && _touches.Any(t => t.phase == TouchPhase.Ended); }
		public static bool GetMouseButton(int button) { return button == 0 && _touches.Any(t => t.phase != TouchPhase.Ended && t.phase != TouchPhase.Canceled); }
		static readonly HashSet<KeyCode> _keysDown = new HashSet<KeyCode>();
		public static bool GetKeyDown(KeyCode key) { return _keysDown.Contains(key); }
		internal static void PressKey(KeyCode key) { _keysDown.Add(key); }

		internal static void SetTouches(Touch[] touches)
		{
			_touches = touches ?? new Touch[0];
			if (_touches.Length > 0) _mouse = _touches[0].position;
		}
		internal static void EndFrame() { _touches = new Touch[0]; _keysDown.Clear(); }
	}

	public enum KeyCode { None = 0, Escape = 27, Menu = 319 }

	public static class Screen
	{
		public static int width = 1280;
		public static int height = 720;
	}

	/// <summary>
	/// Screen size is fixed at 1280 by 720 in public fields that anything can set; in Unity, width
	/// and height are read-only properties that report the real display.
	/// </summary>
	public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13 }
	public enum SystemLanguage { Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian, Faroese, Finnish, French, German, Greek, Hebrew, Hugarian, Icelandic, Indonesian, Italian, Japanese, Korean, Latvian, Lithuanian, Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian, Spanish, Swedish, Thai, Turkish, Ukrainian, Vietnamese, Unknown }
	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }
	public enum LogType { Error, Assert, Warning, Log, Exception }

	/// <summary>The project's folders: named by UNITY_PROJECT_PATH, else found from the working
	/// folder or the program's folder upwards (the one holding 002_BrariRio), else where this
	/// assembly was built from.</summary>
	static class ProjectPaths
	{
		static string _root;
		public static string Root
		{
			get
			{
				if (_root != null) return _root;
				string env = Environment.GetEnvironmentVariable("UNITY_PROJECT_PATH");
				if (!string.IsNullOrEmpty(env)) return _root = env;
				foreach (string start in new[] { Directory.GetCurrentDirectory(), AppContext.BaseDirectory })
					for (DirectoryInfo d = new DirectoryInfo(start); d != null; d = d.Parent)
						if (Directory.Exists(Path.Combine(d.FullName, "002_BrariRio"))) return _root = d.FullName;
				var built = typeof(ProjectPaths).Assembly.GetCustomAttributes(typeof(System.Reflection.AssemblyMetadataAttribute), false)
					.Cast<System.Reflection.AssemblyMetadataAttribute>().FirstOrDefault(a => a.Key == "ProjectRoot");
				return _root = built != null ? built.Value : Directory.GetCurrentDirectory();
			}
		}
	}

	public static class Application
	{
		public delegate void LogCallback(string condition, string stackTrace, LogType type);
		static LogCallback _logCallback;
		static string _persistent;
		static readonly List<string> _levels = new List<string>();

		public static string persistentDataPath
		{
			get
			{
				if (_persistent != null) return _persistent;
				string env = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH");
				// Unity gives a fixed folder per device; here the folder comes from
				// UNITY_PERSISTENT_DATA_PATH or is "persistent" next to the program, and it is
				// created on first read.
				_persistent = string.IsNullOrEmpty(env) ? Path.Combine(AppContext.BaseDirectory, "persistent") : env;
				Directory.CreateDirectory(_persistent);
				return _persistent;
			}
		}
		public static string dataPath { get { return Path.Combine(ProjectPaths.Root, "002_BrariRio"); } }
		public static string streamingAssetsPath { get { return Path.Combine(dataPath, "StreamingAssets"); } }
		/// <summary>
		/// Unity reports the running device; here platform is always Android, isEditor false, the
		/// language English, reachability local network and HasProLicense false.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		public static bool isEditor { get { return false; } }
		public static bool isPlaying { get { return true; } }
		public static SystemLanguage systemLanguage { get { return SystemLanguage.English; } }
		public static NetworkReachability internetReachability { get { return NetworkReachability.ReachableViaLocalAreaNetwork; } }
		public static bool HasProLicense() { return false; }
		public static string loadedLevelName { get; private set; }
		public static int loadedLevel { get { return loadedLevelName == null ? -1 : _levels.IndexOf(loadedLevelName); } }

		/// <summary>No browser here: the address is logged.</summary>
		public static void OpenURL(string url) { Debug.Log("Application.OpenURL: " + url); }
		public static void Quit()
		{
			Debug.Log("Application.Quit");
			PlayerPrefs.Save();
			Loop.Quit();
		}
		public static void RegisterLogCallback(LogCallback handler) { _logCallback = handler; }
		// As in Unity, a log written inside the callback does not call the callback again.
		[ThreadStatic] static bool _inLogCallback;
		internal static void Logged(string condition, string stack, LogType type)
		{
			LogCallback cb = _logCallback;
			if (cb == null || _inLogCallback) return;
			_inLogCallback = true;
			try { cb(condition, stack, type); }
			finally { _inLogCallback = false; }
		}

		/// <summary>Scenes are not written: the level loaded is empty, but for the objects kept by
		/// DontDestroyOnLoad. The load takes effect at the end of the frame.</summary>
		public static void LoadLevel(string name) { Loop.pendingLevel = name; Loop.pendingLevelOperation = null; }
		public static void LoadLevel(int index) { LoadLevel(index < _levels.Count ? _levels[index] : "Level" + index); }
		public static AsyncOperation LoadLevelAsync(string name)
		{
			Loop.pendingLevel = name;
			return Loop.pendingLevelOperation = new AsyncOperation();
		}
		public static AsyncOperation LoadLevelAsync(int index) { return LoadLevelAsync(index < _levels.Count ? _levels[index] : "Level" + index); }
		internal static void SetLoadedLevel(string name)
		{
			loadedLevelName = name;
			if (name != null && !_levels.Contains(name)) _levels.Add(name);
			if (name != null) { Debug.Log("Level loaded: " + name + " (scenes are not written: it holds no objects)"); }
		}
	}

	public static class Debug
	{
		/// <summary>Host setting: false keeps the console quiet (logs still reach RegisterLogCallback).</summary>
		public static bool logToConsole = true;
		static void Write(LogType type, object message)
		{
			string text = message == null ? "Null" : message.ToString();
			if (logToConsole) Console.WriteLine((type == LogType.Log ? "" : "[" + type + "] ") + text);
			// The callback always gets an empty stack trace here, where Unity passes the trace of
			// the log call.
			Application.Logged(text, "", type);
		}
		public static void Log(object message) { Write(LogType.Log, message); }
		/// <summary>
		/// The context overloads ignore the context object, which Unity uses to highlight the
		/// object in the editor.
		/// </summary>
		public static void Log(object message, Object context) { Write(LogType.Log, message); }
		public static void LogWarning(object message) { Write(LogType.Warning, message); }
		public static void LogWarning(object message, Object context) { Write(LogType.Warning, message); }
		public static void LogError(object message) { Write(LogType.Error, message); }
		public static void LogError(object message, Object context) { Write(LogType.Error, message); }
		public static void LogException(Exception e) { Write(LogType.Exception, e); }
		public static void LogException(Exception e, Object context) { Write(LogType.Exception, e); }
		/// <summary>
		/// Draws nothing here, unlike Unity, which shows the line in the Scene view.
		/// </summary>
		public static void DrawLine(Vector3 start, Vector3 end, Color color = default(Color), float duration = 0) { }
	}

	/// <summary>Kept in PlayerPrefs.txt under persistentDataPath: a line a key (type, key, value),
	/// with tab, newline and backslash escaped. Save (and Application.Quit) writes it.</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, KeyValuePair<char, string>> _prefs;
		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

		static Dictionary<string, KeyValuePair<char, string>> Prefs
		{
			get
			{
				if (_prefs != null) return _prefs;
				_prefs = new Dictionary<string, KeyValuePair<char, string>>();
				if (File.Exists(FilePath))
					foreach (string line in File.ReadAllLines(FilePath))
					{
						string[] parts = line.Split('\t');
						if (parts.Length == 3) _prefs[Unescape(parts[1])] = new KeyValuePair<char, string>(parts[0][0], Unescape(parts[2]));
					}
				return _prefs;
			}
		}
		static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r"); }
		static string Unescape(string s)
		{
			StringBuilder b = new StringBuilder();
			for (int i = 0; i < s.Length; i++)
			{
				if (s[i] != '\\' || i + 1 == s.Length) { b.Append(s[i]); continue; }
				char c = s[++i];
				b.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
			}
			return b.ToString();
		}
		static string Get(string key, char type) { KeyValuePair<char, string> v; return Prefs.TryGetValue(key, out v) && v.Key == type ? v.Value : null; }

		public static void SetInt(string key, int value) { Prefs[key] = new KeyValuePair<char, string>('i', value.ToString()); }
		public static void SetFloat(string key, float value) { Prefs[key] = new KeyValuePair<char, string>('f', value.ToString("R", System.Globalization.CultureInfo.InvariantCulture)); }
		public static void SetString(string key, string value) { Prefs[key] = new KeyValuePair<char, string>('s', value ?? ""); }
		public static int GetInt(string key, int defaultValue = 0) { string v = Get(key, 'i'); return v == null ? defaultValue : int.Parse(v); }
		public static float GetFloat(string key, float defaultValue = 0f) { string v = Get(key, 'f'); return v == null ? defaultValue : float.Parse(v, System.Globalization.CultureInfo.InvariantCulture); }
		public static string GetString(string key, string defaultValue = "") { return Get(key, 's') ?? defaultValue; }
		public static bool HasKey(string key) { return Prefs.ContainsKey(key); }
		public static void DeleteKey(string key) { Prefs.Remove(key); }
		public static void Save()
		{
			Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
			File.WriteAllLines(FilePath, Prefs.Select(p => p.Value.Key + "\t" + Escape(p.Key) + "\t" + Escape(p.Value.Value)));
		}
		/// <summary>Host use: forget what was read, so the file is read again.</summary>
		internal static void Reload() { _prefs = null; }
	}

	/// <summary>Reads the parts' Resources folders (001_Base/Resources, 002_BrariRio/Resources):
	/// a file of the path with any extension is a TextAsset; missing art is a blank placeholder;
	/// a prefab is null (prefabs are not written).</summary>
	public static class Resources
	{
		public static Object Load(string path) { return Load(path, typeof(Object)); }
		public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }
		public static Object Load(string path, Type type)
		{
			foreach (string part in new[] { "001_Base", "002_BrariRio" })
			{
				string dir = Path.Combine(ProjectPaths.Root, part, "Resources", Path.GetDirectoryName(path) ?? "");
				if (!Directory.Exists(dir)) continue;
				string file = Directory.GetFiles(dir, Path.GetFileName(path) + ".*").FirstOrDefault();
				if (file != null && (type == typeof(Object) || type == typeof(TextAsset)))
					return new TextAsset(Path.GetFileName(path), File.ReadAllBytes(file));
			}
			return Assets.Blank(type, Path.GetFileName(path));
		}
		/// <summary>
		/// Unloads nothing, unlike Unity: it only hands back an operation that is already done with
		/// progress 1.
		/// </summary>
		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { _isDone = true, _progress = 1 }; }
	}

	public static class SystemInfo
	{
		/// <summary>
		/// Unity gives a device identifier and the GPU's vendor and device IDs; here both names are
		/// the machine name and both IDs are 0.
		/// </summary>
		public static string deviceUniqueIdentifier { get { return Environment.MachineName; } }
		public static string deviceName { get { return Environment.MachineName; } }
		public static int graphicsDeviceVendorID { get { return 0; } }
		public static int graphicsDeviceID { get { return 0; } }
	}
}
