// Stand-in for Unity's platform services: Time (advanced by a fixed frame step), Application,
// Screen, Debug, PlayerPrefs (kept in a file under persistentDataPath, from the setting
// GAME_DATA_DIR), Resources (TextAssets from the output's Resources folder; art is blank),
// scene loading, input fed by the start, Physics.Raycast answering the object the start points
// at, and the Android plugin bridge (records CallStatic calls).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public static class Time
	{
		public static float timeScale = 1f;
		public static float time { get; private set; }
		public static float deltaTime { get; private set; }
		public static float realtimeSinceStartup { get; private set; }
		internal static void Advance()
		{
			// Unlike Unity, which measures each frame's real duration, this stub uses a fixed step
			// for both deltaTime and realtimeSinceStartup, so neither ever depends on the wall
			// clock.
			deltaTime = Engine.FrameStep * timeScale;
			time += deltaTime;
			realtimeSinceStartup += Engine.FrameStep;
		}
		internal static void Reset() { timeScale = 1f; time = deltaTime = realtimeSinceStartup = 0; }
	}

	public enum RuntimePlatform { OSXEditor, WindowsEditor, IPhonePlayer, Android, LinuxPlayer, LinuxEditor }
	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }
	public enum ThreadPriority { Low, BelowNormal, Normal, High }

	public static class Application
	{
		public static RuntimePlatform platform = RuntimePlatform.Android;
		public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		public static int targetFrameRate = -1;
		public static ThreadPriority backgroundLoadingPriority = ThreadPriority.Normal;
		public static string version = "1.0";
		/// <summary>
		/// This stub always gives false, while Unity gives true when running inside the Editor.
		/// </summary>
		public static bool isEditor { get { return false; } }
		public static string persistentDataPath
		{
			get
			{
				// This stub uses the folder named by the GAME_DATA_DIR setting (or "userdata"
				// under the working directory) and creates it on each read, unlike Unity's fixed
				// per-platform location.
				var dir = Path.GetFullPath(Environment.GetEnvironmentVariable("GAME_DATA_DIR") ?? "userdata");
				Directory.CreateDirectory(dir);
				return dir;
			}
		}
		public static string dataPath { get { return AppContext.BaseDirectory.TrimEnd('/'); } }
		public static readonly List<string> OpenedUrls = new List<string>();
		/// <summary>As on a phone, the page leaves the app: paused now, resumed on a later frame.</summary>
		public static void OpenURL(string url) { OpenedUrls.Add(url); Console.WriteLine("open url: " + url); Engine.Pause(true); }
		public static void Quit() { Engine.QuitRequested = true; PlayerPrefs.Save(); Console.WriteLine("application quit"); }
		public static void LoadLevel(string name) { SceneManager.LoadScene(name); }
		public static AsyncOperation LoadLevelAsync(string name) { return SceneManager.LoadSceneAsync(name); }
	}

	public static class SleepTimeout { public const int NeverSleep = -1, SystemSetting = -2; }
	public static class Screen
	{
		public static int width = 1280, height = 720, sleepTimeout = SleepTimeout.SystemSetting;
	}

	public static class Debug
	{
		public static void Log(object m) { Console.WriteLine(m); }
		public static void LogError(object m) { Console.WriteLine("error: " + m); }
		public static void LogException(Exception e) { Console.WriteLine("exception: " + e); }
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, object> prefs;
		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "playerprefs.txt"); } }
		static Dictionary<string, object> Prefs { get { if (prefs == null) Reload(); return prefs; } }

		internal static void Reload()
		{
			prefs = new Dictionary<string, object>();
			if (!File.Exists(FilePath)) return;
			foreach (var line in File.ReadAllLines(FilePath))
			{
				var p = line.Split('\t');
				if (p.Length < 3) continue;
				var key = Unescape(p[1]);
				if (p[0] == "i") prefs[key] = int.Parse(p[2], CultureInfo.InvariantCulture);
				else if (p[0] == "f") prefs[key] = float.Parse(p[2], CultureInfo.InvariantCulture);
				else prefs[key] = Unescape(p[2]);
			}
		}
		static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r"); }
		static string Unescape(string s)
		{
			var sb = new StringBuilder();
			for (int i = 0; i < s.Length; i++)
			{
				if (s[i] != '\\' || i + 1 == s.Length) { sb.Append(s[i]); continue; }
				char c = s[++i];
				sb.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
			}
			return sb.ToString();
		}

		public static void Save()
		{
			var lines = Prefs.OrderBy(p => p.Key, StringComparer.Ordinal).Select(p =>
				(p.Value is int ? "i" : p.Value is float ? "f" : "s") + "\t" + Escape(p.Key) + "\t" +
				(p.Value is float ? ((float)p.Value).ToString("R", CultureInfo.InvariantCulture) : p.Value is string ? Escape((string)p.Value) : p.Value.ToString()));
			File.WriteAllLines(FilePath, lines);
		}
		public static IEnumerable<KeyValuePair<string, object>> All { get { return Prefs.OrderBy(p => p.Key, StringComparer.Ordinal); } }

		public static bool HasKey(string key) { return Prefs.ContainsKey(key); }
		public static void DeleteAll() { Prefs.Clear(); }
		public static void SetInt(string key, int value) { Prefs[key] = value; }
		public static void SetFloat(string key, float value) { Prefs[key] = value; }
		public static void SetString(string key, string value) { Prefs[key] = value ?? ""; }
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { object v; return Prefs.TryGetValue(key, out v) && v is int ? (int)v : defaultValue; }
		public static float GetFloat(string key) { return GetFloat(key, 0f); }
		public static float GetFloat(string key, float defaultValue) { object v; return Prefs.TryGetValue(key, out v) && v is float ? (float)v : defaultValue; }
		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue) { object v; return Prefs.TryGetValue(key, out v) && v is string ? (string)v : defaultValue; }
	}

	public class TextAsset : Object
	{
		readonly string content;
		public TextAsset(string text) { content = text; }
		public string text { get { return content; } }
		public byte[] bytes { get { return Encoding.UTF8.GetBytes(content); } }
	}

	public static class Resources
	{
		public static string Root = Path.Combine(AppContext.BaseDirectory, "Resources");
		/// <summary>
		/// Unlike Unity, whose untyped Load returns an asset of any type, this stub looks only for
		/// a TextAsset.
		/// </summary>
		public static Object Load(string path) { return Load(path, typeof(TextAsset)); }
		public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }
		public static Object Load(string path, Type type)
		{
			if (type == typeof(TextAsset) || type == typeof(Object))
			{
				foreach (var ext in new[] { ".txt", ".json", ".tsv", ".bytes", ".csv" })
				{
					var file = Path.Combine(Root, path + ext);
					if (File.Exists(file)) return new TextAsset(File.ReadAllText(file)) { name = Path.GetFileName(path) };
				}
				return null;
			}
			// For types other than text, this stub returns a new blank object even when no such
			// asset exists, whereas Unity returns null for a missing path.
			var art = (Object)Activator.CreateInstance(type);
			art.name = Path.GetFileName(path);
			return art;
		}
	}

	public class AsyncOperation : YieldInstruction
	{
		public bool isDone { get; internal set; }
		public bool allowSceneActivation = true;
		/// <summary>
		/// This stub reports 0.9 until the load is done and then 1, while Unity's progress climbs
		/// from 0 as the load runs.
		/// </summary>
		public float progress { get { return isDone ? 1f : 0.9f; } }
		public int priority;
	}

	public enum KeyCode { None, Escape, Space, Return, Mouse0 }
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
	}

	public static class Input
	{
		static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		static bool down, held, up;
		internal static GameObject pointed, pressedOn;
		public static Vector3 mousePosition;
		/// <summary>
		/// This stub always reports no touches, whereas Unity reports the touches on the device's
		/// screen.
		/// </summary>
		public static int touchCount { get { return 0; } }
		public static Touch GetTouch(int index) { throw new ArgumentOutOfRangeException("index"); }
		public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
		public static bool GetMouseButtonDown(int button) { return button == 0 && down; }

		/// <summary>The start presses a key for the next frame.</summary>
		public static void PressKey(KeyCode key) { keysDown.Add(key); }
		/// <summary>The start points at an object (what Physics.Raycast will hit) and presses or releases the pointer for the next frame.</summary>
		public static void Point(GameObject target) { pointed = target; }
		public static void PointerDown() { down = held = true; }
		public static void PointerUp() { up = true; held = false; }

		internal static void DispatchMouse()
		{
			if (down && pointed != null) { pressedOn = pointed; Send(pointed, "OnMouseDown"); }
			else if (held && pressedOn != null) Send(pressedOn, "OnMouseDrag");
			if (up && pressedOn != null)
			{
				var target = pressedOn; pressedOn = null;
				Send(target, "OnMouseUp");
				if (target == pointed) Send(target, "OnMouseUpAsButton");
			}
		}
		static void Send(GameObject go, string message) { if (go) go.SendMessage(message, null, SendMessageOptions.DontRequireReceiver); }
		internal static void EndFrame() { keysDown.Clear(); down = up = false; }
		internal static void Reset() { EndFrame(); held = false; pointed = pressedOn = null; mousePosition = Vector3.zero; }
	}

	public static class Physics
	{
		public static bool Raycast(Ray ray, out RaycastHit hit) { return Raycast(ray, out hit, float.PositiveInfinity); }
		/// <summary>
		/// This stub ignores the ray and the distance and hits only the object set by Point, if it
		/// is active and has a Collider, with the hit point at that object's position; Unity casts
		/// against scene geometry.
		/// </summary>
		public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance)
		{
			hit = new RaycastHit();
			var go = Input.pointed;
			if (!go || !go.activeInHierarchy) return false;
			hit.collider = go.GetComponent<Collider>();
			if (hit.collider == null) return false;
			hit.point = go.transform.position;
			return true;
		}
	}

	public class AndroidJavaClass : IDisposable
	{
		public static readonly List<string> Calls = new List<string>();
		readonly string className;
		public AndroidJavaClass(string className) { this.className = className; }
		public void CallStatic(string method, params object[] args)
		{
			var call = className + "." + method + "(" + string.Join(", ", args.Select(a => Convert.ToString(a, CultureInfo.InvariantCulture))) + ")";
			Calls.Add(call);
			Console.WriteLine("android plugin: " + call);
		}
		/// <summary>
		/// Unlike Unity, which calls into Java and returns its result, this stub only records the
		/// call and returns the default value of T.
		/// </summary>
		public T CallStatic<T>(string method, params object[] args) { CallStatic(method, args); return default(T); }
		public void Dispose() { }
	}

	[AttributeUsage(AttributeTargets.Field)] public class HideInInspector : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute { public readonly Type type; public RequireComponent(Type type) { this.type = type; } }
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name { get; internal set; }
	}
	public enum LoadSceneMode { Single, Additive }

	public static class SceneManager
	{
		internal static Scene active;
		public static event Action<Scene, LoadSceneMode> sceneLoaded;
		internal static void ClearHandlers() { sceneLoaded = null; }
		internal static void RaiseLoaded() { if (sceneLoaded != null) sceneLoaded(active, LoadSceneMode.Single); }
		public static Scene GetActiveScene() { return active; }
		/// <summary>As in Unity, the scene is loaded at the start of the next frame.</summary>
		public static void LoadScene(string name) { Engine.pendingScene = name; Engine.pendingOp = null; }
		public static AsyncOperation LoadSceneAsync(string name)
		{
			var op = new AsyncOperation();
			Engine.pendingScene = name; Engine.pendingOp = op;
			return op;
		}
	}
}
