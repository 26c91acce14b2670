/*
 * Trailing health bar: the LifeBottom child lags behind the life sprite's visible width and drains
 * toward it at half a unit per second.
 */
using UnityEngine;
using System.Collections;

public class HeroLifeBottom : MonoBehaviour {
	
	Sprite _life;
	Sprite life{
		get{
			if(_life == null){
				_life = GetComponent<Sprite>();
			}
			return _life;
		}
	}
	
	float currentPercent
	{
		get
		{
			return life.meshWrapper.Part.width;
		}
	}
	
	float _lastPercent = 1;
	
	Sprite _lifeBottom;
	Sprite lifeBottom{
		get{
			if(_lifeBottom == null){
				_lifeBottom = transform.Find("LifeBottom").GetComponent<Sprite>();
			}
			return _lifeBottom;
		}
	}
	
	/// <summary>
	/// Example: a drop from 1 to 0.6 takes about 0.8 s. If life rose instead, the loop is skipped
	/// and the width snaps up.
	/// </summary>
	IEnumerator LifeBottomControl(){
		while(lifeBottom.meshWrapper.Part.width >= currentPercent){
			lifeBottom.meshWrapper.Part = new Rect(0 , 0, lifeBottom.meshWrapper.Part.width - Time.deltaTime/2, 1);
			yield return true;
		}
		lifeBottom.meshWrapper.Part = new Rect(0 , 0, currentPercent, 1);
		_needToChange = false;
	}
	
	bool _needToChange = false;
	
	void Update () {
		if(currentPercent == 0){
			lifeBottom.gameObject.SetActive(false);
		}
		// The flag keeps a second coroutine from starting while one runs.
		if(lifeBottom.meshWrapper.Part.width != currentPercent && !_needToChange){
			_needToChange = true;
			StartCoroutine("LifeBottomControl");
		}	
	}
}
