/*
 * Keeps mission progress per region and series in a static two-level dictionary and turns that
 * progress into task IDs of the form region * 10000 + series * 100 + index. It also moves progress
 * forward when a mission is won. initialMainMissionData loads saved state; before it runs, every
 * lookup creates a default entry with UnlockIndex 1. Regions run from 10 to 14, tracked by
 * unlockRegion. Reward missions rotate through a random pool, and that rotation is kept in two
 * static fields between GetMissionID calls.
 */
using System.Collections.Generic;
using com.lantevan.mission;
using UnityEngine;

public class MissionData
{
    public const int REGION_AMOUNT = 5;

    public const int KEY_MISSION_COUNT = 20;
    public const int COMBO_MISSION_COUNT = 10;

    /// <summary>
    /// One reward value per region, so the array length follows REGION_AMOUNT.
    /// </summary>
    public static int[] COMBO_MISSION_REWARD
        = new int[REGION_AMOUNT] { 1, 1, 2, 2, 3 };

    /// <summary>
    /// The outer key is the region (10 to 14) and the inner key the series number; each MissionItem
    /// holds the UnlockIndex reached and whether the series is done.
    /// </summary>
    public static Dictionary<byte, Dictionary<byte, MissionItem>> missionInfo =
        new Dictionary<byte, Dictionary<byte, MissionItem>>();

    //解锁地图
    public static int unlockRegion = 10;

    /// <summary>
    /// Caps the reward pool: region 10 (the value of COMBO_MISSION_COUNT) allows 10 reward missions
    /// and every other region 5, the same caps GetMissionID applies.
    /// </summary>
    public static int REWARD_MISSION_COUNT
    {
        get
        {
            if (GameGlobal.currentRegion == COMBO_MISSION_COUNT)
                return COMBO_MISSION_COUNT;
            return 5;
        }
    }

    /// <summary>
    /// When true, the next reward-series GetMissionID call picks a fresh reward index and clears
    /// this flag; otherwise the last pick is reused.
    /// </summary>
    public static bool _needRefreshRewardTask = true;
    /// <summary>
    /// The last reward index handed out, kept so that a refresh does not repeat the same mission
    /// when the pool has more than one entry.
    /// </summary>
    private static int _lastRewardTaskIndex = 1;

    /// <summary>
    /// Once series 1 of the unlocked region is finished, the returned ID moves to series 4 of that
    /// region; until then it is the series 1 ID at its current UnlockIndex.
    /// </summary>
    public static int GetUnlockedKeyID()
    {
        if (CheckMissionFinished(unlockRegion, 1))
            return GetMissionID((byte)unlockRegion, (byte)4);
        return GetMissionID((byte)unlockRegion, (byte)1);
    }

    /// <summary>
    /// Ignores finish state; the last two digits of the result are the region's series 1
    /// UnlockIndex, which callers read with % 100.
    /// </summary>
    public static int GetUnlockedKeyIDByRegion(int region = 10)
    {
        return GetMissionID((byte)region, (byte)1);
    }

