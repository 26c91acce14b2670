/*
 * Freezing machine whose body bobs for 1.5 seconds after each enable, then starts the lightning
 * animation. Every frame, zombies of its type within 80 units above it are stopped for 5 seconds,
 * and those more than 70 below are destroyed and removed. _statusList records per list slot
 * whether that zombie has been frozen.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class DeviceShowMachineStop : BaseMonoBehaviour {
	public SpriteAnimation lightning;
	public SpriteAnimation lightBlue;
	public SpriteAnimation lightningBegin;
	public SpriteAnimation lightPoint;
	
	public DevicesType deviceType;
	
	Vector3 _originalPosition;
	
	public GameObject body;
	private float _t;
	private float _originalTime;
	private int _flag;
	private bool _start;
	private bool _isAwake;
	
	private List<DeviceZombie> _zombieList;
	private List<int> _statusList;
	
	private List<DeviceZombie> zombieList{
		get { return DeviceZombieControl.instance.deviceZombieListDictionary[deviceType.ToString()]; }
	}
	void Awake () 
	{
		// The starting body position is stored so OnEnable can put the bobbing body back.
		_originalPosition=body.transform.localPosition;
		_isAwake=true;
		Init();
	}
	
	private void Init () 
	{
		_t = Time.time;
		_flag=1;
		_originalTime = Time.time;
		_start=false;
		lightningBegin.gameObject.SetActive(false);
		lightning.gameObject.SetActive(false);
		_statusList = new List<int>();
		for(int i = 0; i < 3;i++){
			_statusList.Add(0);
		}
	}
	
	void OnEnable () {
		Init();
		if(_isAwake)
			body.transform.localPosition = _originalPosition;
	}
	
	void OnDisable () {
		this.gameObject.audio.Stop();
	}
	
	IEnumerator StopZombie(DeviceZombie z){
		float lastSpeed = z.speed;
		z.speed = 0;
		yield return new WaitForSeconds(5);
		z.speed = lastSpeed;
	}
	
	private void StopZombie () {
		for(int i = 0; i < zombieList.Count;i++){
			// A slot marked 1 is not frozen again, so each zombie is stopped once per slot.
			if(_statusList[i] == 0 && zombieList[i].gameObject.activeSelf == true){
				if(zombieList[i].Position.y - Position.y < 80){
					_statusList[i] = 1;
					StartCoroutine(StopZombie(zombieList[i]));
				}
			}
		}
	}
	
	void BeginAnimation () {
		if(!SoundManager.closeSound && !BackController.hasWindowOpen)
			this.gameObject.audio.Play();
		lightningBegin.gameObject.SetActive(true);
		lightning.gameObject.SetActive(true);
		lightningBegin.Play();
		lightningBegin.delegateSequenceEnd = delegate(string name){
			lightning.Play();
			lightningBegin.gameObject.SetActive(false);
		};
	}
	
	void Update () {
		if(!_start){
			if(Time.time - _t >0.5F)
			{
				// Direction flips every half second, moving the body at 20 units per second up,
				// then down, about 10 units each way.
				_flag*=-1;
				_t = Time.time;
			}
			body.transform.Translate(new Vector3(0,20 * _flag * Time.deltaTime,0));
			if(Time.time - _originalTime>1.5F)
			{
				
				_start=true;
				BeginAnimation();
			}
		}
		StopZombie();
		for(int i = 0; i < zombieList.Count; i++){
			if(zombieList[i].gameObject.activeSelf == true){
				if(zombieList[i].Position.y - Position.y < -70){
					DeviceZombieControl.instance.DestroyZombie(zombieList[i].deviceType,zombieList[i]);
					zombieList.Remove(zombieList[i]);
					// The status entry is removed along with the zombie and a 0 is appended,
					// keeping three entries aligned with the list.
					_statusList.RemoveAt(i);
					_statusList.Add(0);
				}
			}
		}
	}	
}
