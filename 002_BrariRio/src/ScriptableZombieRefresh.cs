/*
 * Serializable zombie-spawn asset with an id, a keyWave number and a list of ZombieGroup entries.
 * Each group holds a set of serialized lists (regions, types, armors, indices, appear rates, IDs,
 * amounts, appear positions and min and max delta times) plus a few scalar settings. Private
 * fields are kept in the asset through SerializeField, and get/set properties expose them. A
 * setter replaces the whole list object rather than copying into it. Reset empties a group's lists
 * so it can be refilled.
 */
using System.Collections.Generic;
using UnityEngine;

public class ScriptableZombieRefresh : ScriptableObject {
    [SerializeField]
    private int _id;
    [SerializeField]
    private List<ZombieGroup> _groups = new List<ZombieGroup>();
    public int keyWave;

    public int id {
        get { return _id; }
        set { this._id = value; }
    }

    public List<ZombieGroup> groups {
        get { return _groups; }
        set { this._groups = value; }
    }
}

/// <summary>
/// One spawn group. It is serializable so that a list of groups can be stored inside the assets.
/// </summary>
[System.Serializable]
public class ZombieGroup {
    [SerializeField]
    private int _groupID;
    [SerializeField]
    private string _id;
    /// <summary>
    /// zombieAmountMin and appearWaitTime are public fields and are serialized directly.
    /// </summary>
    public int zombieAmountMin = 10;
    [SerializeField]
    private List<int> _appearPosition = new List<int>();
    [SerializeField]
    private List<ZombieRegion> _zombieRegions = new List<ZombieRegion>();
    [SerializeField]
    private List<ZombieType> _zombieTypes = new List<ZombieType>();
    [SerializeField]
    private List<ZombieArmor> _zombieArmors = new List<ZombieArmor>();
    [SerializeField]
    private List<int> _zombieIndexs = new List<int>();
    [SerializeField]
    private List<float> _zombieAppearRate = new List<float>();
    [SerializeField]
    private List<string> _IDs = new List<string>();
    [SerializeField]
    private List<int> _amounts = new List<int>();
    /// <summary>
    /// minDeltaTime and maxDeltaTime are public fields, so unlike the other lists they have no
    /// wrapping property.
    /// </summary>
    public List<int> minDeltaTime = new List<int>();
    public List<int> maxDeltaTime = new List<int>();
    public int appearWaitTime;

    /// <summary>
    /// Clears all ten lists. groupID, id, zombieAmountMin and appearWaitTime keep their values.
    /// </summary>
    public void Reset() {
        _zombieRegions.Clear();
        _zombieTypes.Clear();
        _zombieIndexs.Clear();
        _zombieArmors.Clear();
        _zombieAppearRate.Clear();
        _amounts.Clear();
        minDeltaTime.Clear();
        maxDeltaTime.Clear();
        _IDs.Clear();
        _appearPosition.Clear();
    }

    public int groupID {
        get { return _groupID; }
        set { this._groupID = value; }
    }

    /// <summary>
    /// The property name differs from its backing field _appearPosition, and the asset data is
    /// stored under the field name.
    /// </summary>
    public List<int> appearPositionIndex {
        get { return _appearPosition; }
        set { this._appearPosition = value; }
    }

    public List<ZombieRegion> zombieRegions {
        get { return _zombieRegions; }
        set { this._zombieRegions = value; }
    }

    public List<ZombieType> zombieTypes {
        get { return _zombieTypes; }
        set { this._zombieTypes = value; }
    }

    public List<ZombieArmor> zombieArmor {
        get { return _zombieArmors; }
        set { this._zombieArmors = value; }
    }

    public List<int> zombieIndex {
        get { return _zombieIndexs; }
        set { this._zombieIndexs = value; }
    }

    public string id {
        get { return _id; }
        set { this._id = value; }
    }

    public List<string> IDs {
        get { return _IDs; }
        set { this._IDs = value; }
    }

    public List<int> amounts {
        get { return _amounts; }
        set { this._amounts = value; }
    }

    public List<float> zombieAppearRate {
        get { return _zombieAppearRate; }
        set { this._zombieAppearRate = value; }
    }
}
