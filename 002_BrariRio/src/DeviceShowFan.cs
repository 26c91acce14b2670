/*
 * Fan that slows zombies of its type to speed 4 once they come within 120 units above it. When
 * they are closer still, it destroys them and removes them from the shared table. Its sound plays
 * while enabled.
 */
using UnityEngine;
using System.Collections.Generic;

public class DeviceShowFan : BaseMonoBehaviour {
	public DevicesType type;
	
	private float _normalSpeed;
	
	private List<DeviceZombie> _zombieList;
	private List<int> _statusList;
	
	private List<DeviceZombie> zombieList{
		get { return DeviceZombieControl.instance.deviceZombieListDictionary[type.ToString()]; }
	}
	/// <summary>
	/// Created on first use with three zero entries, one per zombie slot; Update indexes it by each
	/// zombie's position in the list.
	/// </summary>
	private List<int> statusList{
		get 
		{ 
			if (_statusList == null) {
				_statusList = new List<int>();
				for(int i = 0; i < 3; i++){
					_statusList.Add(0);
				}
			}
			return _statusList; 
		}
	}
	
	void OnDisable () {
		this.gameObject.audio.Stop();
	}
	
	void OnEnable () {
		if(!SoundManager.closeSound && !BackController.hasWindowOpen)
			this.gameObject.audio.Play();
	}
	
	private void SlowDownZombie(DeviceZombie zombie){
		zombie.speed = 4;
	}
	float _endY;
	// Update is called once per frame
	void Update () {
		for(int i = 0; i < zombieList.Count; i++){
			if(statusList[i] == 0 && zombieList[i].gameObject.activeSelf == true){
				if(zombieList[i].Position.y - Position.y < 120){
					_statusList[i] = 0;
					SlowDownZombie(zombieList[i]);
				}
			}
		}
		for (int i = 0; i < zombieList.Count; i++) {
			if(zombieList[i].gameObject.activeSelf == true){
				// The zombie at index 1 is taken out 80 units above the fan, the others at 30.
				if(i == 1){
					_endY = 80;
				}
				else{
					_endY = 30;
				}
				if(zombieList[i].Position.y - Position.y < _endY){
					
					DeviceZombieControl.instance.DestroyZombie(zombieList[i].deviceType,zombieList[i]);
					DeviceZombieControl.instance.deviceZombieListDictionary[zombieList[i].deviceType].Remove(zombieList[i]);
					_statusList[i] = 0;
				}
			}
		}	
	}
}
