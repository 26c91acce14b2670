/*
 * Bullet that travels straight and damages at most one target per hit: it checks the boss first,
 * then zombies, tracking missiles and non-road obstacles, in that order. Hits play a collision
 * animation and a sound, and deactivate the bullet. `IsDestory` retires the bullet when a point a
 * quarter of its length ahead leaves the play area or enters a building cell, and counts that as a
 * miss.
 */
using UnityEngine;

public class MachineBullet : Bullet {
	protected override void MakeDamage() {
		// Guards against a second damage pass; the flag comes from the base `Bullet`.
		if (_hasMadeDamage) {
			return;
		}

		if (GameFlag.hadBoss && !GameFlag.bossDestroy) {
			GameObject boss = BossControl.instance.GetBoss();
			// Each boss part is tested against a fixed 100 × 100 box around its position, and only
			// the first part hit takes damage.
			for (int i = 0; i < BossControl.instance.BossPositionsCout; i++) {
				Vector2 tar = new Vector2(BossControl.instance.BossPositions(i).x, BossControl.instance.BossPositions(i).y);
				if (CheckCollision(tar, 100f, 100f)) {
					BossControl.instance.BossHurt(damage, BeAttackType.Normal, i);
                    HitCollisionEvent("Zombie");
					break;
				}	
			}			
		}

		//打击僵尸		
		for (int i = 0; i < _zombieList.Count; i++) {
			// Zombies that cannot be attacked are skipped, so the bullet passes them.
			if (!_zombieList[i].speciality.canBeAttacked) {
				continue;
			}
			_targetH = _zombieList[i].rectangle.y;
			_targetW = _zombieList[i].rectangle.x;

			if (CheckCollision(_zombieList[i].Center, _targetW, _targetH)) {
				float tempNum = Random.value;
				_zombieList[i].Hurt(damage, BeAttackType.Normal, HurtSource.Gun);
				this.gameObject.SetActive(false);
				return;
			}
		}

		//打击追踪导弹
		for (int i = 0; i < _missileList.Count; i++) {
			_targetH = _missileList[i].rectangle.Size.y;
			_targetW = _missileList[i].rectangle.Size.x;
			if (CheckCollision(_missileList[i].Position, _targetW, _targetH)) {
				_missileList[i].Hurt(damage);
                HitCollisionEvent("Building");
				return;
			}
		}

		//打击建筑
		for (int i = 0; i < _obs.Count; i++) {
			if (_obs[i].type == ObstacleType.road) {
				continue;
			}

		    // Obstacles use a plain 30-unit radius instead of a box.
		    if (Vector2.Distance(_obs[i].Position, Position) < 30) {
                float tempNum = Random.value;
                _obs[i].GetHurt(damage);
                HitCollisionEvent("Building");
                return;
		    }
		}
	}

	protected override void Move() {
		transform.Translate(new Vector3(0, speed * Time.deltaTime, 0));
	}

    private void HitCollisionEvent(string sequenceName)
    {
        if (_collisionAnimation != null)
        {
            // Places the effect a quarter of the bullet's length ahead of its centre, for example
            // 10 units for a bullet 40 tall.
            _collisionAnimation.transform.position = transform.position + transform.up * (rectangle.Size.y * 0.5f / 2f);
            _collisionAnimation.transform.rotation = transform.rotation;
            _collisionAnimation.SetActive(true);
            if (_collision != null)
            {
                _collision.Play(sequenceName, SpriteAnimation.PlayMode.Once);
            }
        }
        SoundManager.GetInstance().Play("hit2");
        gameObject.SetActive(false);
    }

    protected override bool IsDestory()	{
		Vector2 tarPos = Position;
		tarPos = Position + (Vector2)transform.up * rectangle.Size.y * 0.5f / 2f;
		
		// Play bounds: x from −427 to 447 and y from −240·scale to 240·scale + 20. Leaving them
		// counts as a miss.
		if (tarPos.x > 447f || tarPos.y > 240f*MapData.scale + 20 || tarPos.x < -427f || tarPos.y < -240f*MapData.scale) {
			GameGlobal.missAmount++;
			return true;
		}

		// Converts the tip position to grid indices so the map's building cells stop the bullet.
		Vector2 IJ = MapData.XYToIJ(tarPos);
        if (MapData.instance.GetCellStatus((int) IJ.x, (int) IJ.y) == CellStatus.Building) {
            if (explosionAnimation != null) {
                _collisionAnimation.transform.position = transform.position + transform.up * (rectangle.Size.y * 0.5f / 2f);
                _collisionAnimation.transform.rotation = transform.rotation;
                _collisionAnimation.SetActive(true);
                if (_collision != null) {
                    _collision.Play("Building", SpriteAnimation.PlayMode.Once);
                }
                SoundManager.GetInstance().Play("hit_building");
            }
            
			GameGlobal.missAmount++;
			return true;
		}
		return false;
	}
}
