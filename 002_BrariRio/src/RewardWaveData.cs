using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Reward wave table: the task id, then the seconds into the battle after which its reward wave
/// may start.
/// </summary>
public class RewardWaveData
{
    private static Dictionary<int, int> _rewardWaveTime = new Dictionary<int, int>();

    public static void Init()
    {
        TextAsset textAsset = (TextAsset)DataAssetManager.Load("Data/ZombieData/RewardWave", typeof(TextAsset));

        // Cleared first so calling Init again does not add duplicate keys.
        _rewardWaveTime.Clear();

        if (textAsset != null)
        {
            string[] dataRow = textAsset.text.Split('\n');
            // Row 0 is a header. Reading stops at the first row containing "end".
            for (int i = 1; i < dataRow.Length; i++)
            {
                if (dataRow[i].Contains("end"))
                    break;
                string[] dataColumn = dataRow[i].Split('\t');
                _rewardWaveTime.Add(int.Parse(dataColumn[0]), int.Parse(dataColumn[1]));
            }
        }
    }

    public static Dictionary<int, int> rewardWaveTime
    {
        get
        {
            return _rewardWaveTime;
        }
    }
}
