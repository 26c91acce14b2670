using System.Collections.Generic;
using System.IO;
using System.Reflection;
using GAF.Assets;
using GAF.Data;
using UnityEngine;
using Xunit;

namespace Tests
{
	/// <summary>The battle's map and paths, its start, the waves and the zombies.</summary>
	public class BattleTests : System.IDisposable
	{
		public void Dispose() { ComboViewer.duringSkillTime = false; }

		/// <summary>A level as the editor saves it: 19 by 31 empty cells, a spot above the map's
		/// middle (row 14, column 15, coming down) and waves of Normal_0_1001 (id 10110011).</summary>
		internal static ZombieEvilMapEditor Level(int amountMin, params int[] amounts)
		{
			ZombieEvilMapEditor editor = new GameObject("Level_100102").AddComponent<ZombieEvilMapEditor>();
			editor.obstacleList = new List<Obstacle>();
			editor.ZombieFactoryPosition.Add(new Vector2(7, 260));
			editor.zombieSettings = ScriptableObject.CreateInstance<ScriptableZombieSetting>();
			foreach (int amount in amounts)
			{
				ZombieGroup wave = new ZombieGroup { zombieAmountMin = amountMin };
				wave.appearPositionIndex.Add(0);
				wave.zombieTypes.Add(ZombieType.Normal_0_1001);
				wave.IDs.Add("10110011");
				wave.amounts.Add(amount);
				wave.zombieAppearRate.Add(1);
				wave.minDeltaTime.Add(0);
				wave.maxDeltaTime.Add(0);
				editor.zombieSettings.groups.Add(wave);
			}
			return editor;
		}

		/// <summary>An obstacle of 2 by 2 cells centred at (x, y), as the level holds it.</summary>
		internal static Obstacle Obstacle(float x, float y)
		{
			GameObject go = new GameObject("Obstacle");
			go.SetActive(false);
			go.transform.position = new Vector3(x, y, 0);
			return go.AddComponent<Obstacle>();
		}

		/// <summary>A prefab: an inactive object (kept out of the scene's messages) with a GAF clip of
		/// the given sequences, ten frames each, when any are named.</summary>
		static GameObject Prefab(AssetBundle bundle, string path, params string[] sequences)
		{
			GameObject go = new GameObject(Path.GetFileName(path));
			go.SetActive(false);
			if (sequences.Length > 0)
			{
				GAFAnimationAsset asset = ScriptableObject.CreateInstance<GAFAnimationAsset>();
				for (uint i = 0; i < sequences.Length; i++)
					asset.sequences.Add(new GAFSequenceData { name = sequences[i], startFrame = 1 + 10 * i, endFrame = 10 + 10 * i });
				typeof(ZEOGAFCreator).GetField("animationAsset", BindingFlags.NonPublic | BindingFlags.Instance)
					.SetValue(go.AddComponent<ZEOGAFCreator>(), asset);
			}
			EngineHost.AddAsset(bundle, path, go);
			return go;
		}

