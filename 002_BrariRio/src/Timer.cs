/*
 * Counts whole seconds upward from a start value. The caller must call Update every frame. Once
 * the count passes the trigger, the timer stops and raises tick once.
 */
using UnityEngine;

public class Timer  {
	
	public delegate void EventHandler();
	public event EventHandler tick;
	
	private bool _tricking;
	private float _curTime;
	private float _timeCount;
	private float _triggerTime;
	
	public Timer(float currentTime,float second)
	{
		_curTime = currentTime;
		_triggerTime = second;
		_timeCount = 0;
	}
	
	public void Start()
	{
		_tricking = true;
	}
	
	public void Update()
	{
		if (_tricking && _curTime  <= _triggerTime)
		{
			
			_timeCount += Time.deltaTime ;
            // Any fraction of a second left over in the frame is dropped when the count resets.
            if (_timeCount >= 1)
			{
				_curTime ++;
				_timeCount = 0;
			}
			// With Timer(0, 3), tick fires when the count reaches 4, after about four seconds.
			if (_curTime > _triggerTime)
			{
				_tricking = false ;
				tick ();
			}
			
		}
	}

	public int remainTime 
	{
		get 
		{
			return (int)(_triggerTime -(int)_curTime);
		} 
	} 

	public void Stop()
	{
		_tricking = false;
	}
	
	public void Continue()
	{
		_tricking = true;
	}
	
	public void Restart()
	{
		_tricking = true;
		// This restarts from 0, not from the constructor's start value. Any partial second already
		// counted is kept.
		_curTime = 0;
		
	}
	
	public void ResetTriggerTime(float second)
	{
		_triggerTime = second;
	}

	public float curTime
	{
		get 
		{
			return _curTime;
		}
	}
}
