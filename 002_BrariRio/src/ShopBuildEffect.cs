/*
 * Makes the shop building blink by swapping two child lights, Light_0 and Light_1, every 0.2 s.
 * Each light is lit for half of a 0.4 s cycle, and the loop never ends while the coroutine runs.
 */
using UnityEngine;
using System.Collections;

public class ShopBuildEffect : MonoBehaviour
{
	private GameObject _light0;
	private GameObject light0{
		get{
			if(_light0==null){
				_light0=transform.Find("Light_0").gameObject;
			}
			return _light0;
		}
	}

	private GameObject _light1;
	private GameObject light1{
		get{
			if(_light1==null){
				_light1=transform.Find("Light_1").gameObject;
			}
			return _light1;
		}
	}

	void Awake()
	{
		light0.SetActive(true);
		light1.SetActive(false);
		StartCoroutine("lightControl");
	}

	IEnumerator lightControl()
	{
		while (true)
		{
			light0.SetActive(true);
			light1.SetActive(false);
			yield return new WaitForSeconds(0.2f);
			light0.SetActive(false);
			light1.SetActive(true);
			yield return new WaitForSeconds(0.2f);

		}
	}
}
