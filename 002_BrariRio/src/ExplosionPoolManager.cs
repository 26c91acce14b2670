/*
 * Keeps one pool of explosions and one of hit effects, both built in Awake from the prefabs, and
 * publishes itself through instance until it is destroyed. Each Create call gets an element
 * through GetFree, moves it to the given position and starts it through its own component.
 */
using UnityEngine;
using Lantevan.Base;

/// <summary>
/// Scene object that reuses explosion and hit effects; an effect that has switched itself off is
/// taken back for the next request.
/// </summary>
public class ExplosionPoolManager : MonoBehaviour
{
	public static ExplosionPoolManager instance;

	public GameObject prefabExplosion;
	public GameObject prefabHitCollision;

	private Pool<GameObject> _explosions;
	private Pool<GameObject> _hitCollisions;

	void Awake()
	{
		instance = this;
		_explosions = new Pool<GameObject>(() => Instantiate(prefabExplosion) as GameObject);
		_hitCollisions = new Pool<GameObject>(() => Instantiate(prefabHitCollision) as GameObject);
	}

	void OnDestroy()
	{
		instance = null;
	}

	public void CreateExplosion(Vector3 position, float radius, bool needCircle = true)
	{
		GameObject explosion = GetFree(_explosions);
		explosion.transform.position = position;
		explosion.GetComponent<BigExplosion>().Initial(radius, needCircle);
	}

	public void CreateHitCollision(Vector3 position, bool needCircle)
	{
		GameObject hit = GetFree(_hitCollisions);
		hit.transform.position = position;
		hit.GetComponent<CircleCollisionView>().Play(needCircle);
	}

	private GameObject GetFree(Pool<GameObject> pool)
	{
		// FindAll builds a separate list first, so freeing elements inside ForEach does not change
		// the busy list while it is being walked.
		pool.BusyList.FindAll(effect => !effect.activeSelf).ForEach(pool.FreeElement);
		return pool.GetFreeElement();
	}
}
