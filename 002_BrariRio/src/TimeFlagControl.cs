/*
 * Spins the flag about z and swaps its image between a normal and a red region. Red turns three
 * times faster.
 */
using UnityEngine;

public class TimeFlagControl:MonoBehaviour
{
	private Sprite _sprite;
	private Sprite sprite{
		get{
			if(_sprite==null){
				_sprite=GetComponent<Sprite>();
			}
			return _sprite;
		}
	}
	private float _rotateRate=-8;

	private void Awake()
	{
		ChangeToNormal();
	}

	public void ChangeToRed()
	{
		sprite.SetImageRegion(red);
		// The per-frame angle is fixed from this frame's deltaTime, then applied unchanged each
		// Update.
		_rotateRate=-300*Time.deltaTime;
	}

	public void ChangeToNormal()
	{
		sprite.SetImageRegion(normal);
		_rotateRate=-100*Time.deltaTime;
	}

	private void Update()
	{
		transform.Rotate(new Vector3(0,0,_rotateRate));
	}

	public TextureRegion red;
	public TextureRegion normal;
}
