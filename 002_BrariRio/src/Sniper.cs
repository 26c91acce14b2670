/*
 * A turret behaviour for an Obstacle. Each frame it keeps a target from the obstacle's zombie list
 * and aims the head, bullet direction and a stretched light line at it. It keeps the current
 * target while that target stays in the list, and otherwise takes the nearest zombie. Once
 * coolingTime has passed, Fire spins and grows a reticle over the target. It then damages the
 * target if it is still active and kicks the head back.
 */
using UnityEngine;
using System.Collections;

public class Sniper : BaseMonoBehaviour {
    public BulletCreater bulletCreater = null;
    public GameObject head = null;
    public GameObject circle = null;
    public GameObject targetCross = null;
    public Sprite lightLine = null;
    private float _lastFireTime = 0;
    private Obstacle _obs = null;
    private Zombie beAttack = null;

    void Awake() {
        // Starting from Awake makes the first shot wait a full coolingTime.
        _lastFireTime = Time.time;
        _obs = GetComponent<Obstacle>();
    }

    public bool GetTargetZombie() {
        // A target that has left the obstacle's list is dropped, so a new one is searched for.
        if (beAttack != null && !_obs.zombies.Contains(beAttack)) {
            beAttack = null;
        }
        if (beAttack == null) {
            beAttack = FindClosestZombie(_obs.zombies);
        }
        return beAttack != null;
    }

    public Zombie FindMinLife(System.Collections.Generic.List<Zombie> z) {
        if (z.Count == 0) {
            return null;
        }
        Zombie zz = z[0];
        for (int i = 0; i < z.Count; i++) {
            if (z[i].property.life.value < zz.property.life.value) {
                zz = z[i];
            }
        }
        return zz;
    }

    /// <summary>
    /// A linear scan that keeps the first of equally near zombies and returns null for an empty
    /// list.
    /// </summary>
    public Zombie FindClosestZombie(System.Collections.Generic.List<Zombie> z) {
        if (z.Count == 0) {
            return null;
        }
        Zombie zz = z[0];
        for (int i = 0; i < z.Count; i++) {
            if (Vector2.Distance(z[i].Position, Position) < Vector2.Distance(Position, zz.Position)) {
                zz = z[i];
            }
        }
        return zz;
    }

    void Update() {
        if (GetTargetZombie()) {
            circle.transform.position = beAttack.transform.position + new Vector3(0, 0, -3);
            bulletCreater.V = beAttack.Position - Position;
            head.transform.up = bulletCreater.V;
            // Scales the line's y by distance/100 and places it at the midpoint. For example, 250
            // units apart gives 2.5.
            float h = Vector2.Distance(beAttack.Position, Position) / 100;
            lightLine.Position = (beAttack.Position + Position) / 2;
            lightLine.transform.localScale = new Vector3(1, h, 1);
            lightLine.gameObject.SetActive(true);
            if (Time.time - _lastFireTime > _obs.coolingTime) {
                StartCoroutine(Fire());
                _lastFireTime = Time.time;
            }
        } else {
            lightLine.gameObject.SetActive(false);
        }
    }

    private IEnumerator Fire() {
        SoundManager.GetInstance().Play("sniper", 1);
        circle.SetActive(true);
        float angle = 0;
        // Runs 36 steps of 10 degrees, each waiting at least 0.01 s, while the scale grows from
        // 1/36 to 1.
        while (angle < 360) {
            angle += 10;
            circle.transform.rotation = Quaternion.Euler(new Vector3(0, 0, angle));
            circle.transform.localScale = new Vector3(angle / 360, angle / 360, 1);
            yield return new WaitForSeconds(0.01f);
        }
        // The target may have been cleared or deactivated during the spin.
        if (beAttack != null && beAttack.gameObject.activeSelf) {
            beAttack.Hurt(_obs.damage, BeAttackType.Normal, HurtSource.Others);
        }

        // The head starts 5 units back along its aim and slides back in 0.2 s.
        iTween.MoveFrom(head, -5 * head.transform.up + transform.position, 0.2f);

        yield return new WaitForSeconds(0.1f);
        circle.SetActive(false);
    }
}
