/*
 * Plays the hit effect on a zombie: SetBeAttack picks one or two sprite animations by attack type,
 * shows each child object, starts its SpriteAnimation and hooks its sequence-end callback to hide
 * the object again. Normal and Hurl share the normal effect, Flame plays fire plus fireSmoke,
 * Laser plays laser plus laserSmoke, and any other type does nothing. The main effects report
 * their end through delegateEndOfBeAttack, while the smoke effects only hide themselves.
 */
using System;
using UnityEngine;

public class ZombieBeAttack : MonoBehaviour {
    public GameObject normal;
    public GameObject fire;
    public GameObject fireSmoke;
    public GameObject laser;
    public GameObject laserSmoke;
    /// <summary>
    /// Raised when a normal, fire or laser effect finishes, so a Flame or Laser hit raises it once
    /// and not twice; when it is null nobody is told.
    /// </summary>
    public System.Action delegateEndOfBeAttack;

    /// <summary>
    /// Hides all five effect objects; each play is skipped while its object is active, so an object
    /// left active in the scene would not play until this runs.
    /// </summary>
    public void Init() {
        normal.SetActive(false);
        fire.SetActive(false);
        fireSmoke.SetActive(false);
        laser.SetActive(false);
        laserSmoke.SetActive(false);
    }

    public void SetBeAttack(BeAttackType type) {
        switch (type) {
            case BeAttackType.Normal:
            case BeAttackType.Hurl:
                NormalAnimation();
                break;
            case BeAttackType.Flame:
                FireAnimation();
                FireSmokeAnimation();
                break;
            case BeAttackType.Laser:
                LaserAnimation();
                LaserSmokeAnimation();
                break;
        }
    }

    private void EndOfBeAttacked() {
        if (delegateEndOfBeAttack != null) {
            delegateEndOfBeAttack();
        }
    }

    private void NormalAnimation() {
        // A hit that arrives while this effect is still showing is ignored instead of restarting
        // it, and its callback is not rewired.
        if (normal.activeSelf) {
            return;
        }
        normal.SetActive(true);
        normal.GetComponent<SpriteAnimation>().Play();
        // Assigned with =, so it replaces any earlier handler; the listener is told before the
        // object is hidden.
        normal.GetComponent<SpriteAnimation>().delegateSequenceEnd = (string name) => {
            EndOfBeAttacked();
            normal.SetActive(false);
        };
    }

    private void FireAnimation() {
        if (fire.activeSelf) {
            return;
        }
        fire.SetActive(true);
        fire.GetComponent<SpriteAnimation>().Play();
        fire.GetComponent<SpriteAnimation>().delegateSequenceEnd = (string name) => {
            EndOfBeAttacked();
            fire.SetActive(false);
        };
    }

    private void FireSmokeAnimation() {
        if (fireSmoke.activeSelf) {
            return;
        }
        fireSmoke.SetActive(true);
        fireSmoke.GetComponent<SpriteAnimation>().Play();
        fireSmoke.GetComponent<SpriteAnimation>().delegateSequenceEnd = (string name) => {
            fireSmoke.SetActive(false);
        };
    }

    private void LaserAnimation() {
        if (laser.activeSelf) {
            return;
        }
        laser.SetActive(true);
        laser.GetComponent<SpriteAnimation>().Play();
        laser.GetComponent<SpriteAnimation>().delegateSequenceEnd = (string name) => {
            EndOfBeAttacked();
            laser.SetActive(false);
        };
    }

    private void LaserSmokeAnimation() {
        if (laserSmoke.activeSelf) {
            return;
        }
        laserSmoke.SetActive(true);
        laserSmoke.GetComponent<SpriteAnimation>().Play();
        laserSmoke.GetComponent<SpriteAnimation>().delegateSequenceEnd = (string name) => {
            laserSmoke.SetActive(false);
        };
    }
}
