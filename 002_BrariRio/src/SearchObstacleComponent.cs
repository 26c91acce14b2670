/*
 * Steers a zombie toward a nearby obstacle, or back to a point on the wall table, by choosing grid
 * destinations and sending them through DelegateUpdatePath. While the zombie has a path and no
 * obstacle is chosen, Update runs Search each frame. Search filters the map's obstacles by range,
 * position and a random roll, sorts the survivors by distance, and makes the nearest one the
 * zombie's target. GetDestinationInObstacle then picks a walkable cell beside that obstacle, or a
 * random wall point if there is none. Once an obstacle is found, searching stops until
 * ChangePathToHero clears the found flag.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

/// <summary>
/// The required Zombie is what the lazy zombie getter finds through GetComponent.
/// </summary>
[RequireComponent (typeof (Zombie))]
public class SearchObstacleComponent : MonoBehaviour {
		private List<ObstacleUnit> _obstacleList;
		private List<Obstacle> _allObstacleList;
		private bool _isObstacleFound;
		private Transform _transform;
		private Zombie _zombie;
		private ZombieAttack _zombieAttack;
		public Func<PathNode> currentNode;
		private Vector2 _currentNode;

		/// <summary>
		/// Receives each new destination as a two-element {i, j} grid pair; nothing is sent when no
		/// handler is attached.
		/// </summary>
		public event Action<int[]> DelegateUpdatePath;

		/// <summary>
		/// Adds the component to the zombie's object and subscribes to delegateOnActiveFlase, so
		/// the component is destroyed when that delegate fires.
		/// </summary>
		public static SearchObstacleComponent AttachedTo (Zombie zombie) {
				SearchObstacleComponent ret = zombie.gameObject.AddComponent<SearchObstacleComponent> ();
				zombie.delegateOnActiveFlase += () => {
						Destroy (ret);
				};
				ret.Init ();
				return ret;
		}

		void OnDestroy () {
		}

		/// <summary>
		/// Recomputes the zombie's grid cell on every read, so each read reflects the zombie's
		/// current position; x holds i and y holds j.
		/// </summary>
		private Vector2 currentnode {
				get {
						_currentNode = MapData.XYToIJ (zombie.Position);
						return _currentNode;
				}
		}

		private void Init () {
		}

		/// <summary>
		/// Rebuilds the candidate list from scratch on each pass while no obstacle is chosen, and
		/// picks a target only when at least one obstacle survives the filters; an empty pass
		/// leaves the current path as it is.
		/// </summary>
		public void Search () {
				if (!_isObstacleFound) {
						obstacleList.Clear ();
						for (int i = 0; i < allObstacleList.Count; i++) {
								Obstacle obstacle = allObstacleList [i];
								if (IsTargetObstacle (obstacle)) {
										AddObstacle (obstacle);
								}
						}
						if (obstacleList.Count > 0) {
								UpdatePath ();
						}
				}
		}

		private bool IsTargetObstacle (Obstacle obstacle) {
				// Only obstacles with a positive attraction radius that are not in the enemy camp
				// qualify.
				return obstacle.attractiveRadius > 0f && obstacle.type != CampType.Enemy;
		}

		private void AddObstacle (Obstacle obstacle) {
				float distance = DistanceBetween (zombie.transform.position, obstacle.transform.position);
				// The zombie's offset widens the reach: with radius 100 and offset 20, an obstacle
				// 110 units away is accepted and one 125 units away is not.
				if (distance < obstacle.attractiveRadius + zombie.offset) {
						AddObstacleToList (obstacle, distance);
				}
		}

		private void AddObstacleToList (Obstacle obstacle, float distance) {
				if (ObstaclesContains (obstacle)) {
						return;
				}
				// An obstacle whose y is above the zombie's is skipped, so only obstacles at or
				// below the zombie's height are listed.
				if (zombie.Position.y < obstacle.Position.y) {
						return;
				}
				// Random.value lies in [0, 1], so a qualifying obstacle is kept only about 30
				// percent of the time per pass; because Search repeats every frame until something
				// is kept, this mostly delays the choice.
				if (UnityEngine.Random.value > 0.3f) {
						return;
				}
				obstacleList.Add (new ObstacleUnit (obstacle, distance));
		}

		/// <summary>
		/// Puts the nearest listed obstacle on the zombie as its target, marks the zombie as
		/// chasing an obstacle, sets the flag that stops further searches, and sends a cell next to
		/// that obstacle.
		/// </summary>
		private void UpdatePath () {
				targetObstacle = GetTargetObstacle ();
				zombie.zombieTarget = ZombieTarget.Obstacle;
				_isObstacleFound = true;
				int[] destination = GetDestinationInObstacle (targetObstacle);
				if (DelegateUpdatePath != null) {
						DelegateUpdatePath (destination);
				}
		}

		/// <summary>
		/// Sends the zombie to a random point from the wall table and reopens obstacle searching.
		/// </summary>
		public void ChangePathToHero () {
				// WALL_POINT_GRID has two columns, so Length / 2 is its row count; Range's
				// exclusive upper bound gives an index from 0 to rows minus 2.
				int index = UnityEngine.Random.Range (0, MapTool.WALL_POINT_GRID.Length / 2 - 1);
				int[] destination = new int[] { MapTool.WALL_POINT_GRID [index, 0], MapTool.WALL_POINT_GRID [index, 1] };
				// Zombies in grid column i = 2 override the random pick: j of 18 or more go to row
				// 7, and j of 11 or less go to row 0.
				if (currentnode.x == 2f && currentnode.y >= 18f) {
						destination = new int[] { MapTool.WALL_POINT_GRID [7, 0], MapTool.WALL_POINT_GRID [7, 1] };
				} else if (currentnode.x == 2f && currentnode.y <= 11f) {
						destination = new int[] { MapTool.WALL_POINT_GRID [0, 0], MapTool.WALL_POINT_GRID [0, 1] };
				}
				zombie.zombieTarget = ZombieTarget.Hero;
				// Clearing the flag lets the next Search look for obstacles again.
				_isObstacleFound = false;
				if (DelegateUpdatePath != null) {
						DelegateUpdatePath (destination);
				}
		}

		/// <summary>
		/// Runs once the target obstacle is destroyed: drops the front list entry, asks the map to
		/// remove the obstacle, clears the shared target and reroutes to the wall; hasPath is set
		/// again, so Update resumes searching.
		/// </summary>
		public void ActionAfterObstacleDestroy () {
				if (obstacleList.Count > 0) {
						// After GetTargetObstacle's sort, index 0 holds the nearest entry, which
						// is the one that was targeted.
						obstacleList.RemoveAt (0);
				}
				if (targetObstacle != null) {
						ZombieSystemManager.instance.map.DestoryObstacle (targetObstacle);
				}
				targetObstacle = null;
				ChangePathToHero ();
				zombie.speciality.hasPath = true;
		}

		private bool ObstaclesContains (Obstacle obstacle) {
				for (int i = 0; i < obstacleList.Count; i++) {
						// Entries are matched by grid origin (i, j), so a second obstacle at the
						// same cell counts as already listed.
						if (obstacleList [i].obstacle.i == obstacle.i && obstacleList [i].obstacle.j == obstacle.j) {
								return true;
						}
				}
				return false;
		}

		/// <summary>
		/// Bubble-sorts obstacleList in place by ascending distance and returns the first obstacle,
		/// or null when the list is empty; for example, distances 40, 15, 30 become 15, 30, 40 and
		/// the entry at 15 wins.
		/// </summary>
		private Obstacle GetTargetObstacle () {
				for (int i = 0; i < obstacleList.Count - 1; i++) {
						for (int j = 0; j < obstacleList.Count - i - 1; j++) {
								if (obstacleList [j].distance > obstacleList [j + 1].distance) {
										ObstacleUnit temp = obstacleList [j];
										obstacleList [j] = obstacleList [j + 1];
										obstacleList [j + 1] = temp;
								}
						}
				}
				if (obstacleList.Count > 0) {
						return obstacleList [0].obstacle;
				}
				return null;
		}

		/// <summary>
		/// Chooses a grid cell beside the obstacle for the zombie to walk to, based on which side
		/// of the obstacle the zombie's cell lies on. Only walkable cells are kept, stored as flat
		/// (i, j) pairs, and zombie.attackFront is set to match the choice.
		/// </summary>
		private int[] GetDestinationInObstacle (Obstacle obstacle) {
				int i = (int)currentnode.x;
				int j = (int)currentnode.y;
				List<int> candidates = new List<int> ();
				// Candidates are gathered only when the zombie's i is at or past the obstacle's i;
				// otherwise the list stays empty and a wall point is used.
				if (i >= obstacle.i) {
						// The zombie is within the obstacle's i span and past its far j edge:
						// cells just beyond j + sizeJ, limited to rows up to the zombie's i. For
						// an obstacle at (3, 5) sized 2 by 2 and a zombie at (4, 9), cells (3, 7)
						// and (4, 7) are checked, giving [3, 7, 4, 7] if both are walkable.
						if (i < obstacle.i + obstacle.sizeI && j >= obstacle.j + obstacle.sizeJ) {
								for (int n = 0; n < obstacle.sizeI; n++) {
										if (AStar.isWalkNode (ZombieSystemManager.instance.map.cells [obstacle.i + n, obstacle.j + obstacle.sizeJ]) && i >= obstacle.i + n) {
												candidates.Add (obstacle.i + n);
												candidates.Add (obstacle.j + obstacle.sizeJ);
										}
								}
						} else if (i < obstacle.i + obstacle.sizeI && j + zombie.sizeX - 1 < obstacle.j) {
								for (int n = 0; n < obstacle.sizeI; n++) {
										if (AStar.isWalkNode (ZombieSystemManager.instance.map.cells [obstacle.i + n, obstacle.j - zombie.sizeX]) && i >= obstacle.i + n) {
												candidates.Add (obstacle.i + n);
												candidates.Add (obstacle.j - zombie.sizeX);
										}
								}
						} else if (i >= obstacle.i + obstacle.sizeI && j + zombie.sizeX - 1 < obstacle.j) {
								for (int n = 0; n < obstacle.sizeI; n++) {
										if (AStar.isWalkNode (ZombieSystemManager.instance.map.cells [obstacle.i + n, obstacle.j - zombie.sizeX])) {
												candidates.Add (obstacle.i + n);
												candidates.Add (obstacle.j - zombie.sizeX);
										}
								}
								for (int n = 0; n < obstacle.sizeJ; n++) {
										if (AStar.isWalkNode (ZombieSystemManager.instance.map.cells [obstacle.i + obstacle.sizeI, obstacle.j - zombie.sizeX + n])) {
												candidates.Add (obstacle.i + obstacle.sizeI);
												candidates.Add (obstacle.j - zombie.sizeX + n);
										}
								}
						} else if (i >= obstacle.i + obstacle.sizeI && j >= obstacle.j + obstacle.sizeJ) {
								for (int n = 0; n < obstacle.sizeI; n++) {
										if (AStar.isWalkNode (ZombieSystemManager.instance.map.cells [obstacle.i + n, obstacle.j + obstacle.sizeJ])) {
												candidates.Add (obstacle.i + n);
												candidates.Add (obstacle.j + obstacle.sizeJ);
										}
								}
								for (int n = 0; n < obstacle.sizeJ; n++) {
										if (AStar.isWalkNode (ZombieSystemManager.instance.map.cells [obstacle.i + obstacle.sizeI, obstacle.j + n])) {
												candidates.Add (obstacle.i + obstacle.sizeI);
												candidates.Add (obstacle.j + n);
										}
								}
						} else {
								for (int n = 0; n < obstacle.sizeJ; n++) {
										if (AStar.isWalkNode (ZombieSystemManager.instance.map.cells [obstacle.i + obstacle.sizeI, obstacle.j + n])) {
												candidates.Add (obstacle.i + obstacle.sizeI);
												candidates.Add (obstacle.j + n);
										}
								}
						}
				}
				if (candidates.Count == 0) {
						// With no candidate, a random wall row is used, this time with the last
						// row included; rows 0 and 8 clear attackFront and every other row sets
						// it.
						int wallIndex = UnityEngine.Random.Range (0, MapTool.WALL_POINT_GRID.Length / 2);
						if (wallIndex == 0 || wallIndex == 8) {
								zombie.attackFront = false;
						} else {
								zombie.attackFront = true;
						}
						return new int[] { MapTool.WALL_POINT_GRID [wallIndex, 0], MapTool.WALL_POINT_GRID [wallIndex, 1] };
				}
				// Candidates are flat i, j pairs, so count / 2 is the pair count; six entries
				// (three pairs) give index 0 or 1, and a single pair gives Range(0, 0), which
				// returns 0.
				int index = UnityEngine.Random.Range (0, candidates.Count / 2 - 1);
				if (candidates [2 * index] >= j + obstacle.sizeI) {
						zombie.attackFront = true;
				} else {
						zombie.attackFront = false;
				}
				return new int[] { candidates [2 * index], candidates [2 * index + 1] };
		}

		/// <summary>
		/// Planar Euclidean distance on x and y only, with z ignored; for example, (0, 0, 5) to (3,
		/// 4, -2) gives 5.
		/// </summary>
		private float DistanceBetween (Vector3 position1, Vector3 position2) {
				float x1 = position1.x;
				float y1 = position1.y;
				float x2 = position2.x;
				float y2 = position2.y;
				float dx = Math.Abs (x1 - x2);
				float dy = Math.Abs (y1 - y2);
				return Mathf.Sqrt (dx * dx + dy * dy);
		}

		IEnumerator SearchObstacle () {
				while (zombie.speciality.hasPath) {
						Search ();
						yield return new WaitForSeconds (1f);
				}
		}

		/// <summary>
		/// Polls every frame while the zombie has a path; Search does nothing once an obstacle is
		/// found.
		/// </summary>
		void Update () {
				if (zombie.speciality.hasPath) {
						Search ();
				}
		}

		/// <summary>
		/// Caches the map's obstacle list on first read; later reads use that same list object, so
		/// changes made to it are still seen.
		/// </summary>
		private List<Obstacle> allObstacleList {
				get {
						if (_allObstacleList == null) {
								_allObstacleList = MapData.instance.obstacles;
						}
						return _allObstacleList;
				}
		}

		private List<ObstacleUnit> obstacleList {
				get {
						if (_obstacleList == null) {
								_obstacleList = new List<ObstacleUnit> ();
						}
						return _obstacleList;
				}
		}

		private Zombie zombie {
				get {
						if (_zombie == null) {
								_zombie = GetComponent<Zombie> ();
						}
						return _zombie;
				}
		}

		/// <summary>
		/// The target is stored on the Zombie, where other components such as the self-destruct
		/// attack read and clear it too.
		/// </summary>
		private Obstacle targetObstacle {
				get {
						return zombie.targetObstacle;
				}
				set {
						zombie.targetObstacle = value;
				}
		}

		public bool isObstacleFound {
				get {
						return _isObstacleFound;
				}
		}
}

/// <summary>
/// Pairs an obstacle with its distance from the zombie when it was listed; the distance is not
/// refreshed afterwards.
/// </summary>
public class ObstacleUnit {
		public Obstacle obstacle;
		public float distance;

		public ObstacleUnit (Obstacle obstacle, float distance) {
				this.distance = distance;
				this.obstacle = obstacle;
		}
}
