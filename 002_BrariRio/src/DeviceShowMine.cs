/*
 * Mine that, once the first two zombies of its type are both within 50 units above it while its
 * body shows, deals 200 damage to every zombie in the list and plays an explosion. The body
 * returns 1 second after the explosion animation ends.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class DeviceShowMine : BaseMonoBehaviour {	

	public DevicesType deviceType;
	
	public GameObject body;
	public GameObject explosion;
	
	private List<DeviceZombie> _zombieList;
	
	private List<DeviceZombie> zombieList{
		get { 
			if (_zombieList == null)
				_zombieList = DeviceZombieControl.instance.deviceZombieListDictionary[deviceType.ToString()];
			return _zombieList; }
	}
	void Awake () {
		body.SetActive(true);
		explosion.SetActive(false);
	}

	IEnumerator BodyResume () {
		yield return new WaitForSeconds(1F);
		body.SetActive (true);
	}
	
	void Update () {
		// The list must hold at least two zombies, as indexes 0 and 1 are read every frame.
		if(zombieList[0].Position.y - Position.y < 50){
			if(zombieList[1].Position.y - Position.y < 50){
				if (zombieList[1].Position.y - Position.y < 50 && body.activeSelf) {
					for (int i = 0;i < zombieList.Count;i++) {
						zombieList[i].Hurt(200);
					}
					
					body.SetActive(false);
					explosion.SetActive(true);
					
					explosion.GetComponent<SpriteAnimation>().Play();
					explosion.GetComponent<SpriteAnimation>().delegateSequenceEnd = delegate(string name){
						explosion.SetActive (false);
						StartCoroutine("BodyResume");
					};
				}
			}
		}
	}
}
