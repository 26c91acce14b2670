/*
 * Launcher that fires one missile at a time at the first zombie of its type, when that zombie's
 * distance exceeds 20. The explosion callback deals 1000 damage and clears _isAttack, so the next
 * Update fires again.
 */
using UnityEngine;
using System.Collections.Generic;

public class DeviceShowMissile : BaseMonoBehaviour {
	public DevicesType deviceType;
	
	public DeviceMissileBullet missile;
	
	private bool _isAttack;
	
	void OnDisable () {
		missile.gameObject.SetActive(false);
		this.gameObject.audio.Stop();
	}
	
	void OnEnable () {
		_isAttack = false;
	}
	
	private List<DeviceZombie> zombieList{
		get { return DeviceZombieControl.instance.deviceZombieListDictionary[deviceType.ToString()]; }
	}
	void Attack () {
		if (zombieList.Count > 0 && zombieList[0].distance > 20) {
			_isAttack = true;
			missile.gameObject.SetActive(true);
			if(!SoundManager.closeSound && !BackController.hasWindowOpen)
				this.gameObject.audio.Play();
			// Each shot the missile restarts 35 units below the launcher, and SetTarget builds its
			// path from there.
			missile.transform.localPosition = new Vector3(0,-35,-5);
			missile.SetTarget(zombieList[0].transform.localPosition);
			missile.delegateExplosion = delegate(){
					if(!SoundManager.closeSound && !BackController.hasWindowOpen)
						missile.gameObject.audio.Play();
					zombieList[0].Hurt(1000);
					_isAttack = false;
				};
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(!_isAttack){
			Attack();
		}
	}
}
