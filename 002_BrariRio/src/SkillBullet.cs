/*
 * One-shot laser sweep: on its first `MakeDamage` it damages every boss part and zombie whose
 * centre lies close to the bullet's line, then deactivates. `Move` does nothing, so the bullet
 * never travels.
 */
using UnityEngine;

public class SkillBullet : Bullet {
	protected override void MakeDamage() {
		specialValue = 250;
		_zombieList = ZombieSystemManager.instance.zombieList;
		// Resets the flag each call, so nothing here stops the sweep from running.
		_hasMadeDamage = false;
		
		
		if (GameFlag.hadBoss && !GameFlag.bossDestroy) {
			GameObject boss = BossControl.instance.GetBoss();
			// The boss band is 25 + 250 = 275 wide, so a part within 137.5 of the line takes a
			// fixed 20 damage; only the first such part is hit.
			float damageSpandedRange = 25 + this.specialValue;
			
			for (int i = 0; i < BossControl.instance.BossPositionsCout; i++) {
				Vector2 tar = new Vector2(BossControl.instance.BossPositions(i).x, BossControl.instance.BossPositions(i).y);
				if (GetDistanceToLine(tar) < damageSpandedRange/2)
				{
					BossControl.instance.BossHurt(20f, BeAttackType.Laser, i);
					break;
				}	
			}

		}
		
		//打击僵尸
		for (int i = 0; i < _zombieList.Count; i++) {
			if (!_zombieList[i].speciality.canBeAttacked) {
				continue;
			}
			// A zombie's band is a quarter of its width plus 250. A zombie 80 wide gets 270, so it
			// is hit within 135 of the line.
			_targetW = _zombieList[i].rectangle.x / 4 + this.specialValue;
			
			if (GetDistanceToLine(_zombieList[i].Center) < _targetW/2) {
				Vector2 zombiePosition = _zombieList[i].Center;
				// Damage grows threefold per region above 9, plus 1/24 of the zombie's initial
				// life. In region 9 with 240 initial life: 3 + 10 = 13.
				float damage = 3f * Mathf.Pow(3f,GameGlobal.currentRegion-9)+_zombieList[i].property.life.initialValue/24;
				_zombieList[i].Hurt(damage, BeAttackType.Laser, HurtSource.Others);
			}
		}
		
		gameObject.SetActive(false);
	}
	
	protected override void Move() {
		
	}
}
