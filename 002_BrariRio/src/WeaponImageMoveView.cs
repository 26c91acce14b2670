/*
 * Bobs the object along local y between -deltaX and +deltaX, with a small x drift scaled by _k.
 */
using System;
using UnityEngine;

public class WeaponImageMoveView : BaseMonoBehaviour
{
	public GameObject bg;

	public int deltaX = 10;
	private float _flag = 1;
	private int _delta = 1;

	public bool play = true;
	private float _k = 0.5f;

	void Awake()
	{
	
	}

	void FixedUpdate()
	{
		if (!play)
		{
			return;
		}
		// Past a bound, _flag steps by 0.1 per tick from 1 toward -1 or back. At each bottom turn,
		// _k is re-rolled to a magnitude between 0.3 and 0.8 with its sign flipped.
		if (transform.localPosition.y > deltaX)
		{
			if(_flag <= -0.9f)
			{
				_flag = -1;
			}
			else
			{
				_flag -= 0.1f;
			}
		}
		else if(transform.localPosition.y < -deltaX)
		{
			if(_flag >= 0.9f)
			{
				if (_k > 0)
				{
					_k = UnityEngine.Random.Range(0.3f, 0.8f);
				}
				else
				{
					_k = UnityEngine.Random.Range(-0.8f, -0.3f);
				}
				_k = -_k;
				_flag = 1;
			}
			else
			{
				_flag += 0.1f;
			}
		}

		// Each tick moves the object up to 0.1 on y and up to 0.08 on x.
		transform.localPosition += new Vector3( (_flag * 0.1f) * _k, _flag * 0.1f, 0);
	}
}
