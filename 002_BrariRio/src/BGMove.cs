/*
 * Lets the player drag a background with one finger, lets it coast after release, and keeps it
 * covering the screen. Awake registers touch handlers on the TouchableObject. Touch down stops any
 * coasting and records a start sample. Touch move translates by the finger delta. Touch up starts
 * moveAfterUp with the motion since the last sample, and also starts scaleAfterUp. Every movement
 * ends in AttackBoundary, which clamps against screen bounds and a background size that are cached
 * lazily, with zero meaning "not yet computed".
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

public class BgMove : MonoBehaviour
{
    private const float K = 2f;
    private const float FORCE_ACCELERATION = 15;
    private const float F = 10f;
    private const float f = 10f;
	/// <summary>
	/// Above speed 1, moveAfterUp lowers the speed each frame by startV/M, that is one fortieth of
	/// the speed at release.
	/// </summary>
	private const float M = 40;
    private float _left;
    private float _right;
    private float _bottom;
    private float _top;
    private Vector3 _screen;
    private float _acceleration;
    private float _v;
    private float _vx;
    private float _vy;
	private float _bgWidth;
	private float _bgHight;
	private float _distanceToBoundary;
	private TouchableObject _touchObject;
	private Rectangle _rectangle;

	private TouchableObject touchObject
	{
		get
		{
			if(_touchObject == null)
			{
				_touchObject = GetComponent<TouchableObject>();
			}
			return _touchObject;
		}
	}

	private float bgWidth
	{
		get
		{
			if(_bgWidth == 0)
			{
				_bgWidth = rectangle.Size.x ;
			}
			// Only the unscaled size is cached, and each read multiplies by the current
			// localScale, so the clamp follows the shrinking done by scaleAfterUp.
			return _bgWidth * transform.localScale.x;
		}
	}

	private float bgHight
	{
		get
		{
			if(_bgHight == 0)
			{
				_bgHight = rectangle.Size.y;
			}
			return _bgHight * transform.localScale.y;
		}
	}

	private Rectangle rectangle
	{
		get
		{
			if(_rectangle == null)
			{
				_rectangle = GetComponent<Rectangle>();
			}
			return _rectangle;
		}
	}
	private float left
	{
		get
		{
			if(_left == 0)
			{
				_left = -screen.x -77.5f;
			}
			return _left;
		}
	}

	private float right
	{
		get
		{
			if(_right == 0)
			{
				_right = screen.x + 77.5f;

			}
			return _right;
		}
	}

	private float bottom
	{
		get
		{
			if(_bottom == 0)
			{
				_bottom = -screen.y;
			}
			return _bottom;
		}
	}

	private float top
	{
		get
		{
			if(_top == 0)
			{
				_top = screen.y - 107;
			}
			return _top;
		}
	}

	private Vector3 screen
	{
		get
		{
			if(_screen == Vector3.zero)
			{
				_screen = SingletonMonoBehaviour<Camera2D>.instance.camera.ScreenToWorldPoint(new Vector3(Screen.width,Screen.height,0));
			}
			return _screen;
		}
	}

	private Vector2 _lastPosion;
	private float _lastTime;
	private Vector2 _speed;
	private bool _canMove;
	private bool _canScale;
	private bool _isScale;
	private float _lastScale;
	private float _scale;
	private int _status;
	private Vector3 _lastPosition;

	void Awake()
	{
		touchObject.SetDownEvent((TouchWrapper w) =>
		                         {
			_lastPosion = w.downPosition;
			_lastTime = Time.time;
			// Clearing _canMove ends a running moveAfterUp loop, so touching the background stops
			// its coasting.
			_canMove = false;
			_canScale = true;
			_isScale = false;
			_distanceToBoundary =5f;
		});

		touchObject.SetUpEvent((TouchWrapper w) =>
		                       {
			Vector2 _distance = w.position - _lastPosion;
			float _deltaTime = Time.time - _lastTime;
			_canMove = true;
			_canScale = false;
			_lastScale = 0;
			
			if(!_isScale)
			{
				StartCoroutine(moveAfterUp(_distance.x,_distance.y,_deltaTime));
			}
			StartCoroutine("scaleAfterUp");
		});

		touchObject.SetMoveEvent((TouchWrapper w) => {
			
			// The sample is renewed every 0.35 s, so the release velocity is measured from a
			// recent point rather than from where the drag began.
			if(Time.time - _lastTime >0.35f)
			{
				_lastTime = Time.time;
				_lastPosion = w.position;
			}
			_canMove = true;
			_speed = w.deltaPosition;
			if(!_isScale)
			{
				transform.Translate(_speed.x,_speed.y,0);
			}
			AttackBoundary ();
		});
	}

	/**
	 * 自动场景移动
	 * @param vx 上一次移动x方向
	 * @param vy 上一次移动y方向
	 * @param deltaTime  上一次移动的间隔（时间）
	 * **/
	IEnumerator moveAfterUp(float vx,float vy,float deltaTime)
	{
		float L =Mathf.Sqrt(vy*vy +vx* vx);
		// A release with no net motion gives L = 0, so nothing coasts and the direction is never
		// divided by zero.
		if(L!= 0)
		{
			// Speed is distance per second divided by 100, applied once per frame along the unit
			// direction (vx/L, vy/L). For example, 300 units in 0.5 s gives _v = 6. It then drops
			// by 0.15 per frame until it reaches 1 after 34 frames, and by 0.04 per frame for 25
			// more frames.
			_v = Mathf.Sqrt(vx* vx +vy*vy)/deltaTime/100;
			float startV = _v;
			
			while(_v>0 && _canMove)
			{
				if(_v <=1)
				{
					_acceleration =0.04f;
				}
				else
				{
					_acceleration =  startV/M;
				}
				transform.Translate(_v*(vx/L),_v*(vy/L),0);
				AttackBoundary ();
				_v -= _acceleration;
				if(_v <=0)
				{
					_v =0;
				}
				yield return true;
			}
		}
	}

	private void AttackBoundary()
	{
		// Each test keeps one edge of the background beyond its screen bound: the left edge (x -
		// width/2) may not pass right of left, the right edge may not pass left of right, and the
		// same holds for bottom and top.
		if(transform.position.x - bgWidth/2 > left )
		{
			transform.position = new Vector3(left + bgWidth/2,transform.position.y,transform.position.z);
		}
		if(transform.position.x + bgWidth/2 < right)
		{
			transform.position = new Vector3(right - bgWidth/2,transform.position.y,transform.position.z);
		}
		if(transform.position.y - bgHight/2 > bottom)
		{
			transform.position = new Vector3(transform.position.x,bottom + bgHight/2,transform.position.z);
		}
		if(transform.position.y + bgHight/2 < top)
		{
			transform.position = new Vector3(transform.position.x,top - bgHight/2,transform.position.z);
		}
	}

	/**
	 * 返回两个手指距离的变化速率
	 * */
	private float Scaling()
	{
		if(TouchWrapper.currentTouchCount > 1 && _canScale)
		{
			float x = TouchWrapper.GetTouchPositionByIndex(0).x - TouchWrapper.GetTouchPositionByIndex(1).x;
			float y = TouchWrapper.GetTouchPositionByIndex(0).y - TouchWrapper.GetTouchPositionByIndex(1).y;
			// A _lastScale of zero, set again by the up handler, marks the first sample of a
			// pinch; the ratio is then 1, so the result is 0. Later calls return the relative
			// change since the previous call: a finger gap going from 100 to 110 returns 0.1.
			if(_lastScale == 0)
			{
				_lastScale = Mathf.Sqrt(Mathf.Abs(x*x)+Mathf.Abs(y*y));
				_lastPosition = new Vector3((TouchWrapper.GetTouchPositionByIndex(0).x + TouchWrapper.GetTouchPositionByIndex(1).x)/2,
				                            (TouchWrapper.GetTouchPositionByIndex(0).y + TouchWrapper.GetTouchPositionByIndex(1).y)/2,0);
			}
			_isScale = true;
			_scale = Mathf.Sqrt(Mathf.Abs(x*x)+Mathf.Abs(y*y))/_lastScale-1;
			_lastScale = Mathf.Sqrt(Mathf.Abs(x*x)+Mathf.Abs(y*y));
			return _scale;
		}
		return 0;
	}

	private float deltaScale;
	private Vector3 deltaPosition;
	private void Update()
	{
	}

	IEnumerator scaleAfterUp()
	{
		// Shrinks the scale by 0.01 per frame until x is at most 2; a scale already at or below 2
		// is left as it is.
		while(transform.localScale.x > 2f)
		{
			transform.localScale -= new Vector3(.01f,.01f,0);
			yield return true;
		}
	}
}
