// Stand-in for the iTween tweening plug-in: the calls the game makes, run in the engine's frames.
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Each tween is an iTween component on its target that moves, scales, rotates, shakes or counts a
/// value in Update, then sends "oncomplete" by name. Keys are read in any case, numbers of any type.
/// </summary>
public class iTween : MonoBehaviour
{
	/// <summary>
	/// Only these ease names exist here, in another order than iTween's longer list. A name that
	/// iTween has but this enum lacks, such as easeInQuad, falls back to easeOutExpo in Parse when
	/// given as a string, while iTween would use that curve.
	/// </summary>
	public enum EaseType { linear, easeOutExpo, easeInCubic, easeOutCubic, easeOutQuart, easeInSine, easeInOutSine, easeInOutQuad, easeInCirc, easeOutCirc, easeInBack, easeOutBack, easeInOutBack, easeOutBounce, easeOutElastic, spring }
	public enum LoopType { none, loop, pingPong }

	Hashtable args;
	string type, method;
	EaseType ease;
	LoopType loopType;
	float time, delay, runningTime;
	bool realTime, isLocal, started, running, reverse, disposed;
	Vector3 from, to, lastBy;
	Vector3[] path;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable h = new Hashtable(args.Length / 2);
		// With an odd number of arguments, this stub drops the last one and keeps the rest, while
		// iTween's Hash logs an error and returns null.
		for (int i = 0; i + 1 < args.Length; i += 2) h[args[i]] = args[i + 1];
		return h;
	}

	public static void MoveTo(GameObject target, Vector3 position, float time) { MoveTo(target, Hash("position", position, "time", time)); }
	public static void MoveTo(GameObject target, Hashtable args) { args = Clean(args); Launch(target, args, "move", args.ContainsKey("path") ? "path" : "to"); }
	public static void MoveBy(GameObject target, Hashtable args) { Launch(target, Clean(args), "move", "by"); }
	public static void MoveFrom(GameObject target, Vector3 position, float time) { MoveFrom(target, Hash("position", position, "time", time)); }
	/// <summary>Jumps to the given position now and tweens back to where the target was.</summary>
	public static void MoveFrom(GameObject target, Hashtable args)
	{
		args = Clean(args);
		Transform t = target.transform;
		bool local = Flag(args, "islocal");
		Vector3 original = local ? t.localPosition : t.position;
		Vector3 start = Vec(args, "position", original);
		if (local) t.localPosition = start; else t.position = start;
		args["position"] = original;
		Launch(target, args, "move", "to");
	}
	public static void ScaleTo(GameObject target, Vector3 scale, float time) { ScaleTo(target, Hash("scale", scale, "time", time)); }
	public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, Clean(args), "scale", "to"); }
	public static void ScaleBy(GameObject target, Hashtable args) { Launch(target, Clean(args), "scale", "by"); }
	public static void ScaleFrom(GameObject target, Hashtable args)
	{
		args = Clean(args);
		Vector3 original = target.transform.localScale;
		target.transform.localScale = Vec(args, "scale", original);
		args["scale"] = original;
		Launch(target, args, "scale", "to");
	}
	public static void RotateTo(GameObject target, Hashtable args) { Launch(target, Clean(args), "rotate", "to"); }
	public static void ValueTo(GameObject target, Hashtable args) { Launch(target, Clean(args), "value", "to"); }
	public static void ShakePosition(GameObject target, Vector3 amount, float time) { ShakePosition(target, Hash("amount", amount, "time", time)); }
	public static void ShakePosition(GameObject target, Hashtable args) { Launch(target, Clean(args), "shake", "position"); }
	public static void ShakeRotation(GameObject target, Hashtable args) { Launch(target, Clean(args), "shake", "rotation"); }
	public static void ShakeScale(GameObject target, Hashtable args) { Launch(target, Clean(args), "shake", "scale"); }

	public static void Stop(GameObject target) { foreach (iTween t in target.GetComponents<iTween>()) t.Dispose(); }
	public static void Pause(GameObject target) { foreach (iTween t in target.GetComponents<iTween>()) t.enabled = false; }
	public static void Resume(GameObject target) { foreach (iTween t in target.GetComponents<iTween>()) t.enabled = true; }

	static Hashtable Clean(Hashtable args)
	{
		Hashtable h = new Hashtable(args.Count);
		foreach (DictionaryEntry e in args) h[e.Key.ToString().ToLowerInvariant()] = e.Value;
		return h;
	}

	static void Launch(GameObject target, Hashtable args, string type, string method)
	{
		iTween t = target.AddComponent<iTween>();
		t.args = args;
		t.type = type;
		t.method = method;
		t.time = Num(args, "time", 1f);
		t.delay = Num(args, "delay", 0f);
		// iTween's default ease is easeOutExpo.
		t.ease = Parse(args["easetype"], EaseType.easeOutExpo);
		t.loopType = Parse(args["looptype"], LoopType.none);
		t.realTime = Flag(args, "ignoretimescale");
		t.isLocal = Flag(args, "islocal");
	}

	static float Num(Hashtable args, string key, float def) { return args.ContainsKey(key) ? Convert.ToSingle(args[key]) : def; }
	static bool Flag(Hashtable args, string key) { return args.ContainsKey(key) && (bool)args[key]; }
	static T Parse<T>(object value, T def) where T : struct
	{
		T parsed;
		if (value is T) return (T)value;
		return value is string && Enum.TryParse((string)value, true, out parsed) ? parsed : def;
	}
	/// <summary>args[key] as a Vector3, else def with any "x", "y" or "z" given put in.</summary>
	static Vector3 Vec(Hashtable args, string key, Vector3 def)
	{
		// A Transform given as the value throws InvalidCastException here, while iTween's MoveTo,
		// ScaleTo and RotateTo accept a Transform and use its position, scale or rotation.
		if (args.ContainsKey(key)) return (Vector3)args[key];
		return new Vector3(Num(args, "x", def.x), Num(args, "y", def.y), Num(args, "z", def.z));
	}

	void Update()
	{
		if (disposed) return;
		float dt = realTime ? Time.unscaledDeltaTime : Time.deltaTime;
		if (!running)
		{
			if (started || (delay -= dt) > 0) return;
			// A tween whose arguments don't fit stays here stopped, as in iTween.
			started = true;
			if (!Begin()) return;
			// No "onstart" message is sent when the tween begins here, unlike iTween, which sends
			// args["onstart"] at this point.
			running = true;
		}
		runningTime += dt;
		float p = time > 0 ? Mathf.Clamp01(runningTime / time) : 1f;
		Apply(reverse ? 1f - p : p);
		Callback("onupdate");
		if (p >= 1f) Complete();
	}

	/// <summary>Reads the start values. A running tween of the same kind is dropped, or this one
	/// when it has the very same arguments.</summary>
	bool Begin()
	{
		if (type != "value")
			foreach (iTween other in GetComponents<iTween>())
				if (other != this && other.running && other.type == type && other.method == method)
				{
					if (SameArgs(other.args)) { Dispose(); return false; }
					other.Dispose();
				}
		Transform t = transform;
		switch (type)
		{
			case "move":
				from = isLocal ? t.localPosition : t.position;
				// Only a Vector3[] path works here. A Transform[] path, which iTween's MoveTo also
				// accepts, throws InvalidCastException, and path options such as orienttopath are
				// never read.
				if (method == "path") path = Spline(from, (Vector3[])args["path"]);
				else to = method == "by" ? from + Vec(args, "amount", Vector3.zero) : Vec(args, "position", from);
				break;
			case "scale":
				from = t.localScale;
				to = method == "by" ? Vector3.Scale(from, Vec(args, "amount", Vector3.one)) : Vec(args, "scale", from);
				break;
			case "rotate":
				from = isLocal ? t.localEulerAngles : t.eulerAngles;
				to = Vec(args, "rotation", from);
				to = from + new Vector3(Shortest(to.x - from.x), Shortest(to.y - from.y), Shortest(to.z - from.z));
				break;
			case "shake":
				from = method == "position" ? (isLocal ? t.localPosition : t.position) : method == "scale" ? t.localScale : (isLocal ? t.localEulerAngles : t.eulerAngles);
				to = Vec(args, "amount", Vector3.zero);
				break;
			case "value":
				// Only numbers are tweened here: a Vector2, Vector3, Color or Rect "from" or "to"
				// makes Convert.ToSingle throw, while iTween's ValueTo tweens those types too.
				from = new Vector3(Num(args, "from", 0f), 0, 0);
				to = new Vector3(Num(args, "to", 0f), 0, 0);
				break;
		}
		if (args.ContainsKey("speed")) time = (path != null ? PathLength() : Vector3.Distance(from, to)) / Num(args, "speed", 1f);
		return true;
	}

	bool SameArgs(Hashtable other)
	{
		if (other.Count != args.Count) return false;
		foreach (DictionaryEntry e in args)
			if (!other.ContainsKey(e.Key) || !Equals(other[e.Key], e.Value)) return false;
		return true;
	}

	static float Shortest(float degrees) { return Mathf.Repeat(degrees + 180f, 360f) - 180f; }

	void Apply(float p)
	{
		Transform t = transform;
		float e = Ease(ease, p);
		Vector3 v = from + (to - from) * e;
		if (type == "shake")
		{
			// The shake dies down linearly and ends back where it started.
			float d = 1f - p;
			v = from + new Vector3(UnityEngine.Random.Range(-to.x * d, to.x * d), UnityEngine.Random.Range(-to.y * d, to.y * d), UnityEngine.Random.Range(-to.z * d, to.z * d));
			if (method == "scale") t.localScale = v;
			else if (method == "position") SetPosition(v);
			else if (isLocal) t.localEulerAngles = v;
			else t.eulerAngles = v;
		}
		else if (type == "value") args["onupdateparams"] = v.x;
		else if (type == "scale") t.localScale = v;
		else if (type == "rotate")
		{
			if (isLocal) t.localRotation = Quaternion.Euler(v);
			else t.rotation = Quaternion.Euler(v);
		}
		else if (method == "path") SetPosition(Interp(path, e));
		else if (method == "by")
		{
			// Moves by the step since the last frame, so other movement of the target adds on.
			t.Translate(v - from - lastBy, Space.Self);
			lastBy = v - from;
		}
		else SetPosition(v);
	}

	void SetPosition(Vector3 v)
	{
		if (isLocal) transform.localPosition = v; else transform.position = v;
	}

	void Complete()
	{
		if (loopType == LoopType.none) Dispose();
		else if (loopType == LoopType.loop) { runningTime = 0; Apply(0); }
		else { reverse = !reverse; runningTime = 0; }
		Callback("oncomplete");
	}

	void Dispose()
	{
		disposed = true;
		running = false;
		Destroy(this);
	}

	/// <summary>Sends args[name] by name to args[name + "target"] or this object, with args[name + "params"].</summary>
	void Callback(string name)
	{
		string message = args[name] as string;
		if (message == null) return;
		GameObject target = args[name + "target"] as GameObject ?? gameObject;
		target.SendMessage(message, args[name + "params"], SendMessageOptions.DontRequireReceiver);
	}

	/// <summary>Catmull-Rom points through the path, from the start when it isn't the first point.</summary>
	static Vector3[] Spline(Vector3 start, Vector3[] given)
	{
		int k = start == given[0] ? 0 : 1;
		Vector3[] p = new Vector3[given.Length + k + 2];
		p[1] = start;
		Array.Copy(given, 0, p, 1 + k, given.Length);
		int n = p.Length;
		p[0] = p[1] + (p[1] - p[2]);
		p[n - 1] = p[n - 2] + (p[n - 2] - p[n - 3]);
		return p;
	}

	static Vector3 Interp(Vector3[] pts, float t)
	{
		int sections = pts.Length - 3;
		int i = Mathf.Min(Mathf.FloorToInt(t * sections), sections - 1);
		float u = t * sections - i;
		Vector3 a = pts[i], b = pts[i + 1], c = pts[i + 2], d = pts[i + 3];
		return .5f * ((-a + 3f * b - 3f * c + d) * (u * u * u) + (2f * a - 5f * b + 4f * c - d) * (u * u) + (-a + c) * u + 2f * b);
	}

	float PathLength()
	{
		float length = 0;
		int steps = path.Length * 20;
		for (int i = 1; i <= steps; i++) length += Vector3.Distance(Interp(path, (i - 1f) / steps), Interp(path, (float)i / steps));
		return length;
	}

	/// <summary>The eased share of the way at t (0..1): Robert Penner's curves, as iTween has them.</summary>
	static float Ease(EaseType e, float t)
	{
		if (t >= 1f) return 1f;
		const float s = 1.70158f;
		switch (e)
		{
			case EaseType.easeOutExpo: return 1f - Mathf.Pow(2f, -10f * t);
			case EaseType.easeInCubic: return t * t * t;
			case EaseType.easeOutCubic: t -= 1f; return t * t * t + 1f;
			case EaseType.easeOutQuart: t -= 1f; return 1f - t * t * t * t;
			case EaseType.easeInSine: return 1f - Mathf.Cos(t * Mathf.PI / 2f);
			case EaseType.easeInOutSine: return -0.5f * (Mathf.Cos(Mathf.PI * t) - 1f);
			case EaseType.easeInOutQuad: t *= 2f; if (t < 1f) return 0.5f * t * t; t -= 1f; return -0.5f * (t * (t - 2f) - 1f);
			case EaseType.easeInCirc: return 1f - Mathf.Sqrt(1f - t * t);
			case EaseType.easeOutCirc: t -= 1f; return Mathf.Sqrt(1f - t * t);
			case EaseType.easeInBack: return t * t * ((s + 1f) * t - s);
			case EaseType.easeOutBack: t -= 1f; return t * t * ((s + 1f) * t + s) + 1f;
			case EaseType.easeInOutBack:
				{
					const float s2 = s * 1.525f;
					t *= 2f;
					if (t < 1f) return 0.5f * (t * t * ((s2 + 1f) * t - s2));
					t -= 2f;
					return 0.5f * (t * t * ((s2 + 1f) * t + s2) + 2f);
				}
			case EaseType.easeOutBounce:
				if (t < 1f / 2.75f) return 7.5625f * t * t;
				if (t < 2f / 2.75f) { t -= 1.5f / 2.75f; return 7.5625f * t * t + .75f; }
				if (t < 2.5f / 2.75f) { t -= 2.25f / 2.75f; return 7.5625f * t * t + .9375f; }
				t -= 2.625f / 2.75f;
				return 7.5625f * t * t + .984375f;
			case EaseType.easeOutElastic: return t <= 0f ? 0f : Mathf.Pow(2f, -10f * t) * Mathf.Sin((t - 0.075f) * (2f * Mathf.PI) / 0.3f) + 1f;
			case EaseType.spring: t = Mathf.Max(t, 0f); return (Mathf.Sin(t * Mathf.PI * (0.2f + 2.5f * t * t * t)) * Mathf.Pow(1f - t, 2.2f) + t) * (1f + 1.2f * (1f - t));
			default: return t;
		}
	}
}
