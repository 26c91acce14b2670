/*
 * Turret that, once a second, turns its parent toward the first active zombie of its device type,
 * shows its fire effects and deals 60 damage. Each enable starts the coroutine; audio plays only
 * when sound is on and no window is open.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class DeviceShowBattery : MonoBehaviour {
	public DevicesType deviceType;
	public DeviceBulletCreater bulletCreate;
	
	private List<DeviceZombie> _zombieList;
	public List<GameObject> fireList;
	
	/// <summary>
	/// Looked up on every access from the shared per-type zombie table, so it reflects the list
	/// currently stored there; a missing key throws.
	/// </summary>
	private List<DeviceZombie> zombieList{
		get { return DeviceZombieControl.instance.deviceZombieListDictionary[deviceType.ToString()]; }
	}
	void Awake () {
		
	}
	
	void Start () {
		
	}
	
	void OnDisable () {
		this.gameObject.audio.Stop();
	}
	
	void OnEnable () {
		StartCoroutine("CreateBullet");
	}
	
	/// <summary>
	/// Aims at the first active zombie and damages that same zombie.
	/// </summary>
	private IEnumerator CreateBullet () {
		while(true)	{
			bool hasTarget = false;
			int j;
			for(j = 0;j < zombieList.Count;j++){
				if(zombieList[j].gameObject.activeSelf){
					hasTarget = true;
					break;
				}
			}
			
			if (hasTarget) {
				transform.parent.transform.localRotation = new Quaternion(0, 0, 0, 1);	
				transform.parent.up = new Vector3(zombieList[j].transform.position.x-transform.parent.position.x,zombieList[j].transform.position.y-transform.parent.position.y,0);
				for (int i=0; i<fireList.Count; i++) {
					fireList[i].SetActive(true);
				}
				if(zombieList.Count != 0){
					if(!SoundManager.closeSound && !BackController.hasWindowOpen)
						this.gameObject.audio.Play();
					zombieList[j].Hurt(60);
				}
				yield return new WaitForSeconds(1.0F);
			}
			else {
				// With no active zombie it checks again next frame instead of waiting a second.
				yield return 0;
			}
		}
	}
	
	void Update () {
	
	}
}
