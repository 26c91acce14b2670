/*
 * Moves the walking boss and fires its missiles. Awake places it at (200, 400, 0) and tweens it
 * 300 down over 7 s with the front-facing sprite; when that ends, it switches to the side sprite,
 * and Update walks it back and forth between x = -200 and 200. While it walks sideways, TimeWait
 * keeps waiting until the boss is near the middle, then raises delegateShowHot every third time
 * and delegateWalkStop otherwise. Missile tries a volley every 4 s while the object is active.
 */
using UnityEngine;
using System.Collections;

public class Boss2walk : BaseMonoBehaviour 
{
	public GameObject PrefabBossMissle;
	private GameObject _walkFront;
	private GameObject _walkSide;
	
	private SpriteAnimation _walkSideSpriteAnimation;
	private SpriteAnimation _walkFrontSpriteAnimation;
	
	private SpriteAnimation _smokeLeft;
	private SpriteAnimation _smokeRight;
	
	private BossMissile _missileLeft;
	private BossMissile _missileRight;
	
	private bool _isWalkSide;
	
	private bool _isvisible;
	
	
	public System.Action delegateWalkStop;
	public System.Action delegateShowHot;
	
	void Awake()
	{
		_walkFront = transform.Find("Boss2walkvertical").gameObject;
		_walkSide = transform.Find("Boss2walkhorizontal").gameObject;
		
		_smokeLeft = transform.Find("Boss_missile_smokeLeft").GetComponent<SpriteAnimation>();
		_smokeRight = transform.Find("Boss_missile_smokeRight").GetComponent<SpriteAnimation>();
		
		// PrefabBossMissle must be assigned before Awake runs; the two missiles are instantiated
		// with no parent, so they are not children of the boss.
		_missileLeft = ((GameObject)Instantiate(PrefabBossMissle)).GetComponent<BossMissile>();
		_missileRight = ((GameObject)Instantiate(PrefabBossMissle)).GetComponent<BossMissile>();
		
		_walkFrontSpriteAnimation = _walkFront.transform.Find("Boss2walkfront").GetComponent<SpriteAnimation>();
		_walkSideSpriteAnimation = _walkSide.transform.Find("Boss2walkside").GetComponent<SpriteAnimation>();
		
		_walkSide.SetActive(false);
		
		_smokeLeft.gameObject.SetActive(false);
		_smokeRight.gameObject.SetActive(false);
		
		_missileLeft.SetVisible(false);
		_missileRight.SetVisible(false);
		
		transform.position = _startPosition;
		WalkFront();
		
		_walkFrontSpriteAnimation.delegateSequenceMiddle += PlayWalkSound;
		_walkSideSpriteAnimation.delegateSequenceMiddle += PlayWalkSound;
	}
	
	void OnDisable()
	{
		// Deactivation stops this object's coroutines, so the flag is cleared here; otherwise a
		// stopped TimeWait would leave it true and Update would never start another.
		_isTimeWaiting = false;
	}
	
	void OnDestroy()
	{
		_walkFrontSpriteAnimation.delegateSequenceMiddle -= PlayWalkSound;
		_walkSideSpriteAnimation.delegateSequenceMiddle -= PlayWalkSound;
	}
	
	private void WalkFront()
	{
		
		iTween.MoveBy(gameObject, iTween.Hash("y", -300,  "easetype", iTween.EaseType.linear, "time", 7,
					"oncomplete", "EndOfWalkFront"));
	}
	
	void PlayWalkSound(int index)
	{
		// Plays the step sound on animation frames 0, 4, 8 and so on.
		if (index % 4 == 0)
		{
			SoundManager.GetInstance().Play("boss2_walk", 0.7f);	
		}
	}
	
	private void ChangeStatus()
	{
		if (_speed > 0)
		{
	
			_walkSideSpriteAnimation.Play("Walk_right");
		}
		else
		{
			_walkSideSpriteAnimation.Play("Walk_left");
		}
	}
	
