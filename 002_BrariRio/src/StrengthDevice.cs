/*
 * A support device that boosts nearby obstacles. In Start, each other obstacle within attackRegion
 * has its coolingTime multiplied by damage/100 for Oil, or its damage multiplied by this device's
 * damage otherwise, and is remembered. When this device's obstacle is destroyed, those values are
 * divided back for remembered obstacles within 90 units.
 */
using UnityEngine;
using System.Collections.Generic;

public class StrengthDevice : BaseMonoBehaviour {
    public enum StrengthenType {
        Electric,
        Miner,
        Metal,
        Oil
    }
    private Obstacle _obs;
    private Zombie beAttack;
    public StrengthenType strengthenType;
    private List<Obstacle> _obstacles = null;
    private List<Obstacle> _effectObstacles;

    void Awake() {
        _effectObstacles = new List<Obstacle>();
        // This is MapData's shared list, so MapData.instance must exist before Awake runs.
        _obstacles = MapData.instance.obstacles;
        _obs = GetComponent<Obstacle>();
        _obs.delegateOnDestroy = () => {
            foreach (Obstacle obs in _effectObstacles) {
                if (obs == null) {
                    continue;
                }
                if (strengthenType == StrengthenType.Oil) {
                    if (Vector2.Distance(Position, obs.Position) < 90) {
                        // Reverses the Oil boost. With damage 80, a cooling time of 0.8 returns to
                        // 1.0.
                        obs.coolingTime /= (_obs.damage / 100f);
                    }
                } else {
                    if (Vector2.Distance(Position, obs.Position) < 90) {
                        obs.damage /= _obs.damage;
                    }
                }
            }
        };
    }

    void Start() {
        Strengthen();
    }

    /// <summary>
    /// Boosts devices in range and records them in the effect list so the boost can be undone.
    /// </summary>
    private void Strengthen() {
        foreach (Obstacle obs in _obstacles) {
            if (obs == null || obs == _obs) {
                continue;
            }
            if (strengthenType == StrengthenType.Oil) {
                if (Vector2.Distance(Position, obs.Position) < _obs.attackRegion) {
                    // For example, damage 80 turns a cooling time of 1.0 s into 0.8 s.
                    obs.coolingTime *= (_obs.damage / 100f);
                    _effectObstacles.Add(obs);
                }
            } else {
                if (Vector2.Distance(Position, obs.Position) < _obs.attackRegion) {
                    // For example, damage 2 doubles the target's damage.
                    obs.damage *= _obs.damage;
                    _effectObstacles.Add(obs);
                }
            }
        }
    }
}
