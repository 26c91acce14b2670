/*
 * Gives a flying dragon zombie a ranged attack. Init starts middleAttack, which every 3 seconds
 * waits out any pause and then plays an attack sequence. It also shows the attack effect, spawns a
 * DragonBall carrying the zombie's damage and sets the speed to 0. When an attack sequence ends,
 * the sprite-animation handler replays the sequence recorded before the attack and resets speed
 * unless isStop holds. isStop marks a box where Update keeps the speed at 0. Dead takes a
 * dead-dragon object from the factory and fades it out before returning it.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// dead action and attack
/// </summary>
[RequireComponent(typeof(Zombie))]
public class DragonComponent : MonoBehaviour
{
    private Zombie _zombie;
    private SpriteAnimation _spriteAnimation;
    private SpriteAnimation _attackEffect;
    private string _lastSequence;

     
    public static DragonComponent AttachTo(Zombie zombie)
    {
        // Marks the zombie as flying and removes the component when the zombie deactivates. Init
        // then hides the effect and starts attacking.
        DragonComponent ret = zombie.gameObject.AddComponent<DragonComponent>();
        zombie.speciality.isFly = true;
         zombie.delegateOnActiveFlase += () =>
         {
             Destroy(ret);
         };
         ret.Init();
         return ret;
    }


    void OnDestroy()
    { 
       
       
    }

    private SpriteAnimation attackEffect
    {
        get
        {
            if (_attackEffect == null)
            {
                // The child object must be named "AttackEffect". Its end handler is set once, on
                // first access, and hides the effect after each play.
                _attackEffect = transform.Find("AttackEffect").GetComponent<SpriteAnimation>();
				_attackEffect.delegateSequenceEnd = (string name) => {
					_attackEffect.gameObject.SetActive(false);
				};
            }
            return _attackEffect;
        }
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

    private void Dead()
    {
        GameObject dead = ZombieFactory.instance.CreateDeadDragon();
        dead.transform.position = transform.position+new Vector3(0,0,10);
        dead.GetComponent<SlowDisappear>().StartDisappearAction(true);
        dead.GetComponent<SlowDisappear>().delegateEndOfDead = () =>
        {
            ZombieFactory.instance.DestroyDeadDragon(dead);
        };
    }


    private void Init()
    {
        attackEffect.gameObject.SetActive(false);
        StartCoroutine("middleAttack");
    }


    private SpriteAnimation spriteAnimation
    {
        get
        {
            if (_spriteAnimation == null)
            {
                _spriteAnimation = GetComponent<SpriteAnimation>();
				// Registered on first access, which is the first read in middleAttack. Any other
				// assignment to this SpriteAnimation's delegateSequenceEnd replaces it.
				_spriteAnimation.delegateSequenceEnd=(string name) => {
					if(name.Contains("Attack"))
						{
						_spriteAnimation.Play(_lastSequence);
						if(!isStop)
						 zombie.property.speed.Reset();
					}
				};
            }
            return _spriteAnimation;
        }
    }
     

    private void CreateBall()
    {
        GameObject ball = ZombieFactory.instance.CreateDragonBall();
        // The ball starts 40 units below the dragon and 1 unit nearer on z.
        ball.transform.position = zombie.transform.position+new Vector3(0,-40,-1);
        ball.GetComponent<DragonBall>().init(zombie.property.damage.value);
    }

    private IEnumerator middleAttack()
    {
        while (true)
        {
            yield return new WaitForSeconds(3);
            // Yielding a plain value waits one frame, so a pause is rechecked every frame and the
            // 3-second wait is not restarted.
            while (zombie.speciality.pause)
            {
                yield return true;
            }
            // Recorded before the attack plays so the end handler can return to it.
            _lastSequence = spriteAnimation.currentSequenceName;
			
				if(_lastSequence.Contains("front"))
				{
				spriteAnimation.Play("Attack_front");
			}
			if(_lastSequence.Contains("side"))
				{
				spriteAnimation.Play("Attack_front");
			}
            attackEffect.gameObject.SetActive(true); 
            attackEffect.Play();
            CreateBall();
            // Zero speed holds the dragon still until the attack sequence ends and the handler
            // resets it.
            zombie.property.speed.value = 0; 
      }
    }

    /// <summary>
    /// Bounds are strict. Example: Position (150, -20) gives true, while (250, -20) or (0, 10)
    /// gives false.
    /// </summary>
    private bool isStop
    {
        get {
            if (zombie.Position.y < 0)
            {
                if (zombie.Position.x < 200)
                {
                    if (zombie.Position.x > -200)
                    {
                        return true;
                    }
                }

            }
            return false;
        }
    }

 

    void Update()
    {
        if (isStop && zombie.property.speed.value != 0)
        { 
            zombie.property.speed.value = 0;
        }
    }
}
