/*
 * Applies one attack from the Zombie on the same object, using its damage value. It hits the
 * target obstacle when isAttackObstacle is set, and otherwise hurts the hero through
 * GamingUIControler. In obstacle mode, it raises delegateDestroyObstacle when the hit leaves the
 * obstacle's life at or below zero, and delegateObstacleHadDestroy when no target is assigned.
 */
using UnityEngine;
using System;

public class ZombieAttack : MonoBehaviour
{
    public event Action delegateDestroyObstacle;
    public event Action delegateObstacleHadDestroy;
    private Obstacle _targetObstacle;
    private Zombie _zombie;

    private bool _isAttackObstacle;
    void Awake()
    {
    }

    void OnDestroy()
    {
    }

    /// <summary>
    /// Looked up with GetComponent on first use and cached.
    /// </summary>
    private Zombie zombie
    {
        get
        {
            if (_zombie == null)
            {
                _zombie = GetComponent<Zombie>();
            }
            return _zombie;
        }
    }

    public Obstacle targetObstacle
    {
        get
        {
            return _targetObstacle;
        }
        set
        {
            _targetObstacle = value;
        }
    }

    public bool isAttackObstacle
    {
        get
        {
            return _isAttackObstacle;
        }
        set
        {
            _isAttackObstacle = value;
        }
    }

    public void Attack()
    {
        if (isAttackObstacle)
        {
            if (targetObstacle != null)
            {
                targetObstacle.GetHurt(zombie.property.damage.value);

                // Checked right after the damage, so the hit that empties the obstacle raises the
                // event.
                if (targetObstacle.life <= 0)
                {
                    if (delegateDestroyObstacle != null)
                    {
                        delegateDestroyObstacle();
                    }
                }
            }
            else
            {
                if (delegateObstacleHadDestroy != null)
                {
                    delegateObstacleHadDestroy();
                }
            }
            
        }
        else
        {
            // Hero damage goes through a static call and needs no target.
            GamingUIControler.HeroHurt(zombie.property.damage.value);
        }
    }
}
