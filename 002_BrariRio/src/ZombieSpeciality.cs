/*
 * Holds per-zombie behaviour flags. Reset puts back exactly the values the field initialisers
 * give, so a reused instance starts out like a new one.
 */
using UnityEngine;

public class ZombieSpeciality {

    public bool pause;
    public bool canAttack = true;
    public bool canBeAttacked = true;
    public bool continuousAttack = true;
    public bool needAstar = true;
    public bool hasPath = true;
    public bool isFly;
    public bool isRewardZombie;
    public bool searchObstacle = true;

    public void Reset() {
        canAttack = true;
        canBeAttacked = true;
        continuousAttack = true;
        pause = false;
        needAstar = true;
        hasPath = true;
        isFly = false;
        isRewardZombie = false;
        searchObstacle = true;

    }

}
