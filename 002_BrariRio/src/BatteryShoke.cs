/*
 * Area device: each time its cooling time passes, it damages every zombie currently in its
 * Obstacle's list, with no targeting.
 */
using UnityEngine;

[RequireComponent(typeof(Obstacle))]
public class BatteryShoke : BaseMonoBehaviour {
	public TextureRegion[] images;
	
	public BulletCreater bulletCreater;
	public GameObject head;
	
	float _lastFireTime;
	Obstacle _obs;
	
	Zombie beAttack;
	float _coolingTime = 0.1f;
	void Awake ()
	{
		_lastFireTime = Time.time;
		_obs = GetComponent<Obstacle>();
		// The 0.1 default is always replaced here by the Obstacle's value.
		_coolingTime = _obs.coolingTime;
	}

	void Update()
	{
		if(Time.time - _lastFireTime >= _coolingTime)
		{
			_lastFireTime = Time.time;
			foreach(var zombie in _obs.zombies)
			{
				zombie.Hurt(_obs.damage,BeAttackType.Normal,HurtSource.Others);
			}
		}
	}
}
