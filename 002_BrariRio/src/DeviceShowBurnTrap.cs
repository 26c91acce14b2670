/*
 * Burn trap that pulses its circle's scale and, once more than 2 seconds have passed since the
 * last pulse of damage, deals 60 damage to each active zombie of its type within 100 units.
 */
using UnityEngine;
using System.Collections.Generic;

public class DeviceShowBurnTrap : BaseMonoBehaviour {
	
	private float _t;
	public GameObject circle;
	
	public DevicesType deviceType;
	
	private List<DeviceZombie> _zombies;

	private List<DeviceZombie> zombies{
		get { 
			if (_zombies == null) 
				_zombies = DeviceZombieControl.instance.deviceZombieListDictionary[deviceType.ToString()];
			return _zombies; }
	}
	void Awake () {
		_t = Time.time;
		
	}
	
	void Start () {
		iTween.ScaleBy(circle, iTween.Hash("amount",new Vector3(5, 5, 1),"looptype", iTween.LoopType.pingPong));
	}
	
	// Update is called once per frame
	void Update () {
		if (Time.time - _t > 2) {
			for (int i=0; i<zombies.Count; i++) {
				if(zombies[i].gameObject.activeSelf == true &&Vector2.Distance(this.Position, zombies[i].Position) < 100){
					zombies[i].Hurt(60);
				}
					
			}
			_t = Time.time;
		}
	}
}
