using UnityEngine;

/// <summary>
/// Makes a new bullet for a device showcase at its own place; the bullet destroys itself.
/// </summary>
public class DeviceBulletCreater : MonoBehaviour
{
	public GameObject prefabBullet;

	public GameObject CreateBullet()
	{
		return Instantiate(prefabBullet, transform.position, transform.rotation) as GameObject;
	}
}
