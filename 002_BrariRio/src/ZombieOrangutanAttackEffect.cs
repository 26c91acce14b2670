/*
 * Shows an attack effect placed under a parent sprite animation. The effect starts hidden and
 * listens to the parent's mid-sequence events. It appears and plays on index 3 of any parent
 * sequence whose name contains "Attack", then hides again when its own sequence ends.
 */
using UnityEngine;

public class ZombieOrangutanAttackEffect : MonoBehaviour
{
	private SpriteAnimation _parentSpriteAnimaton;
	private SpriteAnimation _spriteAnimation;

	private SpriteAnimation parentSpriteAnimation
	{
		get
		{
			if (_parentSpriteAnimaton == null)
			{
				_parentSpriteAnimaton = base.transform.parent.GetComponent<SpriteAnimation>();
			}
			return _parentSpriteAnimaton;
		}
	}

	private SpriteAnimation spriteAnimation
	{
		get
		{
			if (_spriteAnimation == null)
			{
				_spriteAnimation = GetComponent<SpriteAnimation>();
			}
			return _spriteAnimation;
		}
	}

	private void OnDestroy()
	{
		// Unsubscribing stops the parent from calling MiddleAction on this destroyed component.
		parentSpriteAnimation.delegateSequenceMiddle -= MiddleAction;
	}

	private void Awake()
	{
		parentSpriteAnimation.delegateSequenceMiddle += MiddleAction;
		spriteAnimation.delegateSequenceEnd = delegate
		{
			spriteAnimation.gameObject.SetActive(false);
		};
		base.gameObject.SetActive(false);
	}

	private void MiddleAction(int index)
	{
		if (parentSpriteAnimation.currentSequenceName.Contains("Attack") && index == 3)
		{
			base.gameObject.SetActive(value: true);
			spriteAnimation.Play();
		}
	}
}
