/*
 * Show resets the first eleven ZombieChips through ExplosionEffectUnit.Init, so the list needs at
 * least eleven entries, each carrying that component.
 */
using System.Collections.Generic;
using UnityEngine;

public class ZombieBroken : MonoBehaviour {
    public List<GameObject> ZombieChips;

    public void Show() {
        for (int i = 0; i < 11; i++) {
            ZombieChips[i].GetComponent<ExplosionEffectUnit>().Init();
        }
    }
}
