/*
 * Every coolingTime seconds, adds damage to the life of each obstacle in MapData's list within 50
 * units, capped at 100. This includes its own Obstacle if the list holds it.
 */
using UnityEngine;
using System.Collections.Generic;

[RequireComponent(typeof(Obstacle))]
public class FixRobort : BaseMonoBehaviour {
	private List<Obstacle> _obstacles;
	private float _lastTime;
	private Obstacle _obs;
	private float _coolingTime = 0.1f;

	void Awake() {
		_obstacles = MapData.instance.obstacles;
		_lastTime = Time.time;
		_obs = GetComponent<Obstacle>();
		_coolingTime = _obs.coolingTime;
	}

	void FixDevices() {
		foreach (var o in _obstacles) {
			if (Vector2.Distance(o.Position, Position) < 50) {
				o.life += _obs.damage;
				if (o.life > 100)
					o.life = 100;
			}
		}
	}
	// Update is called once per frame
	void Update () {
		if (Time.time - _lastTime > _coolingTime) {
			FixDevices();
			_lastTime = Time.time;
		}
	}
}
