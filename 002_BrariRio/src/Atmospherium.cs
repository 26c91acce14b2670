/*
 * Keeps a light hidden until zombie creation first starts, then grows it in and makes it flicker.
 */
using UnityEngine;
using System.Collections;

public class Atmospherium : MonoBehaviour
{
	public GameObject lightWrapper;
	
	void Awake()
	{
		lightWrapper.transform.localScale = new Vector3(1, 0, 1);
	}
	
	/// <summary>
	/// Adds 0.05 to the y scale each frame, so it opens in roughly 20 frames; only after that does
	/// Update start the random x flicker.
	/// </summary>
	IEnumerator StartAnimation()
	{
		while(lightWrapper.transform.localScale.y<1)
		{
			lightWrapper.transform.localScale += new Vector3(0, 0.05f, 0);
			yield return 0;
		}
		_flag = true;
	}
	
	bool _isTrigger ;
	bool _flag;
	
	void Update()
	{
		if(!_isTrigger && ZombieSystemManager.instance.isZombieCreateing)
		{
			_isTrigger = true;
			StartCoroutine(StartAnimation());
		}
		if(_isTrigger && _flag)
		{
			lightWrapper.transform.localScale = new Vector3(Random.Range(0.8f,1.0f), 1, 1);
		}
	}
}
