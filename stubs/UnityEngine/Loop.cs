// Stand-in for Unity's player loop: the scene's objects, MonoBehaviour messages in Unity's order,
// coroutines, Invoke, delayed Destroy and level loads; EngineHost steps it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class YieldInstruction { }

	public class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }
	public sealed class WaitForFixedUpdate : YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal string methodName;
		internal readonly Stack<IEnumerator> routines = new Stack<IEnumerator>();
		internal object waitFor;
		internal float resumeTime;
		internal bool done;
		internal int steppedFrame = -1;
	}

	public class AsyncOperation : YieldInstruction
	{
		internal float _progress;
		internal bool _isDone;
		public bool isDone { get { return _isDone; } }
		public float progress { get { return _progress; } }
		public bool allowSceneActivation { get; set; }
		public AsyncOperation() { allowSceneActivation = true; }
	}

	static class Messages
	{
		static readonly Dictionary<string, MethodInfo> _cache = new Dictionary<string, MethodInfo>();
		const BindingFlags All = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

		public static MethodInfo Find(Type type, string name)
		{
			string key = type.FullName + ":" + name;
			MethodInfo m;
			lock (_cache)
			{
				if (_cache.TryGetValue(key, out m)) return m;
				for (Type t = type; t != null && m == null; t = t.BaseType)
					m = t.GetMethods(All | BindingFlags.DeclaredOnly).Where(x => x.Name == name && x.GetParameters().Length <= 1 && !x.IsGenericMethod)
						.OrderBy(x => x.GetParameters().Length).FirstOrDefault();
				_cache[key] = m;
			}
			return m;
		}

		/// <summary>Calls a message; an exception is logged, as Unity does, and null returned.</summary>
		public static object Call(Object target, string name, object arg = null)
		{
			MethodInfo m = Find(target.GetType(), name);
			if (m == null) return null;
			try
			{
				ParameterInfo[] ps = m.GetParameters();
				object[] args = ps.Length == 0 ? null : new object[] { arg ?? (ps[0].ParameterType.IsValueType ? Activator.CreateInstance(ps[0].ParameterType) : null) };
				return m.Invoke(target, args);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException);
			}
			catch (ArgumentException e)
			{
				Debug.LogException(e);
			}
			return null;
		}

		/// <summary>Calls a message, starting it as a coroutine when it returns IEnumerator.</summary>
		public static void Run(MonoBehaviour target, string name, object arg = null)
		{
			IEnumerator routine = Call(target, name, arg) as IEnumerator;
			if (routine != null && target != null) Loop.StartCoroutine(target, routine, name);
		}

		public static bool Send(GameObject go, string name, object value, SendMessageOptions options)
		{
			bool any = false;
			foreach (Component c in go._components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb == null || Find(mb.GetType(), name) == null) continue;
				any = true;
				Run(mb, name, value);
			}
			if (!any && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + name + " has no receiver!");
			return any;
		}
	}

	static class Loop
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<MonoBehaviour> _behaviours = new List<MonoBehaviour>();
		static readonly List<Coroutine> _coroutines = new List<Coroutine>();
		static readonly List<KeyValuePair<Object, float>> _toDestroy = new List<KeyValuePair<Object, float>>();
		class Invocation { public MonoBehaviour target; public string method; public float time, rate; }
		static readonly List<Invocation> _invokes = new List<Invocation>();
		internal static int frame;
		internal static string pendingLevel;
		internal static AsyncOperation pendingLevelOperation;

		internal static IEnumerable<GameObject> Hierarchy(GameObject root)
		{
			yield return root;
			foreach (Transform c in root.transform._children.ToArray())
				foreach (GameObject g in Hierarchy(c.gameObject)) yield return g;
		}

		internal static Component AddComponent(GameObject go, Type type)
		{
			foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
				foreach (Type t in new[] { r.m_Type0, r.m_Type1, r.m_Type2 })
					if (t != null && go.GetComponent(t) == null && !t.IsAbstract) AddComponent(go, t);
			Component c = (Component)Activator.CreateInstance(type, true);
			c._gameObject = go;
			go._components.Add(c);
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null)
			{
				_behaviours.Add(mb);
				if (go.activeInHierarchy) Wake(mb);
			}
			return c;
		}

		static void Wake(MonoBehaviour mb)
		{
			if (!mb._awoken)
			{
				mb._awoken = true;
				Messages.Call(mb, "Awake");
			}
			if (mb._enabled && mb._gameObject != null && mb._gameObject.activeInHierarchy && !mb._destroyed) Messages.Call(mb, "OnEnable");
		}

		/// <summary>Registers a freshly cloned hierarchy and wakes what is active in it.</summary>
		internal static void Activate(GameObject root)
		{
			List<GameObject> all = Hierarchy(root).ToList();
			foreach (GameObject go in all)
				foreach (MonoBehaviour mb in go._components.OfType<MonoBehaviour>()) _behaviours.Add(mb);
			foreach (GameObject go in all)
				if (go.activeInHierarchy)
					foreach (MonoBehaviour mb in go._components.OfType<MonoBehaviour>().ToArray()) Wake(mb);
		}

		internal static void ActiveChanged(GameObject go, bool nowActive)
		{
			foreach (GameObject g in Hierarchy(go).ToArray())
			{
				if (g.activeInHierarchy != nowActive) continue;
				foreach (MonoBehaviour mb in g._components.OfType<MonoBehaviour>().ToArray())
				{
					if (nowActive) Wake(mb);
					else if (mb._awoken && mb._enabled)
					{
						Messages.Call(mb, "OnDisable");
						StopCoroutines(mb, c => true);
					}
					else StopCoroutines(mb, c => true);
				}
			}
		}

		internal static void ScheduleDestroy(Object obj, float t)
		{
			_toDestroy.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj._destroyed) return;
			GameObject go = obj as GameObject;
			if (go != null)
			{
				foreach (Transform child in go.transform._children.ToArray()) DestroyNow(child.gameObject);
				foreach (Component c in go._components.ToArray()) if (!(c is Transform)) DestroyNow(c);
				go.transform.SetParentRaw(null);
				go._destroyed = true;
				go.transform._destroyed = true;
				objects.Remove(go);
				return;
			}
			Component comp = obj as Component;
			if (comp is Transform) { DestroyNow(comp.gameObject); return; }
			MonoBehaviour mb = comp as MonoBehaviour;
			if (mb != null)
			{
				if (mb._awoken && mb._enabled && mb._gameObject.activeInHierarchy) Messages.Call(mb, "OnDisable");
				StopCoroutines(mb, c => true);
				CancelInvoke(mb, null);
				if (mb._awoken) Messages.Call(mb, "OnDestroy");
				_behaviours.Remove(mb);
			}
			if (comp != null) comp._gameObject._components.Remove(comp);
			obj._destroyed = true;
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			if (routine == null) return null;
			Coroutine c = new Coroutine { owner = owner, methodName = methodName };
			c.routines.Push(routine);
			if (owner == null || !owner.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the game object is inactive!");
				c.done = true;
				return c;
			}
			_coroutines.Add(c);
			Advance(c);
			return c;
		}

		internal static void StopCoroutines(MonoBehaviour owner, Func<Coroutine, bool> which)
		{
			foreach (Coroutine c in _coroutines.ToArray())
				if (c.owner == (object)owner && which(c)) { c.done = true; _coroutines.Remove(c); }
		}

		static void Advance(Coroutine c)
		{
			c.steppedFrame = frame;
			c.waitFor = null;
			while (!c.done && c.routines.Count > 0)
			{
				IEnumerator top = c.routines.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception e)
				{
					Debug.LogException(e);
					Finish(c);
					return;
				}
				if (c.done) return;
				if (!more) { c.routines.Pop(); continue; }
				object current = top.Current;
				if (current is IEnumerator) { c.routines.Push((IEnumerator)current); continue; }
				c.waitFor = current;
				if (current is WaitForSeconds) c.resumeTime = Time.time + ((WaitForSeconds)current).seconds;
				return;
			}
			Finish(c);
		}

		static void Finish(Coroutine c)
		{
			c.done = true;
			_coroutines.Remove(c);
		}

		static bool Ready(Coroutine c, bool endOfFrame)
		{
			object w = c.waitFor;
			if (w is WaitForEndOfFrame) return endOfFrame;
			if (endOfFrame) return false;
			if (w is WaitForSeconds) return Time.time >= c.resumeTime;
			if (w is Coroutine) return ((Coroutine)w).done;
			if (w is WWW) return ((WWW)w).isDone;
			if (w is AsyncOperation) return ((AsyncOperation)w).isDone;
			// Null, WaitForFixedUpdate and any other yielded value fall through to here, so they
			// all resume after Update in the same pass; Unity resumes a WaitForFixedUpdate right
			// after FixedUpdate instead.
			return true;
		}

		static void RunCoroutines(bool endOfFrame)
		{
			foreach (Coroutine c in _coroutines.ToArray())
				if (!c.done && c.steppedFrame != frame && Ready(c, endOfFrame)) Advance(c);
		}

		internal static void Invoke(MonoBehaviour target, string method, float time, float rate)
		{
			_invokes.Add(new Invocation { target = target, method = method, time = Time.time + time, rate = rate });
		}
		internal static void CancelInvoke(MonoBehaviour target, string method)
		{
			_invokes.RemoveAll(i => i.target == (object)target && (method == null || i.method == method));
		}
		internal static bool IsInvoking(MonoBehaviour target, string method)
		{
			return _invokes.Any(i => i.target == (object)target && (method == null || i.method == method));
		}

		static bool Live(MonoBehaviour mb)
		{
			return !mb._destroyed && mb._enabled && mb._gameObject != null && mb._gameObject.activeInHierarchy;
		}

		static void Each(string message)
		{
			foreach (MonoBehaviour mb in _behaviours.ToArray())
				if (mb._started && Live(mb)) Messages.Call(mb, message);
		}

		internal static void Step(float deltaTime)
		{
			frame++;
			Time.Advance(deltaTime);
			foreach (MonoBehaviour mb in _behaviours.ToArray())
				if (!mb._started && mb._awoken && Live(mb))
				{
					mb._started = true;
					Messages.Run(mb, "Start");
				}
			// FixedUpdate runs exactly once per stepped frame here, whatever deltaTime is; Unity
			// calls it on its own fixed timestep, so a frame can see it zero, one or several
			// times.
			Each("FixedUpdate");
			Each("Update");
			foreach (Invocation i in _invokes.ToArray())
			{
				if (Time.time < i.time || !_invokes.Contains(i)) continue;
				if (i.rate < 0) _invokes.Remove(i); else i.time += Math.Max(i.rate, 1e-4f);
				if (i.target != null && i.target.gameObject.activeInHierarchy) Messages.Run(i.target, i.method);
			}
			RunCoroutines(false);
			Each("LateUpdate");
			RunCoroutines(true);
			foreach (KeyValuePair<Object, float> d in _toDestroy.ToArray())
				if (d.Value <= Time.time) { _toDestroy.Remove(d); DestroyNow(d.Key); }
			if (pendingLevel != null) FinishLevelLoad();
			Input.EndFrame();
		}

		static void FinishLevelLoad()
		{
			AsyncOperation op = pendingLevelOperation;
			if (op != null && !op.allowSceneActivation) { op._progress = 0.9f; return; }
			string level = pendingLevel;
			pendingLevel = null;
			pendingLevelOperation = null;
			foreach (GameObject go in objects.ToArray())
				if (go != null && go.transform._parent == null && !go._dontDestroy) DestroyNow(go);
			Application.SetLoadedLevel(level);
			if (op != null) { op._progress = 1f; op._isDone = true; }
			foreach (MonoBehaviour mb in _behaviours.ToArray())
				if (Live(mb)) Messages.Call(mb, "OnLevelWasLoaded", Application.loadedLevel);
		}

		internal static void Quit()
		{
			foreach (MonoBehaviour mb in _behaviours.ToArray()) if (Live(mb)) Messages.Call(mb, "OnApplicationQuit");
		}

		internal static void Clear()
		{
			foreach (GameObject go in objects.ToArray()) if (go != null && go.transform._parent == null) DestroyNow(go);
			objects.Clear();
			_behaviours.Clear();
			_coroutines.Clear();
			_invokes.Clear();
			_toDestroy.Clear();
			pendingLevel = null;
			pendingLevelOperation = null;
		}
	}

	/// <summary>The host's side of the stand-in (no game file calls it): steps frames, feeds touches,
	/// and clears the scene between runs. Every frame advances Time by frameTime * timeScale.</summary>
	public static class EngineHost
	{
		public static float frameTime = 1f / 30f;

		/// <summary>When true, Step keeps pace with the wall clock (frameTime a frame), as a player
		/// does; when false, frames run as fast as they can.</summary>
		public static bool realTime;
		static readonly System.Diagnostics.Stopwatch _clock = System.Diagnostics.Stopwatch.StartNew();
		static double _nextFrame;

		public static void Step()
		{
			if (realTime)
			{
				double wait = _nextFrame - _clock.Elapsed.TotalSeconds;
				if (wait > 0) System.Threading.Thread.Sleep(TimeSpan.FromSeconds(wait));
				_nextFrame = Math.Max(_nextFrame, _clock.Elapsed.TotalSeconds - frameTime) + frameTime;
			}
			Loop.Step(frameTime);
		}

		public static void RunFrames(int count) { for (int i = 0; i < count; i++) Step(); }

		/// <summary>Steps frames until the condition holds; false when maxFrames ran out first.</summary>
		public static bool RunUntil(Func<bool> condition, int maxFrames = 10000)
		{
			for (int i = 0; i < maxFrames; i++)
			{
				if (condition()) return true;
				Step();
			}
			return condition();
		}

		/// <summary>The touches Input reports during the next frame only.</summary>
		public static void SetTouches(params Touch[] touches) { Input.SetTouches(touches); }

		/// <summary>A key (the phone's back key is Escape) pressed during the next frame only.</summary>
		public static void PressKey(KeyCode key) { Input.PressKey(key); }

		public static Touch MakeTouch(int fingerId, Vector2 screenPosition, TouchPhase phase)
		{
			return new Touch { fingerId = fingerId, position = screenPosition, phase = phase };
		}

		public static void SetScreenSize(int width, int height) { Screen.width = width; Screen.height = height; }

		/// <summary>Puts into a bundle, under name, an object the host built as the editor would have
		/// saved it (a prefab: build it inactive, so it stays out of the running scene's messages).</summary>
		public static void AddAsset(AssetBundle bundle, string name, Object asset) { bundle._objects[name] = asset; }

		/// <summary>A player's typing on the keyboard opened last: its text becomes text, then Done
		/// closes it.</summary>
		public static void TypeOnKeyboard(string text)
		{
			TouchScreenKeyboard keyboard = TouchScreenKeyboard.opened;
			keyboard.text = text;
			keyboard.active = false;
			keyboard.done = true;
		}

		/// <summary>The listeners and runnables the game handed to Java calls, oldest first: the phone
		/// would call them back; here only the host can (AndroidJavaProxy.Invoke).</summary>
		public static List<AndroidJavaProxy> javaProxies { get { return AndroidJavaObject.handed; } }

		/// <summary>A Java object as the phone hands one to a listener: Call&lt;T&gt; of each named method
		/// answers the value after it (pairs: method name, value); other calls answer defaults.</summary>
		public static AndroidJavaObject JavaObject(string className, params object[] methodsAndValues)
		{
			AndroidJavaObject o = new AndroidJavaObject(className) { answers = new Dictionary<string, object>() };
			for (int i = 0; i + 1 < methodsAndValues.Length; i += 2) o.answers[(string)methodsAndValues[i]] = methodsAndValues[i + 1];
			return o;
		}

		/// <summary>What CallStatic&lt;T&gt; of the Java class's method answers from now on, as the phone's
		/// Java class would (other static calls answer defaults); Reset forgets it.</summary>
		public static void JavaStatic(string className, string method, object value)
		{
			lock (AndroidJavaObject.staticAnswers) AndroidJavaObject.staticAnswers[className + "." + method] = value;
		}

		/// <summary>Destroys every object and forgets every coroutine, invoke and pending load.</summary>
		public static void Reset()
		{
			Loop.Clear();
			AndroidJavaObject.handed.Clear();
			lock (AndroidJavaObject.staticAnswers) AndroidJavaObject.staticAnswers.Clear();
			Time.timeScale = 1f;
			Application.SetLoadedLevel(null);
		}
	}
}
