/*
 * Serializable asset holding a list of zombie groups and a keyWave that defaults to 1.
 */
using System.Collections.Generic;
using UnityEngine;

public class ScriptableZombieSetting : ScriptableObject {
    [SerializeField]
    private List<ZombieGroup> _groups = new List<ZombieGroup>();
    public int keyWave = 1;

    public List<ZombieGroup> groups {
        get { return _groups; }
        set { _groups = value; }
    }
}
