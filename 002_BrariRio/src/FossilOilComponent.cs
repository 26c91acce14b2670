using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(Zombie))]
public class FossilOilComponent : MonoBehaviour 
{
    private Zombie _zombie;
 


    private Rectangle _rectangle;

    /// <summary>
    /// Init is called here, so BehaviourAfterDead is hooked when the component is attached.
    /// </summary>
    public static void AttachToZombie(Zombie zombie)
    {
        FossilOilComponent ret = zombie.gameObject.AddComponent<FossilOilComponent>();
        ret.Init();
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
        if (type == BeAttackType.Flame)
        {
            ScopeDamage();
        }
    }

    /// <summary>
    /// Deals 1 damage to every zombie within half the rectangle width. It walks a copy of the list,
    /// as a zombie this kills leaves the list.
    /// </summary>
    private void ScopeDamage()
    {
        List<Zombie> zombieList = new List<Zombie>(ZombieSystemManager.instance.zombieList);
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
