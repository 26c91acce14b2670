/*
 * Static game state shared across scenes: the current task, battle counters, navigation flags,
 * discount values and account id maps. Several properties read or write PlayerPrefs on access, so
 * their values persist between sessions. BeginNewBattle spends war points and starts the battle
 * scene, ResetGamingData clears the per-battle counters, and mapEditor loads the level for
 * currentTaskID.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameGlobal
{
	public const string IS_FIRST_LOGON = "isFirstLogon";
	
	public const string GUID = "GUID";

	private const string LAST_GAME_VERSION = "lastGameVersion";

	public static int currentChapter;

	private static string _guid;

	public static string registerName;

	public static int registerImageIndex;

	public static bool isAnimationPlay = false;

	private static bool _isBackEnable = true;

	public static int isFirstLogon = 0;
	
	public static bool toShopFromAddCoins = false;
	
	public static bool toDeviceCenterFromMissionMap = false;
	
	public static bool toGunDialogFromMissionMap = false;
	
	private static int feedbackId = 0;
	
	public static string FEEDBACK_ID = "feedbackid";
	
	public static int lostCount = 0;
	
	public static bool isBackEnable
	{
		get
	    {
	       return _isBackEnable;
	    }
	    set
	    {
	        _isBackEnable = value;
	    }
	}

	/// <summary>
	/// Packs region, series and index as decimal digits. 100101 gives region 100101 / 10000 = 10,
	/// series 101 / 100 = 1 and index 101 % 100 = 1. The byte casts wrap any region above 255.
	/// </summary>
	private static int _currentTaskID = 100101;
	public static int currentTaskID
	{
	    get
	    {
	        return _currentTaskID;
	    }
	    set
	    {
	        _currentTaskID = value;
	    }
	}
	
	public static byte currentRegion
	{
		get
		{
		    return (byte)(currentTaskID / 10000);
		}
	}

	public static MissionSeriesType currentSeries
	{
	    get
	    {
	        return (MissionSeriesType)(currentTaskID % 10000 / 100);
	    }
	}

	public static byte currentTaskIndex
	{
	    get
	    {
	        return (byte)(currentTaskID % 100);
	    }
	}
	
	private static int _updateApkWindowShow = 0;
	private static string UPDATE_APK_WINDOWSHOW = "updateApkWindowShow";
	public static int updateApkWindowShowCount
	{
		get
		{
			// Read again from PlayerPrefs on every get, so the static field only mirrors the
			// stored value.
			_updateApkWindowShow = PlayerPrefs.GetInt(UPDATE_APK_WINDOWSHOW, 0);
			return _updateApkWindowShow;
		}
		set
		{
			_updateApkWindowShow = value;
			PlayerPrefs.SetInt(UPDATE_APK_WINDOWSHOW, _updateApkWindowShow);
		}
	}

	public static string Guid
	{
		get
		{
			// On first access the id from StorageManager is written to PlayerPrefs, and later gets
			// return the stored value.
			if(!PlayerPrefs.HasKey(GUID))
			{
				PlayerPrefs.SetString(GUID, StorageManager.LoadGuid());
			}
			return PlayerPrefs.GetString(GUID, StorageManager.LoadGuid());
		}
		set
		{
			PlayerPrefs.SetString(GUID, value);
		}
	}
	
	public static int FeedbackId
	{
		get
		{
			feedbackId = PlayerPrefs.GetInt(FEEDBACK_ID, 0);
			return feedbackId;
		}
		set
		{
			PlayerPrefs.SetInt(FEEDBACK_ID, value);
		}
	}

	public static bool IsTaskHasBonusWave()
	{
		return false;
	}

	private static ZombieEvilMapEditor _mapEditor;
	public static ZombieEvilMapEditor mapEditor
	{
		get
		{
			// Cached after the first load. Changing currentTaskID does not reload it until the
			// property is set to null.
			if(_mapEditor == null)
			{
				_mapEditor = GetMapEditor();
			}
			return _mapEditor;
		}
		set
		{
			_mapEditor = value;
		}
	}
	
	public static int killZombieAmount;
	
	private static ZombieEvilMapEditor GetMapEditor()
	{
		// Looks in the local level folder first and then in the External subfolder. If neither has
		// the level, it logs an error and returns null.
		ZombieEvilMapEditor editor = 
			PrefabAssetManager.Load("Local/GamingMap/Level_" + currentTaskID, typeof(ZombieEvilMapEditor))
				as ZombieEvilMapEditor;
		if(editor == null)
		{
			editor = PrefabAssetManager.Load("Local/GamingMap/External/Level_" + currentTaskID, typeof(ZombieEvilMapEditor))
				as ZombieEvilMapEditor;
		}
		if(editor == null)
		{
			Debug.LogError("Cannot find level: " + currentTaskID);
		}
		return editor;
	}

	public static void ResetGamingData()
	{
		killZombieAmount = 0;
		bulletAmount = 0;
		missAmount = 0;
		GameFlag.Reset();
		GamingEffectData.Reset();
	}

	public static void BeginNewBattle()
	{
		int cost = GamingLevelData.currentLevelData.wpCost;
		
		// Without enough war points, the add-power window opens and nothing else happens.
		if(UserInformation.warPoint < cost)
		{
			AddPowerWindow.GetInstance().Show();
			return;
		}
		
		// When the balance is exactly 10 before spending, the refresh timer is reset to
		// TimeController.ADD_WP_SECONDS.
		if(UserInformation.warPoint == 10)
		{
			UserInformation.wpRefreshTime = TimeController.ADD_WP_SECONDS;
		}
		
		UserInformation.warPoint -= cost;
		
		TopBarView.instance.ShowConsumeWp();
		
		LoadingView.isLoading = true;
		// isLoading stays true until the scene change's completion callback clears it.
		SceneController.ToScene(SceneType.Battle, null, () =>{
			LoadingView.isLoading = false;
		});
		
		if(GameGlobal.currentSeries == MissionSeriesType.Reward_Mission)
		{
		    // A reward mission uses up one raid count, saves it under raid_count and flags the
		    // reward task list for refresh.
		    PlayerPrefControler.raidMissionCount--;
			PlayerPrefs.SetInt("raid_count", PlayerPrefControler.raidMissionCount);
			MissionData._needRefreshRewardTask = true;
		}

		NoticeAndActivityData.UpdateWpCost(cost);
		
		DataAnalysis.BeginBattle();
	}

	public static int bulletAmount = 0;
	
	public static int missAmount = 0;

	public static void GiftBoxAdd(int count)
	{
	}

	public static void SpecialResourceAdd(int count)
	{
	}

	public static void GiftCoinAdd(int count)
	{
	}
	
	public static float[] weatherAddition = { 1.0f, 1.0f, 1.0f, 1.0f };

	public static void SetTimeScale(bool enable)
	{
		// true resumes normal speed (1), and false pauses the game (0).
		Time.timeScale = enable ? 1 : 0;
	}
	
	public static bool hadShowBigAd = false;
	
	public static string gcmRegisterID = null;
	
    public static bool gemsDiscount = false;
  
    public static int shopDiscount = 100;
    
    public static bool hasPackageShow = false;

	public static bool isTest = false;
	
	public static bool hasGift = false;
	
	public static bool hadCheckVersion = false;
	
	public static Dictionary<string,string> dictionaryFBtoGuid = new Dictionary<string,string>();
	
	public static Dictionary<string,string> dictionaryGoogleToGuid = new Dictionary<string,string>();
	
	public static Dictionary<string,string> dictionaryAmazonToGuid = new Dictionary<string,string>();
	
	public static void GetFacebookIds()
	{
		string strIds = StorageManager.LoadFBId();
		if(strIds == null)
		{
			return;
		}
		// Data is stored as id,guid pairs, each ending in ';'. "a,1;b,2;" splits into three parts,
		// and the loop stops before the empty last one. An id already in the map keeps its first
		// guid, and a part without a comma would throw at kk[1].
		string[] ids = strIds.Split(';');
		for(int i=0;i<ids.Length-1;i++)
		{
			Log.Normal("ids:  "+ids[i]+"kkk");
			string[] kk = ids[i].Split(',');
			if(!dictionaryFBtoGuid.ContainsKey(kk[0]))
			{
				Log.Normal("id 0: "+kk[0]);
				dictionaryFBtoGuid.Add(kk[0],kk[1]);
			}
		}
	}
	
	public static void GetGoogleIds()
	{
		string strIds = StorageManager.LoadGoogleId();
		if(strIds == null)
		{
			return;
		}
		string[] ids = strIds.Split(';');
		// Uses the same format and duplicate rule as GetFacebookIds.
		for(int i=0;i<ids.Length-1;i++)
		{
			string[] kk = ids[i].Split(',');
			if(!dictionaryGoogleToGuid.ContainsKey(kk[0]))
			{
				dictionaryGoogleToGuid.Add(kk[0],kk[1]);
			}
		}
	}
	
	private static string _lastGameVersion = null;
	
	public static string lastGameVersion
	{
		get
		{
			_lastGameVersion = PlayerPrefs.GetString(LAST_GAME_VERSION);
			// An unset or empty value is replaced with 1.0.0 and saved, so the getter never
			// returns an empty string.
			if(string.IsNullOrEmpty(_lastGameVersion))
			{
				_lastGameVersion = "1.0.0";
				PlayerPrefs.SetString(LAST_GAME_VERSION, _lastGameVersion);
			}
			return _lastGameVersion;
		}
		set
		{
			_lastGameVersion = value;
			PlayerPrefs.SetString(LAST_GAME_VERSION, _lastGameVersion);
		}
	}
}
