/*
 * Laser turret that cycles 3 seconds of attack and 3 of rest. ControlAttack flips _isAttack and
 * Update reacts: when an attack begins it shows the laser and starts ControlBody to raise the top,
 * then spins the laser and damages nearby zombies, and when the attack ends it lowers everything
 * again. _isBegin marks that the current attack phase has been set up.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class DeviceShowBatteryLaser : MonoBehaviour {
	public DevicesType deviceType;
	
	public GameObject laser;
	public GameObject top;
	
	private float _angle;
	private float _lastTime;
	private bool _isBegin;
	private bool _isAttack;
	
	private List<DeviceZombie> _zombieList;
	
	private List<DeviceZombie> zombieList{
		get { return DeviceZombieControl.instance.deviceZombieListDictionary[deviceType.ToString()]; }
	}
	void Awake () {
		_isBegin = false;
		_lastTime = Time.time;
		_angle = -30;
		// The attack cycle begins at creation, with an attack phase first.
		StartCoroutine("ControlAttack");
	}
	
	
	void OnDisable () {
		this.gameObject.audio.Stop();
	}
	
	void OnMoveComplete() {
		laser.SetActive(true);
	}
	
	private IEnumerator ControlAttack(){
		while(true){
			_isAttack = true;
			yield return new WaitForSeconds(3F);
			_isAttack = false;
			yield return new WaitForSeconds(3F);
		}
	}
	
	private IEnumerator ControlBody(){
		while(true){
			if(!SoundManager.closeSound && !BackController.hasWindowOpen)
				this.gameObject.audio.Play();
			// Rises 12 units and shows the laser on completion; Update stops this when the attack
			// phase ends, 3 seconds later.
			iTween.MoveBy(top, iTween.Hash("amount",new Vector3(0,12,0),"time",1,"easetype", iTween.EaseType.linear, "oncomplete","OnMoveComplete","oncompletetarget",this.gameObject));
			yield return new WaitForSeconds(3);
			iTween.MoveBy(top, iTween.Hash("amount",new Vector3(0,-12,0),"time",1,"easetype", iTween.EaseType.linear, "oncomplete","OnMoveComplete","oncompletetarget",this.gameObject));
			yield return new WaitForSeconds(3);
		}
	}
	
	void Update () {
		if(_isAttack){
			if(!_isBegin){
				_isBegin = true;
				laser.SetActive(true);
				StartCoroutine("ControlBody");
			}
			if(_angle > 360)
				_angle = 0;			
			// The spin runs at 900 degrees per second, e.g. 15 degrees per frame at 60 frames per
			// second; the wrap above keeps the angle near 0 to 360.
			_angle += 15 * 60 * Time.deltaTime;
			laser.transform.up = new Vector3(Mathf.Cos(_angle * Mathf.Deg2Rad),Mathf.Sin(_angle * Mathf.Deg2Rad),0);
			// Damage lands at most once per second: 200 to each active zombie within 110 units of
			// the laser, measured in x and y.
			if(Time.time - _lastTime > 1){
				for (int i = 0; i < zombieList.Count;i++) {
					DeviceZombie zombie = zombieList[i];
					if(zombie.gameObject.activeSelf == true && (Vector2.Distance(zombie.Position,laser.transform.position) < 110)){
						zombie.Hurt(200);
					}
				}
				_lastTime = Time.time;
			}
				
		}
		else{
			// Runs once per attack phase ending; it stops the body, lowers the top by the 12 units
			// it rose and hides the laser.
			if(_isBegin){
				StopCoroutine("ControlBody");
				iTween.Stop(top);
				iTween.MoveBy(top,iTween.Hash("amount",new Vector3(0,-12,0),"time",.5F,"easetype",iTween.EaseType.linear));
				_isBegin = false;
				laser.SetActive(false);
			}
		}
	}
}
