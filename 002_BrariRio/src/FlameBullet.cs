/*
 * One-shot flame hit. On its first frame after InitialBulletData it hurts at most one boss part,
 * and every zombie, missile and obstacle, that is both within a reach of the fixed origin and
 * inside a horizontal band around the flame line. It then hides itself. The reach is specialValue,
 * raised to at least 130. A shot that hurts neither the boss nor any zombie adds one to
 * GameGlobal.missAmount.
 */
using UnityEngine;

public class FlameBullet : Bullet
{
    public FlameBullet()
    { 
    }

	protected override  void MakeDamage()
	{
        if (_hasMadeDamage)
        {
            return;
        }

        bool hurt = false;

        // The boss band's half-width is 30 plus a quarter of the boss width plus the reach.
        if (GameFlag.hadBoss && !GameFlag.bossDestroy)
        {
            GameObject boss = BossControl.instance.GetBoss();
            float dis = 30 + boss.GetComponent<Rectangle>().Size.x / 4 + specialValue;

            _targetH = specialValue;
            _targetH = _targetH < 130 ? 130 : _targetH;
            for (int j = 0; j < BossControl.instance.BossPositionsCout; j++)
            {
                Vector2 bossPos = new Vector2(BossControl.instance.BossPositions(j).x, BossControl.instance.BossPositions(j).y);

                if (Vector2.Distance(bossPos, new Vector2(POSTION_X, POSTION_Y)) < _targetH)
                {
                    // The two factors are the point's horizontal offset from the flame line at the
                    // point's own y, minus and plus the half-width. Their product is negative only
                    // when the offset lies inside the band. With up (0,1) the offset is simply x.
                    if ((bossPos.x - dis - transform.up.x * (bossPos.y - (POSTION_Y * MapData.scale)) / transform.up.y) * (bossPos.x + dis - transform.up.x * (bossPos.y - (POSTION_Y * MapData.scale)) / transform.up.y) < 0)
                    {

                        BossControl.instance.BossHurt(damage, BeAttackType.Flame, j);
                        hurt = true;

                        ShowHitCollision(bossPos, false);
                        // Only the first boss part in reach is hurt.
                        break;
                    }

                }
            }
           
        }

        for (int i = 0; i < _zombieList.Count; i++)
        {
            // Zombies that cannot be attacked are skipped, except the Halloween ghost type.
            if (!_zombieList[i].speciality.canBeAttacked && _zombieList[i].property.type != ZombieType.Halloween_ghost_1042)
            {
                continue;
            }

            _targetH = specialValue;
            // Example: rectangle.x 80 and specialValue 100 give _targetW 80 and a reach of 130. A
            // zombie at (50,-150) is about 86 from the origin, and (50-80)*(50+80) is negative, so
            // it is hurt.
            _targetW = 60 + _zombieList[i].rectangle.x / 4;
            _targetH = _targetH < 130 ? 130 : _targetH;
            Vector2 p = _zombieList[i].Center;

            if (Vector2.Distance(p, new Vector2(POSTION_X, POSTION_Y)) < _targetH)
            {
                if ((p.x - _targetW - transform.up.x * (p.y - (POSTION_Y * MapData.scale)) / transform.up.y) * (p.x + _targetW - transform.up.x * (p.y - (POSTION_Y * MapData.scale)) / transform.up.y) < 0)
                {
                    ShowHitCollision(p, false);
                    _zombieList[i].Hurt(damage, BeAttackType.Flame, HurtSource.Gun);
                 
                    hurt = true;
                   
                }
            }

        }

        // Missile hits do not set hurt, so hitting only a missile still counts as a miss.
        for (int i = 0; i < _missileList.Count; i++)
        {
           

            _targetH = specialValue;
            _targetW = 60 + _missileList[i].rectangle.Size.x / 4;
            _targetH = _targetH < 130 ? 130 : _targetH;
            if (Vector2.Distance(_missileList[i].Position, new Vector2(POSTION_X, POSTION_Y)) < _targetH)
            {
                if ((_missileList[i].Position.x - _targetW - transform.up.x * (_missileList[i].Position.y - (POSTION_Y * MapData.scale)) / transform.up.y) * (_missileList[i].Position.x + _targetW - transform.up.x * (_missileList[i].Position.y - (POSTION_Y * MapData.scale)) / transform.up.y) < 0)
                {
                    _missileList[i].Hurt(damage); 
                }
            }

        }
	
		for (int i = 0; i < _obs.Count; i++) {
			// Obstacles of the fault type are ignored.
			if (_obs [i].type == ObstacleType.fault) {
				continue;	
			}
			_targetH = specialValue;
			_targetH = _targetH < 130 ? 130 : _targetH;
			_targetW = 60 + _obs[i].rectangle.Size.x / 4;
			if (Vector2.Distance(_obs[i].Position, new Vector2(POSTION_X, POSTION_Y)) < _targetH) {
				if ((_obs[i].Position.x - _targetW - transform.up.x * (_obs[i].Position.y - (POSTION_Y * MapData.scale)) / transform.up.y) * (_obs[i].Position.x + _targetW - transform.up.x * (_obs[i].Position.y - (POSTION_Y * MapData.scale)) / transform.up.y) < 0) {
					_obs[i].GetHurt(damage);
				}
			}
		}

        // The flag is set and the bullet hidden after this single pass, so each flame bullet deals
        // its damage in one frame.
        _hasMadeDamage = true;
        gameObject.SetActive(false);

        if (!hurt)
        {
            GameGlobal.missAmount++;
        }
    }
}
