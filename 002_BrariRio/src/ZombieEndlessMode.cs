/*
 * Static wave source for endless mode: each AddGroup call appends one ZombieGroup of ten zombies,
 * of a type from RandomZombieType, to the given SpotWaves and counts it in groupCount. When that
 * count reaches the current threshold it raises sportOpenIndex, waveCount and waveCorrectedvalue
 * and reports the new index through delegateAddNewSpot, which ZombieCreater uses to open another
 * spot. All counters are static, so they are shared by every spot and every caller.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class ZombieEndlessMode {
    public void Init() {
        ZombieGroup zombieGroup = new ZombieGroup();
        
    }
    /// <summary>
    /// Both rise each time a new spot index opens: waveCount by 1 and waveCorrectedvalue by 0.1.
    /// </summary>
    public static int waveCount;
    public static float waveCorrectedvalue;

    /// <summary>
    /// Starts at 1 and sets the next threshold for groupCount as (sportOpenIndex + 1) * 10.
    /// </summary>
    public static int sportOpenIndex = 1;
    public static int groupCount;

    public static Action<int> delegateAddNewSpot;

    public static void AddGroup(SpotWaves sportWave) {
        ++groupCount;

        // Worked trace: with sportOpenIndex 1 the threshold is 20, so the 20th call opens index 2;
        // the threshold then becomes 30, then 40, so further indices open at calls 30, 40, 50 and
        // so on, one per ten groups.
        if (groupCount % ((sportOpenIndex + 1) * 10) == 0) {
            sportOpenIndex++;
            waveCount++;
            waveCorrectedvalue += 0.1f;

            // Runs before this call's own group is added; the ZombieCreater handler builds a spot
            // and calls AddGroup again, so groupCount moves on by one inside this call and the new
            // spot receives its group first.
            if(delegateAddNewSpot!=null)
                delegateAddNewSpot(sportOpenIndex);
        }

        // Every group holds one entry in each list: amount 10, one random type and appear rate 1.
        ZombieGroup zombieGroup = new ZombieGroup();
        zombieGroup.amounts = new List<int>();
        zombieGroup.amounts.Add(10);
        zombieGroup.zombieTypes = new List<ZombieType>();
        zombieGroup.zombieTypes.Add(RandomZombieType);
        // The group is appended before its zombieAppearRate list exists; that list is filled on
        // the same object right after, so the stored group ends up complete.
        sportWave.waves.Add(zombieGroup);
        zombieGroup.zombieAppearRate = new List<float>();
        zombieGroup.zombieAppearRate.Add(1);
    }

    /// <summary>
    /// Maps the integer in random to a ZombieType through a fixed switch; any value without a case
    /// falls to Fly_1017.
    /// </summary>
    public static ZombieType RandomZombieType
    {
        get {
            int random = UnityEngine.Random.Range(0, 32);
            random = 100;
            switch (random) {
                case 0:
                    return ZombieType.Normal_0_1001;
                case 1:
                    return ZombieType.Normal_1_1002;
                case 2:
                    return ZombieType.Normal_2_1003;
                case 3:
                    return ZombieType.Normal_3_1004;
                case 4:
                    return ZombieType.HalfBody_1005;
                case 5:
                    return ZombieType.Remote_1_1006;
                case 6:
                    return ZombieType.Remote_2_1007;
                case 7:
                    return ZombieType.Destructive_1009;
                case 8:
                    return ZombieType.WithShielded_1010;
                case 9:
                    return ZombieType.Beauty_1011;
                case 10:
                    return ZombieType.Witch_1012;
                case 11:
                    return ZombieType.SelfDestruct_1013;
                case 12:
                    return ZombieType.Summon_1014;
                case 13:
                    return ZombieType.Small_1015;
                case 14:
                    return ZombieType.Metal_1016;
                case 15:
                    return ZombieType.Fly_1017;
                case 16:
                    return ZombieType.FlyHeavy_1018;
                case 17:
                    return ZombieType.Bat_1019;
                case 18:
                    return ZombieType.Reward_unit_1020;
                case 19:
                    return ZombieType.Dog_1021;
                case 20:
                    return ZombieType.Miner_1022;
                case 21:
                    return ZombieType.AcidWater_1023;
                case 22:
                    return ZombieType.Dodge_1025;
                case 23:
                    return ZombieType.Crystal_1026;
                case 24:
                    return ZombieType.Cowboy_1027;
                case 25:
                    return ZombieType.Fossiloil_1028;
                case 26:
                    return ZombieType.WineBottle_1029;
                case 27:
                    return ZombieType.Pirate_1030;
                case 28:
                    return ZombieType.SnowMonster_1031;
                case 29:
                    return ZombieType.Gemini_1032;
                case 30:
                    return ZombieType.Bazooka_1033;
                case 31:
                    return ZombieType.Small_1015;
                case 32:
                    return ZombieType.Gemini_1037;
                case 33:
                    return ZombieType.JP_Fly_heavy_1009;
                case 34:
                    return ZombieType.JP_Fly_small_1008;
                case 35:
                    return ZombieType.JP_Normal_1001;
                case 36:
                    return ZombieType.JP_Normal_1002;
                case 37:
                    return ZombieType.JP_Normal_1003;
                case 38:
                    return ZombieType.JP_Normal_1004;
                case 39:
                    return ZombieType.JP_Normal_1005;
                case 40:
                    return ZombieType.JP_Normal_1006;
                case 41:
                    return ZombieType.JP_Normal_1007;
                case 42:
                    return ZombieType.JP_Remote_1_1010;
                case 43:
                    return ZombieType.JP_Remote_2_1011;
                case 44:
                    return ZombieType.ME_Normal_1001;
                case 45:
                    return ZombieType.ME_Normal_1002;
                case 46:
                    return ZombieType.ME_Normal_1003;
                case 47:
                    return ZombieType.ME_Normal_1004;
                case 48:
                    return ZombieType.ME_Normal_1005;
                case 49:
                    return ZombieType.ME_Normal_1006;
                case 50:
                    return ZombieType.RU_Fly_heavy_1007;
                case 51:
                    return ZombieType.RU_Fly_small_1006;
                case 52:
                    return ZombieType.RU_Normal_1001;
                case 53:
                    return ZombieType.RU_Normal_1002;
                case 54:
                    return ZombieType.RU_Normal_1003;
                case 55:
                    return ZombieType.RU_Normal_1004;
                case 56:
                    return ZombieType.RU_Normal_1005;
                case 57:
                    return ZombieType.RU_remote_1_1008;
                case 58:
                    return ZombieType.RU_remote_2_1009;
                case 100:
                    return ZombieType.Normal_0_1001;
                default:
                    return ZombieType.Fly_1017;
            }
        }
    }
}
