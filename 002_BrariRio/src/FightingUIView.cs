/*
 * Component with empty Awake and Update hooks; it does nothing at runtime.
 */
using UnityEngine;

public class FightingUIView : MonoBehaviour
{
	
	void Awake ()
	{
	}
	
	void Update ()
	{
	
	}
}
