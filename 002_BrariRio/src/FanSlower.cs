/*
 * Slows a zombie that enters the Obstacle's range within 50 units horizontally and above the fan,
 * multiplying its speed by effect/100, and undoes it with 100/effect when it leaves. _slowed
 * records who was slowed, so only those are restored. Once zombie creation starts, Update plays
 * the sound and the leaf animation and starts the wind loop.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[RequireComponent(typeof(Obstacle))]
public class FanSlower : BaseMonoBehaviour {
	public SpriteAnimation leaf;
	public GameObject bigSmoke;
	public GameObject bottomSmoke;

	private bool _isBegin;
	private Obstacle _obs;
	private HashSet<Zombie> _slowed = new HashSet<Zombie>();
	void Awake() {
		_isBegin = false;
		_obs = GetComponent<Obstacle>();
		_obs.delegateOnZombieEnter = (Zombie z) => {
			// A zombie that died in range got no leave; its pooled object enters afresh.
			_slowed.Remove(z);
			if (Mathf.Abs(z.Position.x - transform.position.x) < 50) {
				if (z.Position.y > transform.position.y) {
					// With effect 50 the speed is halved on entry and doubled on leaving.
					z.property.speed.SetValueByMultiple(_obs.effect / 100);
					_slowed.Add(z);
				}
			}
		};
		_obs.delegateOnZombieLeave = (Zombie z) => {
			if (_slowed.Remove(z)) {
				z.property.speed.SetValueByMultiple(100 / _obs.effect);
			}
		};
	}

	IEnumerator WindAnimation() {
		//风的动画
		SoundManager.GetInstance().Play("fan", 1.0f);
		bigSmoke.transform.localPosition = new Vector3(0, 30, 0);

		iTween.MoveBy(bigSmoke, iTween.Hash("y", _obs.attackRegion - 100, "time", 0.4f));
		yield return StartCoroutine(AnimationForCoroutine.RectMeshFadeIn(bigSmoke.transform, 0.2f));
		yield return StartCoroutine(AnimationForCoroutine.RectMeshFadeOut(bigSmoke.transform, 0.2f, 1f, 0));
		// The coroutine starts itself again, so the puff repeats about every 0.4 seconds.
		StartCoroutine(WindAnimation());
	}

	void OnWindEnd() {
		bigSmoke.transform.localPosition = new Vector3(0, 30, 0);
		iTween.MoveBy(bigSmoke, iTween.Hash("y", 200, "speed", 300, "oncomplete", "OnWindEnd"));
	}

	void Update() {
		if (!_isBegin && ZombieSystemManager.instance.isZombieCreateing) {
			_isBegin = true;
			bottomSmoke.SetActive(true);
			leaf.Play();
			StartCoroutine(WindAnimation());
		}
	}

}
