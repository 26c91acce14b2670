/*
 * Projectile that, once isstart is set, moves 400 units per second along its own up axis, tests
 * each zombie of its type against a box around that zombie, and destroys itself after about 200
 * updates. Init clears the start flag and the update count.
 */
using UnityEngine;
using System.Collections.Generic;

public class DeviceShowBullet : BaseMonoBehaviour {
	private int count;
	public bool isstart;
	
	public DevicesType deviceType;
	
	private bool _isCollision;
	private List<DeviceZombie> _zombieList;
	
	private List<DeviceZombie> zombieList{
		get {
			if (_zombieList == null)
				_zombieList = DeviceZombieControl.instance.deviceZombieListDictionary[deviceType.ToString()];
			return _zombieList; }
	}
	
	public void Init () {
		isstart =false;
		count = 0;
	}
	
	void Update () {
		if(isstart) {
			this.transform.Translate(0,4 * Time.deltaTime * 100,0);
			for (int i = 0; i < zombieList.Count;i++) {
				DeviceZombie zombie = zombieList[i];
				float h = zombie.rectangle.Size.y - 40;
				float w = zombie.rectangle.Size.x;
				// _isCollision limits a bullet to one hit; the first overlap sets it even when
				// that zombie is inactive, and later overlaps pass without damage.
				if (CheckCollision(zombie.Position, h, w) && !_isCollision) {
					if (zombie.gameObject.activeSelf == true) {
						zombie.Hurt(60);
					}
					_isCollision = true;
				}
			}
			// count is checked before it is incremented, so destruction is requested on the 202nd
			// moving update.
			if (count > 200){
				DestroyObject(this.gameObject);
			}
			count++;
		}
	}
	
	private bool CheckCollision(Vector2 p, float w, float h)
	{
		if (this.Position.x > p.x - w / 2)
		{
			if (this.Position.x < p.x + w / 2)
			{
				if (this.Position.y > p.y - h / 2)
				{
					if (this.Position.y < p.y + h / 2)
					{
						return true;
					}
				}
			}
		}
		return false;
	}
}
