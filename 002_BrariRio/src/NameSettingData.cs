using System.Collections.Generic;
using UnityEngine;

public class NameSettingData
{
    private static Dictionary<DevicesType, NameSettingUnit> _nameData;

    private static Dictionary<DevicesType, NameSettingUnit> nameData
    {
        get
        {
            if (_nameData == null)
            {
                InitialNameData();
            }
            return _nameData;
        }
    }

    public static NameSettingUnit GetDeviceData(DevicesType type)
    {
        return nameData[type];
    }

    /// <summary>
    /// A first name and a last name drawn each from any row, e.g. "Jack Stone".
    /// </summary>
    public static string GetRandomName()
    {
        var rows = new List<NameSettingUnit>(nameData.Values);
        return rows[Random.Range(0, rows.Count)].firstName + " " + rows[Random.Range(0, rows.Count)].lastName;
    }

    /// <summary>
    /// Row 0 is a header and reading stops at the first line containing "end", so no name may
    /// contain that text. Columns are device id, device name, first name and last name. A
    /// repeated id throws from Add.
    /// </summary>
    private static void InitialNameData()
    {
        _nameData = new Dictionary<DevicesType, NameSettingUnit>();
        TextAsset t = DataAssetManager.Load("Data/DataSettings/NameSetting", typeof(TextAsset)) as TextAsset;
        if (t != null)
        {
            var dataArray = t.text.Split('\n');
            for (var i = 1; i < dataArray.Length; i++)
            {
                if (dataArray[i].Contains("end")) break;
                var data = dataArray[i].Split('\t');
                var unit = new NameSettingUnit();
                unit.deviceName = data[1];
                unit.firstName = data[2];
                unit.lastName = data[3];
                _nameData.Add((DevicesType)int.Parse(data[0]), unit);
            }
        }
    }
}

public class NameSettingUnit
{
    public string deviceName;
    public string firstName;
    public string lastName;
}
