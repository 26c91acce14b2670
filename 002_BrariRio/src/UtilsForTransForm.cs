/*
 * Sets a single world-position axis, or the local x scale, while keeping the other components. It
 * also reads a position as a 2D vector.
 */
using UnityEngine;


public class UtilsForTransform
{
	public static void SetZ (GameObject obj, float z)
	{
		obj.transform.position = new Vector3 (obj.transform.position.x, obj.transform.position.y, z);
	}

	public static void SetX (GameObject obj, float x)
	{
		obj.transform.position = new Vector3 (x, obj.transform.position.y, obj.transform.position.z);
	}

	/// <summary>
	/// The world z coordinate is dropped.
	/// </summary>
	public static Vector2 GetPosition(GameObject obj)
	{
		return new Vector2(obj.transform.position.x,obj.transform.position.y);
	}
	
	public static void SetLocalScaleX(Transform transform, float x)
	{
		transform.localScale = new Vector3 (x, transform.localScale.y, transform.localScale.z);
	}
}
