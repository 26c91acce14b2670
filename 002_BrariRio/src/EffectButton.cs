/*
 * Swaps between a normal and a pressed image on touch-down and touch-up, using the inherited
 * touchableObject that the attribute requires.
 */
using UnityEngine;

[RequireComponent(typeof(TouchableObject))]
public class EffectButton : BaseMonoBehaviour 
{
	public GameObject normalTex;
	
	public GameObject pressTex;
	
	public void Awake()
	{
		touchableObject.SetDownEvent(w => {
			normalTex.SetActive(false);
			pressTex.SetActive(true);
		});
		touchableObject.SetUpEvent(w => {
			normalTex.SetActive(true);
			pressTex.SetActive(false);
		});
	}
}
