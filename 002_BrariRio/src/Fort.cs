/*
 * Turns the attached device toward a zombie in its range and fires through the bullet creator, at
 * most once per cooldown taken from the device's cooling time.
 */
using UnityEngine;

[RequireComponent(typeof(Obstacle))]
public class Fort :BaseMonoBehaviour
{
    public BulletCreater bulletCreater;
    public GameObject head;
    private float _lastFireTime;//上次开火的时间
    private float _coolingTime = 0.1f;//发射散弹的时间间隔
    private Obstacle _obs;//得到此设施的属性
    private Zombie beAttack;//攻击的僵尸

    void Awake()
    {
        _lastFireTime = Time.time;
        _obs = GetComponent<Obstacle>();
        _coolingTime = _obs.coolingTime;
    }

    void Update()
    {
        // Only the first three tracked zombies are checked, and only the first non-null one fires
        // in a frame, because resetting _lastFireTime makes the cooldown test fail for the rest of
        // the loop.
        for (int i = 0; i < 3 && i < _obs.zombies.Count; i++)
        {
            if (_obs.zombies[i] != null)
            {
                beAttack = _obs.zombies[i];
                if (Time.time - _lastFireTime > _coolingTime)
                {
                    // The aim vector runs from the fort to the target, and the head's up axis is
                    // turned along the same vector.
                    bulletCreater.V = beAttack.Position - Position;
         
                    head.transform.up = bulletCreater.V;
                    bulletCreater.CreateBullet();
                    _lastFireTime = Time.time;
                }
            }
        }
    }
}
