// Stand-in for Unity's Android bridge: there is no Java behind it. A call does nothing and returns
// its type's default (for a Java object, an empty one with nothing behind it), so no listener is
// ever called back, unless a caller invokes a proxy itself. The proxies (listeners, and runnables
// wrapped as Unity wraps them) handed to Java are kept for the host (EngineHost.javaProxies); only
// the host's answers (EngineHost.JavaObject, EngineHost.JavaStatic) give a call another value.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public delegate void AndroidJavaRunnable();

	public class AndroidJavaObject : IDisposable
	{
		public AndroidJavaObject(string className, params object[] args) { this.className = className; Hand(args); }
		public string className { get; private set; }
		public void Call(string methodName, params object[] args) { Hand(args); }
		public ReturnType Call<ReturnType>(string methodName, params object[] args)
		{
			Hand(args);
			object value;
			return answers != null && answers.TryGetValue(methodName, out value) ? (ReturnType)value : Default<ReturnType>();
		}
		public void CallStatic(string methodName, params object[] args) { Hand(args); }
		public ReturnType CallStatic<ReturnType>(string methodName, params object[] args)
		{
			Hand(args);
			object value;
			lock (staticAnswers)
				if (!staticAnswers.TryGetValue(className + "." + methodName, out value)) return Default<ReturnType>();
			return (ReturnType)value;
		}

		/// <summary>What a host-made object's Call answers by method name (EngineHost.JavaObject).</summary>
		internal Dictionary<string, object> answers;
		/// <summary>What a Java class's static method answers, by "class.method" (EngineHost.JavaStatic).</summary>
		internal static readonly Dictionary<string, object> staticAnswers = new Dictionary<string, object>();
		internal static readonly List<AndroidJavaProxy> handed = new List<AndroidJavaProxy>();
		static void Hand(object[] args)
		{
			if (args == null) return;
			lock (handed)
				foreach (object arg in args)
				{
					if (arg is AndroidJavaRunnable) handed.Add(new AndroidJavaRunnableProxy((AndroidJavaRunnable)arg));
					else if (arg is AndroidJavaProxy) handed.Add((AndroidJavaProxy)arg);
				}
		}
		public FieldType Get<FieldType>(string fieldName) { return Default<FieldType>(); }
		public void Set<FieldType>(string fieldName, FieldType val) { }
		public FieldType GetStatic<FieldType>(string fieldName) { return Default<FieldType>(); }
		static T Default<T>() { return typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject("java.lang.Object") : default(T); }
		public void SetStatic<FieldType>(string fieldName, FieldType val) { }
		public void Dispose() { }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}

	/// <summary>Java would call Invoke by the interface method's name; here only a caller does.</summary>
	public class AndroidJavaProxy
	{
		public readonly string javaInterfaceName;
		public AndroidJavaProxy(string javaInterface) { javaInterfaceName = javaInterface; }
		public virtual AndroidJavaObject Invoke(string methodName, object[] args)
		{
			args = args ?? new object[0];
			MethodInfo m = GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
				.FirstOrDefault(x => x.Name == methodName && x.GetParameters().Length == args.Length);
			if (m == null) throw new Exception("No such proxy method: " + methodName);
			return m.Invoke(this, args) as AndroidJavaObject;
		}
	}

	/// <summary>Unity hands an AndroidJavaRunnable to Java as a java.lang.Runnable proxy.</summary>
	class AndroidJavaRunnableProxy : AndroidJavaProxy
	{
		readonly AndroidJavaRunnable _run;
		public AndroidJavaRunnableProxy(AndroidJavaRunnable run) : base("java.lang.Runnable") { _run = run; }
		public void run() { _run(); }
	}
}

namespace UnityEngine
{
	public static class AndroidJNI { }
	public static class AndroidJNIHelper { }
}
