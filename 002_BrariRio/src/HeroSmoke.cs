/*
 * Spawns occasional smoke puffs under a zombie. Every tenth ShowSmoke call, starting with the
 * first, has a 20-in-99 chance to take a smoke object from ZombieFactory. The smoke is placed just
 * below the zombie's rectangle and given a random alpha from 0 to 0.5. When its animation ends it
 * stops, fades out and is returned to the factory.
 */
using UnityEngine;

public class HeroSmoke : MonoBehaviour
{

    private Zombie _zombie;
    private int _count;

    public static void AttackSmokeTo(Zombie zombie)
    {
        HeroSmoke ret = zombie.gameObject.AddComponent<HeroSmoke>();
        zombie.delegateOnActiveFlase += () =>
        {
            Destroy(ret);
        };
        ret.Init();
    }

    void OnDestroy()
    {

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
        _count = 0;
    }
     
    public void ShowSmoke()
    { 
        // Calls 0, 10, 20 and so on are checked, since the counter is raised only after the check.
        if (_count % 10 == 0)
        {
            // The int range gives 1..99, so values up to 20 give 20/99.
            int index = (UnityEngine.Random.Range(1, 100));
            if (index <= 20)
            {
                GameObject smoke = ZombieFactory.instance.CreateHeroBeAttackSmoke();
                // The smoke sits half the rectangle height plus 5 below the zombie's center, at z
                // -160.
                smoke.transform.position = zombie.transform.position + new Vector3(0, -(zombie.rectangle.y / 2 + 5), -160);
                smoke.GetComponent<SlowDisappear>().alpha = UnityEngine.Random.Range(0f, 0.5f);
                smoke.GetComponent<SpriteAnimation>().delegateSequenceEnd = (string name) =>
                { 
                    smoke.GetComponent<SpriteAnimation>().Stop();
					smoke.GetComponent<SlowDisappear>().StartDisappearAction(true);
					smoke.GetComponent<SlowDisappear>().delegateEndOfDead = () =>
					{
						ZombieFactory.instance.DestroyHeroBeAttackSmoke(smoke);
					};
                };
            }
        }
        _count++;
    }
     
}
