// Stand-in for the Unity engine's player loop: runs frames (Start, Update, coroutines, Invoke,
// LateUpdate, pending Destroy), loads scenes through builders the start registers, and calls the
// scripts' messages by name as Unity does. The start (host/) and the tests drive it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public static class Engine
	{
		public const float FrameStep = 1f / 30f;
		internal static readonly List<GameObject> Objects = new List<GameObject>();
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static readonly List<KeyValuePair<Object, float>> pendingDestroy = new List<KeyValuePair<Object, float>>();
		internal static string pendingScene;
		internal static AsyncOperation pendingOp;
		public static bool QuitRequested;
		public static int Frame { get; private set; }

		/// <summary>Registers the builder that creates a scene's objects.</summary>
		public static void RegisterScene(string name, Action builder) { scenes[name] = builder; }

		/// <summary>Forgets every object, the time and the scene; PlayerPrefs are read again from GAME_DATA_DIR.</summary>
		public static void Reset()
		{
			foreach (var go in Objects.ToList()) { go.destroyed = true; foreach (var c in go.components) c.destroyed = true; }
			Objects.Clear();
			pendingDestroy.Clear();
			pendingScene = null; pendingOp = null; QuitRequested = false; Frame = 0; resumes = false;
			SceneManager.active = new Scene();
			SceneManager.ClearHandlers();
			Time.Reset();
			Input.Reset();
			PlayerPrefs.Reload();
			Unibiller.Reset();
		}

		/// <summary>Loads a scene now: destroys what is not kept, then runs the scene's builder.</summary>
		public static void LoadSceneNow(string name)
		{
			Action builder;
			if (!scenes.TryGetValue(name, out builder))
			{
				Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
				return;
			}
			foreach (var go in Objects.ToList())
				if (go.transform.parent == null && !go.keep) DestroyNow(go);
			SceneManager.active = new Scene { name = name };
			var before = new HashSet<GameObject>(Objects);
			building = true;
			try { builder(); } finally { building = false; }
			foreach (var go in Objects.Where(g => !before.Contains(g)).ToList())
				if (go.transform.parent == null && go.activeInHierarchy) ActivationChanged(go, true);
			SceneManager.RaiseLoaded();
		}
		internal static bool building;

		/// <summary>Marks a scene object as a prefab: inactive itself, its clones active.</summary>
		public static GameObject MakePrefab(GameObject go) { go.active = false; go.prefab = true; return go; }

		/// <summary>Runs one frame.</summary>
		public static void Step()
		{
			// A download takes real time, as on a device: a frame lasts its step while one is on its way.
			if (WWW.inFlight > 0) System.Threading.Thread.Sleep(TimeSpan.FromSeconds(FrameStep));
			if (pendingScene != null && (pendingOp == null || pendingOp.allowSceneActivation))
			{
				var name = pendingScene; var op = pendingOp;
				pendingScene = null; pendingOp = null;
				LoadSceneNow(name);
				if (op != null) op.isDone = true;
			}
			Time.Advance();
			if (resumes) Pause(false);
			var live = Behaviours().ToList();
			foreach (var b in live) if (Runs(b) && !b.started) { b.started = true; Call(b, "Start", null, false); }
			Input.DispatchMouse();
			foreach (var b in live) if (Runs(b)) Call(b, "Update", null, false);
			foreach (var b in live) if (!b.destroyed && b.gameObject.activeInHierarchy) RunCoroutines(b);
			foreach (var b in live) if (Runs(b)) RunInvokes(b);
			foreach (var b in live) if (Runs(b)) Call(b, "LateUpdate", null, false);
			foreach (var d in pendingDestroy.ToList())
				if (d.Value <= Time.time) { pendingDestroy.Remove(d); DestroyNow(d.Key); }
			Input.EndFrame();
			Frame++;
		}

		public static void Run(float seconds)
		{
			int frames = Math.Max(1, (int)Math.Round(seconds / FrameStep));
			for (int i = 0; i < frames && !QuitRequested; i++) Step();
		}

		/// <summary>Sends OnApplicationPause to the active scripts; a pause resumes on the next frame.</summary>
		internal static void Pause(bool paused) { resumes = paused; foreach (var b in Behaviours().ToList()) if (Runs(b)) Call(b, "OnApplicationPause", paused, false); }
		static bool resumes;

		static bool Runs(MonoBehaviour b) { return !b.destroyed && b.enabled && b.gameObject.activeInHierarchy; }
		static IEnumerable<MonoBehaviour> Behaviours()
		{
			foreach (var go in Objects.ToList())
				foreach (var c in go.components.ToList())
					if (c is MonoBehaviour) yield return (MonoBehaviour)c;
		}
		public static IEnumerable<GameObject> AllObjects { get { return Objects.Where(g => !g.destroyed); } }

		// ---- messages ----
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		internal static MethodInfo FindMethod(Type t, string name, object arg, bool statics = false)
		{
			string key = t.FullName + "." + name + (arg == null ? "" : ":" + arg.GetType().Name) + (statics ? "+static" : "");
			MethodInfo m;
			if (methods.TryGetValue(key, out m)) return m;
			for (var type = t; type != null && m == null; type = type.BaseType)
				foreach (var c in type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly | (statics ? BindingFlags.Static : 0)))
				{
					if (c.Name != name || c.IsGenericMethodDefinition) continue;
					var ps = c.GetParameters();
					if (ps.Length == 0 || (ps.Length == 1 && (arg == null ? !ps[0].ParameterType.IsValueType : ps[0].ParameterType.IsInstanceOfType(arg) || ps[0].ParameterType.IsEnum && arg is int)))
					{
						if (m == null || ps.Length == 1 && arg != null) m = c;
					}
				}
			methods[key] = m;
			return m;
		}

		/// <summary>Calls a message by name; a method returning IEnumerator starts as a coroutine.
		/// SendMessage (sent = true) also reaches static methods; the engine's own messages do not.</summary>
		internal static bool Call(MonoBehaviour b, string name, object arg, bool sent)
		{
			var m = FindMethod(b.GetType(), name, arg, sent);
			if (m == null) return false;
			try
			{
				var r = m.Invoke(m.IsStatic ? null : b, m.GetParameters().Length == 0 ? null : new[] { arg });
				if (r is IEnumerator) StartCoroutine(b, (IEnumerator)r, name);
			}
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
			return true;
		}

		internal static void Awaken(Component c)
		{
			var b = c as MonoBehaviour;
			if (b == null || b.awoken || b.destroyed) return;
			b.awoken = true;
			Call(b, "Awake", null, false);
			if (b.enabled && !b.destroyed && b.gameObject.activeInHierarchy) Call(b, "OnEnable", null, false);
		}

		internal static void ActivationChanged(GameObject go, bool nowActive)
		{
			foreach (var c in go.components.ToList())
			{
				var b = c as MonoBehaviour;
				if (b == null) continue;
				if (nowActive)
				{
					if (!b.awoken) Awaken(b);
					else if (b.enabled) Call(b, "OnEnable", null, false);
				}
				else
				{
					if (b.awoken && b.enabled) Call(b, "OnDisable", null, false);
					b.coroutines.Clear();
				}
			}
			foreach (var child in go.transform.children.ToList())
				if (child.gameObject.active) ActivationChanged(child.gameObject, nowActive);
		}

		// ---- destroy and clone ----
		internal static void Destroy(Object obj, float t)
		{
			if (ReferenceEquals(obj, null)) return;
			pendingDestroy.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
		}

		public static void DestroyNow(Object obj)
		{
			if (ReferenceEquals(obj, null) || obj.destroyed) return;
			var go = obj as GameObject;
			if (go == null)
			{
				var comp = (Component)obj;
				if (comp is MonoBehaviour) Teardown((MonoBehaviour)comp);
				comp.destroyed = true;
				comp.gameObject.components.Remove(comp);
				return;
			}
			foreach (var child in go.transform.children.ToList()) DestroyNow(child.gameObject);
			foreach (var c in go.components.ToList())
			{
				if (c is MonoBehaviour) Teardown((MonoBehaviour)c);
				c.destroyed = true;
			}
			go.destroyed = true;
			if (go.transform.parentRef != null) go.transform.parentRef.children.Remove(go.transform);
			Objects.Remove(go);
		}

		static void Teardown(MonoBehaviour b)
		{
			if (b.awoken && b.enabled && b.gameObject.activeInHierarchy) Call(b, "OnDisable", null, false);
			if (b.awoken) Call(b, "OnDestroy", null, false);
			b.coroutines.Clear();
			b.invokes.Clear();
		}

		static readonly MethodInfo memberwise = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

		internal static Object Clone(Object original, Vector3? position)
		{
			var srcGo = original as GameObject ?? ((Component)original).gameObject;
			var map = new Dictionary<Object, Object>();
			var copy = CopyTree(srcGo, null, map);
			foreach (var pair in map.ToList())
				if (pair.Value is Component && !(pair.Value is Transform)) Remap(pair.Value, map);
			if (position.HasValue) copy.transform.position = position.Value;
			if (copy.activeInHierarchy && !building) ActivationChanged(copy, true);
			return original is GameObject ? (Object)copy : map[original];
		}

		static GameObject CopyTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
		{
			var go = new GameObject(parent == null ? src.name + "(Clone)" : src.name) { tag = src.tag, layer = src.layer, active = src.active || src.prefab };
			map[src] = go;
			var t = go.transform;
			t.localPosition = src.transform.localPosition; t.localScale = src.transform.localScale; t.localRotation = src.transform.localRotation;
			if (parent != null) { t.parentRef = parent; parent.children.Add(t); }
			map[src.transform] = t;
			foreach (var c in src.components.Skip(1))
			{
				// MemberwiseClone copies every field, private and unserialized ones too, and the
				// clone shares lists and other reference values with the original. Unity's
				// Instantiate copies only serialized fields and gives the clone its own copies of
				// them.
				var n = (Component)memberwise.Invoke(c, null);
				n.gameObjectRef = go;
				if (n is MonoBehaviour)
				{
					var b = (MonoBehaviour)n;
					b.awoken = b.started = false;
					typeof(MonoBehaviour).GetField("coroutines", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(b, new List<Coroutine>());
					typeof(MonoBehaviour).GetField("invokes", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(b, new List<Invocation>());
				}
				go.components.Add(n);
				map[c] = n;
			}
			foreach (var child in src.transform.children) CopyTree(child.gameObject, t, map);
			return go;
		}

		static void Remap(Object target, Dictionary<Object, Object> map)
		{
			// Only plain fields and arrays that point into the copied tree are turned toward their
			// copies. A List of objects still points at the original's, whereas Unity also remaps
			// such references inside serialized lists.
			for (var type = target.GetType(); type != typeof(Component) && type != null; type = type.BaseType)
				foreach (var f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					var v = f.GetValue(target);
					Object o = v as Object, mapped;
					if (o != null && map.TryGetValue(o, out mapped)) f.SetValue(target, mapped);
					else if (v is Array && typeof(Object).IsAssignableFrom(f.FieldType.GetElementType()))
					{
						var arr = (Array)((Array)v).Clone();
						for (int i = 0; i < arr.Length; i++)
						{
							var e = arr.GetValue(i) as Object;
							if (e != null && map.TryGetValue(e, out mapped)) arr.SetValue(mapped, i);
						}
						f.SetValue(target, arr);
					}
				}
		}

		// ---- coroutines and Invoke ----
		internal static Coroutine StartCoroutine(MonoBehaviour b, IEnumerator routine, string name)
		{
			var c = new Coroutine { root = routine, methodName = name };
			c.stack.Push(routine);
			if (!b.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + b.name + "' is inactive!");
				c.done = true;
				return c;
			}
			b.coroutines.Add(c);
			Advance(c);
			return c;
		}

		static void RunCoroutines(MonoBehaviour b)
		{
			foreach (var c in b.coroutines.ToList())
			{
				if (c.done || b.destroyed || !b.gameObject.activeInHierarchy) continue;
				if (c.started == Frame && c.waitingNull) continue;
				if (Ready(c.wait)) Advance(c);
			}
			b.coroutines.RemoveAll(c => c.done);
		}

		static bool Ready(object wait)
		{
			if (wait == null) return true;
			if (wait is WaitForSeconds) return Time.time >= ((WaitForSeconds)wait).until;
			if (wait is WaitForSecondsRealtime) return Time.realtimeSinceStartup >= ((WaitForSecondsRealtime)wait).until;
			if (wait is Coroutine) return ((Coroutine)wait).done;
			if (wait is AsyncOperation) return ((AsyncOperation)wait).isDone;
			if (wait is WWW) return ((WWW)wait).isDone;
			if (wait is CustomYieldInstruction) return !((CustomYieldInstruction)wait).keepWaiting;
			return true;
		}

		static void Advance(Coroutine c)
		{
			c.started = Frame;
			while (!c.done)
			{
				var top = c.stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception e) { Debug.LogException(e); c.done = true; return; }
				if (c.done) return;
				if (!more)
				{
					c.stack.Pop();
					if (c.stack.Count == 0) { c.done = true; return; }
					continue;
				}
				var y = top.Current;
				if (y is IEnumerator) { c.stack.Push((IEnumerator)y); continue; }
				if (y is WaitForSeconds) ((WaitForSeconds)y).Begin();
				if (y is WaitForSecondsRealtime) ((WaitForSecondsRealtime)y).Begin();
				c.wait = y;
				c.waitingNull = y == null;
				if (!(y == null) && Ready(y) && (y is Coroutine || y is AsyncOperation || y is WWW)) continue;
				return;
			}
		}

		internal class Invocation { public string method; public float at; }

		static void RunInvokes(MonoBehaviour b)
		{
			foreach (var i in b.invokes.ToList())
			{
				if (i.at > Time.time || !b.invokes.Contains(i)) continue;
				b.invokes.Remove(i);
				if (!Call(b, i.method, null, false)) Debug.LogError("Trying to Invoke method: " + b.GetType().Name + "." + i.method + " couldn't be called.");
			}
		}
	}

	public class YieldInstruction { }
	public abstract class CustomYieldInstruction { public abstract bool keepWaiting { get; } }

	public sealed class Coroutine : YieldInstruction
	{
		internal IEnumerator root;
		internal string methodName;
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal object wait;
		internal bool done, waitingNull;
		internal int started;
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		readonly float seconds; internal float until;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
		internal void Begin() { until = Time.time + seconds; }
	}

	public sealed class WaitForSecondsRealtime : CustomYieldInstruction
	{
		readonly float seconds; internal float until;
		public WaitForSecondsRealtime(float time) { seconds = time; }
		internal void Begin() { until = Time.realtimeSinceStartup + seconds; }
		public override bool keepWaiting { get { return Time.realtimeSinceStartup < until; } }
	}
}
