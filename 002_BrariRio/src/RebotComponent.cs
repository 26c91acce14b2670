/*
 * Chooses where a zombie walks and reports the chosen row and column through DelegateUpdatePath.
 * The target is the nearest obstacle not in the Enemy camp, or a random wall point when none can
 * be reached. UpdatePath rebuilds a distance-sorted obstacle list, picks a free cell in the row
 * just past the nearest usable obstacle, and sets the attack flags on ZombieAttack. It reruns when
 * ZombieAttack reports an obstacle destroyed, when a hit brings the target's life to zero, on the
 * first Update after someone subscribes, and whenever the target is gone while obstacles remain.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class RebotComponent : MonoBehaviour
{
    private Zombie _zombie;
    private ZombieAttack _zombieAttack;
    private List<Obstacle> _allObstacleList;
    private List<ObstacleUnit> _obstacleList;
    private bool _isObstacleFound = false;
    private bool _startFind = false;
    private bool _isInit;
    private bool _targetEnd;

    /// <summary>
    /// Listeners receive the destination as a two-element array of row then column.
    /// </summary>
    public event System.Action<int[]> DelegateUpdatePath;

    public static RebotComponent AttachedTo(Zombie zombie)
    {
        RebotComponent ret = zombie.gameObject.AddComponent<RebotComponent>();
        zombie.delegateOnActiveFlase += delegate { Destroy(ret); };

        ret.Init();

        return ret;
    }

    private void OnDestroy()
    {
        zombieAttack.delegateDestroyObstacle -= UpdatePath;
        zombieAttack.delegateObstacleHadDestroy -= UpdatePath;
    }

    private void Init()
    {
        _isInit = false;
        _targetEnd = false;
        // Both ZombieAttack events lead to a full path update; a ZombieAttack component must
        // already be on the GameObject.
        zombieAttack.delegateDestroyObstacle += UpdatePath;
        zombieAttack.delegateObstacleHadDestroy += UpdatePath;
    }

    private List<Obstacle> allObstacleList
    {
        get
        {
            if (_allObstacleList == null)
            {
                _allObstacleList = MapData.instance.obstacles;
            }
            return _allObstacleList;
        }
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

    private ZombieAttack zombieAttack
    {
        get
        {
            if (_zombieAttack == null)
            {
                _zombieAttack = GetComponent<ZombieAttack>();
            }
            return _zombieAttack;
        }
        set
        {
            _zombieAttack = value;
        }
    }

    private Obstacle targetObstacle
    {
        get
        {
            return zombieAttack.targetObstacle;
        }
        set
        {
            zombieAttack.targetObstacle = value;
        }
    }

    /// <summary>
    /// Each read picks a fresh random wall row and sets _targetEnd. Range(0, rows - 1) never
    /// returns the last row, e.g. 5 rows give 0 to 3.
    /// </summary>
    private int[] endNode
    {
        get 
        {
            _targetEnd = true;
            int randomindex = UnityEngine.Random.Range(0, MapTool.WALL_POINT_GRID.Length / 2 - 1);
            return new int[] { MapTool.WALL_POINT_GRID[randomindex, 0], MapTool.WALL_POINT_GRID[randomindex, 1] };
        }
    }

    /// <summary>
    /// 更新行走路径。
    /// </summary>
    private void UpdatePath()
    {
        // GetTargetObstacle also rebuilds _obstacleList, which the fallback search below and
        // Update both read.
        targetObstacle = GetTargetObstacle();

        int[] node;

        if (targetObstacle == null)
        {
            zombieAttack.isAttackObstacle = false;
            node = endNode;

            _isObstacleFound = false;
        }
        else
        {
            node = GetDestinationInObstacle(targetObstacle);

            _isObstacleFound = true;

            // If the nearest obstacle has no free cell, later entries are tried in distance order
            // from index 1, and targetObstacle is updated with each attempt.
            if (node == null)
            {
                int index = 1;
                while(node == null && index < _obstacleList.Count)
                {
                    node = GetDestinationInObstacle(_obstacleList[index].obstacle);
                    targetObstacle = _obstacleList[index].obstacle;
                    index++;
                }
                
                // No listed obstacle has a free cell, so the zombie heads for a wall point
                // instead.
                if(node == null)
                {
                    //没找到
                    node = endNode;

                    _isObstacleFound = false;
                }
                
            }

            zombieAttack.isAttackObstacle = true;
        }

        // An empty list overrides any choice above and sends the zombie to a wall point.
        if(_obstacleList.Count == 0)
        {
            zombieAttack.isAttackObstacle = false;
            node = endNode;

            _isObstacleFound = false;
        }

        if (DelegateUpdatePath != null)
        {
            DelegateUpdatePath(node);
        }

        // Once set, Update may rerun the search whenever the target is lost.
        _startFind = true;
    }

    private int[] GetDestinationInObstacle(Obstacle obstacle)
    {
        List<int> allowArrive = new List<int>();
        int i = 0;
        // Scans the sizeJ cells of the row just past the obstacle (row i + sizeI, columns j to j +
        // sizeJ - 1) and keeps cells whose map value is 0, stored as flat row and column pairs.
        while (i < obstacle.sizeJ)
        {
            if (ZombieSystemManager.instance.map.cells[obstacle.i + obstacle.sizeI, obstacle.j + i] == 0)
            {
                allowArrive.Add(obstacle.i + obstacle.sizeI);
                allowArrive.Add(obstacle.j + i);
            }
            i++;
        }

        if (allowArrive.Count == 0)
        {
            return null;
        }

        // Range(0, pairs - 1) excludes the last pair and returns 0 when only one pair exists; e.g.
        // 3 free cells give index 0 or 1.
        int index = UnityEngine.Random.Range(0, allowArrive.Count / 2 - 1);

        return new int[] { allowArrive[2 * index], allowArrive[2 * index + 1] };
    }

    /// <summary>
    /// 攻击障碍物。
    /// </summary>
    /// <param name="hurt"></param>
    public void AttackingObstacle(int hurt)
    {
        if (targetObstacle == null)
        {
            UpdatePath();
        }
        else
        {
            targetObstacle.GetHurt(hurt);
            CheckObstacleLife();
        }
    }

    public void CheckObstacleLife()
    {
        // Only a target that was actually found is handled: the head of the list is dropped, the
        // obstacle is removed from the map and the path is recomputed.
        if (targetObstacle.life <= 0 && _isObstacleFound)
        {
            _obstacleList.RemoveAt(0);

            ZombieSystemManager.instance.map.DestoryObstacle(targetObstacle);

            UpdatePath();
        }
    }


    
    private Obstacle GetTargetObstacle()
    {
        _obstacleList = null;
        _obstacleList = new List<ObstacleUnit>();
        int length = allObstacleList.Count;
        for (var i = 0; i < length; i++)
        {
            float distance = DistanceBetween(zombie.transform.position,allObstacleList[i].transform.position);
            // Obstacles of the Enemy camp are skipped.
            if (allObstacleList[i].type != CampType.Enemy)
            {
                _obstacleList.Add(new ObstacleUnit(allObstacleList[i],distance));
            }
        }

        // Bubble sort by ascending distance, so index 0 holds the nearest obstacle.
        for (var i = 0; i < _obstacleList.Count - 1; i++)
        {
            for (var j = 0; j < _obstacleList.Count - i - 1; j++)
            {
                if (_obstacleList[j].distance > _obstacleList[j+1].distance)
                {
                    ObstacleUnit temp = _obstacleList[j];
                    _obstacleList[j] = _obstacleList[j + 1];
                    _obstacleList[j + 1] = temp;
                }
            }
        }

        if (_obstacleList.Count == 0)
        {
            return null;
        }

        return _obstacleList[0].obstacle;
    }
    
    /// <summary>
    /// 两点间距离
    /// </summary>
    /// <param name="position1">点1</param>
    /// <param name="position2">点2</param>
    /// <returns></returns>
    private float DistanceBetween(Vector3 position1,Vector3 position2)
    {
        // Only x and y count and z is ignored; e.g. (0,0) and (3,4) are 5 apart.
        float x1 = position1.x;
        float y1 = position1.y;
        float x2 = position2.x;
        float y2 = position2.y;
        float xabs = Math.Abs(x1 - x2);
        float yabs = Math.Abs(y1 - y2);
        return Mathf.Sqrt(xabs * xabs + yabs * yabs);
    }

    private void Update()
    {
        // The first search waits for a subscriber, so the initial destination is reported to
        // someone.
        if (DelegateUpdatePath != null && !_isInit)
        {
            _isInit = true;
            UpdatePath();
        }

        if(_startFind && targetObstacle == null && _obstacleList.Count!=0)
        {
            UpdatePath();
        }
    }
}
