/*
 * Shakes the background on every Update in which the SpriteAnimation shows entry 12 of its current
 * sequence.
 */
using UnityEngine;
using System.Collections.Generic;


[RequireComponent(typeof(Obstacle))]
public class Earthquake : MonoBehaviour {
	private SpriteAnimation _a;
	private Obstacle _obs;
	private List<Obstacle> _obstacles;
	void Awake() {
		_obstacles = MapData.instance.obstacles;
		_obs = GetComponent<Obstacle>();
		_a = GetComponent<SpriteAnimation>();
	}

	void EarthShaking() {
		BackgroundController.Shake();
	}
	void Update() {
		if (_a.currentFrame == _a.currentSequence[12])
		{
			EarthShaking();
		}
	}
}
