/*
 * Static helpers for rectangle overlap, recursive walks over a GameObject's hierarchy, changes to
 * 2D position, and a process-wide counter for ids.
 */
using UnityEngine;
using System.Collections.Generic;

public static class Utils {
	public static Rect Intersects(Rect r1, Rect r2){
		var left = Mathf.Max(r1.xMin, r2.xMin);
		var right = Mathf.Min(r1.xMax,r2.xMax);
		var bottom = Mathf.Max(r1.yMin,r2.yMin);
		var top = Mathf.Min(r1.yMax,r2.yMax);
		// Touching edges count as overlap and give a zero-width rect, while separate rects give an
		// empty rect at the origin.
		if (left > right || bottom > top) {
			return new Rect(0,0,0,0);
		}
		
		return Rect.MinMaxRect (left, bottom, right, top);
	}
	
	public static bool isIntersects (Rect r1, Rect r2){
		var left = Mathf.Max(r1.xMin, r2.xMin);
		var right = Mathf.Min(r1.xMax,r2.xMax);
		var bottom = Mathf.Max(r1.yMin,r2.yMin);
		var top = Mathf.Min(r1.yMax,r2.yMax);
		if (left > right || bottom > top) {
			return false;
		}
		
		return true;
	}
	
	public static void GetComponentsInChildren<T>(GameObject obj, List<T> ret) where T:Component
	{
		if(obj == null)
		{
			Debug.Log("error!");
		}

		var u = obj.GetComponent<T>();
		if(u != null)
		{
			ret.Add(u);
		}
		// Depth-first: each object's own component is added before its children's, in child order.
		for(int i=0;i<obj.transform.childCount;++i)
		{
			GetComponentsInChildren(obj.transform.GetChild(i).gameObject,ret);
		}
	}
	
	public static bool Between(float value, float min, float max)
	{
		if (value < min ) return false;
		if (value > max ) return false;
		return true;
	}

	/// <summary>
	/// Calls Invoke with no delay on the first component of the given type that is a MonoBehaviour,
	/// starting with this object and then its children recursively.
	/// </summary>
	public static void Traversal(this GameObject obj,System.Type type ,string functionName,bool includeSelf = true)
	{
		if(includeSelf){
			var comp = obj.GetComponent(type) as MonoBehaviour;
			if(comp != null){
				comp.Invoke(functionName, 0);
			}
		}

		for (int i=0;i<obj.transform.GetChildCount(); ++i) {
			Traversal(obj.transform.GetChild(i).gameObject, type, functionName, true);	
		}
	}

	public static void Traversal(this Transform root,System.Action<Transform> action ,bool includeSelf = true)
	{
		if(includeSelf){
			action(root);
		}
		
		for (int i=0;i<root.GetChildCount(); ++i) {
			Traversal(root.GetChild(i), action, true);	
		}
	}

	public static void Move(this GameObject obj, float dx, float dy)
	{
		obj.transform.position += new Vector3 (dx, dy, 0);
	}

	public static void SetPosition(this GameObject obj,Vector2 pos)
	{
		// Keeps the existing z, so only x and y change.
		obj.transform.position = new Vector3 (pos.x, pos.y, obj.transform.position.z);
	}
	public static void SetLocalPosition(this GameObject obj,Vector2 pos)
	{
		obj.transform.localPosition = new Vector3 (pos.x, pos.y, obj.transform.localPosition.z);
	}

	private static int lastUUID = 0;

	/// <summary>
	/// Ids that pair a reply with its request: each call in this process gets the next number.
	/// </summary>
	public static uint getLongUUID()
	{
		// Interlocked makes the increment atomic across threads. The int wraps to negative past
		// int.MaxValue, and the cast to uint keeps the values distinct until a full cycle.
		return (uint)System.Threading.Interlocked.Increment(ref lastUUID);
	}
}
