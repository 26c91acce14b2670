/*
 * Spins the object about z at 2 * 100 = 200 degrees per second, whatever the frame rate.
 */
using UnityEngine;

public class Circle : MonoBehaviour 
{
	void Update () 
	{
		transform.Rotate(new Vector3(0, 0, 2 * Time.deltaTime * 100));
	}
}
