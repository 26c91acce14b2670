/*
 * Provides a lazily created singleton that loads wave timing data and a WaveTips prefab instance,
 * then shows the key-wave tip on request.
 */
using UnityEngine;

public class WaveTipsControl :MonoBehaviour
{
    
    private static WaveTipsControl _instance;
    
    public static event System.Action delegateShowRewardZombieWave;

    public static WaveTipsControl instance
    {
        get
        {
            // If no instance exists, first access creates a new GameObject to host one. Clearing
            // the field in OnDestroy lets a later access build a fresh one.
            if (_instance == null)
            {
                GameObject obj = new GameObject("WaveTipsControl");
                _instance = obj.AddComponent<WaveTipsControl>();
            }
            return _instance;
        }
    }

    void OnDestroy()
    {
        _instance = null;
    }

    private WaveTips _waveTips;

    /// <summary>
    /// This must run before ShowKeyWave, because that method uses _waveTips.
    /// </summary>
    public void Init()
    {
        WaveTimeData.Init();
        _waveTips = ((GameObject)Instantiate(PrefabAssetManager.Load("Local/GamingUI/WaveTips", typeof(GameObject), false))).GetComponent<WaveTips>();
        _waveTips.Init();
    }

    public void ShowKeyWave()
    {
        // For this task ID, the tip is never shown.
        if (GameGlobal.currentTaskID == 100101)
            return;
        _waveTips.Show();
    }

}
