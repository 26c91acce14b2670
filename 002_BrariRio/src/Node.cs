/*
 * Grid cell record for a path search: row and column, a parent link for walking back along a path,
 * and g, h and f cost fields. The class computes nothing itself; callers set every cost.
 */
using UnityEngine;

public class Node {
    private int _row;
    private int _column;
    private Node _parent;
	
    private float _g;
    private float _h;
    private float _f;

    /// <summary>
    /// The costs start at zero; parentNode may be null.
    /// </summary>
    public Node(int row, int column, Node parentNode)
    {
        _row    = row;
        _column = column;
        _parent = parentNode;
    }

    public int row
    {
        get
        {
            return _row;
        }
        set
        {
            _row = value;
        }
    }

    public int column
    {
        get
        {
            return _column;
        }
        set
        {
            _column = value;
        }
    }

    public Node parent
    {
        get
        {
            return _parent;
        }
        set
        {
            _parent = value;
        }
    }

    public float g
    {
        get
        {
            return _g;
        }
        set
        {
            _g = value;
        }
    }

    public float h
    {
        get
        {
            return _h;
        }
        set
        {
            _h = value;
        }
    }

    /// <summary>
    /// f is not derived from g and h here; it holds only what a caller assigns.
    /// </summary>
    public float f
    {
        get
        {
            return _f;
        }
        set
        {
            _f = value;
        }
    }
}
