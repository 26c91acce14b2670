/*
 * Supplies the default zombie behaviour that other zombie components build on. A zombie walks by
 * A* to a random wall point, attacks the hero or an obstacle on arrival, takes damage and plays
 * its death. Init points the zombie's attack, move and hurt delegates at this component and its
 * AStarComponent, and sets the walk animation at each node. When asked, it also lets a
 * SearchObstacleComponent move the path's end. Death runs through ZombieDead's callback: it plays
 * the die sequence, returns the zombie to the factory when it ends, and shows a pooled blood, fire
 * or laser effect chosen by attack type.
 */
using UnityEngine;
using System.Collections;
using System;

public class NormalComponent : MonoBehaviour
{
    private Zombie _zombie;
    private AStarComponent _astarCompoent;
    private SearchObstacleComponent _searchObstacleComponent;

    /// <summary>
    /// Indexes 0 to 2 are blood variants picked at random for normal and hurl kills; index 3 is
    /// used for flame and index 4 for laser.
    /// </summary>
    private static string[] deadSequence = { "die_blood_1", "die_blood_2", "die_blood_3", "die_fire_1", "die_laser_1" };
    private CommonHurt _commonHurt;
    private ZombieDead _zombieDead;

    public static NormalComponent AttachTo(Zombie zombie,ZombieSpotInfo sportinfo,bool isNeedSearchObstacle = true)
    {
        NormalComponent ret = zombie.gameObject.AddComponent<NormalComponent>();

        ret.Init(sportinfo,isNeedSearchObstacle);

        zombie.delegateOnActiveFlase += delegate { Destroy(ret); };

        return ret;
    }

