/*
 * Registers the current activity with ImmersiveMode when this component awakes.
 */
using UnityEngine;

public class ImmersiveModeInitializer : MonoBehaviour {

	void Awake(){
		ImmersiveMode.AddCurrentActivity();
	}
}
