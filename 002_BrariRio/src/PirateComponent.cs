/*
 * Makes a pirate zombie that reuses NormalComponent with obstacle search on. It keeps the returned
 * instance so its own Attack can forward to it and take 5 coins from the player per call.
 */
using UnityEngine;

public class PirateComponent : MonoBehaviour
{
    private Zombie _zombie;

    public static PirateComponent AttachedTo(Zombie zombie,ZombieSpotInfo info)
    {
        PirateComponent ret = zombie.gameObject.AddComponent<PirateComponent>();

        zombie.delegateOnActiveFlase += delegate { Destroy(ret); };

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

    private void OnDestroy()
    {

    }

    private void Init(Zombie zombie, ZombieSpotInfo info)
    {
        // The stored reference is what Attack forwards to, so Init must run before any attack.
        _normalComponent  = NormalComponent.AttachTo(zombie, info, true);
    }

    private NormalComponent _normalComponent;

    private void Attack(ZombieDirection direction)
    {
        _normalComponent.Attack(direction);

        UserInformation.coins -= 5;
    }
}
