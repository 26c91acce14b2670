/*
 * Gives a zombie miner behaviour on top of NormalComponent's plain A* walk, with obstacle search
 * off. Init makes the zombie untargetable at once. Update then sets canBeAttacked every frame from
 * the zombie status. Private helpers place the zombie at a random wall point and play an
 * appear-then-attack animation chain whose loop ends deal damage to the hero or the targeted
 * obstacle.
 */
using UnityEngine;
using System;

[RequireComponent(typeof(Zombie))]
public class MinerComponent : MonoBehaviour
{
    private const float DRILL_TIME = 3f;

    private float _time = 0;
    private SpriteAnimation _spriteAnimation;
    private Zombie _zombie;
    private int _positionIndex;
    private string _sequenceName;
    private bool _isDrillOut = false;

    private SearchObstacleComponent _searchObstacleComponent;

    public static void AttachedToZombie(Zombie zombie,ZombieSpotInfo spot)
    {
        MinerComponent ret = zombie.gameObject.AddComponent<MinerComponent>();

        zombie.delegateOnActiveFlase += delegate { Destroy(ret); };

        ret.Init(spot);
    }

    private void Init(ZombieSpotInfo spot)
    {
        NormalComponent.AttachTo(zombie, spot, false);
        // This only holds until the first Update, which rewrites the flag from the zombie status.
        zombie.speciality.canBeAttacked = false;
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

    private void SetPosition()
    {
        // WALL_POINT_GRID has two columns per row, so Length / 2 is the row count; the integer
        // Random.Range excludes its upper bound, so the index is always a valid row.
        _positionIndex = UnityEngine.Random.Range(0, MapTool.WALL_POINT_GRID.Length / 2);
        Vector2 toPositionUp = MapData.IJToXY(MapTool.WALL_POINT_GRID[_positionIndex,0], MapTool.WALL_POINT_GRID[_positionIndex,1]);
        zombie.gameObject.transform.position = new Vector3(toPositionUp.x, toPositionUp.y, UnityEngine.Random.Range(-3f, -5f));
    }

    private SearchObstacleComponent searchObstacleComponent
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

    private void Attack( ZombieDirection direction)
    {
        if (direction == ZombieDirection.DirectionDown)
        {
            zombie.gafMovieClip.setSequence("appear_front", true);
        }
        else
        {
            zombie.gafMovieClip.setSequence("appear_side", true);
        }

        // Each assignment replaces the previous loop-end handler. After an appear loop ends, the
        // matching attack sequence starts and the zombie is marked hittable. After that, each
        // finished attack loop deals damage once.
        zombie.gafMovieClip.delegateOneLoopEnd = delegate (string name)
        {
            if (name.Equals("appear_front"))
            {
                zombie.gafMovieClip.setSequence("attack_front", true);

                zombie.speciality.canBeAttacked = true;
            }

            if (name.Equals("appear_side"))
            {
                zombie.gafMovieClip.setSequence("attack_side", true);

                zombie.speciality.canBeAttacked = true;
            }

            if (name.Contains("attack"))
            {

                if (zombie.zombieTarget == ZombieTarget.Hero)
                {
                    GamingUIControler.HeroHurt(zombie.property.damage.value);
                }
                else
                {
                    // With no target obstacle left, the path is switched to the hero instead of
                    // dealing damage.
                    if (zombie.targetObstacle == null)
                    {
                        searchObstacleComponent.ChangePathToHero();
                    }
                    else
                    {
                        zombie.targetObstacle.GetHurt(zombie.property.damage.value);

                        // Checked right after the hit so the search component reacts as soon as
                        // the obstacle's life reaches zero or below.
                        if (zombie.targetObstacle.life <= 0)
                        {
                            searchObstacleComponent.ActionAfterObstacleDestroy();
                        }
                    }
                }
            }
        };
    }

    void Update()
    {
        // Runs every frame and overrides any value set elsewhere: the zombie is hittable only
        // while walking, so during other statuses it stays untargetable.
        if (zombie.zombieStatus != (int)ZombieStatus.walking)
        {
            zombie.speciality.canBeAttacked = false;
        }
        else
        {
            zombie.speciality.canBeAttacked = true;
        }
    }
}
