/*
 * Slowing machine whose top bobs from Awake. Each frame Update halves the speed and animation rate
 * of nearby zombies of its type, then restores them and destroys them once they pass 40 units
 * below it. When the list holds exactly three zombies with the middle one active, that one is
 * destroyed and removed first.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class DeviceShowMachineSlow : BaseMonoBehaviour {
	public GameObject water;
	public GameObject top;
	RectMesh _mesh;
	
	public DevicesType deviceType;
	
	private int _flag;
	private SpriteAnimation _acidSpriteAnimation;
	
	private List<DeviceZombie> _zombieList;
	
	private List<DeviceZombie> zombieList{
		get { return DeviceZombieControl.instance.deviceZombieListDictionary[deviceType.ToString()]; }
	}
	private SpriteAnimation acidSpriteAnimation{
		get { 
			if (_acidSpriteAnimation == null) {
				_acidSpriteAnimation = water.GetComponent<SpriteAnimation>();
			}
			return _acidSpriteAnimation; 
		}
	}
	
	void Awake(){
		// The top moves 10 units on a half-second ping-pong loop.
		iTween.MoveBy(top,iTween.Hash("y",10,"easeType",iTween.EaseType.linear,"loopType","pingPong","time",.5F));
		_flag=1;
	}
	
	void OnDisable () {
		this.gameObject.audio.Stop();
	}
	
	void OnEnable () {
		if(!SoundManager.closeSound && !BackController.hasWindowOpen)
			this.gameObject.audio.Play();
	}
	
	private IEnumerator AppearWater(){
		if(!SoundManager.closeSound && !BackController.hasWindowOpen)
			this.gameObject.audio.Play();
			
		water.SetActive (true);
		_mesh = water.GetComponent<RectMesh> ();
		_mesh.Color=new Color(1,1,1,0);
		yield return StartCoroutine(AnimationForCoroutine.RectMeshFadeIn(water.transform,2.0f,0,1));
		
		acidSpriteAnimation.Play();		
	}
	
	void Update () {
		if(zombieList.Count == 3 && zombieList[1].gameObject.activeSelf == true){
			DeviceZombieControl.instance.DestroyZombie(zombieList[1].deviceType,zombieList[1]);
			zombieList.Remove(zombieList[1]);
		}
		for(int i = 0; i < zombieList.Count; i++){
			if(zombieList[i].gameObject.activeSelf == true){
				// The speed-20 check slows each zombie only once: speed 20 becomes 10 and frame
				// duration doubles.
				if(Mathf.Abs(zombieList[i].Position.y - Position.y) < 80 && zombieList[i].speed == 20){
					zombieList[i].speed = 10;
					zombieList[i].GetComponent<SpriteAnimation>().frameDuration *= 2;
				}
				if(zombieList[i].Position.y - Position.y < -40){
					// Speed and frame duration are put back before the zombie is handed to
					// DestroyZombie.
					zombieList[i].speed = 20;
					zombieList[i].GetComponent<SpriteAnimation>().frameDuration /= 2;
					DeviceZombieControl.instance.DestroyZombie(zombieList[i].deviceType,zombieList[i]);
					zombieList.Remove(zombieList[i]);
				}		
			}
		}
	}
}
