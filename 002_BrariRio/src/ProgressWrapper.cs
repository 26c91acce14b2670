/*
 * Draws a level progress bar LINE_LENGTH units wide, split into a normal and a final wave section,
 * with a marker at the split and a flag that glides toward current progress. Other code drives it
 * through the static SetProgress and InitialKeyWave. These reach RefreshTime and Init through
 * static events that each bar joins in Awake and leaves in OnDestroy. flagMove steps the flag
 * every 0.1 s. Boss missions hide the bar and join nothing.
 */
using UnityEngine;
using System;
using System.Collections;

public class ProgressWrapper:MonoBehaviour
{
	private const int LINE_LENGTH=320;
	private GameObject _middle;
	private GameObject _normalWaveWrapper;
	private GameObject _finalWaveWrapper;
	private GameObject _timeFlag;
	private GameObject _point;

	private float _lastPercent;
	private float _currentPercent;
	private float _flagPercent;
	private float _finalPercent;

	private float startTime;
	private int currentTime;

	private GameObject middle{
		get{
			if(_middle==null){
				_middle=transform.Find("Lines/Middle").gameObject;
			}
			return _middle;
		}
	}

	private GameObject normalWaveWrapper{
		get{
			if(_normalWaveWrapper==null){
				_normalWaveWrapper=transform.Find("NormalWave").gameObject;
			}
			return _normalWaveWrapper;
		}
	}

	private GameObject finalWaveWrapper{
		get{
			if(_finalWaveWrapper==null){
				_finalWaveWrapper=transform.Find("FinalWave").gameObject;
			}
			return _finalWaveWrapper;
		}
	}

	private GameObject timeFlag{
		get{
			if(_timeFlag==null){
				_timeFlag=transform.Find("TimeFlag").gameObject;
			}
			return _timeFlag;
		}
	}

	private GameObject point{
		get{
			if(_point==null){
				_point=transform.Find("Point1").gameObject;
			}
			return _point;
		}
	}

	private void Awake()
	{
		if(GameGlobal.currentSeries==MissionSeriesType.Boss_Mission){
			gameObject.SetActive(false);
			return;
		}
		// Unity calls Start again before the first frame, which only repeats this reset.
		Start();
		_delegateOnProgress+=RefreshTime;
		_delegateOnInitKey+=Init;
		StartCoroutine(flagMove());
	}

	public void Start()
	{
		startTime=0;
		RefreshTime(0);
	}
		
	private void Init(float percent)
	{
		_lastPercent=0f;
		 _finalPercent=percent;
		// percent is where the final wave begins. With 0.75, the normal wave covers the first 0.75
		// of the bar and the marker sits at -160 + 0.75 × 320 = 80.
		normalWaveWrapper.GetComponent<RectMesh>().Part=new Rect(0f,0,percent,1f);
		finalWaveWrapper.GetComponent<RectMesh>().Part=new Rect(percent,0,1,1);
		point.transform.localPosition=new Vector3(-LINE_LENGTH/2f+percent*LINE_LENGTH,22.8f,-5);
		timeFlag.transform.localPosition=new Vector3(-LINE_LENGTH/2,timeFlag.transform.localPosition.y,-5);
	}

	private void RefreshTime(float percent)
	{
		// On a new value, the flag's current position becomes the start of the step. With the flag
		// at 0.2 and progress 0.5, flagMove adds 0.03 per tick and arrives in about 1 s.
		if(_currentPercent!=percent)
		{
			_currentPercent=percent;
			_lastPercent=_flagPercent;
			if(_flagPercent<_currentPercent){
			}
			// Past the final-wave point, _finalPercent becomes 0, which flagMove treats as no cap.
			if(_currentPercent>_finalPercent)
			{
				_finalPercent=0;
			}
		}
	}

	IEnumerator flagMove(){
		int count=0;
		// A progress value above 1 ends this loop.
		while(_currentPercent<=1){
			timeFlag.transform.localPosition=new Vector3(-LINE_LENGTH/2+LINE_LENGTH*_flagPercent+1,timeFlag.transform.localPosition.y,-5f);
			if(_flagPercent<_currentPercent){
				_flagPercent+=(_currentPercent-_lastPercent)/10;
			}
			// A step can overshoot, so the flag is clamped to the final-wave point while that is
			// nonzero, or else to 1.
			if(_flagPercent>_finalPercent&&_finalPercent!=0)
			{
				_flagPercent=_finalPercent;
			}else if(_flagPercent>1){
				_flagPercent=1;
			}

			yield return new WaitForSeconds(0.1f);				
		}
	}

	/// <summary>
	/// These are static, so one call reaches every subscribed bar without a reference to it.
	/// </summary>
	private static event Action<float> _delegateOnInitKey;
	private static event Action<float> _delegateOnProgress;

	public static void SetProgress(float percent)
	{
		if(_delegateOnProgress!=null)
		{
			_delegateOnProgress(percent);
		}
	}

	public static void InitialKeyWave(float percent)
	{
		if(_delegateOnInitKey!=null)
		{
			_delegateOnInitKey(percent);
		}
	}

	private void OnDestroy()
	{
		_delegateOnProgress-=RefreshTime;
		_delegateOnInitKey-=Init;
	}
}
