/*
 * Defines empty Awake and Update hooks, so attaching it adds no behaviour.
 */
using UnityEngine;

public class Flames : MonoBehaviour {
    void Awake() {
    }
	
	void Update () {
    }
}
