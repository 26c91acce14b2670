/*
 * Drives a beam-gun laser effect through a static instance. SetGunData places and tints the flash,
 * and LaserHitAnimation aims the beam at a hit point and grows it. SetLaserLength and ResetLength
 * share the _percent field with it, which is a fraction of the 670-unit full beam length.
 */
using System.Collections;
using UnityEngine;

public class BeamGunAnimation : MonoBehaviour
{
	public GameObject laserWrapper;

	public GameObject headAnimation;

	public Bullet bullet;

	public Sprite flash;

	public static BeamGunAnimation  instance ;

	private float _percent;

	private float _length=670;

	void Awake()
	{
		instance = this;
		// The instance is stored before the object is hidden, so callers can reach it while it is
		// inactive.
		gameObject.SetActive(false);
	}

	public void SetGunData(GunType type,float range)
	{
		transform.localPosition =new Vector3(0,40,5);
		transform.localRotation =Quaternion.Euler(Vector3.zero);
		flash.transform.localScale = new Vector3(range/50, 2, 1);
		switch (type)
		{
			case GunType.Hydra:
			flash.meshWrapper.Color =new Color32 (0, 255, 255, 255);
				break;
			default:
			flash.meshWrapper.Color =new Color32 (255, 255, 255, 255);
				break;
		}
	}



	public IEnumerator LaserHitAnimation(Vector2 p)
	{
		Vector2 bottomPos = new Vector2 (transform.position.x, transform.position.y);
		float lenth = Vector2.Distance (p, bottomPos);
		transform.up = p - bottomPos;
		// Example: a hit 335 units away gives 0.5, so from 0 the beam grows by 0.1 every 0.01 s
		// and then snaps to the exact ratio; if _percent already starts at or above the ratio, the
		// loop is skipped.
		while (_percent < lenth / _length)
		{
			_percent += 0.1f;
			flash.meshWrapper.Part = new Rect (0, 0, 1, _percent);
			yield return new WaitForSeconds(0.01f);
		}
		flash.meshWrapper.Part = new Rect (0, 0, 1, lenth / _length);
	}

	public void SetLaserLength(Vector2 p)
	{
		Vector2 bottomPos = new Vector2 (transform.position.x, transform.position.y);
		float lenth = Vector2.Distance (p, bottomPos);
		_percent=lenth/ _length;
	}

	public void ResetLength()
	{
		laserWrapper.transform.localScale= new Vector3(1,_percent,1);
		headAnimation.transform.localPosition =new Vector3(0,_length*_percent,-1);
		_percent = 1;
	}

	void OnDestroy()
	{
		instance = null;
	}
}
