/*
 * Grenade-style bullet: it flies straight until its box, shrunk by 20 per side, touches an
 * attackable zombie, then explodes once. The blast damages zombies, missiles and the first boss
 * part in range, then the bullet deactivates.
 */
using UnityEngine;

public class ThrowBullet : Bullet {
	protected override void MakeDamage() {
		if (_hasMadeDamage) {
			return;
		}
		//打击僵尸
		for (int i = 0; i < _zombieList.Count; i++) {
			if (!_zombieList[i].speciality.canBeAttacked) {
				continue;
			}
			_targetH = _zombieList[i].rectangle.y;
			_targetW = _zombieList[i].rectangle.x;

			// Shrinking the box makes the bullet pass close to a zombie's edge without detonating.
			if (CheckCollision(_zombieList[i].Center, _targetW - 20, _targetH - 20)) {
				GroundBulletHurt();
				_hasMadeDamage = true;
				gameObject.SetActive(false);
				break;
			}
		}
	}

	protected override void Move() {
		transform.Translate(new Vector3(0, speed * Time.deltaTime, 0));
	}

	/// <summary>
	/// Blast radius is `specialValue`; for zombies half their width is added. With `specialValue`
	/// 100, a zombie 60 wide is hit within 130.
	/// </summary>
	private void GroundBulletHurt() {
		ExplosionPoolManager.instance.CreateExplosion(transform.position, specialValue + 25);

		for (int i = 0; i < _zombieList.Count; i++) {
		    // The Miner_1022 and Halloween_ghost_1042 types are damaged by the blast even when
		    // they cannot otherwise be attacked.
		    if (!_zombieList[i].speciality.canBeAttacked &&
		        _zombieList[i].property.type != ZombieType.Miner_1022 &&
		        _zombieList[i].property.type != ZombieType.Halloween_ghost_1042
		        ) {
		        continue;
		    }
			if (Vector2.Distance(Position, _zombieList[i].Center) < specialValue + _zombieList[i].rectangle.x / 2) {
				_zombieList[i].Hurt(damage, BeAttackType.Hurl, HurtSource.Gun);
			}
		}

		for (int i = 0; i < _missileList.Count; i++) {
			if (Vector2.Distance(Position, new Vector2(_missileList[i].transform.position.x, _missileList[i].transform.position.y)) < specialValue) {
				_missileList[i].Hurt(damage);
			}
		}

		if (GameFlag.hadBoss && !GameFlag.bossDestroy) {
			GameObject boss = BossControl.instance.GetBoss();
			float bossW = boss.GetComponent<Rectangle>().Size.x;
			float bossH = boss.GetComponent<Rectangle>().Size.y;
			for (int i = 0; i < BossControl.instance.BossPositionsCout; i++) {
				Vector2 tar = new Vector2(BossControl.instance.BossPositions(i).x, BossControl.instance.BossPositions(i).y);
				if (Vector2.Distance(Position, tar) < specialValue) {
					BossControl.instance.BossHurt(damage, BeAttackType.Normal, i);
					break;
				}	
			}
			
		}
	}
}
