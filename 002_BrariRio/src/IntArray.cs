/*
 * Serializable wrapper around an int array with an indexer, a Length and raw access through
 * GetValues.
 */
using UnityEngine;

[System.Serializable]
public class IntArray{

    [SerializeField]
    private int[] _values;
	
    public IntArray(int size)
    {
        _values = new int[size];
    }

    public IntArray()
    {
        _values = new int[0];
    }

    /// <summary>
    /// The params array is stored as is, so an array the caller passes in is shared, not copied.
    /// </summary>
    public IntArray(params int[] values)
    {
        _values = values;
    }
	
    public int this[int index]
    {
        get
        {
            return _values[index];
        }
        set
        {
            _values[index] = value;
        }
    }
	
    public int[] GetValues()
    {
        return _values;
    }

    public int Length
    {
        get { return _values.Length; }
    }
}
