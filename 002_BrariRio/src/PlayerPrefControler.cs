/*
 * Keeps the game's saved settings and progress flags in public static fields and copies them to
 * and from Unity PlayerPrefs under the string keys below. LoadPrefs reads each stored value into
 * its field, using a default when the key is absent. SavePrefs writes the fields back and then
 * flushes them to disk. Other classes read and change the fields directly between those two calls,
 * so LoadPrefs has to run before anything reads them, and changes last only if SavePrefs runs
 * afterwards.
 */
using UnityEngine;
using System.Collections.Generic;



public class PlayerPrefControler{

	/// <summary>
	/// Key names are part of the saved data, so renaming one makes existing installs fall back to
	/// the load defaults.
	/// </summary>
	public const string     RAID_COUNT                 = "raid_count";
	public const string     PACKAGE_APPEAR_DAY         = "PACKAGE_APPEAR_DAY";
	public const string     FIRST_TITLE                = "firstInTitle";
	public const string     FIRST_WEAPON               = "firstInWeapon";
	public const string     BINDTIPS                   = "showBind";
	private const string    MUSIC_CLOSE                = "music_close";
	private const string    SOUND_CLOSE				   = "sound_close";
	/// <summary>
	/// Used as a prefix: slot i is stored under this key followed by the number i, so the slots run
	/// from BUY_PACKAGE0 to BUY_PACKAGE8.
	/// </summary>
	private const string    BUY_PACKAGE                = "BUY_PACKAGE";
	private const string    BUY_RESOURCES_PACKAGE      = "buy_resource";
	private const string    HAVE_RATE                  = "have_rate";
	private const string    NEED_RATE                  = "need_rate";
	private const string    HAVE_LIKE                  = "have_like";
	private const string    NEED_LIKE                  = "need_like";
	private const string    COINS                      = "COINS";
	private const string    DIAMONDS                   = "DIAMONDS";
	public  const string    ASSET_VERSION              = "ASSET_VERSION";
	private const string    FIRST_OPEN_RANDOM_MISSION  = "FIRST_OPEN_RANDOM_MISSION";
	private const string    FIRST_OPEN_COMBO_MISSION   = "FIRST_OPEN_COMBO_MISSION";

	public static int       raidMissionCount;
	public static int       packageAppearDay;
	public static int       firstInTitle;
	public static int       firstInWeapon;
	public static int       firstOpenRandomMission;
	public static int       firstOpenComboMission;
	public static int       assetVersion;

	public static  int                  openedBindTips;
	/// <summary>
	/// One int per package slot; LoadPrefs rebuilds the list with exactly nine entries.
	/// </summary>
	public static List<int>   buyPackage = new List<int>();
	/// <summary>
	/// A value of 1 means sound is muted and 0 means it plays; SoundManager.SetMute keeps this in
	/// step with its own flag.
	/// </summary>
	public static  int                 soundClose;
	public static int                   buyResourcePackage;
	public static  int                  haveRated;
	public static  int                  needRated;
	public static  int                  haveLiked;
	public static  int                  needLike;
	

	public static void LoadPrefs(){

		// The raid count starts at 5 on a fresh install, while every other value here defaults to
		// 0.
		raidMissionCount      = PlayerPrefs.GetInt(RAID_COUNT,5);
		Debug.LogError("raidMissionCount:"+raidMissionCount);
		packageAppearDay      = PlayerPrefs.GetInt(PACKAGE_APPEAR_DAY,0);
		firstInTitle          = PlayerPrefs.GetInt(FIRST_TITLE,0);
		firstInWeapon         = PlayerPrefs.GetInt(FIRST_WEAPON,0);
		openedBindTips        = PlayerPrefs.GetInt(BINDTIPS,0);
		soundClose            = PlayerPrefs.GetInt(SOUND_CLOSE,0);
		buyPackage            = new List<int>();
		// Only slots 0 to 8 are read back, so an entry added past the ninth is saved but not
		// reloaded.
		for(int i = 0 ; i<9;i++){
			buyPackage.Add(PlayerPrefs.GetInt(BUY_PACKAGE+i,0));
		}
		buyResourcePackage    = PlayerPrefs.GetInt(BUY_RESOURCES_PACKAGE,0);
		haveRated             = PlayerPrefs.GetInt(HAVE_RATE,0);
		needRated             = PlayerPrefs.GetInt(NEED_RATE,0);
		haveLiked             = PlayerPrefs.GetInt(HAVE_LIKE,0);
		needLike              = PlayerPrefs.GetInt(NEED_LIKE,0);
		assetVersion          = PlayerPrefs.GetInt(ASSET_VERSION,0);
		firstOpenRandomMission= PlayerPrefs.GetInt(FIRST_OPEN_RANDOM_MISSION,0);
		firstOpenComboMission = PlayerPrefs.GetInt(FIRST_OPEN_COMBO_MISSION,0);
	}

	public static void SavePrefs(){

		Log.Warn ("Save Prefs");

		PlayerPrefs.SetInt(RAID_COUNT,raidMissionCount);
		PlayerPrefs.SetInt(PACKAGE_APPEAR_DAY,packageAppearDay);
		PlayerPrefs.SetInt(FIRST_WEAPON,firstInWeapon);
		PlayerPrefs.SetInt(FIRST_TITLE,firstInTitle);
		PlayerPrefs.SetInt(BINDTIPS,openedBindTips);
		PlayerPrefs.SetInt(SOUND_CLOSE,soundClose);
		PlayerPrefs.SetInt(BUY_RESOURCES_PACKAGE,buyResourcePackage);
		for(int i = 0 ; i<buyPackage.Count;i++){
			PlayerPrefs.SetInt(BUY_PACKAGE+i,buyPackage[i]);
		}

		PlayerPrefs.SetInt(HAVE_RATE,haveRated);
		PlayerPrefs.SetInt(NEED_RATE,needRated);
		PlayerPrefs.SetInt(HAVE_LIKE,haveLiked);
		PlayerPrefs.SetInt(NEED_LIKE,needLike);
		// The coin and diamond totals come from UserInformation at save time, not from fields of
		// this class.
		PlayerPrefs.SetInt(COINS,UserInformation.coins);
		PlayerPrefs.SetInt(DIAMONDS,UserInformation.diamond);
		PlayerPrefs.SetInt(FIRST_OPEN_RANDOM_MISSION,firstOpenRandomMission);
		PlayerPrefs.SetInt(FIRST_OPEN_COMBO_MISSION,firstOpenComboMission);

		PlayerPrefs.SetInt(ASSET_VERSION,assetVersion);
		// PlayerPrefs.Save flushes the values set above to storage, so they are kept even if the
		// app does not quit normally.
		PlayerPrefs.Save();
	}
}