    /// <summary>
    /// Called after the current mission is won; updates the UnlockIndex of GameGlobal.currentRegion
    /// and currentSeries by the per-series rules below, then writes it back as a byte.
    /// </summary>
    public static void AddUnlockedAfterFinish()
    {
        var item = GetMissionInfo(GameGlobal.currentRegion,
                                  (byte)GameGlobal.currentSeries);

        var index = item.UnlockIndex;
        if (GameGlobal.currentSeries == MissionSeriesType.Key_Mission)
        {
            // Key missions step forward one at a time; going past 20 marks the series finished and
            // pins the index at 20.
            index++;
            if (index > KEY_MISSION_COUNT)
            {
                item.HasFinished = true;

                Debug.LogError("finished mission");
                index = KEY_MISSION_COUNT;
            }
        }
        else if (GameGlobal.currentSeries == MissionSeriesType.Reward_Mission)
        {
            // Reward missions do not step; the index is raised to half of the key progress, e.g.
            // key index 7 gives 1 + 6 / 2 = 4, and is then capped by REWARD_MISSION_COUNT.
            var minIndex = 1 + (GetMissionInfo(GameGlobal.currentRegion, (byte)MissionSeriesType.Key_Mission).UnlockIndex - 1) / 2;
            if (index < minIndex)
            {
                index = minIndex;
            }
            if (index > REWARD_MISSION_COUNT)
            {
                index = REWARD_MISSION_COUNT;
            }

        }
        else if (GameGlobal.currentSeries == MissionSeriesType.Combo_Mission)
        {
            // Past 10 the series is marked finished and 11 is stored; GetMissionID clamps it back
            // to 10 when it builds an ID.
            index++;
            if (index > COMBO_MISSION_COUNT)
            {
                item.HasFinished = true;
                index = 11;
            }
        }
        else if (GameGlobal.currentSeries == MissionSeriesType.Boss_Mission)
        {
            // Beating the boss unlocks the next region, up to 14; the current task moves to the
            // new region's series 1 mission only when a region actually opened.
            item.HasFinished = true;
            unlockRegion++;

            if (unlockRegion > 14)
            {
                unlockRegion = 14;
            }
            else
            {
                GameGlobal.currentTaskID = GetMissionID((byte)unlockRegion, 1);
            }
            if (unlockRegion == 11 || unlockRegion == 13)
            {
                PlayerPrefControler.packageAppearDay = 0;
            }
        }

        // The boss branch leaves the index unchanged, so the old value is written back.
        GetMissionInfo(GameGlobal.currentRegion,
                       (byte)GameGlobal.currentSeries).UnlockIndex = (byte)index;
    }

    /// <summary>
    /// Chooses the index for the series, then packs the ID; e.g. region 12, series 1, index 7 gives
    /// 120107.
    /// </summary>
    public static int GetMissionID(byte region, byte series)
    {
        int index;

        switch ((MissionSeriesType)series)
        {
            case MissionSeriesType.Key_Mission:
                index = GetMissionInfo(region, series).UnlockIndex;
                break;
            case MissionSeriesType.Boss_Mission:
                index = 1;
                break;
            case MissionSeriesType.Combo_Mission:
                index = GetMissionInfo(region, series).UnlockIndex;
                if (index > COMBO_MISSION_COUNT)
                    index = COMBO_MISSION_COUNT;
                break;
            case MissionSeriesType.Reward_Mission:
                // The reward pool grows with key progress: key index 9 gives 1 + 8 / 2 = 5. It is
                // capped at 10 for region 10 and at 5 elsewhere.
                int RewardMissionMaxCount = 1 + (GetMissionInfo(region, (byte)MissionSeriesType.Key_Mission).UnlockIndex - 1) / 2;

                if (region == COMBO_MISSION_COUNT)
                    RewardMissionMaxCount = RewardMissionMaxCount > COMBO_MISSION_COUNT ? COMBO_MISSION_COUNT : RewardMissionMaxCount;
                else
                    RewardMissionMaxCount = RewardMissionMaxCount > 5 ? 5 : RewardMissionMaxCount;

                if (_needRefreshRewardTask)
                {
                    // While the reward UnlockIndex is ahead of the last pick, picks walk forward
                    // one step; e.g. last pick 2 with UnlockIndex 4 gives 3.
                    if (_lastRewardTaskIndex < GetMissionInfo(region, series).UnlockIndex)
                    {
                        index = _lastRewardTaskIndex + 1;
                    }
                    else
                    {
                        index = _lastRewardTaskIndex;
                        // Otherwise, random indexes from 1 to the pool size are drawn until one
                        // differs from the last pick. Random.Range excludes its upper bound, hence
                        // the + 1. With a pool of one, the last pick is kept.
                        while(_lastRewardTaskIndex == index && RewardMissionMaxCount != 1)
                        {
                            index = Random.Range(1, RewardMissionMaxCount + 1);
                        }
                    }
                    _needRefreshRewardTask = false;
                    _lastRewardTaskIndex = index;
                }
                else
                {
                    // Without a refresh the previous pick is reused, unless the pool has shrunk
                    // below it, in which case a new random index is drawn.
                    if (_lastRewardTaskIndex <= RewardMissionMaxCount)
                    {
                        index = _lastRewardTaskIndex;
                    }
                    else
                    {
                        index = Random.Range(1, RewardMissionMaxCount + 1);
                    }
                    _lastRewardTaskIndex = index;
                }
                break;
            default:
                index = GetMissionInfo(region, series).UnlockIndex;
                break;

        }

        return region * 10000 + series * 100 + index;
    }

