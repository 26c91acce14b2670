using System.Collections.Generic;
using UnityEngine;

public class GunDataSettings
{
    private static Dictionary<GunType, GunBaseData> _gunsData;

    public static Dictionary<GunType, GunBaseData> gunsData
    {
        get
        {
            if (_gunsData == null)
            {
                InitialGunsData();
            }
            return _gunsData;
        }
    }

    /// <summary>
    /// Null for an id the table lacks, such as 0 for an empty slot.
    /// </summary>
    public static GunBaseData GetGunData(int id)
    {
        GunBaseData data;
        gunsData.TryGetValue((GunType)id, out data);
        return data;
    }

    public static string GetGunName(GunType type)
    {
        return gunsData[type].gunName;
    }

    public static TextureRegion GetGunBigImageByID(int id)
    {
        return TextureAssetManager.LoadGunImage((GunType)id, "Gun_" + id, typeof(TextureRegion)) as TextureRegion;
    }

    public static Object GetGunPrefab(int id)
    {
        return PrefabAssetManager.Load("Local/Prefabs/Guns/Gun_" + id, typeof(GameObject));
    }

    /// <summary>
    /// Row 0 is a header and reading stops at the first line containing "end". Columns are id,
    /// name, ammo cost, offset, cost type, coins price, diamonds price, discount percent, discount
    /// start region, the coins and the gems upgrade prices for levels 0 to 4 (every property costs
    /// the same), then the values for levels 0 to 5 of each GunProperty in enum order. Lists are
    /// colon separated. A repeated id throws from Add.
    /// </summary>
    private static void InitialGunsData()
    {
        _gunsData = new Dictionary<GunType, GunBaseData>();
        TextAsset t = DataAssetManager.Load("Data/DataSettings/Guns", typeof(TextAsset)) as TextAsset;
        if (t != null)
        {
            var dataArray = t.text.Split('\n');
            for (var i = 1; i < dataArray.Length; i++)
            {
                if (dataArray[i].Contains("end")) break;
                var data = dataArray[i].Split('\t');
                var values = new Dictionary<GunProperty, float[]>();
                var coinsCost = new Dictionary<GunProperty, int[]>();
                var gemsCost = new Dictionary<GunProperty, int[]>();
                for (var p = 0; p < 5; p++)
                {
                    coinsCost.Add((GunProperty)p, System.Array.ConvertAll<string, int>(data[9].Split(':'), int.Parse));
                    gemsCost.Add((GunProperty)p, System.Array.ConvertAll<string, int>(data[10].Split(':'), int.Parse));
                    values.Add((GunProperty)p, System.Array.ConvertAll<string, float>(data[11 + p].Split(':'), float.Parse));
                }
                var id = int.Parse(data[0]);
                _gunsData.Add((GunType)id, new GunBaseData(id, data[1], float.Parse(data[2]), float.Parse(data[3]),
                    values, coinsCost, gemsCost, (GunCostType)int.Parse(data[4]),
                    int.Parse(data[5]), int.Parse(data[6]), int.Parse(data[7]), int.Parse(data[8])));
            }
        }
    }
}