	/// <summary>
	/// Sets the visible.
	/// </summary>
	/// <param name='isVisible'>
	/// Is visible.
	/// </param>
	public void SetVisible(bool isVisible)
	{
		gameObject.SetActive(isVisible);
		_isvisible = isVisible;
		
		if (isVisible)
		{
			StartCoroutine("Missile");		
		}
	}
	
	
	/// <summary>
	/// Ends the of walk front.
	/// 变化为右下角
	/// </summary>
	void EndOfWalkFront()
	{
		_walkFront.SetActive(false);

		_walkSide.SetActive(true);
		_isWalkSide = true;
		_isvisible = true;
		
		StartCoroutine("Missile");
	}
	
	void ShowMissile()
	{

		// Random.Range with ints returns 0 to 99, so values 51 to 99 skip the volley and 0 to 50
		// fire it, about a 51% chance.
		if (Random.Range(0, 100) > 50)
		{
			return;	
		}		
		
		_smokeLeft.gameObject.SetActive(true);
		_smokeRight.gameObject.SetActive(true);	
		
		// Assigned with =, so repeated volleys replace these handlers rather than stack them.
		_smokeLeft.delegateSequenceEnd = (string name)=>
		{
			_smokeLeft.gameObject.SetActive(false);
		};
		
		_smokeRight.delegateSequenceEnd = (string name)=>
		{
			_smokeRight.gameObject.SetActive(false);
		};
		
		SoundManager.GetInstance().Play("boss2_missile");
		_missileLeft.Show(_smokeLeft.transform.position, new Vector3(0, -160, -160));

		_missileRight.Show(_smokeRight.transform.position, new Vector3(0, -160, -160));
	}
	
	IEnumerator Missile()
	{
		while(true)
		{
			yield return new WaitForSeconds(4);
			ShowMissile();
		}
	}
		
	Vector3 _startPosition = new Vector3(200, 400, 0);
	float _speed = -1;
	
	/// <summary>
	/// 完成一次移动
	/// </summary>
	/// <returns>
	/// The wait.
	/// </returns>
	int _count;
	bool _isTimeWaiting;
	IEnumerator TimeWait()
	{
		yield return new WaitForSeconds(5);
		
		// After the 5 s wait, the loop holds until x is within -180 to 180, so the callbacks fire
		// only near the centre of the walk.
		while (transform.position.x > 180 || transform.position.x < -180)
		{
			yield return new WaitForSeconds(0.1f);
		}

		
		_count ++;
		// As _count goes 1 to 6, the third and sixth calls raise delegateShowHot and the rest
		// raise delegateWalkStop.
		if (_count % 3 == 0)
		{
			// 显示炮台
			if (delegateShowHot != null)
			{
				delegateShowHot();
			}
		}
		else
		{
			if (delegateWalkStop != null)
			{
				delegateWalkStop();
			}

		}
		_isTimeWaiting = false;
		
		
	}
	
	void Update()
	{
		if (_isvisible)
		{
			if (_isWalkSide)
			{

				
				// Past either edge, the boss is moved back onto it, its direction is reversed and
				// the side clip is switched; for example, at x = 203 the shift is -3.
				if (transform.position.x < -200 || transform.position.x > 200)
				{		
					
					
					if (transform.position.x > 200)
					{
						transform.Translate(new Vector3(-transform.position.x + 200, 0, 0));
					}
					
					if (transform.position.x < -200)
					{
						transform.Translate(new Vector3(-transform.position.x - 200, 0, 0));
					}
					
					_speed = -_speed;
					ChangeStatus();
				}
				
				// _speed is -1 or 1, so the boss moves 30 units per second.
				transform.Translate(_speed *Time.deltaTime * 30, 0, 0);	
				
				
				// This runs every frame, so a new TimeWait coroutine starts only when none is
				// already running while the boss walks sideways.
				if (!_isTimeWaiting)
				{
					_isTimeWaiting = true;
					StartCoroutine("TimeWait");
				}
			}
			
		}
	}
	
}
