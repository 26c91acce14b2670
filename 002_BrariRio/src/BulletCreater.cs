using UnityEngine;
using Lantevan.Base;

/// <summary>
/// Fires pooled copies of prefabBullet from its own position. A bullet that switches itself off
/// is reused by a later shot.
/// </summary>
public class BulletCreater : BaseMonoBehaviour
{
	/// <summary>Aim of the device bullets, set by the owner before each shot.</summary>
	public Vector2 V;

	public GameObject prefabBullet;

	/// <summary>Gun bullets by GunCategory, index category - 1.</summary>
	public GameObject[] categoryBullets;

	private Pool<GameObject> _pool;

	public void GetBulletPrefab(GunCategory category)
	{
		prefabBullet = categoryBullets[(int)category - 1];
		_pool = null;
	}

	/// <summary>
	/// The bullet takes the creator's rotation, so a gun turns the creator to spread its shots.
	/// </summary>
	public GameObject CreateBullet()
	{
		if (_pool == null)
		{
			_pool = new Pool<GameObject>(() => Instantiate(prefabBullet) as GameObject);
			_pool.WhenBusy = bullet => bullet.SetActive(true);
		}
		_pool.BusyList.FindAll(bullet => !bullet.activeSelf).ForEach(_pool.FreeElement);

		GameObject b = _pool.GetFreeElement();
		b.transform.position = transform.position;
		b.transform.rotation = transform.rotation;
		return b;
	}

	/// <summary>
	/// A device's creator need not turn with its head, so the bullet is aimed along V.
	/// </summary>
	public void CreateDeviceBullet(float damage)
	{
		GameObject b = CreateBullet();
		b.transform.up = V;
		b.GetComponent<BulletOfBattery>().SetDamage(damage, Position);
	}
}
