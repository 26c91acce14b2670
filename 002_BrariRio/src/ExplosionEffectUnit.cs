/*
 * Drives one explosion fragment along a frame-by-frame arc and then a short dying jitter. Init
 * randomises the launch, and ParabolicMove moves the fragment by a fixed step per frame rather
 * than scaling it by frame time.
 */
using UnityEngine;
using System.Collections;


public class ExplosionEffectUnit : MonoBehaviour 
{	
	public bool isRight;
	public float V = 4;
	
	private float _Vx;
	private float _Vy;
	private float _ground;
	private float _v;
	
	private float _g;
	private int _count;
	


	private void Awake () 
	{
		Init ();
	
	}
	
	public void Init()
	{
		// Number of jitter frames left once the fragment has landed; the coroutine ends when it
		// reaches zero.
		_count = 18;
		// For example, V = 4 gives gravity 0.8 per frame, a horizontal speed of 0.8 to 2.8, and a
		// launch speed of 4 to 9.6 upward.
		_g = V / 5;
		_v = 2;
		if (isRight)
			_Vx = V * UnityEngine.Random.Range (0.2f,0.7f);
		else
			_Vx = -V * UnityEngine.Random.Range (0.2f,0.7f);

		transform.localPosition = new Vector3 (0f, 0f, 0f);
		_Vy =V*2 * UnityEngine.Random.Range (0.5f,1.2f);


		// The landing height is read after the local reset, so it falls between 40 below and 10
		// above the reset position.
		_ground = UnityEngine.Random.Range(transform.position.y - 40, transform.position.y + 10);

		StartCoroutine ("ParabolicMove");
	}
	
	
	private IEnumerator ParabolicMove()
	{
		while (_count > 0)
		{
			// The fragment only lands while falling, so a ground level above the start does not
			// stop it on the way up.
			if (transform.position.y <= _ground && _Vy < 0)
			{
				int v = UnityEngine.Random.Range(1,4);
				
				// Even counts move up and odd counts move down by _v. The odd step also shrinks _v
				// by 0.3, so the bounce dies out.
				if (_count % 2 == 0)
				{
					transform.Translate (_Vx / 10, _v, 0f);
				}
				else
				{
					transform.Translate (_Vx / 10, -_v, 0f);
					if (_v > 0)
						_v -= 0.3f;
				}

				_count --;
			}
			else 
			{
				transform.Translate (_Vx, _Vy, 0f);
				_Vy -= _g ; 
				
			}
			yield return true;
		}
	}
	
}
