/*
 * Every coolingTime seconds, burns each listed zombie whose center is within 50 units vertically
 * of the battery. It plays "attack" and the audio, unless sound is closed, when any zombie was
 * burned; otherwise it stops the audio and plays "die".
 */
using UnityEngine;
using System.Collections.Generic;
using GAF.Core;

[RequireComponent(typeof(Obstacle))]
public class FlameBattery : BaseMonoBehaviour {
	private List<Zombie> zombies;
	private Obstacle _obs;
	private float _t;
	private GAFMovieClip _clip;
	private bool _hasZombie;
	void Awake() {
		_obs = GetComponent<Obstacle>();
		_t = Time.time;
		_clip = transform.FindChild("GAF").GetComponent<GAFMovieClip>();
		_clip.settings.wrapMode= GAFWrapMode.Loop;
		_clip.setSequence("lay", true);
	}
	void Start() {
		zombies = _obs.zombies;
	}
	void Update() {
		if (Time.time - _t > _obs.coolingTime) {
			_hasZombie = false;
			for (int i = 0; i < zombies.Count; i++) {
				if (Mathf.Abs(zombies[i].Center.y - transform.position.y) < 50) {
					_hasZombie = true;
					zombies[i].Hurt(_obs.damage, BeAttackType.Flame, HurtSource.Others);
				}
			}
			if (_hasZombie) {
				if (!SoundManager.closeSound) {
					audio.Play();
				}
				_clip.setSequence("attack", true);
			} else {
				audio.Stop();
				_clip.setSequence("die", true);
			}
			_t = Time.time;
		}
	}
}