    /// <summary>
    /// The A* component is added by this class, so it is destroyed with this class instead of being
    /// left on the zombie.
    /// </summary>
    void OnDestroy()
    {
        Destroy(astarComponent);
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

    /// <summary>
    /// Each getter creates its helper on first access; the first use in Init is what adds the
    /// AStarComponent.
    /// </summary>
    private AStarComponent astarComponent
    {
        get
        {
            if (_astarCompoent == null)
            {
                _astarCompoent = zombie.gameObject.AddComponent<AStarComponent>();
            }
            return _astarCompoent;
        }
    }

    public SearchObstacleComponent searchObstacleComponent
    {
        get
        {
            if (_searchObstacleComponent == null)
            {
                _searchObstacleComponent = SearchObstacleComponent.AttachedTo(zombie);
            }
            return _searchObstacleComponent;
        }
    }

    public CommonHurt commonHurt
    {
        get
        {
            if (_commonHurt == null)
            {
                _commonHurt = CommonHurt.AttachedTo(zombie);
            }
            return _commonHurt;
        }
    }

    /// <summary>
    /// Unlike the other helpers, ZombieDead is only looked up, not added, so the zombie must
    /// already carry one before Init runs.
    /// </summary>
    private ZombieDead zombieDead
    {
        get
        {
            if (_zombieDead == null)
            {
                _zombieDead = GetComponent<ZombieDead>();
            }
            return _zombieDead;
        }
    }

    private void Init(ZombieSpotInfo spot,bool isNeedSearchObstacle)
    {
        _zombie = GetComponent<Zombie>();

        // Picks a random row of the two-column wall grid; e.g. 8 entries give rows 0 to 3.
        int destinationIndex = UnityEngine.Random.Range(0, MapTool.WALL_POINT_GRID.Length / 2);
        Log.Error("destinationindex:   " + destinationIndex + "   MapTool.WALL_POINT_GRID[destinationIndex,0]:   " + MapTool.WALL_POINT_GRID[destinationIndex, 0] + "   MapTool.WALL_POINT_GRID[destinationIndex,1]:   " + MapTool.WALL_POINT_GRID[destinationIndex, 1]);
        // The path runs from the spawn cell's row and column to the chosen wall cell, starting in
        // the spot's direction.
        astarComponent.SetPath(spot.rowNum, spot.colNum, MapTool.WALL_POINT_GRID[destinationIndex,0], MapTool.WALL_POINT_GRID[destinationIndex,1],spot.zombieDirection);

        // Left and right share the side clip and differ only in the mirrored x scale. Down uses
        // the front clip. Any other direction keeps the current animation.
        astarComponent.delegateArriveNode = delegate (ZombieDirection direction, bool isLastNode)
        {
            switch (direction)
            {
                case ZombieDirection.DirectionDown:
                    zombie.gafMovieClip.setSequence("walk_front", true);
                    break;
                case ZombieDirection.DirectionLeft:
                    zombie.gafMovieClip.transform.localScale = new Vector3(-1, 1, 1);
                    zombie.gafMovieClip.setSequence("walk_side", true);
                    break;
                case ZombieDirection.DirectionRight:
                    zombie.gafMovieClip.transform.localScale = new Vector3(1, 1, 1);
                    zombie.gafMovieClip.setSequence("walk_side", true);
                    break;
            }
        };

        // Reaching the end of the path starts the zombie's attack in the direction it arrived
        // from.
        astarComponent.delegateArrivedLastNode = delegate (ZombieDirection direction)
        {
            zombie.Attack(direction);
        };

        _zombie.delegateAttack = Attack;
        _zombie.delegateMove = astarComponent.MoveByPath;
        _zombie.delegateHurt = Hurt;

        // Only when obstacle search is wanted is the search component created and allowed to move
        // the path end to the node it supplies as row and column.
        if(isNeedSearchObstacle)
        {
            searchObstacleComponent.DelegateUpdatePath += delegate (int[] node)
            {
                astarComponent.ChangeEndNode(node[0],node[1]);
            };
        }

        zombieDead.delegateSetDeadAnimation = delegate (Zombie deadZombie, BeAttackType type)
        {
            // Random.Range(1, 100) yields 1 to 99 and only 1 to 9 pass, so a killed Normal_2_1003
            // in a key mission outside a reward wave spawns a HalfBody_1005 at its spot about 9
            // percent of the time.
            if (deadZombie.property.type == ZombieType.Normal_2_1003 && UnityEngine.Random.Range(1, 100) < 10 && !ZombieSystemManager.instance.duringRewardWave && GameGlobal.currentSeries == MissionSeriesType.Key_Mission)
            {
                ZombieAppear.Instance.AppearZombieByPosition(deadZombie.transform.position, ZombieType.HalfBody_1005, 1);
            }

            deadZombie.gafMovieClip.setSequence("die", true);
            deadZombie.gafMovieClip.settings.wrapMode = GAF.Core.GAFWrapMode.Once;
            // Speed is zeroed so the corpse stays put while the die sequence plays once.
            deadZombie.property.speed.value = 0;

            deadZombie.gafMovieClip.delegateOnceEnd = delegate (string name)
            {
                if (name.Equals("die"))
                {
                    ZombieFactory.instance.DestroyZombie(deadZombie.property.type, deadZombie);
                }
            };

            // A separate pooled effect object plays a looping blood, fire or laser clip at the
            // corpse's position.
            GameObject dead = ZombieFactory.instance.poolZombieCommonDead.GetFreeElement();
            ZEOGAFCreator deadCreator = dead.GetComponent<ZEOGAFCreator>();
            deadCreator.clip.settings.wrapMode = GAF.Core.GAFWrapMode.Loop;

            switch (type)
            {
                case BeAttackType.Normal:
                case BeAttackType.Hurl:
                    // Range(0, 3) returns 0, 1 or 2, which are the three blood variants.
                    deadCreator.clip.setSequence(deadSequence[UnityEngine.Random.Range(0, 3)], true);
                    break;
                case BeAttackType.Flame:
                    deadCreator.clip.setSequence(deadSequence[3], true);
                    break;
                case BeAttackType.Laser:
                    deadCreator.clip.setSequence(deadSequence[4], true);
                    break;
            }

            dead.transform.position = deadZombie.transform.position;

            // Pooled effects are reused, so the free-on-loop-end handler is set only the first
            // time; it captures this same pooled object, so it still frees the right one on later
            // reuse.
            if (deadCreator.clip.delegateOneLoopEnd == null)
            {
                deadCreator.clip.delegateOneLoopEnd = delegate (string name)
                {
                    ZombieFactory.instance.poolZombieCommonDead.FreeElement(dead);
                };
            }
        };

        // Death position handling is an empty callback for this zombie kind.
        zombieDead.delegateSetDeadPosition = delegate (Zombie deadZombie) { };
    }

    private IEnumerator destroyDead(GameObject dead)
    {
        yield return new WaitForSeconds(0.3f);
    }

    public void Attack(ZombieDirection direction)
    {
        if (direction == ZombieDirection.DirectionDown)
        {
            zombie.gafMovieClip.setSequence("attack_front", true);
        }
        else
        {
            zombie.gafMovieClip.setSequence("attack_side", true);
        }

        // Replaces any earlier loop-end handler. Each completed attack loop deals damage once,
        // either to the hero or to the targeted obstacle.
        zombie.gafMovieClip.delegateOneLoopEnd = delegate (string name)
        {

            if(name.Contains("attack"))
            {
                if(zombie.zombieTarget == ZombieTarget.Hero)
                {
                    GamingUIControler.HeroHurt(zombie.property.damage.value);
                }
                else
                {
                    if(zombie.targetObstacle == null)
                    {
                        searchObstacleComponent.ChangePathToHero();
                    }
                    else
                    {
                        zombie.targetObstacle.GetHurt(zombie.property.damage.value);

                        if(zombie.targetObstacle.life <= 0)
                        {
                            searchObstacleComponent.ActionAfterObstacleDestroy();
                        }
                    }
                }
            }
        };
    }

    /// <summary>
    /// Subtracts the hit from life. E.g. life 30 hit by 50 drops to -20, which hides the health
    /// display and calls Dead with the attack type. Any result above zero only updates the display.
    /// </summary>
    public void Hurt(float hurt,BeAttackType type)
    {
        zombie.property.life.value -= hurt;

        if(zombie.property.life.value > 0)
        {
            commonHurt.Show(zombie.property.life.value,type);
        }
        else
        {
            commonHurt.Hide();
            zombie.Dead(type);
        }
    }

}
