/*
 * A freezing trap. A zombie entering the obstacle's area gets speed zero and is paused, and it
 * resumes on leaving. While ZombieSystemManager is creating zombies, every coolingTime it plays
 * the attack sequence and sound. It pauses every zombie in range for _obs.effect seconds, then
 * resumes them and switches to the die sequence.
 */
using UnityEngine;
using System.Collections;
using GAF.Core;

public class StopDevice : MonoBehaviour {
    private Obstacle _obs;
    private GAFMovieClip _clip;
    private float _t;
    private bool _isAttack;
    void Awake() {
        _obs = GetComponent<Obstacle>();
        _clip = transform.FindChild("GAF").GetComponent<GAFMovieClip>();
        // Looping clip that starts on the lay sequence.
        _clip.settings.wrapMode = GAFWrapMode.Loop;
        _clip.setSequence("lay", false);
        _obs.delegateOnZombieEnter = (Zombie z) => {
            z.property.speed.value = 0;
            z.Pause();
        };
        _obs.delegateOnZombieLeave = (Zombie z) => {
            z.Resume();
        };
    }

    private IEnumerator BeginStopAnimation() {
        _isAttack = true;
        if (!SoundManager.closeSound) {
            audio.Play();
        }
        _clip.setSequence("attack", true);
        foreach(Zombie zom in _obs.zombies) {
            zom.property.speed.value = 0;
            zom.Pause();
        }
        yield return new WaitForSeconds(_obs.effect);
        foreach (Zombie zom in _obs.zombies) {
            zom.Resume();
        }
        audio.Stop();
        _isAttack = false;
        _clip.setSequence("die", true);
    }

    void Update() {
        // _t starts at zero, so the first freeze begins once Time.time passes coolingTime.
        if (Time.time - _t > _obs.coolingTime && ZombieSystemManager.instance.isZombieCreateing) {
            _t = Time.time;
            StartCoroutine(BeginStopAnimation());
        }
    }
}
