using System.Collections.Generic;
using UnityEngine;

public class LoginBonusData
{
    private static Dictionary<int, LogonBonusDataUnit> _logonBonus;

    /// <summary>
    /// Keyed by login day, 1 to 14.
    /// </summary>
    public static Dictionary<int, LogonBonusDataUnit> logonBonus
    {
        get
        {
            if (_logonBonus == null)
            {
                InitialBonusData();
            }
            return _logonBonus;
        }
    }

    /// <summary>
    /// Row 0 is a header and reading stops at the first line containing "end". Columns are day,
    /// reward id (a CommodityType value) and amount. A repeated day throws from Add.
    /// </summary>
    private static void InitialBonusData()
    {
        _logonBonus = new Dictionary<int, LogonBonusDataUnit>();
        TextAsset t = DataAssetManager.Load("Data/DataSettings/LoginBonus", typeof(TextAsset)) as TextAsset;
        if (t != null)
        {
            var dataArray = t.text.Split('\n');
            for (var i = 1; i < dataArray.Length; i++)
            {
                if (dataArray[i].Contains("end")) break;
                var data = dataArray[i].Split('\t');
                var unit = new LogonBonusDataUnit();
                unit.id = int.Parse(data[0]);
                unit.bonusId = int.Parse(data[1]);
                unit.amount = int.Parse(data[2]);
                _logonBonus.Add(unit.id, unit);
            }
        }
    }
}

public class LogonBonusDataUnit
{
    public int id;
    public int bonusId;
    public int amount;
}
