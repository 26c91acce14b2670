using UnityEngine;

/// <summary>
/// 激光子弹，管理自己触碰物体的信息
/// </summary>
public class LaserBullet : Bullet
{
    /// <summary>
    /// Initial runs before InitialBulletData clears _hasMadeDamage, so a previous shot that never
    /// hit is counted as a miss here.
    /// </summary>
    protected override void Initial()
    {
        if(!_hasMadeDamage)
        {
            GameGlobal.missAmount++;
           

        }
    }

    protected override void MakeDamage()
    {
        // A new shot starts from a reset beam length.
        if (!_hasMadeDamage)
        {
            BeamGunAnimation.instance.ResetLength();
        }

        // Each frame the beam line is tested against boss parts, then obstacles, then zombies. In
        // each group the first match sets the beam end and shows a hit effect. Damage is dealt
        // once per InitialBulletData, to the first match in that order.
        if (GameFlag.hadBoss && !GameFlag.bossDestroy)
        {
            GameObject boss = BossControl.instance.GetBoss();
            float dis = 25 + specialValue;

          
            for (int j = 0; j < BossControl.instance.BossPositionsCout; j++)
            {
                Vector2 bossPos = new Vector2(BossControl.instance.BossPositions(j).x, BossControl.instance.BossPositions(j).y);

                // Boss test width is 25 plus specialValue, compared at half: a specialValue of 75
                // counts a hit under 50.
                if (GetDistanceToLine(bossPos) < dis / 2)
                {
                    BeamGunAnimation.instance.SetLaserLength(BossControl.instance.BossPositions(j));

                    ShowHitCollision(BossControl.instance.BossPositions(j), true);

                    if (!_hasMadeDamage)
                    {
                        BossControl.instance.BossHurt(damage, BeAttackType.Laser, j);
                        _hasMadeDamage = true;
                    }


                    break;
                }
            }
          
        }

        for (int i = 0; i < _obs.Count; i++)
        {
            if ( _obs[i].type == ObstacleType.fault)
            {
                continue;
            }

            _targetW = _obs[i].rectangle.Size.x / 4 + specialValue;

            if (GetDistanceToLine(_obs[i].Position) < _targetW /2)
            {
                Vector2 po = _obs[i].Position;

                BeamGunAnimation.instance.SetLaserLength(po);
                ShowHitCollision(po, true);

                if (!_hasMadeDamage)
                {
                    _obs[i].GetHurt(damage);
                    _hasMadeDamage = true;
                }

                break;
            }
        }

        for (int i = 0; i < _zombieList.Count; i++)
        {
            if (!_zombieList[i].speciality.canBeAttacked)
            {
                continue;
            }

            // Example: rectangle.x 80 and specialValue 40 give 60, so a zombie closer than 30 to
            // the line is touched.
            _targetW = _zombieList[i].rectangle.x / 4 + specialValue;

            if (GetDistanceToLine(_zombieList[i].Position) < _targetW / 2)
            {
                // The distance test uses Position, but the beam end and effect use Center.
                Vector2 po = _zombieList[i].Center;

                BeamGunAnimation.instance.SetLaserLength(po);
                ShowHitCollision(po, true);

                if (!_hasMadeDamage)
                {
                    _zombieList[i].Hurt(damage, BeAttackType.Laser, HurtSource.Gun);
                    _hasMadeDamage = true;
                }

                break;
            }
        }
        
    }

    protected override void Move()
    {
        
    }

    private void HitZombie(Vector2 pos)
    {
        
    }
}
