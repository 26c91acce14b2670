/*
 * Parses boss stats from a tab-separated text asset into a static dictionary keyed by the id in
 * column 0, reading columns 1 to 5 as floats into a BossProperty.
 */
using System.Collections.Generic;
using UnityEngine;

public class BossData : MonoBehaviour
{//boss的血量和伤害
    private static Dictionary<int, BossProperty> _bossData;
    public static void Init()
    {
        _bossData = new Dictionary<int, BossProperty>();

        TextAsset t = DataAssetManager.Load("Data/ZombieData/BOSSData", typeof(TextAsset)) as TextAsset;
        if (t != null)
        {
            var content = t.ToString();
            var dataArray = content.Split('\n');
            for (var i = 1; i < dataArray.Length; i++)
            {
                // Skips the header row and stops at the first row that contains "end".
                if (dataArray[i].Contains("end")) break;
                var data = dataArray[i].Split('\t');
                var property = new BossProperty();
                property.D1 = float.Parse(data[1]);
                property.D2 = float.Parse(data[2]);
                property.N1 = float.Parse(data[3]);
                property.N2 = float.Parse(data[4]);
                property.life = float.Parse(data[5]);

                _bossData.Add(int.Parse(data[0]), property);
            }
        }
    }


    /// <summary>
    /// Returns null until Init has run; calling Init again replaces the dictionary with a fresh
    /// parse.
    /// </summary>
    public static Dictionary<int, BossProperty> bossData { get { return _bossData; } }
}

public class BossProperty
{
    public float D1;
    public float D2;
    public float N1;
    public float N2;
    public float life;
}
