using System.Collections.Generic;
using UnityEngine;

public class DeviceDataSettings
{
    private static Dictionary<DevicesType, DeviceBaseData> _devicesData;

    /// <summary>
    /// Null for a type the table lacks.
    /// </summary>
    public static DeviceBaseData GetDeviceData(DevicesType type)
    {
        if (_devicesData == null)
        {
            InitialDevicesData();
        }
        DeviceBaseData data;
        _devicesData.TryGetValue(type, out data);
        return data;
    }

    public static TextureRegion GetDeviceImage(int id)
    {
        return TextureAssetManager.Load(TextureType.TextureDevice, "DeviceImage/Device_" + id, typeof(TextureRegion)) as TextureRegion;
    }

    public static string GetDeviceName(DevicesType type)
    {
        return NameSettingData.GetDeviceData(type).deviceName;
    }

    /// <summary>
    /// Row 0 is a header and reading stops at the first line containing "end". Columns are id,
    /// unlock mission id (unlocked once the key mission reached is past it), attraction range,
    /// attack range, produce minutes, produce coins, the values for levels 0 to 5 of each
    /// DeviceProperty in enum order, then the upgrade prices for levels 0 to 4. Lists are colon
    /// separated. A repeated id throws from Add.
    /// </summary>
    private static void InitialDevicesData()
    {
        _devicesData = new Dictionary<DevicesType, DeviceBaseData>();
        TextAsset t = DataAssetManager.Load("Data/DataSettings/Devices", typeof(TextAsset)) as TextAsset;
        if (t != null)
        {
            var dataArray = t.text.Split('\n');
            for (var i = 1; i < dataArray.Length; i++)
            {
                if (dataArray[i].Contains("end")) break;
                var data = dataArray[i].Split('\t');
                var proData = new Dictionary<DeviceProperty, float[]>();
                for (var p = 0; p < 5; p++)
                {
                    proData.Add((DeviceProperty)p, System.Array.ConvertAll<string, float>(data[6 + p].Split(':'), float.Parse));
                }
                var id = (DevicesType)int.Parse(data[0]);
                _devicesData.Add(id, new DeviceBaseData(id, int.Parse(data[1]), proData, float.Parse(data[2]), float.Parse(data[3]),
                    int.Parse(data[4]), int.Parse(data[5]), new List<int>(System.Array.ConvertAll<string, int>(data[11].Split(':'), int.Parse))));
            }
        }
    }
}
