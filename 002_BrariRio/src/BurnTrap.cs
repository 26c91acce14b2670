/*
 * Every coolingTime seconds, counted from Awake, burns every zombie in the Obstacle's list, which
 * Start takes from the Obstacle; the flame circle is shown from Awake.
 */
using UnityEngine;
using System.Collections.Generic;

public class BurnTrap : BaseMonoBehaviour {
	public GameObject flameCircle;

	private List<Zombie> zombies;
	private Obstacle _obs;
	private float _t;
	void Awake() {
		_obs = GetComponent<Obstacle>();
		_t = Time.time;
		flameCircle.SetActive(true);
	}

	void Start() {
		zombies = _obs.zombies;
	}

	void Update() {
		if (Time.time - _t > _obs.coolingTime) {
			for (int i = 0; i < zombies.Count; i++) {
				zombies[i].Hurt(_obs.damage, BeAttackType.Flame, HurtSource.Others);
			}
			_t = Time.time;
		}
	}
}
