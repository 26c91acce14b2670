/*
 * Plays the boss's overheat sequence as a chain of sprite animations: the body's end starts the
 * smoke, the smoke's end starts the doctor's Ready clip, and Ready's end starts Hot. After the
 * second doctor end, ColorChange pulses every cached child RectMesh red until four pulses finish,
 * then raises delegateEndOfHot. SetVisible(true) restarts the chain, and ResetData clears the
 * counters and the tint.
 */
using UnityEngine;
using System.Collections;

public class Boss2hot : BaseMonoBehaviour 
{
	private SpriteAnimation _body;
	
	private SpriteAnimation _smoke;
	private SpriteAnimation _doctor;
	
	private int _doctorcount;
	
	void Awake()
	{
		_body = transform.Find("Boss2hotBody").GetComponent<SpriteAnimation>();
		_smoke = transform.Find("Boss2HotSmoke").GetComponent<SpriteAnimation>();
		_doctor = transform.Find("Boss2HotDoctor").GetComponent<SpriteAnimation>();

		_body.gameObject.SetActive(false);
		_smoke.gameObject.SetActive(false);
		_doctor.gameObject.SetActive(false);

		
		
		_body.delegateSequenceEnd = (string body)=>
		{
			_body.Stop();
			
			_smoke.gameObject.SetActive(true);
			_smoke.Play();
		};
		
		_smoke.delegateSequenceEnd = (string smoke)=>
		{
			_smoke.gameObject.SetActive(false);
			_doctor.gameObject.SetActive(true);
			_doctor.Play("Ready");
		};
		
		_doctor.delegateSequenceEnd = (string doctorname)=>
		{
			SoundManager.GetInstance().Play("boss2_breathe");
			
			if (doctorname == "Ready")
			{
				_doctor.Play("Hot");
				
				
			}
			
			_doctorcount ++;
			// Count 1 is the Ready end and count 2 the first Hot end, so the tinting starts only
			// once; later ends only add to the count.
			if (_doctorcount == 2)
			{
				StartCoroutine("ColorChange");
			}

			
		};		
	}
	

	RectMesh[] _childrenRectMeshs;
	RectMesh[] childrecRectMeshs
	{
		get
		{
			if (_childrenRectMeshs == null)
			{
				// Built once on first use, and GetComponentsInChildren without includeInactive
				// leaves out components on objects that are inactive at that moment.
				_childrenRectMeshs = gameObject.GetComponentsInChildren<RectMesh>();		
			}
			return _childrenRectMeshs;
		}
	}
	
	float _color = 1;
	float _deltaColor = 0.1f;
	
	int _hotCount;
	IEnumerator ColorChange()
	{

		// Green and blue step by 0.1 every 0.1 s, from 1 down to about 0 and back, so one pulse
		// takes about 2 s and four take about 8 s.
		while (hotCount < 4)
		{
			
			foreach (var temp in childrecRectMeshs)
			{
				temp.Color = new Color(1, _color, _color, 1);
			}
			
			if (_color >= 1)
			{
				_deltaColor = -0.1f;
			}
			
			if (_color <= 0)
			{
				_deltaColor = 0.1f;	
				_hotCount ++;
				
			}			
			
			_color += _deltaColor;
			yield return new WaitForSeconds(0.1f);
		}
		
		
		if (delegateEndOfHot != null)
		{
			delegateEndOfHot();
		}
		
	}
	
	public int hotCount
	{
		get
		{
			return _hotCount;	
		}
	}
	
	public System.Action delegateEndOfHot;
	private void ResetData()
	{
		_hotCount = 0;
		_doctorcount = 0;
		_color = 1;
		
		foreach (var temp in childrecRectMeshs)
		{
			temp.Color = new Color(1, 1, 1, 1);
		}		
	}
	
	public void SetVisible(bool isvisible)
	{
		gameObject.SetActive(isvisible);
		if (isvisible)
		{
			_body.gameObject.SetActive(isvisible);
			_body.Play();
			
			_smoke.gameObject.SetActive(!isvisible);
			_doctor.gameObject.SetActive(!isvisible);
			
			ResetData();
		}
	}
}
