/*
 * Moves a zombie cell by cell along a path from the A* search in ZombieSystemManager. SetPath,
 * ChangeEndNode and ChangePath each ask for a path from a start cell, pass it through CheckPath,
 * and wrap the result in a PathWrapper. Each call to MoveByPath works from that wrapper. It takes
 * the first node at once. After that, each time the zombie passes the current node's map position,
 * it pulls the next node, turns to match the grid step and fires delegateArriveNode. At the last
 * node it fires delegateArrivedLastNode and stops translating. Movement is a plain translate along
 * the current direction.
 */
using UnityEngine;

[RequireComponent(typeof(Zombie))]
public class AStarComponent : MonoBehaviour {
	public const int DIRECTION_NA = 0;
	public const int DIRECTION_DOWN = 1;
	public const int DIRECTION_LEFT = 2;
	public const int DIRECTION_RIGHT = 3;
	public const int DIRECTION_UP = 4;
	
	public const string WALK_FRONT = "front run";
	public const string WALK_SIDE = "side run";
	
	private bool _isArriveLastNode;
		
	private PathWrapper _pathWrapper;
	
	private ZombieDirection _currentDirection;
	
	private ZombieDirection _lastDirection;
		
	private PathNode _nextNode;
	
	private PathNode _currentNode;
	
	private Zombie _zombie;
	
	private int _destinationIndex;
	
	float speed;
	
	private SpriteAnimation _spriteAnimation;
	
	public System.Action<ZombieDirection> delegateArrivedLastNode;
	public System.Action<ZombieDirection, bool> delegateArriveNode;
	public System.Action delegateNextNodeIsNull;
	public System.Func<bool> changeSequence;

    /// <summary>
    /// The component is destroyed when the zombie's delegateOnActiveFlase fires. MoveByPath does
    /// nothing until one of the path setters has created a PathWrapper.
    /// </summary>
    public static AStarComponent AttachToZombie(Zombie zombie, int rowNum, int colNum, int startDirection){	
	    var stTag = zombie.gameObject.AddComponent<AStarComponent>();
		zombie.delegateOnActiveFlase += ()=>{
		   Destroy(stTag);
		};
		return stTag;
	}
	
	private void Init (int rowNum, int colNum, int startDirection) {
	}
	
	public void SetPath (int startRow, int startCol, int endRow, int endCol, ZombieDirection startDirection) {
		zombie.resetZombieStatus();
	    AStarPath path = ZombieSystemManager.instance.aStar.GetPathBetween(startRow, startCol, endRow, endCol, zombie.sizeX, zombie.sizeY);
		path = ZombieSystemManager.instance.CheckPath(path, startRow, startCol, zombie);
		_pathWrapper = new PathWrapper(path);
		_currentDirection = startDirection;
	}
	
	public void ChangeEndNode (int endRow, int endCol) {
	   // A new path starts from the current node. Before MoveByPath has taken a first node, this
	   // returns and leaves everything unchanged.
	   if(currentNode == null){
	      return;
	   }
	   _pathWrapper = null;
	   _isArriveLastNode = false;
       AStarPath path = ZombieSystemManager.instance.aStar.GetPathBetween(currentNode.row, currentNode.column, endRow, endCol, zombie.sizeX, zombie.sizeY);
	   path = ZombieSystemManager.instance.CheckPath(path, currentNode.row, currentNode.column, zombie);
	   _lastDirection = ZombieDirection.DirectionNa;
	   _pathWrapper = new PathWrapper(path);
	   
       zombie.speciality.canAttack = true;
       zombie.gafMovieClip.setSequence(WALK_FRONT, true);
	}
	
	private void Move(float moveSpeed){
	    // The step is scaled by frame time, so moveSpeed is a per-second rate. For example,
	    // moveSpeed 0.1 at 30 frames a second gives 0.1 × 0.0333 × 300 = 1 unit a frame.
	    speed = moveSpeed * Time.deltaTime * 300;
		switch(_currentDirection){
			case ZombieDirection.DirectionDown:
			    // Moving down also shifts z by a tenth of the step toward negative z. There is no
			    // case for up or no direction, so those do not move.
			    transform.Translate(0, -speed, -speed / 10);
				break;
			case ZombieDirection.DirectionLeft:
			    transform.Translate(-speed, 0, 0);
				break;
			case ZombieDirection.DirectionRight:
			    transform.Translate(speed, 0, 0);
			    break;
			default:
			    break;
		}
		
	}
	
	/// <summary>
	/// Arrival is measured against the node most recently taken, not the one after it. The test
	/// depends on the direction of travel. Going left, the node's x is padded by the zombie's width
	/// in cells times the cell size. With no node, or with any other direction, the zombie never
	/// counts as arrived.
	/// </summary>
	private bool IsArrivedNextNode(){
	  
	  if(_currentNode != null){
		  Vector2 pos = MapData.IJToXY (_currentNode.row, _currentNode.column);
		  switch(_currentDirection){
			 case ZombieDirection.DirectionDown:
			     return transform.position.y <= pos.y;
			 case ZombieDirection.DirectionLeft:
			    return transform.position.x <= pos.x + (MapData.size.x * zombie.sizeX);
			 case ZombieDirection.DirectionRight:
			     return transform.position.x >= pos.x;
			}
		}
		return false;
	}
	
