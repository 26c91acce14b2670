/*
 * Flame turret that bobs its top and, once more than 2 seconds have passed since the last burst,
 * plays its sound, shows a flame ring and deals 200 damage to each zombie of its type within 110
 * units. The ring hides and the sound stops when the ring's animation sequence ends.
 */
using UnityEngine;
using System.Collections.Generic;

public class DeviceShowBatteryFlame : MonoBehaviour {
	public DevicesType deviceType;
	public GameObject flameCircle;
	public GameObject top;
	Vector3 _originalPosition;
	
	private Obstacle _obs;
	private float _t;
	private List<DeviceZombie> _zombieList;
	
	private List<DeviceZombie> zombieList{
		get { return DeviceZombieControl.instance.deviceZombieListDictionary[deviceType.ToString()]; }
	}
	void Awake () {
		_originalPosition=top.transform.position;
		SpriteAnimation anim = flameCircle.GetComponent<SpriteAnimation>();
		// The top moves 8 units up and back on a 1-second ping-pong loop.
		iTween.MoveBy(top,iTween.Hash("y",8,"easeType",iTween.EaseType.linear,"loopType","pingPong","time",1));
		_t = Time.time;
		anim.delegateSequenceEnd = delegate(string name) {
			this.gameObject.audio.Stop();
			flameCircle.SetActive(false);
		};
	}
	
	void OnEnable () {
		
	}
	
	void OnDisable () {
		this.gameObject.audio.Stop();
	}
	
	// Update is called once per frame
	void Update () {
		if (Time.time - _t > 2) {
			if(!SoundManager.closeSound && !BackController.hasWindowOpen)
				this.gameObject.audio.Play();
			flameCircle.SetActive(true);
			for (int i=0; i<zombieList.Count; i++) {
				if(DistanceBetween(zombieList[i].transform.position, this.transform.position) <= 110)
					zombieList[i].Hurt(200);
			}	
			_t = Time.time;
		}
	}
	
	/// <summary>
	/// Distance uses only x and y, so depth differences don't count; e.g. (0,0) to (66,88) gives
	/// 110, which the &lt;= test still counts as in range.
	/// </summary>
	private float DistanceBetween(Vector3 position1, Vector3 position2)	{
		float xDir = position2.x - position1.x; 
		float yDir = position2.y - position1.y; 
		float dis = xDir * xDir + yDir * yDir;
		return Mathf.Sqrt(dis);
	}
}
