/*
 * Flies a grenade from a start point along a parabolic arc while spinning it, then explodes once
 * flight time exceeds totalTime. FlyingCorutine randomises speed and direction, calls Initial,
 * then each frame checks for explosion before advancing time and position. The explosion hurts
 * zombies within 150 units, hides the object, shakes the background and spawns an explosion
 * effect.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

public class Shell : BaseMonoBehaviour
{
    public GameObject grenade;
    public GameObject prefabExplosion;

    public float speed = 900;
    public float totalTime = 1.4f;

    private float _speedX;
    private float _ox;
    private float _oy;
    private float _flyTime;
    private float _rotationAngle;
    private float _direction = 1;

    void Awake()
    {

    }

    bool IsDestory()
    {
        if (_flyTime > totalTime)
        {
            return true;
        }

        return false;
    }

    public IEnumerator FlyingCorutine(Vector2 p)
    {
        // speed acts as both launch speed and gravity, so the arc peaks at t = 1 s, speed/2 above
        // the start.
        speed = Random.Range(600, 1000);
        if (Mathf.Abs(p.x) > 300)
        {
            p.x = Random.Range(-300, 300);
        }

        _direction = Random.Range(-1.0f, 1.0f);
        // Starts beyond ±200 force the throw back toward the middle.
        if (p.x > 200)
        {
            _direction = -1;
        }
        else if (p.x < -200)
        {
            _direction = 1;
        }

        Initial(p);
        while (!CheckExplosion())
        {
            _flyTime += Time.deltaTime;
            ChangeRotation();
            float px = _ox + _flyTime * _speedX * _direction;
            // Example: speed 800 at t = 1.4 gives 1120 − 784 = 336 above the start.
            float py = _oy + speed * _flyTime - speed * _flyTime * _flyTime / 2f;
            Utils.SetPosition(gameObject, new Vector2(px, py));
            yield return 0;
        }
    }

    private void Initial(Vector2 p)
    {
        Position = p;
        int disX = Random.Range(100, 200);

        _ox = Position.x;
        _oy = Position.y;
        _flyTime = 0;
        // Example: disX 140 over 1.4 s gives 100 units per second, scaled by _direction.
        _speedX = disX / totalTime;
    }

    void ChangeRotation()
    {
        // Turns 7 degrees per frame, not per second.
        _rotationAngle -= _direction * 7.0f;
        grenade.transform.rotation = Quaternion.Euler(new Vector3(0, 0, _rotationAngle));
    }

    void Explosion()
    {
        List<Zombie> zombieList = ZombieSystemManager.instance.zombieList;
        for (var i = 0; i < zombieList.Count; i++)
        {
            if (Vector2.Distance(Position, zombieList[i].Center) <= 150)
            {
                zombieList[i].Hurt(80, BeAttackType.Hurl, HurtSource.Others);
            }
        }
        gameObject.SetActive(false);
        BackgroundController.Shake();
        ExplosionPoolManager.instance.CreateExplosion(new Vector3(Position.x, Position.y, Position.y / 10f), 100, false);
    }

    public bool CheckExplosion()
    {
        // This check runs before each step, so the explosion happens at the position reached once
        // time first exceeds totalTime.
        if (_flyTime > totalTime)
        {
            Explosion();
            return true;
        }

        return false;
    }

    void Update()
    {

    }
}
