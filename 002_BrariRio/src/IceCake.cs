/*
 * Controls one falling ice cake. Show(offset) slides it down by offset units in 0.3 s. When the
 * tween completes, EndOfItween shakes the background, plays a sound, hides the flying ice and
 * shows the "IceOut" burst. The burst and its two effect children stop on their last frame instead
 * of hiding. AttackObstacles deals 2 damage to each living obstacle on the current map.
 * delegateEndOfFly is declared here for callers.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class IceCake : MonoBehaviour {

    private GameObject _iceout;
    private SpriteAnimation _iceOutChild0;
    private SpriteAnimation _iceOutChild1;
    private GameObject _iceFly;

    private List<Obstacle> _obstacles;
    public Action delegateEndOfFly;

    void Awake() {
        _iceout = transform.Find("IceOut").gameObject;
        _iceFly = transform.Find("Boss1FlyIce").gameObject;
        _iceOutChild0 = _iceout.transform.Find("IceEffect1").GetComponent<SpriteAnimation>();
        _iceOutChild1 = _iceout.transform.Find("IceEffect2").GetComponent<SpriteAnimation>();
        _iceout.SetActive(false);
        // Stopping, rather than deactivating, leaves each burst animation on its last frame.
        _iceout.GetComponent<SpriteAnimation>().delegateSequenceEnd = (name) => {
            _iceout.GetComponent<SpriteAnimation>().Stop();
        };
        _iceOutChild0.delegateSequenceEnd = (name) => {
            _iceOutChild0.Stop();
        };
        _iceOutChild1.delegateSequenceEnd = (name) => {
            _iceOutChild1.Stop();
        };
    }

    public void Show(float offset)
    {
        // The move is relative, so the landing point depends on where the cake was placed before
        // Show. iTween calls EndOfItween by name when it finishes.
        iTween.MoveBy(gameObject, iTween.Hash("y", -offset, "easetype", iTween.EaseType.linear, "time", 0.3f, "oncomplete", "EndOfItween"));
    }

    void EndOfItween() {
        BackgroundController.Shake();
        SoundManager.GetInstance().Play("boss1_fly_ice", 1.0f);
        _iceFly.SetActive(false);
        _iceout.SetActive(true);
    }

    private void AttackObstacles() {
        _obstacles.Clear();
        // Takes the live obstacle list from ZombieSystemManager's current map. Only obstacles with
        // life above zero are hurt.
        _obstacles = ZombieSystemManager.instance.map.obstacles;
        for(int i = 0; i < _obstacles.Count; i++) {
            if (_obstacles[i].life > 0)
            {
                _obstacles[i].GetHurt(2);
            }
            else { 

            }
        }
        
    }

}
