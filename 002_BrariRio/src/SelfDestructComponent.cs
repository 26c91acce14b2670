/*
 * Makes a zombie explode on contact: its attack deals its damage to the hero or to its target
 * obstacle and then kills the zombie, and its death plays a pooled explosion instead of a normal
 * fall. AttackTo adds the component and ties its lifetime to delegateOnActiveFlase. Init attaches
 * a NormalComponent first and then sets the zombie's attack and dead-animation delegates.
 */
using UnityEngine;
using System;

public class SelfDestructComponent : MonoBehaviour {
		private Zombie _zombie;
		private ZombieDead _zombieDead;

		private NormalComponent _normalComponent;

		#region SELFDESTRUCT

		public static SelfDestructComponent AttackTo (Zombie zombie, ZombieSpotInfo spot) {
				SelfDestructComponent ret = zombie.gameObject.AddComponent<SelfDestructComponent> ();
				zombie.delegateOnActiveFlase += () => {
						Destroy (ret);
				};
				ret.Init (zombie, spot);
				return ret;
		}

		#endregion



		private Zombie zombie {
				get {
						if (_zombie == null) {
								_zombie = GetComponent<Zombie> ();
						}
						return _zombie;
				}
		}

		private ZombieDead zombieDead {
				get {
						if (_zombieDead == null) {
								_zombieDead = GetComponent<ZombieDead> ();
						}
						return _zombieDead;
				}
		}

		private void Init (Zombie zombie, ZombieSpotInfo spot) {
				_normalComponent = NormalComponent.AttachTo (zombie, spot, true);
				zombie.delegateAttack = new Action<ZombieDirection> (Attack);
				
				// On death the zombie goes back to the factory and a pooled explosion plays from
				// frame 0, offset by -1 on z. Small_1015 zombies get a half-size explosion, and
				// the scale is set back to 1 when the clip ends, so the pooled object is full size
				// the next time it is used.
				zombieDead.delegateSetDeadAnimation = new Action<Zombie, BeAttackType> (
						(Zombie ze, BeAttackType type) => {
								ZombieFactory.instance.DestroyZombie (ze.property.type, ze);
				GameObject dead = ZombieFactory.instance.poolZombieSelfExplosion.GetFreeElement ();
				if (zombie.property.type == ZombieType.Small_1015)
				{
						dead.transform.localScale = new Vector3(0.5f,0.5f,1);
				}
				dead.GetComponent<ZEOGAFCreator> ().clip.gotoAndPlay (0);
								dead.transform.position = zombie.transform.position + new Vector3 (0, 0, -1);
								dead.GetComponent<ZEOGAFCreator> ().clip.delegateOnceEnd = (string name) => {
				if (zombie.property.type == ZombieType.Small_1015)
				{
						dead.transform.localScale = new Vector3(1,1,1);
				}
										ZombieFactory.instance.poolZombieSelfExplosion.FreeElement (dead);
								};
						}
				);
		}

		/// <summary>
		/// With the hero as target, hurt the hero and die. With an obstacle target, only reroute
		/// when no obstacle is set; otherwise damage the obstacle and die, and once its life is 0
		/// or below hand it to ActionAfterObstacleDestroy.
		/// </summary>
		private void Attack (ZombieDirection direction) {
				if (zombie.zombieTarget == ZombieTarget.Hero) {
						GamingUIControler.HeroHurt (zombie.property.damage.value);
						zombie.Dead (BeAttackType.Normal);
				} else {
						if (zombie.targetObstacle == null) {
								_normalComponent.searchObstacleComponent.ChangePathToHero ();
						} else {
								zombie.targetObstacle.GetHurt (zombie.property.damage.value);
								zombie.Dead (BeAttackType.Normal);
								if (zombie.targetObstacle.life <= 0f) {
										_normalComponent.searchObstacleComponent.ActionAfterObstacleDestroy ();
								}
						}
				}
		}

		private void Dead () {

		}
}
