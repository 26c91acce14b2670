using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(Zombie))]
public class FossilOilComponent : MonoBehaviour 
{
    private Zombie _zombie;
 


    private Rectangle _rectangle;

    /// <summary>
    /// Init is never called here, so BehaviourAfterDead is only hooked if Init runs elsewhere.
    /// </summary>
    public static void AttachToZombie(Zombie zombie)
    {
        FossilOilComponent ret = zombie.gameObject.AddComponent<FossilOilComponent>();
        zombie.delegateOnActiveFlase += () =>
        {
            Destroy(ret);
        };

    }


    void OnDestroy()
    { 
        zombie.delegateDead -= BehaviourAfterDead;
    }



    private Zombie zombie
    {
        get {
            if (_zombie == null)
            {
                _zombie = GetComponent<Zombie>();
            }
            return _zombie;
        }
    }


    private Rectangle rectangle
    {
        get {
            if (_rectangle == null)
            {
                _rectangle = GetComponent<Rectangle>();
            }
            return _rectangle;
        }
    }

    private void Init()
    {
        zombie.delegateDead += BehaviourAfterDead;
    }


    /// <summary>
    /// Only a flame kill makes the oil splash.
    /// </summary>
    private void BehaviourAfterDead(BeAttackType type)
    {
        if (zombie.beAttackType == BeAttackType.Flame)
        {
            ScopeDamage();
        }
    }

    /// <summary>
    /// Deals 1 damage to every zombie within half the rectangle width, including itself, because
    /// the list is not filtered.
    /// </summary>
    private void ScopeDamage()
    {
        List<Zombie> zombieList = ZombieSystemManager.instance.zombieList;
        foreach (Zombie zombieTemp in zombieList)
        {
            if (GetDistanceBetween(transform.position,zombieTemp.transform.position) <= rectangle.Size.x/2)
            {
                zombieTemp.Hurt(1f,BeAttackType.Normal, HurtSource.Others); 
            }
        }
        
    }

    /// <summary>
    /// Planar distance on x and y; z is ignored so depth layering does not affect range.
    /// </summary>
    private float GetDistanceBetween(Vector3 position1,Vector3 position2)
    {
        float x = Mathf.Abs(position1.x - position2.x);
        float y = Mathf.Abs(position1.y - position2.y);
        return Mathf.Sqrt(x*x + y*y);
    }
    
}
