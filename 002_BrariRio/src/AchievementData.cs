/*
 * Loads the achievement table from a tab-separated text asset into a static dictionary keyed by
 * id. The dictionary is built lazily on the first call to either the property or the lookup
 * method. Each row becomes an AchievementDataUnit holding three target values, three reward ids
 * and three reward amounts.
 */
using System.Collections.Generic;
using UnityEngine;

public class AchievementData
{
    /// <summary>
    /// Stays null until first access; after that it is never rebuilt, even when the asset failed to
    /// load and the dictionary is empty.
    /// </summary>
    private static Dictionary<int, AchievementDataUnit> _achievementData;
    public static Dictionary<int, AchievementDataUnit> achievementData
    {
        get
        {
            if (_achievementData == null)
            {
                InitialAchievementData();
            }
            return _achievementData;
        }
    }

    public static AchievementDataUnit GetAchievementData(int id)
    {
        if (_achievementData == null)
        {
            InitialAchievementData();
        }
        if (_achievementData.ContainsKey(id))
        {
            return _achievementData[id];
        }
        UnityEngine.Debug.LogError("no achievement find:" +id);
        // An unknown id is logged and answered with the entry for id 1 instead.
        return _achievementData[1];
    }

    private static void InitialAchievementData()//以单条achievement为主构建list
    {
        _achievementData = new Dictionary<int, AchievementDataUnit>();
        TextAsset t = DataAssetManager.Load("Data/DataSettings/Achievements", typeof(TextAsset)) as TextAsset;
        if (t != null)
        {
            var content = t.ToString();
            var dataArray = content.Split('\n');
            // Row 0 is skipped as a header; reading stops at the first row that contains "end"
            // anywhere in its text.
            for (var i = 1; i < dataArray.Length; i++)
            {
                if (dataArray[i].Contains("end")) break;
                var data = dataArray[i].Split('\t');
                // Columns 1 to 3 each hold colon-separated values and only the first three are
                // used, so "10:50:100" becomes {10, 50, 100}.
                var target = data[1].Split(':');
                var rewardId = data[2].Split(':');
                var rewardAmount = data[3].Split(':');
                var target1 = new int[3];
                var rewardId1 = new int[3];
                var rewardAmount1 = new int[3];
                for (var j = 0; j < 3; j++)
                {
                    target1[j] = int.Parse(target[j]);
                    rewardId1[j] = int.Parse(rewardId[j]);
                    rewardAmount1[j] = int.Parse(rewardAmount[j]);
                }
                var unit = new AchievementDataUnit(int.Parse(data[0]), //id
                    target1,
                rewardId1,
                rewardAmount1);
                // Dictionary.Add throws on a repeated key, so the ids in column 0 must be unique.
                _achievementData.Add(int.Parse(data[0]), unit);
            }
        }
    }
}

public struct AchievementDataUnit //获取数据，并为数据命名
{
    public int id;
    public int[] targetValue;
    public int[] rewardId;
    public int[] rewardAmount;

    public AchievementDataUnit(int id, int[] targetValue, int[] rewardId, int[] rewardAmount)
    {
        this.id = id;
        this.targetValue = targetValue;
        this.rewardId = rewardId;
        this.rewardAmount = rewardAmount;
    }
}
