/*
 * Builds pooled instances of zombies and of the short-lived effect objects a level spawns, such as
 * blood, death animations, missiles, gifts and buff markers, so gameplay code can reuse
 * GameObjects instead of instantiating and destroying them each time. A singleton component, found
 * in the scene or created on demand, owns all of this state. Init starts a coroutine that, one
 * frame later, loads the effect prefabs and builds one Pool<Zombie> per zombie type, pre-filling
 * only the types used by the current task. Effect pools are built lazily: each poolX getter
 * creates its pool through CreatePool on first read, and each CreateX/DestroyX pair takes an
 * object from that pool and returns it. Zombies go through CreateZombie and DestroyZombie, keyed
 * by ZombieType.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Lantevan.Base;
using System;
using System.Collections.Generic;
using LitJson;

/// <summary>
/// All the methods are for the convenient of manager prefabs
/// </summary>
public class ZombieFactory : MonoBehaviour
{
	/// <summary>
	/// Cached singleton, set by the instance getter or by Reset and cleared in OnDestroy.
	/// </summary>
	private static ZombieFactory _instance;
	private List<GameObject> _zombiePrefabs;
	//prefab

	private GameObject _PrefabZombieBloodStain;
	/// <summary>
	/// The prefab fields are filled by initPrefabs and captured by CreatePool when each effect pool
	/// is first built, so they must be loaded before the matching getter is first read.
	/// </summary>
	private GameObject _PrefabBlood;
	private GameObject _PrefabZombieBeAttack;
	private GameObject _PrefabZombieDeadNormal;
	private GameObject _PrefabZombieDeadAcidWater;
	private GameObject _PrefabZombieDeadBeauty;
	private GameObject _PrefabZombieDeadDragon;
	private GameObject _PrefabZombieDeadFly;
	private GameObject _PrefabZombieDeadSmall;
	private GameObject _PrefabZombieDeadSnowMonster;
	private GameObject _prefabZombieDeadHalloweenPumpkin;
	private GameObject _prefabZombieDeadHalloweenGhost;
	private GameObject _prefabZombieDeadHalloweenClown;
	private GameObject _PrefabZombieDieSound;
	private GameObject _PrefabSummon;
	private GameObject _PrefabMetalChip;
	private GameObject _PrefabLiquid;
	private GameObject _PrefabWineBottle;
	private GameObject _PrefabWineBottleBroken;
	private GameObject _PrefabWineBottleRotate;
	private GameObject _PrefabMissileFront;
	private GameObject _PrefabMissileSide;
	private GameObject _PrefabMissileExplosion;
	private GameObject _PrefabGiftGold;
	private GameObject _PrefabGiftBox;
	private GameObject _PrefabSnowMonsterIce;
	private GameObject _PrefabZombieBroken;
	private GameObject _PrefabZombieRewardGold;
	private GameObject _PrefabHeroBeAttack;
	private GameObject _PrefabHeroBeAttackSmoke;
	private GameObject _PrefabZombieAddAttack;
	private GameObject _PrefabZombieSpeedUp;
	private GameObject _PrefabZombieSlowDown;
	private GameObject _PrefabZombieBullet;
	private GameObject _PrefabZombieSoul;
	private GameObject _PrefabBlackBatAttackEffect;
	private GameObject _PrefabDragonBall;
	private GameObject _PrefabZombieCommonDead;
	private GameObject _PrefabZombieSelfExplosion;
	
	private Dictionary<int, Pool<GameObject>> _zombieDeadPoolDictionary; 
	/// <summary>
	///	键为关卡中僵尸的种类，值为与之对应的僵尸池
	/// </summary>
	private Dictionary<ZombieType, Pool<Zombie>> _zombiePoolDictionary;
	/// <summary>
	/// Replaced with a new empty dictionary on each run of InitZombiesPools.
	/// </summary>
	private Dictionary<ZombieTypeJapan, Pool<Zombie>> _zombieJPPoolDictionary;

	//the pool with gameobject
	private Pool<GameObject> _PoolZombieBloodStain;
	private Pool<GameObject> _PoolBlood;
	private Pool<GameObject> _PoolDeadNormal;
	private Pool<GameObject> _PoolDeadAcidWater;
	private Pool<GameObject> _PoolDeadBeauty;
	private Pool<GameObject> _PoolDeadDragon;
	private Pool<GameObject> _PoolDeadFly;
	private Pool<GameObject> _PoolDeadSmall;
	private Pool<GameObject> _PoolDeadSnowMonster;
	private Pool<GameObject> _PoolDeadHalloweenPumpkin;
	private Pool<GameObject> _PoolDeadHalloweenGhost;
	private Pool<GameObject> _PoolDeadHalloweenClown;
	private Pool<GameObject> _PoolZombieDieSound;
	private Pool<GameObject> _PoolZombieBroken;
	private Pool<GameObject> _PoolBeAttack;
	private Pool<GameObject> _PoolSummon;
	private Pool<GameObject> _PoolLiquid;
	private Pool<GameObject> _PoolWineBottle;
	private Pool<GameObject> _PoolWineBottleBroken;
	private Pool<GameObject> _PoolWineBottleRotate;
	private Pool<GameObject> _PoolMissileFront;
	private Pool<GameObject> _PoolMissileSide;
	private Pool<GameObject> _PoolMissileExplosion;
	private Pool<GameObject> _PoolGiftGold;
	private Pool<GameObject> _PoolGiftBox;
	private Pool<GameObject> _PoolSnowMonsterIce;
	private Pool<GameObject> _PoolZombieRewardGold;
	private Pool<GameObject> _PoolHeroBeAttack;
	private Pool<GameObject> _PoolHeroBeAttackSmoke;
	private Pool<GameObject> _PoolZombieAddAttack;
	private Pool<GameObject> _PoolZombieSpeedUp;
	private Pool<GameObject> _PoolZombieSlowDown;
	private Pool<GameObject> _PoolZombieBullet;
	private Pool<GameObject> _PoolZombieSoul;
	private Pool<GameObject> _PoolBlackBatAttackEffect;
	private Pool<GameObject> _PoolDragonBall;
	private Pool<GameObject> _PoolZombieCommonDead;
	private Pool<GameObject> _PoolZombieSelfExplosion;	
	/// <summary>
	/// Folder prefix for the effect prefabs that initPrefabs always loads.
	/// </summary>
	static string zombiePrefabLocalPath = "Local/Zombie/ZombieOther/";
	/// <summary>
	/// Folder prefix for the effect prefabs that are loaded only behind the region check in
	/// initPrefabs.
	/// </summary>
	static string zombiePrefabExteanalPath = "External/Zombies/ZombieOther/";

	public int perTime;
	private float _lastTime;

	/// <summary>
	/// Resolves the singleton lazily by searching the scene for ZombieFactory components. With
	/// none, it creates a new GameObject named ZombieFactory and adds one. With exactly one, it
	/// takes it. With several, it keeps the first found and destroys the rest. Later reads return
	/// the cached field until OnDestroy clears it.
	/// </summary>
	public static ZombieFactory instance
	{
		get
		{
			if(_instance == null) {
				UnityEngine.Object[] zombieFactory = FindSceneObjectsOfType(typeof(ZombieFactory));
				if (zombieFactory.Length == 0) {
					GameObject go = new GameObject("ZombieFactory");
					_instance = go.AddComponent<ZombieFactory>();
				} else if (zombieFactory.Length == 1) {
					_instance = zombieFactory[0] as ZombieFactory;
				} else if (zombieFactory.Length > 1) {
					// Starts at 1 so element 0 survives; Destroy here removes only the extra
					// component, not the GameObject it sits on.
					for(int j=1; j<zombieFactory.Length; j++) {
						Destroy(zombieFactory[j]);
					}
					_instance = zombieFactory[0] as ZombieFactory;
				}
			}
			return _instance;
		}
	}

	/// <summary>
	/// Clearing the static field makes the next read of instance search for or create a live
	/// factory instead of returning a destroyed component.
	/// </summary>
	void OnDestroy () {
		_instance = null;
	}

	void Reset()
	{
		// Keeps one registered factory: this component removes itself when another already holds
		// the slot, and claims the slot when it is empty.
		if(_instance != null && _instance != this) {
			Destroy(this);
		}else if(_instance == null) {
			_instance = this;
		}
	}

	/// <summary>
	/// Must be called before CreateZombie or any effect getter. The coroutine runs synchronously up
	/// to its first yield, so the zombie dictionaries exist when Init returns. Prefabs and zombie
	/// pools are filled only on the following frame. Calling Init again replaces both dictionaries
	/// with new ones.
	/// </summary>
	public void Init()
	{
		StartCoroutine("InitZombiesPools");

	}

	/// <summary>
	/// Assigns every effect prefab field. Because each load is cast with as, a field is left null
	/// if the asset is missing or is not a GameObject.
	/// </summary>
	private void initPrefabs()
	{
		_PrefabZombieCommonDead = PrefabAssetManager.Load(zombiePrefabLocalPath + "ZombieCommonDead",typeof(GameObject)) as GameObject;
		_PrefabBlood = PrefabAssetManager.Load(zombiePrefabLocalPath + "ZombieBlood",typeof(GameObject)) as GameObject;
		_PrefabZombieSelfExplosion = PrefabAssetManager.Load(zombiePrefabLocalPath + "ZombieSelfExplosion",typeof(GameObject)) as GameObject;
		_PrefabWineBottle = PrefabAssetManager.Load(zombiePrefabLocalPath + "WineBottle",typeof(GameObject)) as GameObject;
		_PrefabZombieDeadNormal = PrefabAssetManager.Load(zombiePrefabLocalPath + "ZombieDeadNormal",typeof(GameObject))  as GameObject;
		_PrefabZombieDeadFly = PrefabAssetManager.Load(zombiePrefabLocalPath + "ZombieDeadFly",typeof(GameObject)) as GameObject;
		_PrefabZombieDeadSmall = PrefabAssetManager.Load(zombiePrefabLocalPath + "ZombieDeadSmall",typeof(GameObject)) as GameObject;
		_PrefabZombieDieSound = PrefabAssetManager.Load(zombiePrefabLocalPath + "ZombieSound",typeof(GameObject)) as GameObject;
		_PrefabZombieBeAttack = PrefabAssetManager.Load(zombiePrefabLocalPath + "ZombieBeAttacked",typeof(GameObject))as GameObject;
		_PrefabSummon = PrefabAssetManager.Load(zombiePrefabLocalPath + "SmallZombieRotate",typeof(GameObject))as GameObject;
		_PrefabMetalChip = PrefabAssetManager.Load(zombiePrefabLocalPath + "MetalChip",typeof(GameObject))as GameObject;
		_PrefabGiftBox = PrefabAssetManager.Load(zombiePrefabLocalPath + "GiftBox",typeof(GameObject))as GameObject;
		_PrefabGiftGold = PrefabAssetManager.Load(zombiePrefabLocalPath + "GiftGold",typeof(GameObject))as GameObject;
		_PrefabZombieSoul = PrefabAssetManager.Load(zombiePrefabLocalPath + "ZombieSoul",typeof(GameObject))as GameObject;
		_PrefabHeroBeAttack = PrefabAssetManager.Load(zombiePrefabLocalPath + "HeroBeAttack",typeof(GameObject))as GameObject;
		_PrefabHeroBeAttackSmoke = PrefabAssetManager.Load(zombiePrefabLocalPath + "HeroBeAttackSmoke",typeof(GameObject))as GameObject;
		_PrefabZombieAddAttack = PrefabAssetManager.Load(zombiePrefabLocalPath + "ZombieAddAttack",typeof(GameObject))as GameObject;
		_PrefabZombieSpeedUp = PrefabAssetManager.Load(zombiePrefabLocalPath + "ZombieSpeedUp",typeof(GameObject))as GameObject;
		_PrefabZombieSlowDown = PrefabAssetManager.Load(zombiePrefabLocalPath + "ZombieSlowDown",typeof(GameObject))as GameObject;
		_PrefabZombieBullet = PrefabAssetManager.Load(zombiePrefabLocalPath + "ZombieBullet",typeof(GameObject))as GameObject;
		_PrefabBlackBatAttackEffect = PrefabAssetManager.Load(zombiePrefabLocalPath + "BlackBatAttackEffect",typeof(GameObject))as GameObject;
		_prefabZombieDeadHalloweenClown = PrefabAssetManager.Load(zombiePrefabLocalPath + "ZombieDeadHalloweenClown",typeof(GameObject))as GameObject;
		_prefabZombieDeadHalloweenGhost = PrefabAssetManager.Load(zombiePrefabLocalPath + "ZombieDeadHalloweenGhost",typeof(GameObject))as GameObject;
		_prefabZombieDeadHalloweenPumpkin = PrefabAssetManager.Load(zombiePrefabLocalPath + "ZombieDeadHalloweenPumpkin",typeof(GameObject))as GameObject;

		// External prefabs load only once the unlocked region reaches 11. At region 10, for
		// example, fields such as _PrefabMissileFront stay null, and any pool built from them gets
		// a null prefab to clone. Their Create methods are therefore only usable in regions that
		// passed this check.
		if (MissionData.unlockRegion >= 11)
		{
			_PrefabZombieDeadAcidWater = PrefabAssetManager.Load(zombiePrefabExteanalPath + "ZombieDeadAcidWater",typeof(GameObject),true) as GameObject;
			_PrefabZombieDeadBeauty	   = PrefabAssetManager.Load(zombiePrefabExteanalPath + "ZombieDeadBeauty",typeof(GameObject),true) as GameObject;
			_PrefabZombieDeadDragon = PrefabAssetManager.Load(zombiePrefabExteanalPath + "ZombieDeadDragon",typeof(GameObject),true) as GameObject;
			_PrefabZombieDeadSnowMonster = PrefabAssetManager.Load(zombiePrefabExteanalPath + "ZombieDeadSnowMonster",typeof(GameObject),true) as GameObject;
			_PrefabLiquid = PrefabAssetManager.Load(zombiePrefabExteanalPath + "ZombieLiquid",typeof(GameObject),true) as GameObject;
			_PrefabWineBottleBroken = PrefabAssetManager.Load(zombiePrefabExteanalPath + "WineBottleBroken",typeof(GameObject),true) as GameObject;
			_PrefabWineBottleRotate = PrefabAssetManager.Load(zombiePrefabExteanalPath + "WineBottleRotate",typeof(GameObject),true) as GameObject;
			_PrefabMissileFront = PrefabAssetManager.Load(zombiePrefabExteanalPath + "ZombieMissileFront",typeof(GameObject),true) as GameObject;
			_PrefabMissileSide = PrefabAssetManager.Load(zombiePrefabExteanalPath + "ZombieMissileSide",typeof(GameObject),true) as GameObject;
			_PrefabMissileExplosion = PrefabAssetManager.Load(zombiePrefabExteanalPath + "ZombieMissileExplosion",typeof(GameObject),true) as GameObject;
			_PrefabSnowMonsterIce = PrefabAssetManager.Load(zombiePrefabExteanalPath + "SnowMonsterIce",typeof(GameObject),true) as GameObject;
			_PrefabZombieRewardGold = PrefabAssetManager.Load(zombiePrefabExteanalPath + "ZombieRewardCoins",typeof(GameObject),true) as GameObject;
			_PrefabDragonBall = PrefabAssetManager.Load(zombiePrefabExteanalPath + "DragonBall",typeof(GameObject),true) as GameObject;
		}
	}
	 
	/*
	 * init the zombie Prefabs and the number of each kind of zombie
	 * */
	IEnumerator InitZombiesPools()
	{
		// Both dictionaries are created before the yield so they exist as soon as Init returns;
		// the yield defers prefab loading and pool building by one frame.
		_zombiePoolDictionary = new Dictionary<ZombieType,Pool<Zombie>>();
		_zombieJPPoolDictionary = new Dictionary<ZombieTypeJapan, Pool<Zombie>>();
		yield return true;
		initPrefabs();

		#region zombie
		// Each call adds one key with Dictionary.Add, which throws on a repeated key, so each type
		// may be listed only once. Any type later passed to CreateZombie or DestroyZombie must be
		// listed, because those index the dictionary directly.
		LoadZombieUSA(ZombieType.Bat_1019);
		LoadZombieUSA(ZombieType.Destructive_1009);
		LoadZombieUSA(ZombieType.Fly_1017);
		LoadZombieUSA(ZombieType.FlyHeavy_1018);
		LoadZombieUSA(ZombieType.HalfBody_1005);
		LoadZombieUSA(ZombieType.Metal_1016);
		LoadZombieUSA(ZombieType.Miner_1022);
		LoadZombieUSA(ZombieType.Normal_0_1001);
		LoadZombieUSA(ZombieType.Normal_1_1002);
		LoadZombieUSA(ZombieType.Normal_2_1003);
		LoadZombieUSA(ZombieType.Normal_3_1004);
		LoadZombieUSA(ZombieType.Pirate_1030);
		LoadZombieUSA(ZombieType.Remote_1_1006);
		LoadZombieUSA(ZombieType.Remote_2_1007);
		LoadZombieUSA(ZombieType.Remote_3_1008);
		LoadZombieUSA(ZombieType.SelfDestruct_1013);
		LoadZombieUSA(ZombieType.Small_1015);
		LoadZombieUSA(ZombieType.Summon_1014);
		LoadZombieUSA(ZombieType.Witch_1012);
		LoadZombieUSA(ZombieType.WithShielded_1010);
		LoadZombieUSA(ZombieType.Cowboy_1027);
		LoadZombieUSA(ZombieType.Matador_1034);
		LoadZombieUSA(ZombieType.Cattle_1035);
		LoadZombieUSA(ZombieType.Dog_1021);
		LoadZombieUSA(ZombieType.Bat_1039);
		LoadZombieUSA(ZombieType.Halloween_clown_1043);
		LoadZombieUSA(ZombieType.NormalWithShield_1044);
		LoadZombieUSA(ZombieType.NormalWithShield_1045);
		LoadZombieUSA(ZombieType.NormalWithShield_1046);
		LoadZombieUSA(ZombieType.WineBottle_1029);
		LoadZombieUSA(ZombieType.Crystal_1026);
		LoadZombieUSA(ZombieType.Orangutan_1038);
		LoadZombieUSA(ZombieType.Normal_1047);
		#endregion
	}

	/// <summary>
	/// Forwards to LoadZombieUSA, so a type loaded through it is read from the Local/Zombie/USA
	/// folder.
	/// </summary>
	private void LoadZombie(ZombieType type)
	{
		LoadZombieUSA(type);
	}

	private void LoadZombieUSA(ZombieType type)
	{
		// The asset path is the folder plus the enum member name, so ZombieType.Bat_1019 loads
		// Local/Zombie/USA/Bat_1019; renaming an enum member changes which asset is loaded.
		GameObject prefab = PrefabAssetManager.Load("Local/Zombie/USA/" + type.ToString(),typeof(GameObject),false) as GameObject;
		_zombiePoolDictionary.Add(type, CreateZombiePool(prefab, type));
	}

	private void LoadZombieCommon(ZombieType type)
	{
		// Same as LoadZombieUSA, but reads from External/Zombies/Common with the third Load
		// argument set to true.
		GameObject prefab = PrefabAssetManager.Load("External/Zombies/Common/" + type.ToString(), typeof(GameObject), true) as GameObject;
		_zombiePoolDictionary.Add(type, CreateZombiePool(prefab, type));
	}
	
	private void LoadZombieRussia(ZombieType type)
	{
		// Logs the type at error level before loading from External/Zombies/Russia.
		Debug.LogError("zombietype:  " + type);
		GameObject prefab = PrefabAssetManager.Load("External/Zombies/Russia/" + type.ToString(), typeof(GameObject), true) as GameObject;
		_zombiePoolDictionary.Add(type, CreateZombiePool(prefab, type));
	}
	
	private void LoadZombieJapan(ZombieType type)
	{
		GameObject prefab = PrefabAssetManager.Load("External/Zombies/Russia/" + type.ToString(),typeof(GameObject),true) as GameObject;
		_zombiePoolDictionary.Add(type, CreateZombiePool(prefab, type));
	}
	
	private void LoadZombieMiddleEast(ZombieType type)
	{
	}
	
	private void LoadZombieHalloween(ZombieType type)
	{
		// Reads from Local/Zombie/Halloween with the third Load argument false, as the USA loader
		// does.
		GameObject prefab = PrefabAssetManager.Load("Local/Zombie/Halloween/" + type.ToString(),typeof(GameObject),false) as GameObject;
		_zombiePoolDictionary.Add(type, CreateZombiePool(prefab, type));
	}
	
	/// <summary>
	/// Builds a pool whose factory clones the given prefab and returns its Zombie component. The
	/// lambda captures zombiePrefab, so the pool keeps cloning the prefab passed here even if the
	/// caller later loads another. The WhenFree callback deactivates the zombie and calls its
	/// Destroy method; WhenBusy reactivates it.
	/// </summary>
	public Pool<Zombie> CreateZombiePool(GameObject zombiePrefab,ZombieType type)
	{
		Pool<Zombie> pool = new Pool<Zombie>(()=>
		{
			GameObject zombieClone = (GameObject)Instantiate(zombiePrefab);
			// GetComponent returns null when the clone has no Zombie component, so every prefab
			// loaded for a zombie type must carry one.
			return zombieClone.GetComponent<Zombie>();
		});

		pool.WhenFree = (zombie)=>
		{
			zombie.gameObject.SetActive(false);
			zombie.Destroy();
		};

		pool.WhenBusy = (zombie)=>
		{
			// A UnityException from SetActive is logged inside the callback and does not propagate
			// out of it.
			try
			{
				zombie.gameObject.SetActive(true);
			}
			catch(UnityException e)
			{
				Debug.LogError("catch exception" +  e);
				return;
			}
		};
		
		// Pre-warming is skipped when no level type list is loaded. Otherwise the pool gets 10
		// instances only if this type appears in the current task's list. The break stops at the
		// first match, so a type listed twice still adds 10, not 20.
		if(ZombieData.zombieTypesInLevelList != null)
		{
			List<ZombieType> list = ZombieData.zombieTypesInLevelList[GameGlobal.currentTaskID];
			for(int i=0; i < list.Count; i++)
			{
				if(list[i] == type)
				{
					// AddFreeElement is an IEnumerator run as a coroutine on this component, so
					// any work after its first yield happens on later frames and stops if this
					// component is destroyed or its GameObject is deactivated.
					StartCoroutine(pool.AddFreeElement(10));
					break;
				}
			}
		}
		return pool;
	}

	//create zombie
	public  Zombie CreateZombie(ZombieType type,string zombieID)
	{
		// The type picks the pool, and so the model; zombieID picks the property entry, and so the
		// stats. One type can therefore be spawned with different entries. A type not loaded in
		// InitZombiesPools throws KeyNotFoundException here.
		Zombie zombie = _zombiePoolDictionary[type].GetFreeElement();
		zombie.Init(ZombieData.zombiePorperties[zombieID]);
		
		// In endless missions the stats are adjusted a second time, after Init, using the wave
		// correction value and the same property entry.
		if(ZombieSystemManager.instance.missionType == MissionSeriesType.EndlessMission)
		{
			zombie.ChangeProperty(ZombieEndlessMode.waveCorrectedvalue, ZombieData.zombiePorperties[zombieID]);
		}
		
		return zombie;
	}
	
	public void DestroyZombie(ZombieType zombieType, Zombie zombie)
	{
		// The zombie is freed into the pool for zombieType, so callers must pass the same type the
		// zombie was created with, or it ends up in another type's pool.
		_zombiePoolDictionary[zombieType].FreeElement(zombie);
	}

	#region Get Pool
	public Pool<GameObject> poolBloodStain
	{
		get {
			// Writing the result back to the field is what keeps the lazily built pool; without
			// it, every read would build a new, empty pool.
			_PoolZombieBloodStain = CreatePool(_PoolZombieBloodStain, _PrefabZombieBloodStain);
			return _PoolZombieBloodStain;
		}
	}
	public Pool<GameObject> poolBlood
	{
		get
		{
			_PoolBlood = CreatePool(_PoolBlood, _PrefabBlood);
			return _PoolBlood;
		}
	}

	public Pool<GameObject> poolLiquid
	{
		get
		{
			_PoolLiquid = CreatePool(_PoolLiquid, _PrefabLiquid);
			return _PoolLiquid;
		}
	}

	public Pool<GameObject> poolWineBottleBroken
	{
		get
		{
			_PoolWineBottleBroken = CreatePool(_PoolWineBottleBroken, _PrefabWineBottleBroken);
			return _PoolWineBottleBroken;
		}
	}

	public Pool<GameObject> poolWineBottleRotate
	{
		get
		{
			_PoolWineBottleRotate = CreatePool(_PoolWineBottleRotate, _PrefabWineBottleRotate);
			return _PoolWineBottleRotate;
		}
	}

	public Pool<GameObject> poolMissileFront
	{
		get
		{
			_PoolMissileFront = CreatePool(_PoolMissileFront, _PrefabMissileFront);
			return _PoolMissileFront;
		}
	}

	public Pool<GameObject> poolMissileSide
	{
		get
		{
			_PoolMissileSide = CreatePool(_PoolMissileSide, _PrefabMissileSide);
			return _PoolMissileSide;
		}
	}

	public Pool<GameObject> poolMissileExplosion
	{
		get
		{
			_PoolMissileExplosion = CreatePool(_PoolMissileExplosion, _PrefabMissileExplosion);
			return _PoolMissileExplosion;
		}
	}

	public Pool<GameObject> poolGiftBox
	{
		get
		{
			_PoolGiftBox = CreatePool(_PoolGiftBox, _PrefabGiftBox);
			return CreatePool(_PoolGiftBox, _PrefabGiftBox);
		}
	}
	
	public Pool<GameObject> poolSnowMonsterIce
	{
		get
		{
			_PoolSnowMonsterIce = CreatePool(_PoolSnowMonsterIce, _PrefabSnowMonsterIce);
			return _PoolSnowMonsterIce;
		}
	}

	public Pool<GameObject> poolGiftGold
	{
		get
		{
			_PoolGiftGold = CreatePool(_PoolGiftGold, _PrefabGiftGold);
			return _PoolGiftGold;
		}
	}

	public Pool<GameObject> poolDeadNormal
	{
		get {
			// Every getter in this region follows this shape: build the pool on the first read,
			// then return the same pool on later reads.
			_PoolDeadNormal = CreatePool(_PoolDeadNormal, _PrefabZombieDeadNormal);
			return _PoolDeadNormal;
		}
	}
	
	public Pool<GameObject> poolDeadAcidWater
	{
		get {
			_PoolDeadAcidWater = CreatePool(_PoolDeadAcidWater,_PrefabZombieDeadAcidWater);
			return _PoolDeadAcidWater;
		}
	}
	
	public Pool<GameObject> poolDeadBeauty
	{
		get 
		{
			_PoolDeadBeauty = CreatePool(_PoolDeadBeauty, _PrefabZombieDeadNormal);
			return _PoolDeadBeauty;
		}
	}
	
	public Pool<GameObject> poolDeadDragon
	{
		get {
			_PoolDeadDragon = CreatePool(_PoolDeadDragon, _PrefabZombieDeadDragon);
			return _PoolDeadDragon;
		}
	}
	public Pool<GameObject> poolDeadFly
	{
		get {
			_PoolDeadFly = CreatePool(_PoolDeadFly, _PrefabZombieDeadFly);
			return _PoolDeadFly;
		}
	}
	public Pool<GameObject> poolDeadSmall
	{
		get {
			_PoolDeadSmall = CreatePool(_PoolDeadSmall, _PrefabZombieDeadSmall);
			return _PoolDeadSmall;
		}
	}
	public Pool<GameObject> poolDeadSnowMonster
	{
		get {
			_PoolDeadSnowMonster = CreatePool(_PoolDeadSnowMonster, _PrefabZombieDeadSnowMonster);
			return _PoolDeadSnowMonster;
		}
	}

	public Pool<GameObject> poolDeadHalloweenPumpkin
	{
		get
		{
			_PoolDeadHalloweenPumpkin = CreatePool(_PoolDeadHalloweenPumpkin, _prefabZombieDeadHalloweenPumpkin);
			return _PoolDeadHalloweenPumpkin;
		}
	}
	
	public Pool<GameObject> poolDeadHalloweenGhost
	{
		get
		{
			_PoolDeadHalloweenGhost = CreatePool(_PoolDeadHalloweenGhost, _prefabZombieDeadHalloweenGhost);
			return _PoolDeadHalloweenGhost;
		}
	}
	
	public Pool<GameObject> poolDeadHalloweenClown
	{
		get
		{
			_PoolDeadHalloweenClown = CreatePool(_PoolDeadHalloweenClown, _prefabZombieDeadHalloweenClown);
			return _PoolDeadHalloweenClown;
		}
	}

	public Pool<GameObject> poolZombieDieSound
	{
		get {
			_PoolZombieDieSound = CreatePool(_PoolZombieDieSound, _PrefabZombieDieSound);
			return _PoolZombieDieSound;
		}
	}

	public Pool<GameObject> poolZombieBroken
	{
		get {
			_PoolZombieBroken = CreatePool(_PoolZombieBroken, _PrefabZombieBroken);
			return _PoolZombieBroken;
		}
	}
	
	public Pool<GameObject> poolSummonAction
	{
		get {
			_PoolSummon = CreatePool(_PoolSummon, _PrefabSummon);
			return _PoolSummon;
		}
	}

	public Pool<GameObject> poolZombieCommonDead
	{
		get {
			// Only this getter passes a count, so this pool starts AddFreeElement(15) when first
			// built. Later reads pass 15 again, but CreatePool ignores it because the pool already
			// exists.
			_PoolZombieCommonDead = CreatePool(_PoolZombieCommonDead, _PrefabZombieCommonDead, 15);
			return _PoolZombieCommonDead;
		}
	}

	public Pool<GameObject> poolZombieSelfExplosion
	{
		get {
			_PoolZombieSelfExplosion = CreatePool(_PoolZombieSelfExplosion, _PrefabZombieSelfExplosion);
			return _PoolZombieSelfExplosion;
		}
	}

	public Pool<GameObject> poolWineBottle
	{
		get
		{
			_PoolWineBottle = CreatePool(_PoolWineBottle, _PrefabWineBottle);
			return _PoolWineBottle;
		}
	}
	
	public Pool<GameObject> poolBeAttack
	{
		get
		{
			_PoolBeAttack = CreatePool(_PoolBeAttack, _PrefabZombieBeAttack);
			return _PoolBeAttack;
		}
	}
	
	public Pool<GameObject> poolZombieRewardGold
	{
		get{
			_PoolZombieRewardGold = CreatePool(_PoolZombieRewardGold, _PrefabZombieRewardGold);
			return _PoolZombieRewardGold;
		}
	}
	
	public Pool<GameObject> poolHeroBeAttack
	{
		get
		{
			_PoolHeroBeAttack = CreatePool(_PoolHeroBeAttack, _PrefabHeroBeAttack);
			return _PoolHeroBeAttack;
		}
	}
	
	public Pool<GameObject> poolHeroBeAttackSmoke
	{
		get
		{
			_PoolHeroBeAttackSmoke = CreatePool(_PoolHeroBeAttackSmoke, _PrefabHeroBeAttackSmoke);
			return _PoolHeroBeAttackSmoke;
		}
	}
	
	public Pool<GameObject> poolZombieAddAttack
	{
		get
		{
			_PoolZombieAddAttack = CreatePool(_PoolZombieAddAttack, _PrefabZombieAddAttack);
			return _PoolZombieAddAttack;
		}
	}
	
	public Pool<GameObject> poolZombieSpeedUp
	{
		get
		{
			_PoolZombieSpeedUp = CreatePool(_PoolZombieSpeedUp, _PrefabZombieSpeedUp);
			return _PoolZombieSpeedUp;
		}
	}
	
	public Pool<GameObject> poolZombieSlowDown
	{
		get
		{
			_PoolZombieSlowDown = CreatePool(_PoolZombieSlowDown, _PrefabZombieSlowDown);
			return _PoolZombieSlowDown;
		}
	}
	
	public Pool<GameObject> poolZombieBullet
	{
		get
		{
			_PoolZombieBullet = CreatePool(_PoolZombieBullet, _PrefabZombieBullet);
			return _PoolZombieBullet;
		}
	}
	
	public Pool<GameObject> poolZombieSoul
	{
		get
		{
			_PoolZombieSoul = CreatePool(_PoolZombieSoul, _PrefabZombieSoul);
			return _PoolZombieSoul;
		}
	}
	
	public Pool<GameObject> poolBlackBatAttackEffect
	{
		get
		{
			_PoolBlackBatAttackEffect = CreatePool(_PoolBlackBatAttackEffect, _PrefabBlackBatAttackEffect);
			return _PoolBlackBatAttackEffect;
		}
	}
	
	public Pool<GameObject> poolDragonBall
	{
		get
		{
			// _PrefabDragonBall is one of the External prefabs, so this pool only has a prefab
			// when the region check in initPrefabs passed.
			_PoolDragonBall = CreatePool(_PoolDragonBall,_PrefabDragonBall);
			return _PoolDragonBall;
		}
	}
	#endregion
	
	#region Create Event
	public GameObject CreateBloodStain()
	{
		// Each Create method goes through its pool getter, so the first call builds the pool. The
		// returned object belongs to that pool and goes back through the matching Destroy method.
		return poolBloodStain.GetFreeElement();
	}

	public GameObject CreateDeadNormal()
	{
		return poolDeadNormal.GetFreeElement();
	}
	
	public GameObject CreateDeadAcidWater()
	{
		return poolDeadAcidWater.GetFreeElement();
	}
	
	public GameObject CreateDeadBeauty()
	{
		return poolDeadBeauty.GetFreeElement();
	}
	
	public GameObject CreateDeadDragon()
	{
		return poolDeadDragon.GetFreeElement();
	}
	
	public GameObject CreateDeadFly()
	{
		return poolDeadFly.GetFreeElement();
	}
	
	public GameObject CreateDeadSmall()
	{
		return poolDeadSmall.GetFreeElement();
	}
	
	public GameObject CreateDeadSnowMonster()
	{
		return poolDeadSnowMonster.GetFreeElement();
	}
	
	public GameObject CreateDeadHalloweenPumpkin()
	{
		return poolDeadHalloweenPumpkin.GetFreeElement();
	}
	
	public GameObject CreateDeadHalloweenClown()
	{
		return poolDeadHalloweenClown.GetFreeElement();
	}
	
	public GameObject CreateDeadHalloweenGhost()
	{
		return poolDeadHalloweenGhost.GetFreeElement();
	}
		

	public GameObject CreateZombieDieSound()
	{
		return poolZombieDieSound.GetFreeElement();
	}

	public GameObject CreateGiftGold()
	{
		return poolGiftGold.GetFreeElement();
	}

	public GameObject CreateGiftBox()
	{
		return poolGiftBox.GetFreeElement();
	}

	public GameObject CreateBlood()
	{
		return poolBlood.GetFreeElement();
	}

	public GameObject CreateZombieBroken()
	{
		return poolZombieBroken.GetFreeElement();
	}

	public GameObject CreateZombieLiquid()
	{
		return poolLiquid.GetFreeElement();
	}

	public GameObject CreateWineBottle()
	{
		return poolWineBottle.GetFreeElement();
	}

	public GameObject CreateWineBottleBroken()
	{
		return poolWineBottleBroken.GetFreeElement();
	}

	public GameObject CreateWineBottleRotate()
	{
		return poolWineBottleRotate.GetFreeElement();
	}

	public GameObject CreateMissileFront()
	{
		return poolMissileFront.GetFreeElement();
	}

	public GameObject CreateMissileSide()
	{
		return poolMissileSide.GetFreeElement();
	}

	public GameObject CreateMissileExplosion()
	{
		return poolMissileExplosion.GetFreeElement();
	}

	public GameObject CreateBeAttack()
	{
		return poolBeAttack.GetFreeElement();
	}

	public GameObject CreateSummonAction()
	{
		return poolSummonAction.GetFreeElement();
	}
	
	public GameObject CreateMetalChip()
	{
		// Unlike the other Create methods, this clones the prefab directly with no pool. Each call
		// makes a new object that the factory keeps no reference to, and this region has no
		// matching Destroy method.
		return Instantiate(_PrefabMetalChip) as GameObject;
	}
	
	public GameObject CreateSnowMonsterIce()
	{
		return poolSnowMonsterIce.GetFreeElement();
	}
	
	public GameObject CreateZombieRewardGold()
	{
		return poolZombieRewardGold.GetFreeElement();
	}
	
	public GameObject CreateHeroBeAttack()
	{
		return poolHeroBeAttack.GetFreeElement();
	}
	
	public GameObject CreateHeroBeAttackSmoke()
	{
		return poolHeroBeAttackSmoke.GetFreeElement();
	}
	
	public GameObject CreateZombieAddAttack()
	{
		return poolZombieAddAttack.GetFreeElement();
	}
	
	public GameObject CreateZombieSpeedUp()
	{
		return poolZombieSpeedUp.GetFreeElement();
	}
	
	public GameObject CreateZombieSlowDown()
	{
		return poolZombieSlowDown.GetFreeElement();
	}
	
	public GameObject CreateZombieBullet()
	{
		return poolZombieBullet.GetFreeElement();
	}
	
	public GameObject CreateZombieSoul()
	{
		return poolZombieSoul.GetFreeElement();
	}
	
	public GameObject CreateBlackBatAttackEffect()
	{
		return poolBlackBatAttackEffect.GetFreeElement();
	}
	
	public GameObject CreateDragonBall()
	{
		return poolDragonBall.GetFreeElement();
	}
	#endregion
	
	#region Destroy Event
	public void DestroyBloodStain(GameObject gObject)
	{
		_PoolZombieBloodStain.FreeElement(gObject);
	}
	public void DestroyBlood(GameObject gObject)
	{
		// Each Destroy method frees the object into the same getter-backed pool its Create
		// counterpart took it from; the WhenFree callback set in CreatePool deactivates it for
		// reuse.
		poolBlood.FreeElement(gObject);
	}

	public void DestroyZombieBroken( GameObject gObject )
	{
		poolZombieBroken.FreeElement( gObject );
	}

	public void DestroyZombieLiquid( GameObject gObject )
	{
		poolLiquid.FreeElement( gObject );
	}

	public void DestroyWineBottleBroken( GameObject gObject )
	{
		poolWineBottleBroken.FreeElement( gObject );
	}

	public void DestroyWineBottleRotate( GameObject gObject )
	{
		poolWineBottleRotate.FreeElement( gObject );
	}

	public void DestroyMissileFront( GameObject gObject )
	{
		poolMissileFront.FreeElement( gObject );
	}

	public void DestroyMissileSide( GameObject gObject )
	{
		poolMissileSide.FreeElement( gObject );
	}

	public void DestroyMissileExplosion( GameObject gObject )
	{
		poolMissileExplosion.FreeElement( gObject );
	}

	public void DestroyGiftBox( GameObject gObject )
	{
		poolGiftBox.FreeElement( gObject );
	}

	public void DestroyGiftGold( GameObject gObject )
	{
		poolGiftGold.FreeElement( gObject );
	}
	
	public void DestroyDeadNormal( GameObject gObject)
	{
		poolDeadNormal.FreeElement(gObject);
	}
	
	public void DestroyDeadAcidWater( GameObject gObject)
	{
		poolDeadAcidWater.FreeElement(gObject);
	}
	
	public void DestroyDeadBeauty( GameObject gObject)
	{
		poolDeadBeauty.FreeElement(gObject);
	}
	
	public void DestroyDeadDragon( GameObject gObject)
	{
		poolDeadDragon.FreeElement( gObject );
	}
	public void DestroyDeadFly( GameObject gObject)
	{
		poolDeadFly.FreeElement( gObject );
	}
	public void DestroyDeadSmall( GameObject gObject)
	{
		poolDeadSmall.FreeElement( gObject );
	}
	public void DestroyDeadSnowMonster( GameObject gObject)
	{
		poolDeadSnowMonster.FreeElement( gObject );
	}
	
	/// <summary>
	/// Frees into the pumpkin death pool; the spelling of the method name is what callers must use.
	/// </summary>
	public void DeatroyDeadHalloweenPumpkin(GameObject gObject)
	{
		poolDeadHalloweenPumpkin.FreeElement(gObject);
	}
	
	public void DeatroyDeadHalloweenGhost(GameObject gObject)
	{
		poolDeadHalloweenGhost.FreeElement(gObject);
	}
	
	public void DeatroyDeadHalloweenClown(GameObject gObject)
	{
		poolDeadHalloweenClown.FreeElement(gObject);
	}
	
	public void DestroyZombieDieSound( GameObject gObject)
	{
		poolZombieDieSound.FreeElement( gObject );
	}
	public void DestroySummonAction( GameObject gObject )
	{
		poolSummonAction.FreeElement( gObject );
	}

	public void DestroyBeAttack( GameObject gObject )
	{
		poolBeAttack.FreeElement( gObject );
	}
	
	public void DestroySnowMonsterIce(GameObject gObject)
	{
		poolSnowMonsterIce.FreeElement(gObject);
	}
	
	public void DeatroyZombieRewardGold(GameObject gObject)
	{
		// Frees into the reward-gold pool, whose prefab is loaded only behind the region check.
		poolZombieRewardGold.FreeElement(gObject);
	}
	
	public void DestroyHeroBeAttack(GameObject gObject)
	{
		poolHeroBeAttack.FreeElement( gObject );
	}
	
	public void DestroyHeroBeAttackSmoke(GameObject gObject)
	{
		poolHeroBeAttackSmoke.FreeElement(gObject);
	}
	
	public void DestroyZombieAddAttack(GameObject gObject)
	{
		poolZombieAddAttack.FreeElement(gObject);
	}
	
	public void DestroyZombieSpeedUp(GameObject gObject)
	{
		poolZombieSpeedUp.FreeElement(gObject);
	}
	
	public void DestroyZombieSlowDown(GameObject gObject)
	{
		poolZombieSlowDown.FreeElement(gObject);
	}
	
	public void DestroyZombieBullet(GameObject gObject)
	{
		poolZombieBullet.FreeElement(gObject);
	}
	
	public void DestroyZombieSoul(GameObject gObject)
	{
		poolZombieSoul.FreeElement(gObject);
	}
	
	public void DestroyBlackBatAttackEffect(GameObject gObject)
	{
		poolBlackBatAttackEffect.FreeElement(gObject);
	}
	
	public void DestroyDragonBall(GameObject gObject)
	{
		// Frees into the pool that CreateDragonBall draws from.
		poolDragonBall.FreeElement(gObject);
	}

	public void DestroyWinbeBottle(GameObject gObject)
	{
		// Frees into the pool that CreateWineBottle draws from; the method name is spelled as
		// callers must use it.
		poolWineBottle.FreeElement(gObject);
	}
	
	/// <summary>
	///	Create the pool of gameobject
	/// Created when get the pool
	/// Must be called in this way
	/// _PoolHeroBeAttack = CreatePool(_PoolHeroBeAttack, _PrefabHeroBeAttack);
	/// </summary>
	Pool<GameObject> CreatePool(Pool<GameObject> currentPool, GameObject prefab, int count = 0)
	{
		// currentPool is a copy of the caller's reference, so a pool built here reaches the caller
		// only through the return value. An existing pool is returned untouched, and prefab and
		// count are ignored.
		if(currentPool == null)
		{
			currentPool = new Pool<GameObject>(()=>
			{
				// prefab is captured when the pool is first built. If the field passed in was
				// still null then, for example because a getter was read before initPrefabs ran,
				// this pool keeps cloning null even after the field is later loaded.
				GameObject clone = (GameObject)Instantiate(prefab);
				return clone;
			});

			currentPool.WhenFree = (clone)=>
			{//when the free events occur.
				// Clones are deactivated rather than destroyed, so the same objects are reused on
				// later requests.
				clone.SetActive(false);
			};


			currentPool.WhenBusy = (clone)=>
			{//when the busy events occur.
				clone.SetActive(true);
			};
			// count defaults to 0, which means no pre-filling; poolZombieCommonDead, with 15, is
			// the only getter that passes a count.
			if(count != 0)
			{
				StartCoroutine(currentPool.AddFreeElement(count));
			}
		}//set the default count of each object
		//in coroutine,invoke the AddFreeElement() func.
		return currentPool;
	}
	#endregion
}