	/// <summary>
	/// Only unit steps change direction. Row minus one in the same column gives down, and a column
	/// step of one in the same row gives right or left. For example, (5,3) to (4,3) is down. Any
	/// other step, such as row plus one or a diagonal, keeps the old direction.
	/// </summary>
	private void SetDirectionByNextNode (PathNode currentNode, PathNode nextNode) {
//1 down
	    if (currentNode.column == nextNode.column && (nextNode.row - currentNode.row) == -1) {
	       SetDirection(ZombieDirection.DirectionDown);
	    }
//2 right
       if (nextNode.row == currentNode.row) {
		   if (nextNode.column - currentNode.column == 1) {
			   SetDirection (ZombieDirection.DirectionRight);
		   }
		
		   if (currentNode.column - nextNode.column == 1) {
			   SetDirection (ZombieDirection.DirectionLeft);
		   }
	   }
	}
	
	public void ChangePath () {
	     _pathWrapper = null;
	     _isArriveLastNode = false;
	     // WALL_POINT_GRID holds row and column pairs, so Length / 2 is the number of pairs. The
	     // int overload of Random.Range excludes its maximum, so the index is always a valid pair.
	     _destinationIndex = Random.Range(0, (MapTool.WALL_POINT_GRID.Length / 2));
		 
		 // When isWalkNode rejects the zombie's own cell, that cell is set to 0 before the search
		 // runs. Like ChangeEndNode, this needs a current node, which CanChangePath reports.
		 if(!AStar.isWalkNode(ZombieSystemManager.instance.map.cells[currentNode.row, currentNode.column])){
		     ZombieSystemManager.instance.map.cells[currentNode.row, currentNode.column] = 0;
		 }

		 AStarPath path = ZombieSystemManager.instance.aStar.GetPathBetween(currentNode.row, currentNode.column, MapTool.WALL_POINT_GRID[_destinationIndex, 0], MapTool.WALL_POINT_GRID[_destinationIndex, 1], zombie.sizeX, zombie.sizeY);
		 path = ZombieSystemManager.instance.CheckPath(path, currentNode.row, currentNode.column, zombie);
		 _lastDirection = ZombieDirection.DirectionNa;
		 _pathWrapper = new PathWrapper(path);		 
	}
	
	/// <summary>
	/// The null-node delegate fires when no node follows, that is when the last node is taken.
	/// </summary>
	private void CheckNextNode (PathNode node) {
	    if(node != null){
		   return;
		}
		if(delegateNextNodeIsNull != null){
		   delegateNextNodeIsNull();
		}
	}
	
	public void MoveByPath(float speed) {
		if(_pathWrapper != null){
		     // The first node is taken without any position check. It becomes the reference that
		     // IsArrivedNextNode measures against.
		     if(_pathWrapper.IsFirstNode()){
				     _currentNode = _pathWrapper.GetNextNode();
					 CheckNextNode(_pathWrapper.NodeInNext());
					 if(delegateArriveNode != null){
					    delegateArriveNode(_currentDirection, false);
					 }
				 
			    }else if(_pathWrapper.IsLastNode()){
					     // The end is recorded at most once, through isOver. isOver and
					     // _isArriveLastNode are set together with the delegate call, and only
					     // when delegateArrivedLastNode is assigned.
					     if((IsArrivedNextNode() && !_pathWrapper.isOver)){
							 if(delegateArrivedLastNode != null){
								 _pathWrapper.isOver = true;
				                 _isArriveLastNode = true;
				                 delegateArrivedLastNode(_currentDirection);
							 }
				         }
				    }else{
					     if(IsArrivedNextNode()){
							    _nextNode = _pathWrapper.GetNextNode();
							 
							    SetDirectionByNextNode(_currentNode, _nextNode);							   
							 
							    _currentNode = _nextNode;
							    CheckNextNode(_pathWrapper.NodeInNext());
							    if(delegateArriveNode != null){
							       delegateArriveNode(_currentDirection, false);
							    }
						    }
					    }
					    // Translation continues on every call until isOver is set, including the
					    // frames between node arrivals.
					    if(!_pathWrapper.isOver){
						     Move(speed);
						}
		    }
	}
	
	private void SetDirection (ZombieDirection direction) {
	    if(_currentDirection == direction){
		   return;
		}
		_currentDirection = direction;
	}

	/// <summary>
	/// Returns true once MoveByPath has taken a node. That node is the start cell that ChangePath
	/// and ChangeEndNode search from.
	/// </summary>
	public bool CanChangePath () {
	   
       if(currentNode == null){
          return false;
       }
	   return true;
	
	}
	
	public bool IsArriveLastNode () {
	   
	   return _isArriveLastNode;
	
	}
	
	public bool IsDirectionDown () {
	
	  return currentDirection == ZombieDirection.DirectionDown;
	
	}
	
	public void CheckPath (AStarPath path) {
	   
	   if (path == null){
		
		} 
	
	}
	
	private Zombie zombie {
	
	  get {
	  
	     if(_zombie == null){
		 
		    _zombie = GetComponent<Zombie>();
		 
		 }
		 
		 return _zombie;
	  
	  }
	
	}
	
	public PathNode GetCurrentNode () {
	   return _currentNode;
	}
	
	public PathNode currentNode {
	   get {
	      return _currentNode;
	   }
	   set {
	      _currentNode = value;
	   }
	}
	
	private ZombieDirection currentDirection {
	   get {
	      return _currentDirection;
	   }
	   set {
	      _currentDirection = value;
	   }
	}
}
