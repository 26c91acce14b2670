/*
 * Makes a ranged zombie. NormalComponent walks it with obstacle search on. Update stops it once it
 * enters a randomised zone around x = 0 below a y limit, then attacks downward and loops a firing
 * sound.
 */
using UnityEngine;
using System.Collections;
using System;

/// <summary>
/// 远程攻击僵尸类型的组件,对Zombie添加该组件,使其可以进行远程攻击
/// </summary>
public class RemoteComponent : MonoBehaviour
{
    private Zombie _zombie;

    private bool _isAttacking = true; //僵尸正在攻击吗?

    public static RemoteComponent AttachedTo(Zombie zombie, ZombieSpotInfo spot)
    {
        RemoteComponent ret = zombie.gameObject.AddComponent<RemoteComponent>();

        zombie.delegateOnActiveFlase += delegate { Destroy(ret); };

        ret.Init(zombie, spot);

        return ret;
    }

    private void OnDestroy()
    {
        // Restores the A* movement that Update turned off when the attack began.
        zombie.speciality.needAstar = true;
    }

    private Zombie zombie
    {
        get
        {
            if(_zombie == null)
            {
                _zombie = GetComponent<Zombie>();
            }
            return _zombie;
        }
    }

    void Awake()
    {

    }
    private void Init(Zombie zombie , ZombieSpotInfo info )
    {
        NormalComponent.AttachTo(zombie,info);
        // The field starts true so nothing fires before Init; clearing it here lets Update start
        // the attack.
        _isAttacking = false;
    }

    private IEnumerator PlayAttackSound()
    {
        // Plays the shot sound every half second until the game is over or the component is
        // destroyed.
        while (!GameFlag.isGameOver)
        {
            SoundManager.GetInstance().Play("bullet_mg2", 0.3f);
            yield return new WaitForSeconds(0.5f);
        }
    }

	/// <summary>
	/// The zone is re-rolled every frame: x must lie between -(120..159) and +(120..159) and y
	/// below a value in -20..19. Once inside, the zombie stops, leaves A*, attacks downward and
	/// starts the sound. _isAttacking is never cleared afterwards, so this happens once.
	/// </summary>
	void Update () {
        //当前远程僵尸不在攻击状态,并且没有攻击障碍物时,并且僵尸在攻击范围之中，执行攻击
        if (zombie.zombieTarget != ZombieTarget.Obstacle && !_isAttacking && zombie.zombieStatus != (int)ZombieStatus.die )
        {
            //处于攻击范围之内
            if (zombie.Position.x > -UnityEngine.Random.Range(120, 160) && zombie.Position.x < UnityEngine.Random.Range(120, 160) && zombie.Position.y < UnityEngine.Random.Range(-20, 20))
            {
                _isAttacking = true;
                zombie.property.speed.value = 0;
                zombie.speciality.needAstar = false;
                zombie.Attack(ZombieDirection.DirectionDown);

                StartCoroutine(PlayAttackSound());
            }
        }
	}
}