		/// <summary>The battle scene up to its start: the data bundle, the prefabs the battle loads,
		/// the level as GameGlobal hands it on, its map as ObstacleCreater builds it, the zombie
		/// managers and the device list with its start button at (0, -200).</summary>
		static void Battle(ZombieEvilMapEditor level)
		{
			Frames.Camera();
			DataAssetManager.Bind(AssetBundle.CreateFromMemoryImmediate(File.ReadAllBytes(
				Path.Combine(Application.streamingAssetsPath, "Data/Data.unity3d"))));
			AssetBundle prefabs = AssetBundle.CreateFromMemoryImmediate(new byte[0]);
			Prefab(prefabs, "Local/GamingUI/WaveTips").AddComponent<WaveTips>();
			foreach (string type in new[] { "Normal_0_1001", "Normal_1_1002" })
				Prefab(prefabs, "Local/Zombie/USA/" + type, "walk_side", "walk_front", "attack_front", "attack_side", "die").AddComponent<Zombie>();
			Prefab(prefabs, "Local/Zombie/ZombieOther/ZombieCommonDead", "die_blood_1", "die_blood_2", "die_blood_3");
			GameObject blood = Prefab(prefabs, "Local/Zombie/ZombieOther/ZombieBlood", "attacked_blood_1");
			foreach (string bar in new[] { "Blood1", "Blood2" })
			{
				GameObject child = new GameObject(bar, typeof(Sprite), typeof(SlowDisappear));
				child.transform.parent = blood.transform;
			}
			Prefab(prefabs, "Local/Prefabs/Gaming/ComboEffect").AddComponent<ComboViewer>();
			PrefabAssetManager.Bind(prefabs);
			new GameObject("MusicManager", typeof(AudioSource)).AddComponent<MusicManager>();
			new GameObject("SoundManager").AddComponent<SoundManager>();
			// A running skill keeps kills out of the combo display, which FightTests cover.
			ComboViewer.duringSkillTime = true;

			GameGlobal.isTest = false;
			UserInformation.GetDefaultUserData();
			GameGlobal.currentTaskID = 100102;
			GameGlobal.ResetGamingData();
			NoticeAndActivityData.ResetTaskData();
			ZombieData.InitZombieTypesInLevel();
			// The level's prefab, which GameGlobal loads by its component type.
			EngineHost.AddAsset(prefabs, "Local/GamingMap/Level_100102", level.gameObject);
			GameGlobal.mapEditor = null;
			MapData.instance = null;
			MapData.instance.InitialData(GameGlobal.mapEditor, 1);
			foreach (Obstacle o in level.obstacleList)
				MapData.instance.AddObstacle(o, CellStatus.Friend);

			GameObject managers = new GameObject("Managers");
			managers.AddComponent<ZombieSystemManager>();
			managers.AddComponent<ZombieCreater>();
			GameObject devices = new GameObject("Devices");
			devices.SetActive(false);
			ButtonOnShowDevices list = devices.AddComponent<ButtonOnShowDevices>();
			list.devices = new Obstacle[0];
			list.startButton = new GameObject("Start").AddComponent<TouchableObject>();
			list.startButton.rectangle.Size = new Vector2(100, 50);
			list.startButton.transform.position = new Vector3(0, -200, -10);
			devices.SetActive(true);
			EngineHost.Step();
		}

		static void PressStart()
		{
			Frames.Touch(TouchPhase.Began, 0, -200);
			Frames.Touch(TouchPhase.Ended, 0, -200);
		}

		[Fact]
		public void CheckPathFallsBackToTheNearestObstacle()
		{
			Frames.NewScene();
			Obstacle near = Obstacle(0, 0), far = Obstacle(-300, 0);
			ZombieEvilMapEditor level = Level(0, 1);
			level.obstacleList.AddRange(new[] { near, far });
			Battle(level);
			PressStart();
			GameObject go = new GameObject("Zombie");
			go.SetActive(false);
			Zombie zombie = go.AddComponent<Zombie>();

			AStarPath path = ZombieSystemManager.instance.CheckPath(null, 12, 15, zombie);
			// From above, the zombie goes to a cell on top of the near obstacle (rows 6-7, columns 14-15).
			PathNode end = path.GetNode(path.size - 1);
			Assert.Equal(8, end.row);
			Assert.InRange(end.column, 14, 15);
			Assert.Same(near, zombie.targetObstacle);
			Assert.Equal(ZombieTarget.Obstacle, zombie.zombieTarget);
		}

		[Fact]
		public void StartButtonSendsTheWaveFromItsSpotAndItsZombiesWalkToTheWall()
		{
			Frames.NewScene();
			Battle(Level(0, 2));
			List<Zombie> zombies = ZombieSystemManager.instance.zombieList;
			EngineHost.RunFrames(10);
			Assert.Empty(zombies);

			PressStart();
			Assert.True(EngineHost.RunUntil(() => zombies.Count == 1, 100));
			Zombie zombie = zombies[0];
			int lastNodes = 0;
			zombie.GetComponent<AStarComponent>().delegateNextNodeIsNull = () => lastNodes++;
			Assert.Equal(new[] { 20f, 0.08f }, new[] { zombie.property.life.value, zombie.property.speed.value });
			// At the spot: centred on column 15, a row above the top row (14) and the spot's 20 more.
			Assert.Equal(new Vector2(7, 260), zombie.Position);
			Assert.True(EngineHost.RunUntil(() => zombies.Count == 2, 100));

			Assert.True(EngineHost.RunUntil(() => zombie.zombieStatus == Zombie.ATTACK, 1000));
			// Only taking the path's last node tells that no node follows.
			Assert.Equal(1, lastNodes);
			PathNode last = zombie.GetComponent<AStarComponent>().currentNode;
			List<Vector2> wall = new List<Vector2>();
			for (int k = 0; k < MapTool.WALL_POINT_GRID.GetLength(0); k++)
				wall.Add(new Vector2(MapTool.WALL_POINT_GRID[k, 0], MapTool.WALL_POINT_GRID[k, 1]));
			Assert.Contains(new Vector2(last.row, last.column), wall);
			Assert.Equal(new Vector2(last.row, last.column), MapData.XYToIJ(zombie.Position + new Vector2(0, 1)));
		}

