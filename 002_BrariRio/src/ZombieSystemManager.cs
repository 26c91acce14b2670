/*
 * Scene-wide singleton that coordinates zombies. Awake loads the zombie, reward-wave and boss
 * data. Start then reads the map editor data, builds the spawn-spot table, collects the waves and
 * the distinct zombie types, initialises the factory and subscribes StartGame. StartGame builds
 * the game map and the A* grid from the spot table and marks creation as started. The class also
 * holds the live zombie and missile lists, the spawn counter and the reward-wave state that
 * ZombieSpot reads and writes. CheckPath picks an obstacle for a zombie to attack and a path to a
 * free cell next to it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ZombieSystemManager : MonoBehaviour {

	private static ZombieSystemManager _instance;

	public GameMap currentMap; 
	public AStar aStar;          
	[HideInInspector]
	public MissionSeriesType missionType;

	private int _totalNumOfZombie;
	private int _currentNumOfZombie;
	private List<Zombie> _zombieList;          
	private List<ZombieType> _zombieTypes;     
	/// <summary>
	/// One row per spawn position and six columns, filled by InitZombieSpots and passed to
	/// MapTool.InitGameMap.
	/// </summary>
	private int[,] _spotsInitialInfo;
	private ZombieEvilMapEditor _mapEditor;
	private bool _isZombieCreating;
	private List<ZombieMissile> _zombieMissileList;
	private float _rewardWaveStartTime;
	private bool _duringRewardWave;
	private bool _rewardWaveEnd;

	private SpotWaves _spotWaves;
	private List<Vector2> _spotsPosition;
	private ScriptableZombieSetting _zombieSpotsInfoFromEditor;

	/// <summary>
	/// Shared index that is only reset and logged; each zombie's real choice is kept in
	/// targetIndexDic.
	/// </summary>
	int targetIndex = 0;
	/// <summary>
	/// Obstacle count from the last CheckPath, used to notice when obstacles appear or disappear.
	/// </summary>
	int obstacleCount = 0;
    /// <summary>
    /// Maps each zombie to its place in the distance-sorted obstacle list, and moves forward when
    /// an obstacle cannot be reached.
    /// </summary>
    public Dictionary<Zombie, int> targetIndexDic = new Dictionary<Zombie, int>();

	/// <summary>
	/// Finds the existing manager in the scene, or creates a GameObject with one. If several exist,
	/// the first is kept and the other components are destroyed. Destroy takes effect at the end of
	/// the frame.
	/// </summary>
	public static ZombieSystemManager instance {
		get {
			if (_instance == null) {
				Object[] objs = FindSceneObjectsOfType(typeof(ZombieSystemManager));					
                if (objs.Length == 0) {
					GameObject singleton = new GameObject("ZombieSystemManager");
					_instance = singleton.AddComponent<ZombieSystemManager>();
				} else if (objs.Length == 1) {
					_instance = objs[0] as ZombieSystemManager;
				} else if (objs.Length > 1) {
					_instance = objs[0] as ZombieSystemManager;
					for (int i = 1; i < objs.Length; i++){
						Destroy(objs[i]);

					}
					_instance = objs[0] as ZombieSystemManager;
				}
			}

			return _instance;
		}
	}

	void OnDestroy() {
		GamingUIControler.delegateOnStartGame -= StartGame;
		// Clearing the reference makes the next access search the scene again.
		_instance = null;
	}

	/// <summary>
	/// Claims the singleton slot when it is empty, and leaves it alone when another instance holds
	/// it.
	/// </summary>
	void Reset() {
		if(_instance != null && _instance != this) {
		}else {
			if(_instance == null) {
				_instance = this;
			}
		}
	}

	void Awake() {
		ZombieData.init(false);
		RewardWaveData.Init();
		BossData.Init();
	}

	void Start() {
		WaveTipsControl.instance.Init();
		// The order matters. GetMapEditorData fills _spotsPosition and allocates the table that
		// InitZombieSpots writes into. It also loads the settings that InitZombieGroups and
		// InitZombieTypes read.
		GetMapEditorData();
		InitZombieSpots();
		InitZombieGroups();
		InitZombieTypes();
		ZombieFactory.instance.Init();
		GamingUIControler.delegateOnStartGame += StartGame;
	}

	public MapData map {
		get {
			return MapData.instance;
		}
	}

	void StartGame() {
		// The map and A* grid are rebuilt before creation is flagged, so spawns after this point
		// see the current map.
		ResetMapData();
		_isZombieCreating = true;
	}
	public bool isZombieCreateing {
		get {
			return _isZombieCreating;
		}	
	}

	public int totalNumOfZombie {
		get {
			return _totalNumOfZombie;
		}
	}

	/// <summary>
	/// ZombieSpot.CountNum increments this, and it serves as the numerator of the progress bar.
	/// </summary>
	public int currentNumOfZombie {
		get {
			return _currentNumOfZombie;
		}
		set {
			_currentNumOfZombie = value;
		}
	}

	void GetMapEditorData() {
		_mapEditor = GameGlobal.mapEditor;
		_zombieList = new List<Zombie>();
		_spotsPosition = _mapEditor.ZombieFactoryPosition;
		_zombieSpotsInfoFromEditor = _mapEditor.zombieSettings;
		_spotsInitialInfo = new int[_spotsPosition.Count,6];
		missionType = GameGlobal.currentSeries;
	}

	/// <summary>
	/// Collects the distinct zombie types across all groups in first-seen order. The list stays
	/// empty when there are no editor settings.
	/// </summary>
	void InitZombieTypes() {
		_zombieTypes = new List<ZombieType>();
		if (_zombieSpotsInfoFromEditor == null) {
			return;
		}

		for (int i = 0; i < _zombieSpotsInfoFromEditor.groups.Count; i++) {
			for (int j = 0; j < _zombieSpotsInfoFromEditor.groups[i].zombieTypes.Count; j++) {
				if (!_zombieTypes.Contains(_zombieSpotsInfoFromEditor.groups[i].zombieTypes[j])) {
					_zombieTypes.Add(_zombieSpotsInfoFromEditor.groups[i].zombieTypes[j]);
				}
			}
		}
	}

	/// <summary>
	/// Copies every group into _spotWaves as one wave, along with keyWave. _totalNumOfZombie is the
	/// plain sum of amounts, without the appear-rate weighting that ZombieSpot uses.
	/// </summary>
	void InitZombieGroups() {
		_spotWaves = new SpotWaves();
		if(_zombieSpotsInfoFromEditor == null) {
			return;
		}
		List<ZombieGroup> zombieGroups = _zombieSpotsInfoFromEditor.groups;
		_spotWaves.keyWave = _zombieSpotsInfoFromEditor.keyWave;

		for(int i = 0;i < zombieGroups.Count; i++) {

			ZombieGroup currentZombieGroup = zombieGroups[i];
			_spotWaves.waves.Add(currentZombieGroup);
			for(int j = 0; j < currentZombieGroup.amounts.Count; j++) {
				_totalNumOfZombie += currentZombieGroup.amounts[j];
			}
		}
	}

	/// <summary>
	/// Sorts each spawn position by the borders x = ±427 and y = 240. Column 0 holds 3 when x &lt;
	/// −427, 2 when x &gt; 427 and 1 otherwise. Column 1 is always 1. Columns 2 and 3 hold how far
	/// x and y reach past those borders, and columns 4 and 5 hold the row and column.
	/// </summary>
	void InitZombieSpots() {
		for(int i = 0; i < _spotsPosition.Count;i++) {
			int x = (int)_spotsPosition[i].x;
			int y = (int)_spotsPosition[i].y;

			//if location is in left wing
			if (x < -427 && y <= 240) {
				// For example, (−500, 100) gives row (100 + 240) / 32 = 10 by integer division,
				// and column 2 becomes −73.
				int row = (int)(y + 240)/32;
				int col = 0;
				
				_spotsInitialInfo[i, 0] = 3;
				_spotsInitialInfo[i, 1] = 1;
				_spotsInitialInfo[i, 2] = x+427;
				_spotsInitialInfo[i, 3] = 0;
				_spotsInitialInfo[i, 4] = row;
				_spotsInitialInfo[i, 5] = col;
			}
			else if(x < -427 && y > 240) {
				// Row 14 and column 30 are the last indices of the 15 × 31 grid that ResetMapData
				// passes to AStar.
				int row = 14;
				int col = 0;
				
				_spotsInitialInfo[i, 0] = 3;
				_spotsInitialInfo[i, 1] = 1;
				_spotsInitialInfo[i, 2] = x+427;
				_spotsInitialInfo[i, 3] = y-240;
				_spotsInitialInfo[i, 4] = row;
				_spotsInitialInfo[i, 5] = col;
			}
			//if location is in right wing
			else if (x > 427 && y <= 240)
			{
				// In XYToIJ's result, x is the row and y is the column.
				int row = (int)MapData.XYToIJ(new Vector2(x,y)).x;
				int col = 30;

				_spotsInitialInfo[i, 0] = 2;
				_spotsInitialInfo[i, 1] = 1;
				_spotsInitialInfo[i, 2] = x-427;
                _spotsInitialInfo[i, 3] = 0;
                _spotsInitialInfo[i, 4] = row;
				_spotsInitialInfo[i, 5] = col;
			}

			else if(x > 427 && y > 240) {
				int row = 14;
				int col = 30;
				
				_spotsInitialInfo[i, 0] = 2;
				_spotsInitialInfo[i, 1] = 1;
				_spotsInitialInfo[i, 2] = x-427;
				_spotsInitialInfo[i, 3] = y-240;
				_spotsInitialInfo[i, 4] = row;
				_spotsInitialInfo[i, 5] = col;
			}
			//if location is in main part;
			else if(y > 240){
				int row = 14;
				int col = (int)MapData.XYToIJ(new Vector2(x,y)).y;
				
				_spotsInitialInfo[i, 0] = 1;
				_spotsInitialInfo[i, 1] = 1;
                _spotsInitialInfo[i, 2] = 0;
				_spotsInitialInfo[i, 3] = y-240;
				_spotsInitialInfo[i, 4] = row;
				_spotsInitialInfo[i, 5] = col;
			}
			else {
				
				int row = (int)MapData.XYToIJ(new Vector2(x,y)).x;
				int col = (int)MapData.XYToIJ(new Vector2(x,y)).y;

				_spotsInitialInfo[i, 0] = 1;
				_spotsInitialInfo[i, 1] = 1;
                _spotsInitialInfo[i, 2] = 0;
                _spotsInitialInfo[i, 3] = 0;
				_spotsInitialInfo[i, 4] = row;
				_spotsInitialInfo[i, 5] = col;
			}



		}
    }

    /// <summary>
    /// When a path is passed in, it is returned unchanged. Otherwise this picks a non-Enemy
    /// obstacle for the zombie and collects reachable cells next to it as row, column pairs. If
    /// none are found, it retries with the next-nearest obstacle. After the last obstacle it heads
    /// for a random wall point instead. If there are no non-Enemy obstacles at all, it returns
    /// null.
    /// </summary>
    public AStarPath CheckPath(AStarPath path, int startRow, int startCol, Zombie zombie)
    {
        int index1 = 0;
        int index2 = 0;
        if (path == null)
        {
            AStarPath newPath = null;
            Vector2 startPos = MapData.IJToXY(startRow, startCol); // zombie position
 
            List<Obstacle> workableObstacle = new List<Obstacle>();

            // A change in obstacle count resets the shared and every zombie's target index, so no
            // stored index passes the end of a shorter list.
            if (map.GetObstacles().Count != obstacleCount)
            {
                obstacleCount = map.GetObstacles().Count;
                targetIndex = 0;
                targetIndexDic.Clear();
            }
            
            if(!targetIndexDic.ContainsKey(zombie))
            {
                targetIndexDic.Add(zombie, 0);
            }

            for (int i = 0; i < map.GetObstacles().Count; i++)
            {
                if(map.GetObstacles()[i].type != CampType.Enemy)
                {
                    workableObstacle.Add(map.GetObstacles()[i]);
                }
            }
            // A bubble sort by distance from the zombie's start cell, nearest first, so index 0 is
            // the closest obstacle.
            for(int i = 0; i < workableObstacle.Count-1;i++)
            {
                for(int j = 0; j < workableObstacle.Count - i - 1;j++)
                {
                   if(Vector2.Distance(startPos, workableObstacle[j].Position) > 
                       Vector2.Distance(startPos, workableObstacle[j+1].Position))
                    {
                        Obstacle temp = workableObstacle[j];
                        workableObstacle[j] = workableObstacle[j + 1];
                        workableObstacle[j + 1] = temp;                   
                    }
                }
            }
            if (workableObstacle.Count == 0)
            {
                return null;
            }
            zombie.targetObstacle = workableObstacle[targetIndexDic[zombie]];
            Obstacle obstacle1 = workableObstacle[targetIndexDic[zombie]];
            // The zombie is marked as having no path of its own while it heads for an obstacle.
            zombie.speciality.hasPath = false; 

            List<int> nodeCanBeWalk = new List<int>();

            // Cells are only gathered when startRow ≥ the obstacle's first row. In every other
            // case the list stays empty and the next obstacle is tried.
            if (startRow >= obstacle1.i)
            {
                // The zombie is within the obstacle's rows and to the right of its last column.
                // Each cell in the column just after the obstacle is checked for being walkable
                // and reachable by A*.
                if (startRow < obstacle1.i + obstacle1.sizeI && startCol >= obstacle1.j + obstacle1.sizeJ)
                {
                    for (int i = 0; i < obstacle1.sizeI; i++)
                    {

                        if (AStar.isWalkNode(instance.map.cells[obstacle1.i + i, obstacle1.j + obstacle1.sizeJ]) && aStar.GetPathBetween(startRow, startCol, obstacle1.i + i, obstacle1.j + obstacle1.sizeJ, zombie.sizeX, zombie.sizeY) != null)
                        {
                            nodeCanBeWalk.Add(obstacle1.i + i);
                            nodeCanBeWalk.Add(obstacle1.j + obstacle1.sizeJ);
                            
                        }
                    }
                }
                else if (startRow < obstacle1.i + obstacle1.sizeI && startCol + zombie.sizeX - 1 < obstacle1.j)
                {
                    for (int i = 0; i < obstacle1.sizeI; i++)
                    {
                        if (AStar.isWalkNode(instance.map.cells[obstacle1.i + i, obstacle1.j - zombie.sizeX]) && aStar.GetPathBetween(startRow, startCol, obstacle1.i + i, obstacle1.j - zombie.sizeX, zombie.sizeX, zombie.sizeY) != null)
                        {
                            nodeCanBeWalk.Add(obstacle1.i + i);
                            nodeCanBeWalk.Add(obstacle1.j - zombie.sizeX);
                        }
                    }
                }
                else if (startRow >= obstacle1.i + obstacle1.sizeI && startCol + zombie.sizeX - 1 < obstacle1.j)
                {
                    for (int i = 0; i < obstacle1.sizeI; i++)
                    {
                        if (AStar.isWalkNode(instance.map.cells[obstacle1.i + i, obstacle1.j - zombie.sizeX]) && aStar.GetPathBetween(startRow, startCol, obstacle1.i + i, obstacle1.j - zombie.sizeX, zombie.sizeX, zombie.sizeY) != null)
                        {
                            nodeCanBeWalk.Add(obstacle1.i + i);
                            nodeCanBeWalk.Add(obstacle1.j - zombie.sizeX);
                        }
                    }
                    for (int j = 0; j < obstacle1.sizeJ; j++)
                    {
                        if (AStar.isWalkNode(instance.map.cells[obstacle1.i + obstacle1.sizeI, obstacle1.j - zombie.sizeX + j]) && aStar.GetPathBetween(startRow, startCol, obstacle1.i + obstacle1.sizeI, obstacle1.j - zombie.sizeX + j, zombie.sizeX, zombie.sizeY) != null)
                        {
                            nodeCanBeWalk.Add(obstacle1.i + obstacle1.sizeI);
                            nodeCanBeWalk.Add(obstacle1.j - zombie.sizeX + j);
                        }
                    }
                }
                else if (startRow >= obstacle1.i + obstacle1.sizeI && startCol >= obstacle1.j + obstacle1.sizeJ)
                {
                    for (int i = 0; i < obstacle1.sizeI; i++)
                    {
                        if (AStar.isWalkNode(instance.map.cells[obstacle1.i + i, obstacle1.j + obstacle1.sizeJ]) && aStar.GetPathBetween(startRow, startCol, obstacle1.i + i, obstacle1.j + obstacle1.sizeJ, zombie.sizeX, zombie.sizeY) != null)
                        {
                            nodeCanBeWalk.Add(obstacle1.i + i);
                            nodeCanBeWalk.Add(obstacle1.j + obstacle1.sizeJ);
                        }
                    }
                    for (int j = 0; j < obstacle1.sizeJ; j++)
                    {
                        if (AStar.isWalkNode(instance.map.cells[obstacle1.i + obstacle1.sizeI, obstacle1.j + j]) && aStar.GetPathBetween(startRow, startCol, obstacle1.i + obstacle1.sizeI, obstacle1.j + j, zombie.sizeX, zombie.sizeY) != null)
                        {
                            nodeCanBeWalk.Add(obstacle1.i + obstacle1.sizeI);
                            nodeCanBeWalk.Add(obstacle1.j + j);
                        }
                    }
                }
                else
                {
                    // Otherwise only the row just past the obstacle, across its columns, is
                    // checked.
                    for (int j = 0; j < obstacle1.sizeJ; j++)
                    {
                        if (AStar.isWalkNode(instance.map.cells[obstacle1.i + obstacle1.sizeI, obstacle1.j + j]) && aStar.GetPathBetween(startRow, startCol, obstacle1.i + obstacle1.sizeI, obstacle1.j + j, zombie.sizeX, zombie.sizeY) != null)
                        {
                            nodeCanBeWalk.Add(obstacle1.i + obstacle1.sizeI);
                            nodeCanBeWalk.Add(obstacle1.j + j);
                        }
                    }
                }
            }
            
            Log.Error("target obstacle row:  " + obstacle1.i + "   col:  " + obstacle1.j + "  obstacle size:  " + obstacle1.sizeI + "   j:  " + obstacle1.sizeJ + "target index:  " + targetIndex);

            if (nodeCanBeWalk.Count == 0)
            {
                if (targetIndexDic[zombie] < workableObstacle.Count - 1)
                {
                    // Moves this zombie's index on and computes again with a null path, so a full
                    // new search runs against the next obstacle. The depth of recursion is limited
                    // by the number of obstacles.
                    targetIndexDic[zombie]++;
                    newPath = CheckPath(newPath, startRow, startCol, zombie);
                }
                else
                {
                    Debug.LogError("node count ==0");
                    // WALL_POINT_GRID has two columns, so Length / 2 is its row count. Row 0 is
                    // never picked.
                    int wallIndex = Random.Range(1, MapTool.WALL_POINT_GRID.Length / 2);
                    newPath = instance.aStar.GetPathBetween(startRow, startCol, MapTool.WALL_POINT_GRID[wallIndex, 0], MapTool.WALL_POINT_GRID[wallIndex, 1], zombie.sizeX, zombie.sizeY);
                    return newPath;
                }
            }
            else
            {
                // The candidate pairs are numbered from 0. With three pairs, Range(0, 2) gives 0
                // or 1. With one pair, Range(0, 0) returns 0.
                int index = Random.Range(0, nodeCanBeWalk.Count/2-1);
                index1 = nodeCanBeWalk[2 * index];
                index2 = nodeCanBeWalk[2 * index + 1];
                newPath = aStar.GetPathBetween(startRow, startCol, nodeCanBeWalk[2 * index], nodeCanBeWalk[2 * index + 1], zombie.sizeX, zombie.sizeY);

                if (nodeCanBeWalk[2*index] >= startCol + obstacle1.sizeI)
                {
                    zombie.attackFront = true;
                }
                else
                {
                    zombie.attackFront = false;
                }
            }
            // Marks that this zombie is now going after an obstacle.
            zombie.zombieTarget = ZombieTarget.Obstacle;                
            return newPath;
        }
        else
        {      
            return path;
        }
    }

    public void ResetMapData() {
		currentMap = MapTool.InitGameMap(map, _spotsInitialInfo);
		// Builds a new A* grid of 15 rows by 31 columns over the current map data.
		aStar = new AStar(map, 15, 31);
    }

    public ZombieSpotInfo GetZombieSpot(int index) {
        // The index is a wave group's appearPositionIndex entry. It is valid only after StartGame
        // has built currentMap.
        return currentMap.spots[index];
    }

    public int zombieSpotCount {
        get {
            return currentMap.spots.Length;
        }
    }

	public List<Vector2> spotsPosition {
		get {
			return _spotsPosition;
		}
	}

    public SpotWaves spotWaves {
        get {
            return _spotWaves;
        }
    }

    public List<Zombie> zombieList {
        get {
			if(_zombieList == null) {
				_zombieList = new List<Zombie>();
			}
            return _zombieList;
        }
    }


    public void StopAllZombies() {
        for (int i = 0; i < zombieList.Count; i++)
        {
            zombieList[i].Stop();
        }
    }

    /// <summary>
    /// Coroutine that multiplies every live zombie's speed by 0.1 and lowers its animation fps by
    /// 15 for t seconds. It then multiplies speed by 10, caps it at the initial value and takes fps
    /// from the fps property again.
    /// </summary>
    public IEnumerator SlowAllZombies(float t) {
        for (int i = 0; i < zombieList.Count; i++)
        {
            zombieList[i].property.speed.SetValueByMultiple(0.1f);
            zombieList[i].gafMovieClip.settings.targetFPS -= 15;
        }
        yield return new WaitForSeconds(t);
        for (int i = 0; i < zombieList.Count; i++)
        {
            zombieList[i].property.speed.SetValueByMultiple(10);
            // A zombie that joined during the wait was never slowed, so multiplying by 10 would
            // overshoot. The cap keeps its speed at the initial value.
            if (zombieList[i].property.speed.value > zombieList[i].property.speed.initialValue)
            {
                zombieList[i].property.speed.value = zombieList[i].property.speed.initialValue;
            }
            zombieList[i].gafMovieClip.settings.targetFPS = (uint)zombieList[i].property.fps.value;
        }
    }

    public List<ZombieType> zombieTypes {
		get {
			return _zombieTypes;
		}	
    }

	public List<ZombieMissile> zombieMissleList {
		get {
			
			if(_zombieMissileList == null){
				_zombieMissileList = new List<ZombieMissile>();
			}
			
			return _zombieMissileList;
		}
	}

	/// <summary>
	/// ZombieSpot measures the 42 s reward window from this time.
	/// </summary>
	public float rewardWaveStartTime {
		get {
			return _rewardWaveStartTime;
		}
		set {
			_rewardWaveStartTime = value;
		}
	}

	public bool duringRewardWave {
		get {
			return _duringRewardWave;
		}
		set {
			_duringRewardWave = value;
		}
	}
	
	public bool rewardWaveEnd {
		get {
			return _rewardWaveEnd;
		}
		set {
			_rewardWaveEnd = value;
		}
	}
}
