/*
 * Turret that tracks zombies inside its Obstacle's attackRegion and turns its head toward the
 * current target every frame. It fires once per coolingTime. A shot picks a random tracked zombie,
 * plays a sound, spawns an explosion, shows smoke and runs a short recoil. It then damages every
 * zombie within 80 units of that target. The smoke object deactivates itself when its animation
 * sequence ends.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class Tank : BaseMonoBehaviour {
    public GameObject head;
    public SpriteAnimation smoke;
    /// <summary>
    /// _zombies is the tracked in-range set. _target is the last zombie shot at. _t is the time of
    /// the last shot, or Start.
    /// </summary>
    private List<Zombie> _zombies;
    private Zombie _target;
    private float _t;
    private Obstacle _obs;

    private void Awake() {
        _zombies = new List<Zombie>();
        _obs = GetComponent<Obstacle>();
        smoke.delegateSequenceEnd = a=> {
            smoke.gameObject.SetActive(false);
        };
    }

    private void Start() {
        _t = Time.time;
    }

    private void UpdateZombies() {
        List<Zombie> zombies = ZombieSystemManager.instance.zombieList;
        // The loop stops after the first add or removal, so each frame changes at most one entry.
        // A crowd entering range is therefore picked up over several frames.
        for (int i = 0; i < zombies.Count; i++) {
            // Zombies at or within attackRegion are added and farther ones are removed, so the
            // tracked set is what lies inside the radius.
            if (Vector2.Distance(transform.position, zombies[i].transform.position) <= _obs.attackRegion) {
                if (!_zombies.Contains(zombies[i])) {
                    _zombies.Add(zombies[i]);
                    break;
                }
            } else {
                if (_zombies.Contains(zombies[i])) {
                    _zombies.Remove(zombies[i]);
                    break;
                }
            }
        }

        // Drops tracked zombies whose GameObject has been deactivated.
        for (int i = 0; i < _zombies.Count; i++) {
            if (_zombies[i].gameObject.activeSelf) {
                continue;
            } else {
                _zombies.Remove(_zombies[i]);
            }
        }

        if (_target != null) { 
            // The head's up axis points from the tank to the target's centre. _target changes only
            // when a shot is fired.
            head.transform.up = _target.Center - this.Position;
        }
    }

    private void CheckZombie() {
        if (_zombies.Count == 0) {
            _target = null;
            return;
        }

        // Random.Range with int arguments excludes the upper bound, so the index runs from 0 to
        // Count - 1.
        _target = _zombies[UnityEngine.Random.Range(0, _zombies.Count)];
        List<Zombie> zombies = ZombieSystemManager.instance.zombieList;
        if (_target == null) {
            return;
        }

        if (!SoundManager.closeSound) {
            this.audio.Play();
        }

        ExplosionPoolManager.instance.CreateExplosion(_target.transform.position, 80f, false);
        smoke.gameObject.SetActive(true);
        StartCoroutine(MoveCorutine());
        // Splash damage uses the full zombie list, not only tracked ones, so the target and every
        // zombie within 80 units take the obstacle's damage.
        for (int i = 0; i < zombies.Count; i++) {
            if (Vector2.Distance(_target.transform.position, zombies[i].transform.position) <= 80) {
                zombies[i].Hurt(_obs.damage, BeAttackType.Hurl, HurtSource.Others);
            }
        }
    }

    private void Update() {
        UpdateZombies();
        // With coolingTime 2, a shot fires only after more than 2 seconds since _t. Tracking still
        // refreshes every frame.
        if(Time.time - _t > _obs.coolingTime) {//CD
            CheckZombie();
            _t = Time.time;
        }
    }

    /// <summary>
    /// Recoil moves the head 5 units back along its up axis for 2 frames, then forward for 2
    /// frames, then snaps it to local (0, 25, 0).
    /// </summary>
    private IEnumerator MoveCorutine() {
        for (int i = 0; i < 2; i++) {
            head.transform.position -= 5*head.transform.up;
            yield return 0;
        }

        for (int i = 0; i < 2; i++) {
            head.transform.position += 5*head.transform.up;
            yield return 0;
        }
        OnMoveComplete();
    }

    private void OnMoveComplete() {
        head.transform.localPosition = new Vector3(0, 25, 0);
    }
}