    /// <summary>
    /// Replaces the whole progress table with the loaded data; a null argument logs an error and
    /// leaves the old state. unlockRegion must be set before GetUnlockedKeyID runs, because that
    /// call reads it.
    /// </summary>
    public static void initialMainMissionData(MissionProInfo info)
    {
        if (info == null)
        {
            Debug.LogError("Mission is null");
            return;
        }
        missionInfo = info.MissionsData;
        unlockRegion = info.UnlockRegion;
        GameGlobal.currentTaskID = GetUnlockedKeyID();
    }

    /// <summary>
    /// Never fails on a missing key: absent regions and series are inserted on first read with
    /// UnlockIndex 1, so even plain queries add entries to missionInfo.
    /// </summary>
    static MissionItem GetMissionInfo(byte region, byte series)
    {
        var defaultMissionItem = new MissionItem();
        defaultMissionItem.UnlockIndex = 1;

        if (!missionInfo.ContainsKey(region))
        {
            var d = new Dictionary<byte, MissionItem>();
            missionInfo.Add(region, d);
        }

        if (!missionInfo[region].ContainsKey(series))
        {
             missionInfo[region].Add(series, defaultMissionItem);
        }

        return missionInfo[region][series];
    }

    public static bool CheckMissionFinished(int region, int series)
    {
        return GetMissionInfo((byte)region, (byte)series).HasFinished;
    }

    /// <summary>
    /// Region numbers start at 10, so subtracting 10 gives the index into MAP_REGION_ARRAY;
    /// anything outside that array yields an empty string.
    /// </summary>
    public static string GetRegionName(int region)
    {
        region -= COMBO_MISSION_COUNT;
        if (region < 0 || region > StaticData.textSettings.MAP_REGION_ARRAY.Length - 1)
        {
            return string.Empty;
        }
        return StaticData.textSettings.MAP_REGION_ARRAY[region];
    }

    /// <summary>
    /// Picks one of seven city name arrays by series and falls back to the first for any other
    /// value; cityIndex goes straight into the array.
    /// </summary>
    public static string GetCityName(int series, int cityIndex, MissionSeriesType type = MissionSeriesType.Key_Mission)
    {
        switch (series)
        {
            case 1:
                return StaticData.textSettings.MAP_REGION_1_ARRAY[cityIndex];
            case 2:
                return StaticData.textSettings.MAP_REGION_2_ARRAY[cityIndex];
            case 3:
                return StaticData.textSettings.MAP_REGION_3_ARRAY[cityIndex];
            case 4:
                return StaticData.textSettings.MAP_REGION_4_ARRAY[cityIndex];
            case 5:
                return StaticData.textSettings.MAP_REGION_5_ARRAY[cityIndex];
            case 6:
                return StaticData.textSettings.MAP_REGION_6_ARRAY[cityIndex];
            case 7:
                return StaticData.textSettings.MAP_REGION_7_ARRAY[cityIndex];
            default:
                return StaticData.textSettings.MAP_REGION_1_ARRAY[cityIndex];
        }
    }
}
