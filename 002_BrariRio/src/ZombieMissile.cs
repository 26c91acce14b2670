/*
 * Moves a missile along a Bézier curve each frame until it drops below y = -200. At that point it
 * damages the hero, shakes the background, invokes delegateEnd and replaces itself with a pooled
 * explosion. Init must run first, since it builds the curve from the current position to a random
 * target at x = 0. Hurt lowers a life of 1; at zero the missile explodes early and removes itself
 * from ZombieSystemManager's missile list without hurting the hero. In both cases, ZombieFactory
 * destroys the explosion when its animation ends.
 */
using System;
using UnityEngine;

public class ZombieMissile : BaseMonoBehaviour
{
	public Action delegateEnd;
	private Vector2 _lastPosition;
	private Vector3 _targetPosition;
	private Bezier _bezier;
	private float _speedx = 0.01f;
	private float _speedy = 0.01f;
	private float _v;
	private int _index;
	private Vector3[] _path = new Vector3[3];
	private float _time;
	private float _deltaTime;
	private float _life = 1f;

	public void Init(int index)
	{
		_index = index;
		_v = 800f;
		_time = 0f;
		// The first step along the curve is 30% of the frame time at the moment Init runs.
		_deltaTime = Time.deltaTime * 0.3f;
		_targetPosition = new Vector3(0f, UnityEngine.Random.Range(-160, -200), -160f);
		_bezier = new Bezier(base.transform.position, _targetPosition, _targetPosition, _targetPosition);
	}

	private void Move()
	{
		if (base.transform.position.y >= -200f)
		{
			// The step grows every frame, so the missile speeds up along the curve.
			_deltaTime += Time.deltaTime / 100f;
			SetDirection();
			_time += _deltaTime;
			base.transform.position = _bezier.GetPointAtTime(_time);
		}
		else
		{
			End();
		}
	}

	public void SetDirection()
	{
		// Points the missile's up axis back toward the position it had on the previous frame.
		base.gameObject.transform.up = new Vector3(0f - base.transform.position.x + _lastPosition.x, (0f - base.transform.position.y + _lastPosition.y), 0f);
		_v += 100f;
		_lastPosition = new Vector2(base.transform.position.x, base.transform.position.y);
	}

	private void End()
	{
		// Reaching the bottom costs the hero 5 health, unlike being shot down through Hurt.
		GamingUIControler.HeroHurt(5f);
		BackgroundController.ShakeSmall();
		if (delegateEnd != null)
		{
			delegateEnd();
		}
		GameObject missileExplosion = ZombieFactory.instance.CreateMissileExplosion();
		missileExplosion.transform.position = new Vector3(base.gameObject.transform.position.x, base.gameObject.transform.position.y, base.gameObject.transform.position.z);
		ZombieFactory.instance.DestroyMissileFront(base.gameObject);
		missileExplosion.GetComponent<SpriteAnimation>().delegateSequenceEnd = delegate
		{
			ZombieFactory.instance.DestroyMissileExplosion(missileExplosion);
		};
	}

	private void CreateMissileExplosion()
	{
		GameObject missileExplosion = ZombieFactory.instance.CreateMissileExplosion();
		missileExplosion.transform.position = new Vector3(base.gameObject.transform.position.x, base.gameObject.transform.position.y, base.gameObject.transform.position.z);
		ZombieFactory.instance.DestroyMissileFront(base.gameObject);
		ZombieSystemManager.instance.zombieMissleList.Remove(this);
		missileExplosion.GetComponent<SpriteAnimation>().delegateSequenceEnd = delegate
		{
			ZombieFactory.instance.DestroyMissileExplosion(missileExplosion);
		};
	}

	public void Hurt(float hurt)
	{
		// Life starts at 1, so one hit of 1 or more destroys the missile at once.
		_life -= hurt;
		if (_life <= 0f)
		{
			CreateMissileExplosion();
		}
	}

	private void SetPath(Vector3 startPosition)
	{
		_path[0] = startPosition;
		Vector3 vector = new Vector3(UnityEngine.Random.Range(-50, 50), -210f, -100f);
		_path[1] = new Vector3((startPosition.x + vector.x) * 2f / 3f, (startPosition.y + vector.y) / 2f, -100f);
		_path[2] = vector;
	}

	private void Update()
	{
		Move();
	}
}