		[Fact]
		public void NextWaveComesWhenTheLiveCountFallsToTheWaveMinimum()
		{
			Frames.NewScene();
			Battle(Level(1, 3, 1));
			List<Zombie> zombies = ZombieSystemManager.instance.zombieList;
			PressStart();
			Assert.True(EngineHost.RunUntil(() => zombies.Count == 3, 100));
			EngineHost.RunFrames(60);
			Assert.Equal(3, zombies.Count);

			zombies[0].Hurt(100, BeAttackType.Normal, HurtSource.Gun);
			EngineHost.RunFrames(60);
			Assert.Equal(2, zombies.Count);
			// Down to the minimum of 1: the second wave sends its zombie.
			zombies[0].Hurt(100, BeAttackType.Normal, HurtSource.Gun);
			Assert.Single(zombies);
			Assert.True(EngineHost.RunUntil(() => zombies.Count == 2, 100));
			Assert.Equal(4, ZombieSystemManager.instance.currentNumOfZombie);
		}

		[Fact]
		public void GroupsWithoutDelaySettingsEachGetTheirOwnAfterAGroupThatSpawnsNothing()
		{
			Frames.NewScene();
			ZombieEvilMapEditor level = Level(0, 0, 1);
			// The first wave: a group of none, then a group of one, and no delay settings.
			ZombieGroup wave = level.zombieSettings.groups[0];
			wave.appearPositionIndex.Add(0);
			wave.zombieTypes.Add(ZombieType.Normal_0_1001);
			wave.IDs.Add("10110011");
			wave.amounts.Add(1);
			wave.zombieAppearRate.Add(1);
			wave.minDeltaTime.Clear();
			wave.maxDeltaTime.Clear();
			Battle(level);
			List<Zombie> zombies = ZombieSystemManager.instance.zombieList;
			PressStart();
			Assert.True(EngineHost.RunUntil(() => zombies.Count == 1, 100));

			// Once the second group has waited out its delay and its zombie is gone, the next wave comes.
			EngineHost.RunFrames(120);
			zombies[0].Hurt(100, BeAttackType.Normal, HurtSource.Gun);
			Assert.True(EngineHost.RunUntil(() => zombies.Count == 1, 200));
		}

		[Fact]
		public void HurtPastItsLifeKillsAZombieFreesItToItsPoolAndCountsTheKill()
		{
			Frames.NewScene();
			Battle(Level(0, 1));
			List<Zombie> zombies = ZombieSystemManager.instance.zombieList;
			PressStart();
			Assert.True(EngineHost.RunUntil(() => zombies.Count == 1, 100));
			Zombie zombie = zombies[0];

			zombie.Hurt(19, BeAttackType.Laser, HurtSource.Gun);
			Assert.Single(zombies);
			zombie.Hurt(5, BeAttackType.Laser, HurtSource.Gun);
			Assert.Empty(zombies);
			Assert.Equal(Zombie.DEAD, zombie.zombieStatus);
			Assert.Equal(1, GameGlobal.killZombieAmount);
			Assert.Equal(1, NoticeAndActivityData.killZombieTotalAmount);
			Assert.Equal(1, NoticeAndActivityData.killZombieAmountByGun[(int)BeAttackType.Laser]);

			// The die sequence ends and the zombie goes back to its pool, its components dropped, for
			// the next of its type.
			Assert.True(EngineHost.RunUntil(() => !zombie.gameObject.activeSelf, 100));
			EngineHost.Step();
			Assert.Null(zombie.GetComponent<NormalComponent>());
			Assert.Same(zombie, ZombieFactory.instance.CreateZombie(ZombieType.Normal_0_1001, "10110011"));
		}
	}
}
