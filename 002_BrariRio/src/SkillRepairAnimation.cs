/*
 * Rotates its object between 0 and 45 degrees on z in a spring ping-pong loop started at wake.
 */
using UnityEngine;
using System.Collections;

public class SkillRepairAnimation : MonoBehaviour {

	void Awake()
	{
		iTween.RotateTo(gameObject, iTween.Hash("rotation", new Vector3(0, 0 , 45), "easeType", iTween.EaseType.spring ,"loopType" ,"pingPong","time",0.5f ));
	}	

	
	
	/// <summary>
	/// Endless swing: rotate to 45 over 0.5 s, rotate back over 0.5 s, then hold 0.2 s before
	/// repeating.
	/// </summary>
	IEnumerator RecoverAnimation()
	{
		while(true)
		{
		iTween.RotateTo(gameObject, iTween.Hash("rotation", new Vector3(0, 0 , 45),"time",0.5f,"easetype",iTween.EaseType.linear ));
		yield return new WaitForSeconds(0.5f);
		iTween.RotateTo(gameObject, iTween.Hash("rotation", new Vector3(0, 0 , 0),"time",0.5f,"easetype",iTween.EaseType.linear ));
		yield return new WaitForSeconds(0.7f);
		}
	}
	
	void Update()
	{
		
	}
}
