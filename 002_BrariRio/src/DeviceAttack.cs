/*
 * Plays "lay" until the start-game delegate switches it to "drill". When a drill loop ends it
 * switches to "idle", sets the clip rate and sets _hasDown. From then on, every coolingTime
 * seconds, it hurts every listed zombie and plays "attack", or "idle" when the list is empty.
 */
using UnityEngine;
using System.Collections.Generic;
using GAF.Core;

[RequireComponent(typeof(Obstacle))]
public class DeviceAttack : MonoBehaviour {
	private Obstacle _obs;
	private List<Zombie> _zombies;
	private GAFMovieClip _clip;
	private float _t;
	private bool _hasDown;
	void Awake() {
		_clip = transform.FindChild("GAF").GetComponent<GAFMovieClip>();
		_clip.setSequence("lay", true);
		_clip.play();
		_obs = GetComponent<Obstacle>();
		_t = Time.time;
		GamingUIControler.delegateOnStartGame += StartAnimation;
		_clip.delegateOneLoopEnd = (obj) => {
			if (obj == "drill") {
				_clip.setSequence("idle", true);
				_hasDown = true;
				// A coolingTime of 2 gives 30 frames a second.
				_clip.settings.targetFPS = (uint)(60 / _obs.coolingTime);
			}
		} ;
	}
	void StartAnimation() {
		_clip.setSequence("drill", true);
	}

	void Start() {
		_zombies = _obs.zombies;
	}
	void Update() {
		if (!_hasDown)
			return;
		if (Time.time - _t > _obs.coolingTime) {
			if (_zombies.Count == 0) {
				_clip.setSequence("idle", true);
			}
			else {
				_clip.setSequence("attack", true);
			}
			for (int i = 0; i < _zombies.Count; i++) {
				_zombies[i].Hurt(_obs.damage, BeAttackType.Normal, HurtSource.Others);
			}
			_t = Time.time;
		}
	}
	void OnDestroy() {
		// Unsubscribing keeps the static delegate from calling a destroyed component.
		GamingUIControler.delegateOnStartGame -= StartAnimation;
	}
}
