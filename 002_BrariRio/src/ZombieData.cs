/*
 * Loads zombie tables from tab-separated text assets into static lookups: the zombie types used by
 * each mission and one property row per zombie entry. Both loaders skip the first line as a header
 * and stop at the first line containing "end". init must run before zombiePorperties or
 * zombieTypeProperties are read; only zombieData loads on first use.
 */
using UnityEngine;
using System.Collections.Generic;

public class ZombieData {

    private static List<ZombieProperty> _zombieData;
	/// <summary>
	/// Per zombie type, the number of rows for that type minus one.
	/// </summary>
	private static Dictionary<ZombieType, int> _zombieTypeProperties;
    /// <summary>
    /// Keyed by the first three columns joined as text.
    /// </summary>
    private static Dictionary<string, ZombieProperty> _zombieProperties; 
    private static Dictionary<int, List<ZombieType>> _zombieTypesInLevelList;

    /// <summary>
    /// return every mission should play which Zombie
    /// </summary>
    public static void InitZombieTypesInLevel()
    {
        // A missing asset leaves this dictionary empty rather than null.
        _zombieTypesInLevelList = new Dictionary<int, List<ZombieType>>();
        TextAsset textAsset = DataAssetManager.Load("Data/ZombieData/MissionZombie", typeof(TextAsset)) as TextAsset;
        if (textAsset != null)
        {
            string data = textAsset.ToString();
            string[] strs = data.Split('\n');
            for(int index = 1;index < strs.Length;index++)
            {
                if (strs[index].Contains("end"))
                    break;
                
                string[] isMainString = strs[index].Split('\t');
                int missionId = int.Parse(isMainString[0]);
                // Column 1 lists the mission's zombie type numbers separated by colons; a repeated
                // mission id makes Add throw.
                string[] zombieCodes = isMainString[1].Split(':');
                List<ZombieType> zombies = new List<ZombieType>();
            
                for (int i = 0; i < zombieCodes.Length; i++)
                {
                    zombies.Add((ZombieType) int.Parse(zombieCodes[i]));
                }
                _zombieTypesInLevelList.Add(missionId, zombies);
            }
        }
    }

    public static void init(bool isEditor = true)
    {
        // In editor mode an already loaded table is kept; any other call reloads everything.
        if (_zombieData != null && _zombieData.Count != 0 && isEditor)
        {
            return;
        }
        _zombieData = new List<ZombieProperty>();
        _zombieTypeProperties = new Dictionary<ZombieType, int>();
        _zombieProperties = new Dictionary<string, ZombieProperty>();
        TextAsset textAsset;
        // Editor mode reads from Resources, otherwise DataAssetManager loads the same path.
        if (isEditor)
        {
            textAsset = Resources.Load("Data/ZombieData/texttest") as TextAsset;
        }
        else
        {
            textAsset = DataAssetManager.Load("Data/ZombieData/texttest", typeof (TextAsset)) as TextAsset;
        }
        if (textAsset != null)
        {
            string data = textAsset.ToString();
            string[] strs = data.Split('\n');
            for (int index = 1; index < strs.Length; index++)
            {
                if (strs[index].Contains("end"))
                    break;
                
                string[] strs1 = strs[index].Split('\t');

                ZombieProperty zombieProperty = new ZombieProperty();
                zombieProperty.region = (ZombieRegion)int.Parse(strs1[0]);
                // The type joins the region column and column 1 as text before parsing, so "2" and
                // "03" give type 203.
                zombieProperty.type = (ZombieType)int.Parse(strs1[0] + strs1[1]);

				// The first row of a type stores 0 and each further row adds 1.
				if(!_zombieTypeProperties.ContainsKey(zombieProperty.type)){
					_zombieTypeProperties.Add(zombieProperty.type, 0);
				}else{
					_zombieTypeProperties[zombieProperty.type]++;
				}
                
                zombieProperty.index = new PropertyValue(float.Parse(strs1[2]));
                zombieProperty.life = new PropertyValue(float.Parse(strs1[3]));
                zombieProperty.damage = new PropertyValue(float.Parse(strs1[4]));
                zombieProperty.speed = new PropertyValue(float.Parse(strs1[5]));
                zombieProperty.fps = new PropertyValue(float.Parse(strs1[6]));

                _zombieData.Add(zombieProperty);
                string keyStr = strs1[0] + strs1[1] + strs1[2];
                _zombieProperties.Add(keyStr, zombieProperty);
            }
        }
    }

    /// <summary>
    /// Loads on first read with isEditor left at true, so the data comes from Resources.
    /// </summary>
    public static List<ZombieProperty> zombieData
    {
        get
        {
            if (_zombieData == null)
            {
                init();
            }
            return _zombieData;
        }
    }

    /// <summary>
    /// Returns null until init has run.
    /// </summary>
    public static Dictionary<string, ZombieProperty> zombiePorperties
    {
        get { return _zombieProperties; }
    }

	public static Dictionary<ZombieType, int> zombieTypeProperties{
        get { return _zombieTypeProperties; }
	}

    public static Dictionary<int, List<ZombieType>> zombieTypesInLevelList
    {
        get { return _zombieTypesInLevelList; }
    }
}
