/*
 * Launcher that, once a second while any zombie of its type is active, takes a bullet from
 * bulletCreate, parents it here, aims it at the first active zombie and sets isstart so the bullet
 * flies on its own. With no target it rechecks each frame.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class DeviceShowBulletDart : MonoBehaviour {
	public DevicesType deviceType;
	public DeviceBulletCreater bulletCreate;
	
	private List<DeviceZombie> _zombieList;
	
	private List<DeviceZombie> zombieList{
		get { return DeviceZombieControl.instance.deviceZombieListDictionary[deviceType.ToString()]; }
	}
	void Awake () {
		
	}
	
	
	void OnEnable () {
		StartCoroutine("CreateBullet");
	}
	
	private IEnumerator CreateBullet () {
		while(true)	{
			bool hasTarget = false;
			int j;
			Vector3 targetPos = Vector3.zero;
			for(j = 0;j < zombieList.Count;j++){
				if(zombieList[j].gameObject.activeSelf){
					targetPos = zombieList[j].transform.position;
					hasTarget = true;
					break;
				}
			}
			
			if (hasTarget) {
				GameObject	bullet = bulletCreate.CreateBullet();
					if(!SoundManager.closeSound && !BackController.hasWindowOpen)
						this.gameObject.audio.Play();
				bullet.transform.parent = this.transform;
				// The spawn point is 40 units along the launcher's local y with a -3 z offset; the
				// rotation is cleared before aiming so up is set fresh.
				bullet.transform.localPosition = new Vector3(0, 40, -3);
	
				bullet.transform.localEulerAngles=new Vector3(0,0,0);
				bullet.transform.up =new Vector3( (targetPos - bullet.transform.position).x,(targetPos - bullet.transform.position).y,0);
				bullet.GetComponent<DeviceShowBullet>().isstart = true;
				yield return new WaitForSeconds(1.0F);
			}
			else {
				yield return 0;
			}
		}
	}
	
}
