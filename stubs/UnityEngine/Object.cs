// Stand-in for UnityEngine.Object (Unity 4): names, == null after Destroy, Instantiate as a deep
// clone of an object's hierarchy with its serialized fields, and the Find* lookups.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		static int _nextId = 1;
		internal int _id = _nextId++;
		internal bool _destroyed;
		string _name;

		public virtual string name { get { return _name; } set { _name = value; } }
		internal Object CloneShallow() { Object o = (Object)MemberwiseClone(); o._id = _nextId++; return o; }

		public static bool operator ==(Object x, Object y)
		{
			bool xNull = (object)x == null || x._destroyed, yNull = (object)y == null || y._destroyed;
			if (xNull || yNull) return xNull && yNull;
			return ReferenceEquals(x, y);
		}
		public static bool operator !=(Object x, Object y) { return !(x == y); }
		public static implicit operator bool(Object o) { return o != null; }
		public override bool Equals(object o) { return o is Object ? this == (Object)o : o == null && this == null; }
		public override int GetHashCode() { return _id; }
		public override string ToString() { return name + " (" + GetType().Name + ")"; }

		public static void Destroy(Object obj, float t = 0f) { if (obj != null) Loop.ScheduleDestroy(obj, t); }
		/// <summary>
		/// The allowDestroyingAssets flag is ignored here: any object is destroyed through the
		/// loop. In Unity, destroying an asset without the flag set to true is refused with an
		/// error.
		/// </summary>
		public static void DestroyImmediate(Object obj, bool allowDestroyingAssets = false) { if (obj != null) Loop.DestroyNow(obj); }
		public static void DestroyObject(Object obj, float t = 0f) { Destroy(obj, t); }
		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target is Component ? ((Component)target).gameObject : null);
			if (go != null) go.transform.root.gameObject._dontDestroy = true;
		}

		public static Object FindObjectOfType(Type type) { return FindObjectsOfType(type).FirstOrDefault(); }
		public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
		public static T[] FindObjectsOfType<T>() where T : Object { return FindObjectsOfType(typeof(T)).Cast<T>().ToArray(); }
		public static Object[] FindObjectsOfType(Type type)
		{
			List<Object> found = new List<Object>();
			foreach (GameObject go in Loop.objects.ToArray())
			{
				if (go == null || !go.activeInHierarchy) continue;
				if (type.IsInstanceOfType(go)) found.Add(go);
				foreach (Component c in go._components)
					if (c != null && type.IsInstanceOfType(c)) found.Add(c);
			}
			return found.ToArray();
		}

		public static Object[] FindSceneObjectsOfType(Type type) { return FindObjectsOfType(type); }

		public static Object Instantiate(Object original) { return Cloner.Clone(original, null, null); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Cloner.Clone(original, position, rotation); }
		public static T Instantiate<T>(T original) where T : Object { return (T)Cloner.Clone(original, null, null); }
	}

	public class UnityException : Exception
	{
		public UnityException() { }
		public UnityException(string message) : base(message) { }
	}

	public class ScriptableObject : Object
	{
		public static T CreateInstance<T>() where T : ScriptableObject { return (T)CreateInstance(typeof(T)); }
		public static ScriptableObject CreateInstance(Type type) { ScriptableObject o = (ScriptableObject)Activator.CreateInstance(type, true); o.name = type.Name; Messages.Call(o, "OnEnable"); return o; }
	}

	public class TextAsset : Object
	{
		byte[] _bytes;
		public TextAsset() { }
		internal TextAsset(string name, byte[] bytes) { this.name = name; _bytes = bytes; }
		public string text { get { return System.Text.Encoding.UTF8.GetString(_bytes ?? new byte[0]); } }
		public override string ToString() { return text; }
		public byte[] bytes { get { return _bytes; } }
	}

	/// <summary>Copies an object as Unity's Instantiate does: serialized fields are copied, references
	/// inside the copied hierarchy point at the copies, the rest keep pointing at the originals.</summary>
	static class Cloner
	{
		public static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			if (original == null) throw new ArgumentException("The Object you want to instantiate is null (prefabs are not written, so a prefab loads as null here).");
			GameObject source = original as GameObject ?? (original is Component ? ((Component)original).gameObject : null);
			if (source == null)
			{
				// Assets that are neither ScriptableObjects nor GameObjects are copied memberwise
				// in this stub. Array and dictionary fields, such as a Mesh's vertices or a
				// Material's properties, stay shared with the original. Unity's Instantiate gives
				// an independent copy.
				Object copy = original is ScriptableObject ? (Object)CopyOf(original, new Dictionary<object, object>()) : original.CloneShallow();
				copy.name = original.name + "(Clone)";
				if (copy is ScriptableObject) Messages.Call(copy, "OnEnable");
				return copy;
			}
			Dictionary<object, object> map = new Dictionary<object, object>();
			GameObject clone = CreateShells(source, map);
			foreach (KeyValuePair<object, object> pair in map.ToArray())
				if (pair.Key is Component && !(pair.Key is Transform))
					CopyFields(pair.Key, pair.Value, map);
			clone.name = source.name + "(Clone)";
			Transform t = clone.transform;
			t._localPosition = position ?? source.transform.position;
			t._localRotation = rotation ?? source.transform.rotation;
			t._localScale = source.transform.localScale;
			Loop.Activate(clone);
			return (Object)map[original];
		}

		static GameObject CreateShells(GameObject source, Dictionary<object, object> map)
		{
			GameObject go = new GameObject(source.name, false);
			go._activeSelf = source._activeSelf;
			go.tag = source.tag;
			go.layer = source.layer;
			map[source] = go;
			map[source.transform] = go.transform;
			go.transform._localPosition = source.transform._localPosition;
			go.transform._localRotation = source.transform._localRotation;
			go.transform._localScale = source.transform._localScale;
			foreach (Component c in source._components)
			{
				if (c is Transform || c == null) continue;
				Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
				copy._gameObject = go;
				if (c is Behaviour) ((Behaviour)copy)._enabled = ((Behaviour)c)._enabled;
				go._components.Add(copy);
				map[c] = copy;
			}
			foreach (Transform child in source.transform._children)
				CreateShells(child.gameObject, map).transform.SetParentRaw(go.transform);
			return go;
		}

		static IEnumerable<FieldInfo> SerializedFields(Type type)
		{
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Object) && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!f.IsInitOnly && !f.IsNotSerialized && (f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && !typeof(Delegate).IsAssignableFrom(f.FieldType))
						yield return f;
		}

		static void CopyFields(object from, object to, Dictionary<object, object> map)
		{
			foreach (FieldInfo f in SerializedFields(from.GetType()))
				f.SetValue(to, CopyValue(f.GetValue(from), map));
		}

		static object CopyValue(object v, Dictionary<object, object> map)
		{
			if (v == null) return null;
			Type t = v.GetType();
			if (v is Object) { object m; return map.TryGetValue(v, out m) ? m : v; }
			if (t.IsPrimitive || t.IsEnum || v is string || t.IsValueType) return v;
			if (t.IsArray)
			{
				Array a = (Array)v, copy = Array.CreateInstance(t.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) copy.SetValue(CopyValue(a.GetValue(i), map), i);
				return copy;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList copy = (IList)Activator.CreateInstance(t);
				foreach (object o in (IList)v) copy.Add(CopyValue(o, map));
				return copy;
			}
			if (t.IsSerializable && t.GetConstructor(Type.EmptyTypes) != null) return CopyOf(v, map);
			// A field whose class is not serializable, or has no parameterless constructor, is set
			// to null on the copy. This also overwrites any value its initializer gave. Unity
			// leaves such fields at the value the new instance was constructed with.
			return null;
		}

		static object CopyOf(object v, Dictionary<object, object> map)
		{
			object copy = Activator.CreateInstance(v.GetType(), true);
			CopyFields(v, copy, map);
			return copy;
		}
	}
}
