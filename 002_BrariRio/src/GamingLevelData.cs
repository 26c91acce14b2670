using System.Collections.Generic;
using UnityEngine;

public class GamingLevelData
{
    private static Dictionary<int, LevelBaseData> _gamingData;

    /// <summary>
    /// Keyed by task id (region*10000 + series*100 + index).
    /// </summary>
    public static Dictionary<int, LevelBaseData> gamingData
    {
        get
        {
            if (_gamingData == null)
            {
                InitialLevelData();
            }
            return _gamingData;
        }
    }

    public static LevelBaseData currentLevelData
    {
        get { return gamingData[GameGlobal.currentTaskID]; }
    }

    /// <summary>
    /// Row 0 is a header and reading stops at the first line containing "end". Columns are task
    /// id, war point cost, reward coins, exp, energy max, gun id, the gun's five property levels,
    /// need combo, zombie icon index, map index and the decoration ids; lists are colon separated.
    /// A repeated id throws from Add.
    /// </summary>
    private static void InitialLevelData()
    {
        _gamingData = new Dictionary<int, LevelBaseData>();
        TextAsset t = DataAssetManager.Load("Data/DataSettings/Levels", typeof(TextAsset)) as TextAsset;
        if (t != null)
        {
            var dataArray = t.text.Split('\n');
            for (var i = 1; i < dataArray.Length; i++)
            {
                if (dataArray[i].Contains("end")) break;
                var data = dataArray[i].Split('\t');
                var level = new LevelBaseData();
                level.wpCost = int.Parse(data[1]);
                level.reward = int.Parse(data[2]);
                level.exp = int.Parse(data[3]);
                level.energyMax = int.Parse(data[4]);
                level.gunType = int.Parse(data[5]);
                level.gunLevel = System.Array.ConvertAll<string, int>(data[6].Split(':'), int.Parse);
                level.needCombo = int.Parse(data[7]);
                level.zombieIndex = int.Parse(data[8]);
                level.mapIndex = int.Parse(data[9]);
                level.decorations = new List<int>(System.Array.ConvertAll<string, int>(data[10].Split(':'), int.Parse));
                _gamingData.Add(int.Parse(data[0]), level);
            }
        }
    }
}
