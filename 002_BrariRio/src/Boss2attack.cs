/*
 * Drives the boss's two-stage special attack from its SpriteAnimation callbacks, with _i counting
 * how many times the main sequence has ended since SetVisible(true). In stage 0, frame 3 shows the
 * left and right effects, and the first sequence end swaps them for the lightning-gather
 * animation. In stage 1, frame 8 plays the shoot sound and raises delegateCreateLighting, and the
 * next sequence end hides the gather and raises delegateEndOfAttack.
 */
using UnityEngine;
public class Boss2attack : BaseMonoBehaviour 
{
	private GameObject _effectLeft;
	private GameObject _effectRight;
	private GameObject _lightningGather;
	private SpriteAnimation _spriteAnimation;
	
	public System.Action delegateEndOfAttack;
	public System.Action delegateCreateLighting;
	
	/// <summary>
	/// Removes the middle-frame handler that Awake added with +=, so the animation no longer calls
	/// into this destroyed component.
	/// </summary>
	void OnDestroy()
	{
		_spriteAnimation.delegateSequenceMiddle -= MiddleAction; 		
	}
	
	void Awake()
	{

		_spriteAnimation = GetComponent<SpriteAnimation>();
		_effectLeft = transform.Find("Boss2attackeffectleft").gameObject;
		_effectRight = transform.Find("Boss2attackeffectright").gameObject;
		_lightningGather = transform.Find("Boss_2_lightninggather").gameObject;
		
		_effectLeft.SetActive(false);
		_effectRight.SetActive(false);
		_lightningGather.SetActive(false);
		
		

		_spriteAnimation.delegateSequenceMiddle += MiddleAction; 
		// Assigned with =, so this replaces any other end handler on the animation; _i advances
		// after every end, and from 2 onward neither branch runs.
		_spriteAnimation.delegateSequenceEnd = (name)=>
		{
			if (_i == 0)
			{
				_effectLeft.SetActive(false);
				_effectRight.SetActive(false);
				
				_lightningGather.SetActive(true);
				SoundManager.GetInstance().Play("boss2_save_energy");
				_lightningGather.GetComponent<SpriteAnimation>().Play();	
			}
			if (_i == 1)
			{
				_lightningGather.SetActive(false);
				
				if (delegateEndOfAttack != null)
				{
					delegateEndOfAttack();
				}	
			}
			
			_i ++;	
		};
	}
	
	void HideEffect()
	{
		_effectLeft.SetActive(false);
		_effectRight.SetActive(false);
		_lightningGather.SetActive(false);		
	}
	
	void ShowEffect()
	{
		// Restarting at stage 0 lets each new attack show the side effects again and fire the
		// lightning once.
		_i = 0;
		_spriteAnimation.Play();
	}
	
	int _i;
	void MiddleAction(int index)
	{
		if (_i == 0 && index == 3)
		{
			_effectLeft.SetActive(true);
			_effectRight.SetActive(true);
		}
		
		
		if (_i == 1 && index == 8)//创造闪电
		{
			SoundManager.GetInstance().Play("boss2_shoot");
			
			if (delegateCreateLighting != null)
			{
				delegateCreateLighting();
			}
		}
	}
	
	/// <summary>
	/// Sets the visible.
	/// 大招
	/// </summary>
	/// <param name='isVisible'>
	/// Is visible.
	/// </param>
	public void SetVisible(bool isVisible)
	{
		gameObject.SetActive(isVisible);
		if (isVisible)
		{
			
			SoundManager.GetInstance().Play("boss2_save_energy");
			HideEffect();	
			ShowEffect();
		}
	}
}
