/*
 * Turns a zombie into a metal chip obstacle once its world y drops below zero while its object is
 * still active. AttachTo adds the component and ties its lifetime to the zombie's deactivation
 * callback. It then hands walking and attacking to NormalComponent with obstacle search off.
 * Update checks the position every frame to trigger the swap.
 */
using UnityEngine;
using System;

[RequireComponent(typeof(Zombie))]
public class MetalComponent : MonoBehaviour
{
    private Zombie _zombie;

    public static MetalComponent AttachTo(Zombie zombie, ZombieSpotInfo info)
    {
        MetalComponent ret = zombie.gameObject.AddComponent<MetalComponent>();

        // The destroy hook is added before Init, so the component is removed whenever the zombie
        // is deactivated.
        zombie.delegateOnActiveFlase += delegate() { Destroy(ret); };

        ret.Init(zombie, info);

        return ret;
    }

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

    private void Init(Zombie zombie, ZombieSpotInfo info)
    {
        // Passing false means no SearchObstacleComponent is wired in, so the zombie only follows
        // its A* path toward a wall point.
        NormalComponent.AttachTo(zombie, info, false);
    }

    private void ChangeToMetalChip ()
    {
        if (zombie.gameObject.activeSelf)
        {
            ZombieFactory.instance.DestroyZombie(zombie.property.type, zombie);
            // The zombie is removed from both manager collections so nothing keeps tracking or
            // targeting it after the swap.
            ZombieSystemManager.instance.zombieList.Remove(zombie);
            ZombieSystemManager.instance.targetIndexDic.Remove(zombie);

            NoticeAndActivityData.killZombieTotalAmount++;

            Debug.LogError("zombie.property.type:   " + zombie.property.type);
            Debug.LogError("change to metal");
            GameObject metalChip = ZombieFactory.instance.CreateMetalChip();
            metalChip.GetComponent<Obstacle>().initialData(203);
            // The chip's life is three times the zombie's initial life, e.g. an initial life of
            // 100 gives a chip with 300.
            metalChip.GetComponent<Obstacle>().SetLife(zombie.property.life.initialValue * 3f);
            metalChip.GetComponent<Obstacle>().SetExactlyPosition(zombie.Position, UnityEngine.Random.Range(-20, 20), 0f);
            metalChip.GetComponent<Obstacle>().deviceType = DevicesType.MetalChip;
            ZombieSystemManager.instance.map.AddObstacle(metalChip.GetComponent<Obstacle>(), CellStatus.Enemy);
            // Map data is reset after the chip is added, so the reset includes the new obstacle.
            ZombieSystemManager.instance.ResetMapData();
        }
    }

    private void Update()
    {
        if (transform.position.y < 0)
        {
            ChangeToMetalChip();
        }
    }
}
