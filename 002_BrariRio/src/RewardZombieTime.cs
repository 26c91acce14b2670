/*
 * Shows a timed reward countdown. Show slides the panel down 80 units over 0.7 s, and iTween's
 * oncomplete message calls EndOfShow, which starts TimeCountDown. Each unpaused frame shows the
 * whole seconds left and shrinks the progress bar to the remaining fraction. The digits are hidden
 * once the time drops below zero.
 */
using UnityEngine;
using System.Collections;

public class RewardZombieTime : MonoBehaviour 
{	
	private Sprite _progress;	
	private NumberCreater _time;
	
	private float _startTime;
	private float _currenTime;		
	private int _lastTime;
	
	private Sprite progress
	{
		get 
		{
			if (_progress == null)
				_progress = transform.Find("ProgessBar/Progress").GetComponent<Sprite>();
			return _progress;
		}	
	}
	
	private NumberCreater time
	{
		get 
		{
			if (_time == null)
				_time = transform.Find("Time").GetComponent<NumberCreater>();
			return _time;
		}	
	}
	
	public void ShowProgress(float percent)
	{
        // percent is the visible width fraction of the bar, where 1 shows the full bar.
        progress.meshWrapper.Part = new Rect(0, 0, percent, 1);
	}
	
	public void Show(float startTime)
	{
        this.gameObject.SetActive(true);
		
		_startTime = startTime;
		_currenTime = startTime;
		_lastTime = (int)startTime;
		transform.position = new Vector3(0, 290, -200);
		iTween.MoveBy(gameObject, iTween.Hash("y", -80, "easetype", iTween.EaseType.easeOutCubic, "time", 0.7f, "oncomplete", "EndOfShow"));
	}
	
	// start the count
	private void EndOfShow()
	{
		StartCoroutine("TimeCountDown");
	}
	
	private IEnumerator TimeCountDown()
	{
		while (_currenTime >= 0)
		{
			// While the game is paused, the loop yields without subtracting time, so the countdown
			// freezes.
			if(Time.timeScale == 0)
				yield return true;
			else
			{
				time.ShowValue((int)_currenTime);
				// This makes the last fraction of a second read as 0.
				if (_currenTime <= 0.04f)
				{
					time.ShowValue(0);
				}
				if ((int)_currenTime != _lastTime)
				{
					// The check uses the previous second. With a start of 30, the change from 10
					// to 9 is the first to turn the digits red and pulse them.
					if(_lastTime <= 10)
                    {
                        _time.SetColor(new Color(1, 0, 0, 1));
						StartCoroutine(AnimationForCoroutine.AnimationOnItweenScale(time.gameObject, 0.8f, 1.0f, 0.5f, null));
                    }
						
					_lastTime = (int)_currenTime;
				}
	
				ShowProgress(_currenTime/_startTime);
                _currenTime -= Time.deltaTime;
				yield return true;
			}		
		}
		// The loop exits only after the time goes negative, so the last frame can show 0.
		time.gameObject.SetActive(false);
	}
}
