/*
 * PathCathe is a static cache from spot index to a list of candidate AStarPaths, and GetRandomPath
 * picks one uniformly. PathNode interns grid nodes, so repeated requests for the same row and
 * column return one shared instance. PathWrapper walks a single AStarPath by index, handing out
 * nodes in order and reporting its position.
 */
using UnityEngine;
using System.Collections.Generic;

public class PathCathe
{
    public static AStarPath path;
	
    private static Dictionary<int, List<AStarPath>> _cache = new Dictionary<int, List<AStarPath>>();
    public static void Add(int spotIndex, List<AStarPath> path)
    {
        // Dictionary.Add throws on a duplicate spotIndex, so reset must run before the same spot
        // is filled again.
        _cache.Add(spotIndex, path);
    }
    public static void reset()
    {
        _cache.Clear();
    }
    public static AStarPath GetRandomPath(int spotIndex)
    {
        // Throws for a spot never added; the int Random.Range excludes its maximum, so index runs
        // 0..Count-1, and an empty list fails at list[0].
        List<AStarPath> list = _cache[spotIndex];
        int index = Random.Range(0, list.Count);
        AStarPath path_1 = list[index];
        return path_1;
    }
}

public class PathNode
{
    public int row;
    public int column;

    private static Dictionary<int, PathNode> _pathNodeDictionary = new Dictionary<int, PathNode>();

    public static PathNode GetPathNode(int row,int column)
    {
        PathNode pathNode;
        // The key row*100+column maps (3,7) to 307; it is unique only while column stays within
        // 0..99, since (1,100) and (2,0) both give 200.
        if (_pathNodeDictionary.ContainsKey(row*100+column))
        {
            pathNode = _pathNodeDictionary[row * 100+column];
        }
        else
        {
            pathNode = new PathNode();
            pathNode.row = row;
            pathNode.column = column;
            _pathNodeDictionary.Add(row*100+column,pathNode);
        }
        return pathNode;
    }
}

public class PathWrapper
{
    private AStarPath _path;
    private int _currentIndex;
    private bool _isOver;

    public PathWrapper(AStarPath path)
    {
        _path         = path;
        _currentIndex = 0;
        _isOver       = false;
    }

    public bool IsFirstNode()
    {
        return _currentIndex == 0;
    }

    public bool IsLastNode()
    {
        // True once every node has been handed out, when the index equals size, which is one past
        // the last node.
        return _currentIndex == _path.size;
    }

    public PathNode GetNextNode()
    {
        // Returns the node at the current index and then advances; there is no bounds check here.
        PathNode next = _path.GetNode(_currentIndex);
        _currentIndex++;
        return next;
    }

    /// <summary>
    /// Looks at the next node without advancing and returns null once the path is exhausted.
    /// </summary>
    public PathNode NodeInNext()
    {
        if (_currentIndex == _path.size)
        {
            return null;
        }

        return _path.GetNode(_currentIndex);
    }

    public AStarPath path
    {
        get
        {
            return _path;
        }
    }

    public bool isOver
    {
        get
        {
            return _isOver;
        }
        set
        {
            _isOver = value;
        }
    }

    public PathNode lastNode
    {
        get 
        {
            // Needs a path with at least one node.
            return _path.GetNode(_path.size-1);
        }
    }
}
