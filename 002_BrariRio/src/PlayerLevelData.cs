using System.Collections.Generic;
using UnityEngine;

public class PlayerLevelData
{
    private static Dictionary<int, PlayerLevelDataUnit> _levelData;

    /// <summary>
    /// A level past the table's last row reads the last row.
    /// </summary>
    public static PlayerLevelDataUnit GetUserLevelData(int level)
    {
        if (_levelData == null)
        {
            InitialLevelData();
        }
        return _levelData[Mathf.Clamp(level, 1, _levelData.Count)];
    }

    /// <summary>
    /// Row 0 is a header and reading stops at the first line containing "end". Columns are level,
    /// life, exp needed to leave the level and the level-up reward; levels run from 1 without
    /// gaps.
    /// </summary>
    private static void InitialLevelData()
    {
        _levelData = new Dictionary<int, PlayerLevelDataUnit>();
        TextAsset t = DataAssetManager.Load("Data/DataSettings/PlayerLevel", typeof(TextAsset)) as TextAsset;
        if (t != null)
        {
            var dataArray = t.text.Split('\n');
            for (var i = 1; i < dataArray.Length; i++)
            {
                if (dataArray[i].Contains("end")) break;
                var data = dataArray[i].Split('\t');
                var unit = new PlayerLevelDataUnit();
                unit.life = int.Parse(data[1]);
                unit.exp = int.Parse(data[2]);
                unit.reward = int.Parse(data[3]);
                _levelData.Add(int.Parse(data[0]), unit);
            }
        }
    }
}

public class PlayerLevelDataUnit
{
    public int life;
    public int exp;
    public int reward;
}
