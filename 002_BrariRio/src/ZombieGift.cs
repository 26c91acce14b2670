/*
 * Flies a reward pickup from where it spawns to a fixed screen point. When it arrives, it credits
 * the resource and plays an add animation before handing the object back to ZombieFactory. Init
 * picks the target for the gift type and, for souls, also sets the image's orientation and scale;
 * SetPath then starts an iTween move. Box and gold gifts first bounce down 50 units, then
 * EndOfItweenOne flies them to the target. Souls take a curved path through a random waypoint, and
 * SetDirection turns the image on every update. Awake must run before Init, because Init uses
 * _image.
 */
using UnityEngine;

public class ZombieGift : MonoBehaviour
{
	public SpriteAnimation addAnimation;
	private ZombieGiftType _giftType;
	private SpriteAnimation _boxSmoke;
	private Vector3 _targetPosition;
	private int _amount;
	private GameObject _image;
	private Vector2 _lastPosition;
	private Vector3[] _path = new Vector3[2];

	private void Awake()
	{
		_image = base.transform.Find("Image").gameObject;
		// Runs when the add animation finishes and passes the object to the ZombieFactory destroy
		// method that matches its gift type.
		addAnimation.delegateSequenceEnd = delegate
		{
			addAnimation.gameObject.SetActive(false);
			if (_giftType == ZombieGiftType.box)
			{
				ZombieFactory.instance.DestroyGiftBox(base.gameObject);
			}
			else if (_giftType == ZombieGiftType.Soul)
			{
				ZombieFactory.instance.DestroyZombieSoul(base.gameObject);
			}
			else
			{
				ZombieFactory.instance.DestroyGiftGold(base.gameObject);
			}
		};
	}

	public void Init(ZombieGiftType giftType, int amount = 1)
	{
		// A zero amount is raised to one so every gift credits something; negative amounts pass
		// through unchanged.
		if (amount == 0)
		{
			amount = 1;
		}
		switch (giftType)
		{
		case ZombieGiftType.box:
			_targetPosition = new Vector3(285f, 214f, -171f);
			break;
		case ZombieGiftType.Soul:
		{
			_targetPosition = new Vector3(-49f, 216f, -171f);
			// This is integer division, so the scale moves in whole steps: 45 gives 1, 75 gives 2,
			// and 20 gives 0, which the clamp raises to 1.
			float scale = amount / 30;
			if (scale > 2f)
			{
				scale = 2f;
			}
			else if (scale < 1f)
			{
				scale = 1f;
			}
			// Points the image's up axis along the line from the target to the gift's current
			// position.
			_image.transform.up = base.transform.position - _targetPosition;
			_image.transform.localScale = new Vector3(scale, scale, 1f);
			break;
		}
		case ZombieGiftType.gold:
			_targetPosition = new Vector3(186f, 214f, -171f);
			break;
		}
		_image.SetActive(value: true);
		_amount = amount;
		_giftType = giftType;
		SetPath();
	}

	private void SetDirection()
	{
		// Points the image's up axis back toward the position recorded on the previous update,
		// then stores the current position for the next call.
		_image.transform.up = new Vector3(_lastPosition.x - _image.transform.position.x, _lastPosition.y - _image.transform.position.y, 0f);
		_lastPosition = new Vector2(_image.transform.position.x, _image.transform.position.y);
	}

	private void EndOfItweenOne()
	{
		iTween.MoveTo(base.gameObject, iTween.Hash("position", _targetPosition, "delay", 0.3f, "easetype", iTween.EaseType.easeInBack, "speed", 800, "oncomplete", "EndOfItweenTwo"));
	}

	private void EndOfItweenTwo()
	{
		// Halts any tween still running on the object before the arrival effects start.
		iTween.Stop(base.gameObject);
		_image.SetActive(value: false);
		addAnimation.gameObject.SetActive(value: true);
		addAnimation.Play();
		if (_giftType == ZombieGiftType.box)
		{
			GameGlobal.GiftBoxAdd(1);
		}
		else if (_giftType == ZombieGiftType.Soul)
		{
			GameGlobal.SpecialResourceAdd(_amount);
		}
		else
		{
			GameGlobal.GiftCoinAdd(_amount);
		}
		GamingUIControler.GetResource(_amount, _giftType);
	}

	private void SetPath()
	{
		float time = 0.8f;
		if (_giftType == ZombieGiftType.Soul)
		{
			time = 1.5f;
			// The soul path runs through a random waypoint within 200 units sideways and 80 units
			// vertically of the spawn point, then ends at the target. The tween is speed based, so
			// its duration depends on the path length.
			_path[0] = new Vector3(UnityEngine.Random.Range(base.transform.position.x - 200f, base.transform.position.x + 200f), base.transform.position.y + UnityEngine.Random.Range(-80, 80), base.transform.position.z);
			_path[1] = _targetPosition;
		}
		else
		{
			time = 0.8f;
			_path[0] = base.transform.position;
			_path[1] = new Vector3(base.transform.position.x, base.transform.position.y - 50f, base.transform.position.z);
		}
		if (_giftType == ZombieGiftType.Soul)
		{
			iTween.MoveTo(base.gameObject, iTween.Hash("path", _path, "easetype", iTween.EaseType.easeInCubic, "speed", 700, "onupdate", "SetDirection", "oncomplete", "EndOfItweenTwo"));
		}
		else
		{
			// Box and gold gifts drop 50 units with a bounce over 0.8 seconds, then EndOfItweenOne
			// starts the flight to the target.
			iTween.MoveTo(base.gameObject, iTween.Hash("path", _path, "easetype", iTween.EaseType.easeOutBounce, "time", time, "oncomplete", "EndOfItweenOne"));
		}
	}
}
