/*
 * Tracks the current scene and a back-stack of earlier scenes, and loads or unloads the asset
 * bundles each scene needs. The static constructor builds every bundle record, attaches bind
 * callbacks, and fills two lists. LoadBootAssets loads the boot bundles in order, and
 * LoadCommonAssete loads the common bundles while reporting progress summed across all of them.
 * ToScene and Back update the current scene and the stack, then hand off to OnSceneChanged.
 * OnSceneChanged raises the pre-change event, unloads battle bundles the next scene does not need,
 * and loads the target list through RoutineLoadAssets before raising the completion event and
 * calling onDone. Each AssetsObject holds its loaded AssetBundle and a bind callback that runs
 * after it loads.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public static class SceneController
{
	/// <summary>
	/// Scene enum to Unity scene name, filled in the static constructor and read through Type2Name.
	/// </summary>
	static Dictionary<SceneType, string> _type2Name = new Dictionary<SceneType, string>();

	/// <summary>
	/// Raised by OnSceneChanged with (from, to, attachedObject) before any bundle is unloaded or
	/// loaded; a BootStrap target has already been turned into Home at that point.
	/// </summary>
	public static event System.Action<SceneType, SceneType, object> delegatePreSceneChange;
	/// <summary>
	/// Raised only after every bundle of the target scene has loaded, just before
	/// Resources.UnloadUnusedAssets and the caller's onDone.
	/// </summary>
	public static event System.Action<SceneType, SceneType, object> delegateOnCompleteSceneChange;

	#region Assets 管理
	/// <summary>
	/// Loaded strictly one after another by RoutineLoadBootAssets, in the order the static
	/// constructor adds them.
	/// </summary>
	static List<AssetsObject> _bootAssets = new List<AssetsObject>();
	/// <summary>
	/// Loaded by RoutineLoadCommonAssets, where each entry gets an equal share of the reported
	/// progress.
	/// </summary>
	static List<AssetsObject> _commonAssets = new List<AssetsObject>();
	//公共bundle
	static AssetsObject shaders = new AssetsObject("Shaders/Shaders.unity3d", true, true);
	/// <summary>
	/// The two flags are isInternal and loadFromCacheOrDownload, and both are passed to
	/// StorageManager.LoadAssetBundle on every load.
	/// </summary>
	static AssetsObject scripts = new AssetsObject("GAFCache/GAFScripts.unity3d", true, true);
	static AssetsObject font = new AssetsObject("Font/Font.unity3d", true, true);
	static AssetsObject data = new AssetsObject("Data/Data.unity3d", true, true);
	static AssetsObject sounds = new AssetsObject("Sounds/AudioSource.unity3d", true, true);
	static AssetsObject frameSequences = new AssetsObject("FrameSequence/FrameSequence.unity3d", true, true);
	/// <summary>
	/// Built with both flags false, and GetBattleAssets adds it only for boss missions.
	/// </summary>
	static AssetsObject TextureBoss0 = new AssetsObject("Boss0.unity3d",false,false);
	
	static AssetsObject TextureFx = new AssetsObject("OtherTexture/UI_FX.unity3d", true, true);
	/// <summary>
	/// One entry per GunType value, built in the static constructor; every entry is added to the
	/// common list.
	/// </summary>
	public static Dictionary<GunType,AssetsObject> gunTextureDictionary = new Dictionary<GunType, AssetsObject>() ;
	/// <summary>
	/// Only Rampart through Inferno, by integer value, join the common list; Scorpion through Ztrap
	/// are loaded for each battle.
	/// </summary>
	public static Dictionary<DevicesType,AssetsObject> deviceTextureDictionary = new Dictionary<DevicesType, AssetsObject>() ;
	
	static AssetsObject zombieOthers = new AssetsObject("Zombie/ZombieOther.unity3d",true,false);
	/// <summary>
	/// Five types are loaded with the common assets; GetBattleAssets adds the others for each level
	/// from the level's zombie list.
	/// </summary>
	static Dictionary<ZombieType,AssetsObject> zombieTextureDictionary = new Dictionary<ZombieType, AssetsObject>() ;

	/// <summary>
	/// Keyed by a level's mapIndex. Keys are 1 and 3 to 13, so a level with mapIndex 2 or any other
	/// missing key makes GetBattleAssets throw KeyNotFoundException.
	/// </summary>
	static Dictionary<int,AssetsObject> TextureMapDictionary = new Dictionary<int, AssetsObject>() ;
	/// <summary>
	/// Keyed by decoration id, with every id from 1 to 22 present; the ids come from
	/// GamingLevelData.currentLevelData.decorations.
	/// </summary>
	static Dictionary<int,AssetsObject> TextureDecorationDictionary = new Dictionary<int, AssetsObject>() ;

	/// <summary>
	/// Keys 2 to 5. They are loaded with the common assets when assetVersion is 1, and on each
	/// entry into Home otherwise.
	/// </summary>
	static Dictionary<int,AssetsObject> missionUIMap = new Dictionary<int, AssetsObject>() ;
	public static AssetsObject UICommon = new AssetsObject("UITexture/UI_commonUI.unity3d", true, false);
	static AssetsObject UIGame = new AssetsObject("UITexture/UI_GameUI.unity3d", true, false);
	static AssetsObject UIHome = new AssetsObject("UITexture/UI_HomeUI.unity3d", true, false);
	static AssetsObject UIMission = new AssetsObject("UITexture/UI_StageUI.unity3d", true, false);
	static AssetsObject UIDevice = new AssetsObject("UITexture/UI_DeviceUI.unity3d", true, false);
	static AssetsObject UIWeapon = new AssetsObject("UITexture/UI_WeaponUI.unity3d", true, false);
	public static AssetsObject DeviceImage = new AssetsObject("Devices/DeviceImage.unity3d", true, false);
	/// <summary>
	/// Bound to PrefabAssetManager with false, unlike prefabExternal, which is bound with true.
	/// </summary>
	static AssetsObject prefabs = new AssetsObject("Prefabs/Prefabs.unity3d", true, true);
	
	/// <summary>
	/// Added as the last entry of every battle list.
	/// </summary>
	static AssetsObject prefabExternal = new AssetsObject("ExternalPrefabs.unity3d",false,false);

	#endregion


	/// <summary>
	/// Set once in the static constructor; true means the mission maps are already in
	/// _commonAssets, so GetHomeAssets returns an empty list.
	/// </summary>
	static bool _hasLoadMap = false;

	#region 初始化
	/// <summary>
	/// Runs once, before the class is first used. It only builds records and lists; nothing is
	/// loaded here.
	/// </summary>
	static SceneController()
	{
		_type2Name.Add(SceneType.BootStrap, "BootStrap");
		_type2Name.Add(SceneType.Home, "Menu");
		_type2Name.Add(SceneType.Battle, "Test_Qi");

		// The (int) cast on GetValue needs GunType to have int as its underlying type. Each path
		// uses the integer value, so a member worth 3 would give GunImage/Gun_3.unity3d.
		System.Array _gunTypeArray = System.Enum.GetValues(typeof(GunType));//声明一个数组，接收枚举数组
		for (int i = 0; i < _gunTypeArray.Length; i++){
			int _currentIndex = (int)_gunTypeArray.GetValue(i);//获取当前枚举项的索引
			gunTextureDictionary.Add((GunType)_currentIndex, new AssetsObject("GunImage/Gun_"+_currentIndex+".unity3d"));
		}
		
		#region Map资源
		// The one-argument constructor leaves isInternal true and loadFromCacheOrDownload false.
		TextureMapDictionary.Add(1, new AssetsObject("OtherTexture/USAMaps/Map_1.unity3d"));
		TextureMapDictionary.Add(7, new AssetsObject("OtherTexture/USAMaps/Map_7.unity3d"));
		TextureMapDictionary.Add(10, new AssetsObject("OtherTexture/USAMaps/Map_10.unity3d"));
		
		TextureMapDictionary.Add(3, new AssetsObject("Map_3.unity3d",false,false));
		TextureMapDictionary.Add(4, new AssetsObject("Map_4.unity3d",false,false));
		TextureMapDictionary.Add(5, new AssetsObject("Map_5.unity3d",false,false));
		TextureMapDictionary.Add(6, new AssetsObject("Map_6.unity3d",false,false));
		TextureMapDictionary.Add(8, new AssetsObject("Map_8.unity3d",false,false));
		TextureMapDictionary.Add(9, new AssetsObject("Map_9.unity3d",false,false));
		TextureMapDictionary.Add(11, new AssetsObject("Map_11.unity3d",false,false));
		TextureMapDictionary.Add(12, new AssetsObject("Map_12.unity3d",false,false));
		TextureMapDictionary.Add(13, new AssetsObject("Map_13.unity3d",false,false));
		#endregion

		#region 装饰资源
		TextureDecorationDictionary.Add(1, new AssetsObject("OtherTexture/MapDecorations/Army.unity3d"));
		TextureDecorationDictionary.Add(3, new AssetsObject("OtherTexture/MapDecorations/BloodStone.unity3d"));
		TextureDecorationDictionary.Add(4, new AssetsObject("OtherTexture/MapDecorations/CarBeach.unity3d"));
		TextureDecorationDictionary.Add(5, new AssetsObject("OtherTexture/MapDecorations/City.unity3d"));
		TextureDecorationDictionary.Add(6, new AssetsObject("OtherTexture/MapDecorations/Common.unity3d"));
		TextureDecorationDictionary.Add(7, new AssetsObject("OtherTexture/MapDecorations/Decoration_GAF.unity3d"));
		TextureDecorationDictionary.Add(9, new AssetsObject("OtherTexture/MapDecorations/Forest.unity3d"));
		TextureDecorationDictionary.Add(16, new AssetsObject("OtherTexture/MapDecorations/Sports.unity3d"));
		TextureDecorationDictionary.Add(18, new AssetsObject("OtherTexture/MapDecorations/USA.unity3d"));
		TextureDecorationDictionary.Add(19, new AssetsObject("OtherTexture/MapDecorations/USA2.unity3d"));
		TextureDecorationDictionary.Add(22, new AssetsObject("OtherTexture/MapDecorations/Street.unity3d"));

		TextureDecorationDictionary.Add(14, new AssetsObject("Russia1.unity3d",false,false));
		TextureDecorationDictionary.Add(15, new AssetsObject("Slums.unity3d",false,false));
		TextureDecorationDictionary.Add(17, new AssetsObject("Terrain.unity3d",false,false));
		TextureDecorationDictionary.Add(20, new AssetsObject("RussiaIce.unity3d",false,false));
		TextureDecorationDictionary.Add(21, new AssetsObject("Russia2.unity3d",false,false));

		TextureDecorationDictionary.Add(10, new AssetsObject("Goast.unity3d",false,false));
		TextureDecorationDictionary.Add(11, new AssetsObject("Grave.unity3d",false,false));
		TextureDecorationDictionary.Add(12, new AssetsObject("PlayGround.unity3d",false,false));
		TextureDecorationDictionary.Add(13, new AssetsObject("Railway.unity3d",false,false));
		TextureDecorationDictionary.Add(8, new AssetsObject("Desert.unity3d",false,false));
		TextureDecorationDictionary.Add(2, new AssetsObject("Army2.unity3d",false,false));
		#endregion
		
		#region 设备资源
		deviceTextureDictionary.Add(DevicesType.Rampart, new AssetsObject("Devices/Device1.unity3d"));
		deviceTextureDictionary.Add(DevicesType.Cannon, new AssetsObject("Devices/Device2.unity3d"));
		deviceTextureDictionary.Add(DevicesType.Inferno, new AssetsObject("Devices/Device3.unity3d"));
		deviceTextureDictionary.Add(DevicesType.Scorpion, new AssetsObject("Device4.unity3d",false,false));
		deviceTextureDictionary.Add(DevicesType.Ztrap, new AssetsObject("Device5.unity3d",false,false));
		#endregion

		#region 怪物资源
		zombieTextureDictionary.Add(ZombieType.Normal_0_1001, new AssetsObject("Zombie/Zombie_100001.unity3d", true, false));
		zombieTextureDictionary.Add(ZombieType.Normal_1_1002, new AssetsObject("Zombie/Zombie_100002.unity3d", true, false));
		zombieTextureDictionary.Add(ZombieType.Normal_2_1003, new AssetsObject("Zombie/Zombie_100003.unity3d", true, false));
		zombieTextureDictionary.Add(ZombieType.Normal_3_1004, new AssetsObject("Zombie_100004.unity3d",false,false));
		zombieTextureDictionary.Add(ZombieType.HalfBody_1005, new AssetsObject("Zombie/Zombie_100005.unity3d", true, false));
		zombieTextureDictionary.Add(ZombieType.Remote_1_1006, new AssetsObject("Zombie/Zombie_100006.unity3d", true, false));
		zombieTextureDictionary.Add(ZombieType.Remote_2_1007, new AssetsObject("Zombie/Zombie_100007.unity3d", true, false));
		zombieTextureDictionary.Add(ZombieType.Destructive_1009, new AssetsObject("Zombie_100009.unity3d",false,false));
		zombieTextureDictionary.Add(ZombieType.WithShielded_1010, new AssetsObject("Zombie/Zombie_100010.unity3d", true, false));
		zombieTextureDictionary.Add(ZombieType.Beauty_1011, new AssetsObject("Zombie_100011.unity3d",false,false));
		zombieTextureDictionary.Add(ZombieType.Witch_1012, new AssetsObject("Zombie_100012.unity3d",false,false));
		zombieTextureDictionary.Add(ZombieType.SelfDestruct_1013, new AssetsObject("Zombie_100013.unity3d",false,false));
		zombieTextureDictionary.Add(ZombieType.Summon_1014, new AssetsObject("Zombie/Zombie_100014.unity3d", true, false));
		zombieTextureDictionary.Add(ZombieType.Small_1015, new AssetsObject("Zombie/Zombie_100015.unity3d", true, false));
		zombieTextureDictionary.Add(ZombieType.Metal_1016, new AssetsObject("Zombie_100016.unity3d",false,false));
		zombieTextureDictionary.Add(ZombieType.Fly_1017, new AssetsObject("Zombie/Zombie_100017.unity3d", true, false));
		zombieTextureDictionary.Add(ZombieType.FlyHeavy_1018, new AssetsObject("Zombie_100018.unity3d",false,false));
		zombieTextureDictionary.Add(ZombieType.Bat_1019, new AssetsObject("Zombie_100019.unity3d",false,false));
		zombieTextureDictionary.Add(ZombieType.Reward_unit_1020, new AssetsObject("Zombie_100020.unity3d",false,false));
		zombieTextureDictionary.Add(ZombieType.Dog_1021, new AssetsObject("Zombie/Zombie_100021.unity3d", true, false));
		zombieTextureDictionary.Add(ZombieType.Miner_1022, new AssetsObject("Zombie_100022.unity3d",false,false));
		zombieTextureDictionary.Add(ZombieType.AcidWater_1023, new AssetsObject("Zombie_100023.unity3d",false,false));
		zombieTextureDictionary.Add(ZombieType.CommonPeople_1024, new AssetsObject("Zombie_100024.unity3d",false,false));
		zombieTextureDictionary.Add(ZombieType.Crystal_1026, new AssetsObject("Zombie_100026.unity3d",false,false));
		zombieTextureDictionary.Add(ZombieType.Cowboy_1027, new AssetsObject("Zombie_100027.unity3d",false,false));
		zombieTextureDictionary.Add(ZombieType.WineBottle_1029, new AssetsObject("zombie_100029.unity3d",false,false));
		zombieTextureDictionary.Add(ZombieType.Pirate_1030, new AssetsObject("Zombie/Zombie_100030.unity3d", true, false));
		zombieTextureDictionary.Add(ZombieType.SnowMonster_1031, new AssetsObject("Zombie_100031.unity3d",false,false));
		zombieTextureDictionary.Add(ZombieType.Gemini_1032, new AssetsObject("Zombie_100032.unity3d",false,false));
		zombieTextureDictionary.Add(ZombieType.Bazooka_1033, new AssetsObject("Zombie_100035.unity3d",false,false));
		zombieTextureDictionary.Add(ZombieType.SmallRebot_1036, new AssetsObject("Zombie_100036.unity3d",false,false));
		zombieTextureDictionary.Add(ZombieType.Gemini_1037, new AssetsObject("Zombie_100037.unity3d",false,false));
		zombieTextureDictionary.Add(ZombieType.Orangutan_1038, new AssetsObject("Zombie_100038.unity3d",false,false));
		zombieTextureDictionary.Add(ZombieType.Bat_1039, new AssetsObject("Zombie_100039.unity3d",false,false));
		zombieTextureDictionary.Add(ZombieType.Dragon_1040, new AssetsObject("Zombie_100040.unity3d",false,false));
		zombieTextureDictionary.Add(ZombieType.Halloween_clown_1043, new AssetsObject("Zombie_100043.unity3d",false,false));
		zombieTextureDictionary.Add(ZombieType.NormalWithShield_1044, new AssetsObject("Zombie/Zombie_100044.unity3d", true, false));
		zombieTextureDictionary.Add(ZombieType.NormalWithShield_1045, new AssetsObject("Zombie_100045.unity3d",false,false));
		zombieTextureDictionary.Add(ZombieType.NormalWithShield_1046, new AssetsObject("Zombie_100046.unity3d",false,false));
		zombieTextureDictionary.Add(ZombieType.Normal_1047, new AssetsObject("Zombie/Zombie_100047.unity3d", true, false));
		#endregion

		#region 菜单资源
		missionUIMap.Add(2, new AssetsObject("MissionMap2.unity3d",false,false));
		missionUIMap.Add(3, new AssetsObject("MissionMap3.unity3d",false,false));
		missionUIMap.Add(4, new AssetsObject("MissionMap4.unity3d",false,false));
		missionUIMap.Add(5, new AssetsObject("MissionMap5.unity3d",false,false));
		#endregion

		// These callbacks run inside AssetsObject.LoadAssetBundle right after the bundle is
		// stored, and they hand it to the manager that serves later lookups.
		shaders.onLoad = (bundle) => ShaderAssetManager.Bind(bundle);
		sounds.onLoad = (bundle) => SoundAssetManager.Bind(bundle);
		prefabs.onLoad = (bundle) => PrefabAssetManager.Bind(bundle, false);
		prefabExternal.onLoad = (bundle) => PrefabAssetManager.Bind(bundle, true);
		data.onLoad = (bundle) => DataAssetManager.Bind(bundle);
		DeviceImage.onLoad = (bundle) => TextureAssetManager.Bind(TextureType.UICommon, bundle);//这里管理有问题，会在后面的时候被覆盖
		UICommon.onLoad = (bundle) => TextureAssetManager.Bind(TextureType.UICommon, bundle);

		//包内
		_bootAssets.Add(shaders);
		// Together with shaders, added just above, these are the boot bundles, with shaders loaded
		// first.
		_bootAssets.Add(font);
		_bootAssets.Add(prefabs);
		_bootAssets.Add(data);
		_bootAssets.Add(scripts);
		
		_commonAssets.Add(sounds);
		_commonAssets.Add(UICommon);
		_commonAssets.Add(DeviceImage);
		_commonAssets.Add(frameSequences);
		_commonAssets.Add(TextureFx);
		_commonAssets.Add(UIHome);
		_commonAssets.Add(UIMission);
		_commonAssets.Add(UIWeapon);
		_commonAssets.Add(UIDevice);
		_commonAssets.Add(UIHome);
		_commonAssets.Add(UIHome);
		// Relies on Rampart, Cannon and Inferno having consecutive integer values, because each
		// int is cast back to DevicesType for the lookup.
		for (int i = (int)DevicesType.Rampart; i <= (int)DevicesType.Inferno; i++) {
			_commonAssets.Add(deviceTextureDictionary[(DevicesType)i]);
		}
			
		// Read from PlayerPrefs with a default of 0. It is checked only here, so changing it takes
		// effect on the next run.
		PlayerPrefControler.assetVersion = PlayerPrefs.GetInt("ASSET_VERSION", 0);
		
		// With version 1 the four mission map bundles load with the common assets and _hasLoadMap
		// records that; any other value leaves them to GetHomeAssets.
		if(PlayerPrefControler.assetVersion == 1){
			for(int i = 2 ;i<=5;i++){
				_commonAssets.Add(missionUIMap[i]);
			}
			_hasLoadMap = true;
		}else{
			_hasLoadMap = false;
		}
		
		foreach(AssetsObject ao in gunTextureDictionary.Values){
			_commonAssets.Add(ao);
		}

		_commonAssets.Add(UIGame);
		_commonAssets.Add(zombieOthers);
		// These five types are the same ones listed in commonZombies in GetBattleAssets, which
		// skips them so a battle does not queue them again.
		_commonAssets.Add(zombieTextureDictionary[ZombieType.Normal_0_1001]);
		_commonAssets.Add(zombieTextureDictionary[ZombieType.Normal_1_1002]);
		_commonAssets.Add(zombieTextureDictionary[ZombieType.Normal_2_1003]);
		_commonAssets.Add(zombieTextureDictionary[ZombieType.HalfBody_1005]);
		_commonAssets.Add(zombieTextureDictionary[ZombieType.NormalWithShield_1044]);
	}
	#endregion

	#region Load相关
	/// <summary>
	/// 首包中主场景所包含的贴图
	/// </summary>
	static List<AssetsObject> GetHomeAssets()
	{
		// Returns an empty list when the mission maps came with the common assets, and the four
		// maps for keys 2 to 5 otherwise.
		List<AssetsObject> result = new List<AssetsObject>();

		if (!_hasLoadMap) {
			for(int i = 2 ;i<=5;i++){
				result.Add(missionUIMap[i]);
			}
		}
		

		return result;
	}

	/// <summary>
	/// 首包中战斗场景所包含的贴图
	/// </summary>
	static List<AssetsObject> GetBattleAssets()
	{
		// Built from global game state, so GameGlobal.currentTaskID, GameGlobal.currentSeries and
		// GamingLevelData must describe the level at the time of any switch into or out of Battle.
		// The list is rebuilt on every call, not remembered.
		List<AssetsObject> result = new List<AssetsObject>();

		List<ZombieType> commonZombies = new List<ZombieType>();//公用资源
		commonZombies.Add(ZombieType.Normal_0_1001);
		commonZombies.Add(ZombieType.Normal_1_1002);
		commonZombies.Add(ZombieType.Normal_2_1003);
		commonZombies.Add(ZombieType.HalfBody_1005);
		commonZombies.Add(ZombieType.NormalWithShield_1044);
		
		// Scorpion through Ztrap, by integer value, are the device bundles left out of the common
		// list.
		for (int i = (int)DevicesType.Scorpion; i <= (int)DevicesType.Ztrap; i++) {
			result.Add(deviceTextureDictionary[(DevicesType)i]);
		}

		result.Add(zombieTextureDictionary[ZombieType.Normal_3_1004]);

		// Adds each zombie type of the current task once: common types are skipped, and Contains
		// on the result list drops repeats. For a level listing Normal_0_1001, Destructive_1009
		// and Destructive_1009, only the Destructive_1009 bundle is added.
		for (int i = 0; i < ZombieData.zombieTypesInLevelList[GameGlobal.currentTaskID].Count; i++) {
			if(!commonZombies.Contains(ZombieData.zombieTypesInLevelList[GameGlobal.currentTaskID][i]) && !result.Contains(zombieTextureDictionary[ZombieData.zombieTypesInLevelList[GameGlobal.currentTaskID][i]])){
				result.Add(zombieTextureDictionary[ZombieData.zombieTypesInLevelList[GameGlobal.currentTaskID][i]]);
			}
		}

		if(GameGlobal.currentSeries == MissionSeriesType.Boss_Mission){
			result.Add(TextureBoss0);
		}

		// The map bundle is chosen from the mapIndex of the current task's entry in
		// GamingLevelData.gamingData.
		result.Add(TextureMapDictionary[GamingLevelData.gamingData[GameGlobal.currentTaskID].mapIndex]);
		
		// No duplicate check here, so a decoration id listed twice puts the same object in the
		// list twice.
		var decorations = GamingLevelData.currentLevelData.decorations;
		for (int i = 0; i < decorations.Count; i++) {
			result.Add(TextureDecorationDictionary[decorations[i]]);
		}

		result.Add(prefabExternal);
		return result;
	}
	#endregion

	//Boot资源：shader,字体，system prefabbundle
	public static Coroutine LoadBootAssets(System.Action onDone)
	{
		// Runs on MainThreadRunner and returns the coroutine, so a caller can either yield on it
		// or pass onDone.
		return MainThreadRunner.RunCoroutine(RoutineLoadBootAssets(onDone));
	}
	static IEnumerator RoutineLoadBootAssets(System.Action onDone)
	{
		// Each yield waits for one bundle to finish before the next starts.
		for (int i = 0; i < _bootAssets.Count; i++)
		{
			yield return _bootAssets[i].LoadAsync();
		}

		if (onDone != null)
			onDone();
	}

	/// <summary>
	/// Has no completion callback; a caller waits by yielding on the returned coroutine.
	/// </summary>
	public static Coroutine LoadCommonAssete(System.Action<float> delegateProgress)
	{
		return MainThreadRunner.RunCoroutine(RoutineLoadCommonAssets(delegateProgress));
	}

	static IEnumerator RoutineLoadCommonAssets(System.Action<float> delegateProgress)
	{
		float lastProgress = 0;
		float currentProgress = 0;
		float startTime = Time.time;

		for (int i = 0; i < _commonAssets.Count; i++)
		{
			yield return _commonAssets[i].LoadAsync((progress) =>
			{
				// Progress is the total of the finished bundles plus this bundle's fraction
				// divided by the count. With 20 bundles, halfway through the third gives 2/20 +
				// 0.5/20 = 0.125.
				currentProgress = lastProgress + progress / _commonAssets.Count;
				if (delegateProgress != null)
				{
					delegateProgress(currentProgress);
				}
			});

			// Carries the last reported value forward. A bundle whose load never reports progress
			// adds nothing to the total.
			lastProgress = currentProgress;
		}
	}

	/// <summary>
	/// Scenes to return to. Back pops from it, ToScene pushes onto it, and Reset empties it.
	/// </summary>
	static Stack<SceneType> _stack = new Stack<SceneType>();
	static SceneType _current = SceneType.BootStrap;

	/// <summary>
	/// Returns to the start state without loading or unloading any bundle.
	/// </summary>
	public static void Reset()
	{
		_current = SceneType.BootStrap;
		_stack.Clear();
	}

	/// <summary>
	/// Touch input is switched off here and nothing in SceneController switches it back on, so a
	/// listener or onDone has to.
	/// </summary>
	public static void ToScene(SceneType sceneType , System.Action<float> onUpdate, System.Action onDone, object attachedObject = null, bool pushCurrentScene = true   )
	{
		//防止scene切换没有完成的时候产生其他操作
		TouchManager.SetAllTouchAble(false);

		SceneType from = _current;
		SceneType to = sceneType;

		// Leaving Battle replaces the whole history with just Home. When pushCurrentScene is
		// false, the stack is left unchanged.
		if (pushCurrentScene)//返回
		{
			if (_current == SceneType.Battle)//直接返回首界面
			{
				_stack.Clear();
				_stack.Push(SceneType.Home);
			}
			else
			{
				_stack.Push(_current);
			}
		}

		// Updated before loading starts, so a ToScene or Back call made during loading already
		// sees the new scene.
		_current = sceneType;

		OnSceneChanged(from, to, attachedObject , onUpdate, onDone);
	}

	public static void Back(System.Action<float> onUpdate, System.Action onDone, object attachedObject = null)
	{
		// An empty stack falls back to Home.
		if (_stack.Count == 0)
			_stack.Push(SceneType.Home);

		SceneType from = _current;
		SceneType to = _stack.Pop();
		if (to == from)//有时候先push然后top再back会导致两次的value为自己
		{
			// In Home with a stack of [Home, X], Back goes to X; in Home with a stack of only
			// [Home], it stays in Home.
			if (_stack.Count != 0)
				to = _stack.Pop();
		}

		_current = to;
		OnSceneChanged(from, to, attachedObject, onUpdate, onDone);
	}

	/// <summary>
	/// Returns null for a scene type that has no mapping.
	/// </summary>
	static string Type2Name(SceneType type)
	{
		string name = null;
		_type2Name.TryGetValue(type, out name);
		return name;
	}

	static void NotifyCompleteLoading(SceneType from, SceneType to, object attachedObject)
	{
		if (delegateOnCompleteSceneChange != null)
			delegateOnCompleteSceneChange(from, to, attachedObject);

		// Runs after the listeners, so assets they let go of can be freed in the same pass.
		Resources.UnloadUnusedAssets();
	}

	static List<AssetsObject> GetAssetsByScene(SceneType type)
	{
		// BootStrap, and any type without a case, gives an empty list.
		switch (type)
		{
			case SceneType.BootStrap:
				break;
			case SceneType.Home:
				return GetHomeAssets();
			case SceneType.Battle:
				return GetBattleAssets();
		}

		return new List<AssetsObject>();
	}

	//从某个场景进入另一个场景
	static void OnSceneChanged(SceneType from, SceneType to, object attachedObject, System.Action<float> onUpdate, System.Action onDone)
	{
		// Only the local target becomes Home; _current still holds BootStrap if ToScene was asked
		// for it.
		if (to == SceneType.BootStrap)
			to = SceneType.Home;

		if (delegatePreSceneChange != null)
			delegatePreSceneChange(from, to, attachedObject);

		//计算需要卸载的资源
		List<AssetsObject> fromAssets = GetAssetsByScene(from);
		List<AssetsObject> toAssets = GetAssetsByScene(to);

		//这阶段过场由UI完成
		if (from == SceneType.Battle)
		{
			// Only leaving Battle unloads anything. Contains compares the same AssetsObject
			// instances, so a bundle in both lists, such as prefabExternal on a Battle-to-Battle
			// switch, stays loaded.
			for (int i = 0; i < fromAssets.Count; i++)
			{
				//check 是否需要卸载
				if (!toAssets.Contains(fromAssets[i]))
				{
					fromAssets[i].Unload();// 导致非Replace的切换关卡不更新地图资源
				}
			}
		}

		// Unlike onUpdate, onDone is called without a null check, so ToScene and Back need a
		// non-null onDone.
		MainThreadRunner.RunCoroutine(RoutineLoadAssets(onUpdate, toAssets,
			() =>
			{
				NotifyCompleteLoading(from, to, attachedObject);
				onDone();
			}
			)
		);
	}

	//加载某个场景所必须要的资源
	static IEnumerator RoutineLoadAssets(System.Action<float> onUpdate, List<AssetsObject> assetObjects,  System.Action onDone)
	{
		// Reports step/count before each bundle and (step + p)/count while it loads. With 4
		// bundles, halfway through the second gives (1 + 0.5)/4 = 0.375. Null entries are skipped.
		for (int step = 0; step < assetObjects.Count; step++)
		{
			var startProgress = (float)step / assetObjects.Count;
			if (onUpdate != null) {
				onUpdate(startProgress);
			}
			if (assetObjects [step] != null) {
				yield return assetObjects [step].LoadAsync ((progress) => {
					var value = (step + progress) / assetObjects.Count;
					if (onUpdate != null) {
						onUpdate (value);
					}
				});
			}
		}

        if (onDone != null)
            onDone();
    }

	/// <summary>
	/// One bundle path with its load flags, the loaded AssetBundle, and an optional bind callback.
	/// </summary>
	public class AssetsObject
	{
		public string assetPath;
		public System.Action<AssetBundle> onLoad;
		public AssetBundle _bundle;
		bool _loadFromCacheOrDownload;
		/// <summary>
		/// Stays true with the one-argument constructor, and loadFromCacheOrDownload stays false.
		/// </summary>
		bool _isInternal = true;

		public AssetsObject(string path)
		{
			assetPath = path;
		}

		public AssetsObject(string path, bool isInternal, bool loadFromCacheOrDownload = false)
		{
			assetPath = path;
			_isInternal = isInternal;
			_loadFromCacheOrDownload = loadFromCacheOrDownload;
		}

		public Coroutine LoadAsync(System.Action<float> onProgress = null)
		{
			return LoadAssetBundle(onProgress);
		}

		public bool isLoaded
		{
			// Becomes true once a load has stored a non-null bundle, and false again after Unload.
			get { return _bundle != null; }
		}

		/// <summary>
		/// There is no isLoaded check, so every call goes to StorageManager again; the bundle is
		/// stored before onLoad runs, so the callback sees isLoaded already set.
		/// </summary>
		Coroutine LoadAssetBundle(System.Action<float> progress = null)
		{
			return StorageManager.LoadAssetBundle(assetPath, (bundle) =>
			{
				_bundle = bundle;
				if (onLoad != null)
					onLoad(bundle);
			}, _isInternal, _loadFromCacheOrDownload, progress);
		}

		/// <summary>
		/// Clears _bundle after handing it to AssetBundleManager, so a later LoadAsync fetches the
		/// bundle again.
		/// </summary>
		public void Unload()
		{
			AssetBundleManager.Unload(_bundle, true);
			_bundle = null;
		}
	}
}
