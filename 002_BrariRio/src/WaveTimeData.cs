/*
 * Loads wave timing rows from a tab-separated text asset into a static dictionary. The first
 * column is the key, mapped to the next five integers.
 */
using System.Collections.Generic;
using UnityEngine;

public class WaveTimeData 
{
    private static Dictionary<int, List<int>> _waveTimeDictionary = new Dictionary<int, List<int>>();

    public static void Init()
    {
        TextAsset textAsset = (TextAsset)DataAssetManager.Load("Data/WaveTimeData/WaveTipsTime", typeof(TextAsset));
      
        // The dictionary is cleared first, so calling Init again rebuilds it. A missing asset
        // leaves it empty.
        _waveTimeDictionary.Clear();

        if (textAsset != null)
        {
            string dataString = textAsset.ToString();
            string[] dataRow = dataString.Split('\n');
            // Row 0 is skipped as a header. Reading stops at the first row containing "end".
            for (int i = 1; i < dataRow.Length; i++)
            {
                if (dataRow[i].Contains("end"))
                    break;
                string[] dataColumn = dataRow[i].Split('\t');
                List<int> wavesTimeFormStart = new List<int>();

                for (int j = 1; j < 6; j++)
                {
                    wavesTimeFormStart.Add(int.Parse(dataColumn[j]));
                }
                // A repeated key makes Dictionary.Add throw. A row with fewer than six columns, or
                // a value that is not a number, also throws.
                _waveTimeDictionary.Add(int.Parse(dataColumn[0]), wavesTimeFormStart);
            }
        }
    }

    public static Dictionary<int, List<int>> waveTimeDictionary
    {
        get 
        {
            return _waveTimeDictionary;
        }
    }
}
