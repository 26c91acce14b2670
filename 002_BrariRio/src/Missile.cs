/*
 * Homing missile driven by iTween. `Initial` lifts it 50 units in 0.3 s, then flies it linearly
 * for 0.5 s through a random point to the target. On every update `SetDirection` turns it to face
 * its motion, and on arrival `End` damages nearby zombies and explodes. iTween reaches
 * `SetDirection` and `End` by name, so renaming either method breaks the flight.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Missile : BaseMonoBehaviour {
	public GameObject prefabExplosion;
		
	private Vector3[] _path = new Vector3[2];

	private Vector2 _lastPosition;
	private float _t;
	private int _flag;

	private float damage = 1.0f;
	
	List<Zombie> _zombieList;
	
	void Awake()	{

	}


	private void SetDirection() {

		// Points the missile's up axis along the step since the last update.
		gameObject.transform.up = new Vector3(transform.position.x - _lastPosition.x, transform.position.y - _lastPosition.y, 0);
		_lastPosition = new Vector2(transform.position.x, transform.position.y);
	}

	private void End() {

		List<Zombie> zombies = ZombieSystemManager.instance.zombieList;
		for (int i = 0; i < zombies.Count; i++) {
			// Every zombie within 100 units of the impact takes the hit.
			if (Vector2.Distance(this.Position, zombies[i].Center) <= 100) {
				zombies[i].Hurt(damage, BeAttackType.Hurl, HurtSource.Others);
			}
		}

        BackgroundController.Shake();

        // The explosion's z is set from y / 10, so an impact at y 200 gets z 20.
        ExplosionPoolManager.instance.CreateExplosion(new Vector3(this.Position.x, this.Position.y, this.Position.y / 10), 100);
		this.gameObject.SetActive(false);
	}

	public void Initial(Vector2 targetPosition, float damage) {
		_lastPosition = -1 * targetPosition;

        this.damage = damage;

        
        // Random waypoint inside ±250 × ±200, so each flight curves differently.
        _path[0] = new Vector3(Random.Range(-250, 250), Random.Range(-200, 200));
		_path[1] = new Vector3(targetPosition.x, targetPosition.y, -100f);

		transform.up = Vector3.up;
		// This rise and the path tween below run one after the other because of the path's 0.3 s
		// delay.
		iTween.MoveTo(gameObject, transform.position + new Vector3(0, 50, 0), 0.3f);
		iTween.MoveTo(gameObject, iTween.Hash("path", _path, "delay", 0.3f, "easetype", iTween.EaseType.linear, "time", 0.5f, "onupdate", "SetDirection", "oncomplete", "End"));
	}

	private IEnumerator CorutineOnMove() {
		iTween.MoveTo(gameObject, iTween.Hash("position", transform.position + new Vector3(0, 50, 0), "easetype", iTween.EaseType.easeInSine,  "time", 0.5f));
		yield return new WaitForSeconds(0.5f);
	}

	void Update () {

	}
}
