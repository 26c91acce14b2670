/*
 * Moves a soul along a cubic Bézier curve whose control points lie 100 units above the start and
 * the target. The soul speeds up every frame, and ZombieFactory destroys it once the curve
 * parameter reaches 1. Init must run before the first Update.
 */
using UnityEngine;

public class ZombieSoul : MonoBehaviour
{
	private Bezier _bezier;
	private float _time;
	private float deltaTime;
	private bool _arriveTarget;

	public void Init(Vector3 startPosition, Vector3 targetPosition)
	{
		_arriveTarget = false;
		_time = 0f;
		deltaTime = Time.deltaTime * 0.3f;
		_bezier = new Bezier(startPosition, new Vector3(targetPosition.x, startPosition.y + 100f, 0f), new Vector3(startPosition.x, targetPosition.y + 100f, 0f), targetPosition);
	}

	private void Move()
	{
		if (!_arriveTarget)
		{
			deltaTime += Time.deltaTime * 2f / 100f;
			_time += deltaTime;
			if (_time >= 1f)
			{
				// Clamping to exactly 1 makes the equality check below succeed, so the soul is
				// destroyed at the target.
				_time = 1f;
			}
			base.transform.position = _bezier.GetPointAtTime(_time);
		}
		if (_time == 1f)
		{
			ZombieFactory.instance.DestroyZombieSoul(base.gameObject);
		}
	}

	private void Update()
	{
		Move();
	}
}
