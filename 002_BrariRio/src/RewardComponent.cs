/*
 * Drops a gold reward when its zombie dies. Init subscribes ShowAfterDead to the zombie's death
 * event. OnDestroy unsubscribes it, so the handler lives only as long as the component.
 */
using UnityEngine;

public class RewardComponent : MonoBehaviour
{
    private Zombie _zombie;

    public static RewardComponent AddRewardComponentTo(Zombie zombie)
    {
        RewardComponent ret = zombie.gameObject.AddComponent<RewardComponent>();

        zombie.delegateOnActiveFlase += delegate{ Destroy(ret); };

        ret.Init();

        return ret;
    }

    void OnDestroy()
    {
        zombie.delegateDead -= ShowAfterDead;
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

    private void Init()
    {
        zombie.delegateDead += ShowAfterDead;
    }

    private void ShowAfterDead(BeAttackType type)
    {
        GameObject reward = ZombieFactory.instance.CreateZombieRewardGold();

        // Placed 2 units further along z than the zombie.
        reward.transform.position = new Vector3(zombie.transform.position.x, zombie.transform.position.y, zombie.transform.position.z + 2);

        // Passes the inverse of the zombie's mirroring flag, which MissileComponent sets from its
        // facing.
        reward.GetComponent<SlowDisappear>().StartDisappearAction(!zombie.localScaleChange);

        // When the fade ends the reward is handed back to the factory.
        reward.GetComponent<SlowDisappear>().delegateEndOfDead = delegate () {
            ZombieFactory.instance.DeatroyZombieRewardGold(reward);
        };
    }
}
