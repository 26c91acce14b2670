/*
 * Turns a zombie into a bottle thrower that stops moving once it reaches a set area. Update runs
 * CheckEnd each frame. The first time the zombie is inside x -150 to 150 with y below 0, it
 * attacks downward and its speed is set to 0. The attack, installed in Init, plays an attack
 * sequence and starts createWine, which keeps throwing bottles that hurt the hero when they land.
 */
using UnityEngine;
using System.Collections;
using System;
using GAF.Core;

public class WineBottleComponent : MonoBehaviour {
    private Zombie _zombie;
    private bool _arriveEnd = false;

    public static WineBottleComponent AttachTo(Zombie zombie, ZombieSpotInfo spot)
    {
        WineBottleComponent ret =  zombie.gameObject.AddComponent<WineBottleComponent>();
        zombie.delegateOnActiveFlase += () => {
            Destroy (ret);
        };
        ret.Init(spot);
        return  ret;
    }

    private Zombie zombie
    {
        get
        {
            if (_zombie == null)
            {
                _zombie = this.GetComponent<Zombie>();
            }
            return _zombie;
        }
    }

    void Attack(ZombieDirection direction)
    {
        if (direction == ZombieDirection.DirectionDown)
        {
            zombie.gafMovieClip.setSequence("attack_front", true);
        } else {
            zombie.gafMovieClip.setSequence("attack_side", true);
        }
        // Each call to Attack starts another createWine loop.
        StartCoroutine("createWine");

        zombie.gafMovieClip.delegateOneLoopEnd = (name) =>
        {
            if (name.Contains("attack")) {
            }
        };

    }

    IEnumerator createWine(){
        yield return new WaitForSeconds(0.3f);
        // Loops until zombieStatus becomes 3; the gap between throws is 33 frames at the clip's
        // target rate, for example 1.1 seconds at 30 FPS.
        while (zombie.zombieStatus != 3)
        {
            WineBottle bottle = ZombieFactory.instance.CreateWineBottle().GetComponent<WineBottle>();
            bottle.Show(zombie.transform.position);
            bottle.delegateEndOfWineBottleRotate = () =>
            {
                // Damage is read when the bottle lands, not when it is thrown.
                GamingUIControler.HeroHurt(zombie.property.damage.value);
            };
            yield return new WaitForSeconds(33.0f/(float)zombie.gafMovieClip.settings.targetFPS);
        }
    }


		private void CheckEnd () {
				if (!_arriveEnd) {
						if (zombie.Position.x > -150f) {
								if (zombie.Position.x < 150f) {
										if (zombie.Position.y < 0f) {
												zombie.Attack (ZombieDirection.DirectionDown);
												zombie.property.speed.value = 0f;
												_arriveEnd = true;
										}
								}
						}
				}
		}

		private void Init (ZombieSpotInfo spot) {
		
				NormalComponent.AttachTo(zombie,spot,false);
				zombie.delegateAttack = new Action<ZombieDirection> (
						Attack
				);
				_arriveEnd = false;
		}

    void Update()
    {
				CheckEnd ();
    }


}
