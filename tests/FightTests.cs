using System;
using System.IO;
using System.Reflection;
using System.Collections.Generic;
using GAF.Assets;
using UnityEngine;
using Object = UnityEngine.Object;
using Xunit;

namespace Tests
{
	/// <summary>Helpers of the battle tests: the scene, zombies, and objects the prefabs would hold.</summary>
	static class Fight
	{
		public static AssetBundle prefabs;

		/// <summary>A battle scene for the task: data bundle, an empty prefab bundle, camera, sound and
		/// music managers, an empty map, a new player.</summary>
		public static void Battle(int taskId)
		{
			Frames.NewScene();
			AssetBundle data = AssetBundle.CreateFromMemoryImmediate(File.ReadAllBytes(Path.Combine(Application.streamingAssetsPath, "Data/Data.unity3d")));
			DataAssetManager.Bind(data);
			SceneController.UICommon._bundle = data;
			prefabs = AssetBundle.CreateFromMemoryImmediate(new byte[0]);
			PrefabAssetManager.Bind(prefabs);
			Frames.Camera();
			new GameObject("MusicManager", typeof(AudioSource)).AddComponent<MusicManager>();
			new GameObject("SoundManager").AddComponent<SoundManager>();
			GameGlobal.isTest = false;
			GameGlobal.currentTaskID = taskId;
			GameGlobal.ResetGamingData();
			MapData.instance = new MapData();
			MapData.instance.cells = new CellStatus[15, 31];
			UserInformation.GetDefaultUserData();
			ZombieSystemManager.instance.zombieList.Clear();
			EngineHost.Step();
		}

		/// <summary>A private field's value, as the editor or a prefab load would give it.</summary>
		public static void Set(object target, string field, object value)
		{
			target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
		}

		/// <summary>A zombie of type 1001 (life 20) at (x, y) in the wave's list; its hurt handler lowers
		/// its life and kills it as NormalComponent's does.</summary>
		public static Zombie Zombie(float x, float y, List<float> hits)
		{
			GameObject go = new GameObject("Zombie");
			go.SetActive(false);
			Zombie z = go.AddComponent<Zombie>();
			Set(go.GetComponent<ZEOGAFCreator>(), "animationAsset", ScriptableObject.CreateInstance<GAFAnimationAsset>());
			go.SetActive(true);
			z.Init(ZombieData.zombiePorperties["10110011"]);
			z.rectangle = new Vector2(40, 60);
			z.transform.position = new Vector3(x, y, 0);
			z.delegateHurt = (d, t) =>
			{
				hits.Add(d);
				z.property.life.value -= d;
				if (z.property.life.value <= 0) z.Dead(t);
			};
			ZombieSystemManager.instance.zombieList.Add(z);
			return z;
		}

		/// <summary>T on an inactive object, its fields set and then wired.</summary>
		public static T Build<T>(string name, Action<T> set = null) where T : Component
		{
			GameObject go = new GameObject(name);
			go.SetActive(false);
			T c = go.AddComponent<T>();
			if (set != null) set(c);
			return Wire(c);
		}

		/// <summary>Points each empty GameObject or component field (and array entry, four to a missing
		/// array) at a child of its own, as the prefab's references do.</summary>
		public static T Wire<T>(T c) where T : Component
		{
			foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
			{
				Type t = f.FieldType.IsArray ? f.FieldType.GetElementType() : f.FieldType;
				if (t != typeof(GameObject) && !typeof(Component).IsAssignableFrom(t) || t.IsAbstract) continue;
				Array a = f.FieldType.IsArray ? (Array)f.GetValue(c) ?? Array.CreateInstance(t, 4) : new[] { f.GetValue(c) };
				for (int i = 0; i < a.Length; i++)
				{
					if ((Object)a.GetValue(i) != null) continue;
					Transform child = Frames.Part<Transform>(c.transform, f.Name + i);
					a.SetValue(t == typeof(GameObject) ? child.gameObject : (object)(child.GetComponent(t) ?? child.gameObject.AddComponent(t)), i);
				}
				f.SetValue(c, f.FieldType.IsArray ? a : a.GetValue(0));
			}
			return c;
		}

		/// <summary>What the ConfirmWindow prefab holds, closed, its OK button 100 by 50.</summary>
		public static ConfirmWindow Confirm()
		{
			ConfirmWindow confirm = Build<ConfirmWindow>("ConfirmWindow");
			Frames.Part<NativeTextSprite>(confirm.okButton.transform, "Text");
			Frames.Part<NativeTextSprite>(confirm.cancelButton.transform, "Text");
			confirm.words.font = new Font("Arial");
			confirm.okButton.rectangle.Size = new Vector2(100, 50);
			confirm.gameObject.SetActive(true);
			confirm.Hide();
			return confirm;
		}

		/// <summary>A bullet prefab: inactive, sprite-sized.</summary>
		public static T Bullet<T>() where T : Component
		{
			GameObject go = new GameObject(typeof(T).Name);
			go.SetActive(false);
			go.AddComponent<Sprite>().GetComponent<Rectangle>().Size = new Vector2(10, 30);
			return go.AddComponent<T>();
		}

		/// <summary>A gun prefab's parts on go: the gun and its creator of machine-gun bullets.</summary>
		public static Gun Gun(GameObject go, GunType type)
		{
			Gun gun = go.AddComponent<Gun>();
			gun.type = type;
			gun.bulletCreater = Frames.Part<BulletCreater>(go.transform, "BulletCreater");
			gun.bulletCreater.categoryBullets = new[] { Bullet<MachineBullet>().gameObject };
			return gun;
		}
	}

	/// <summary>Firing, the combo, devices in battle and the boss.</summary>
	public class FightTests
	{
		[Fact]
		public void GunFiresBulletsWithTheTableDamageThatHurtAZombie()
		{
			Fight.Battle(100101);
			UserInformation.AddGun((int)GunType.AK47);
			List<float> hits = new List<float>();
			Fight.Zombie(0, -100, hits);
			Gun gun = Fight.Gun(new GameObject("Gun"), GunType.AK47);
			gun.transform.position = new Vector3(0, -220, 0);
			gun.InitialData();
			gun.Fire();
			EngineHost.RunFrames(20);

			Assert.NotEmpty(hits);
			Assert.All(hits, d => Assert.Equal(8f, d));
		}

		[Fact]
		public void ABatAtItsTargetHurtsTheHeroAsMuchASecondAtSixtyFramesAsAtThirty()
		{
			Fight.Battle(100101);
			ZombieSystemManager.instance.aStar = new AStar(MapData.instance, 15, 31);
			Zombie bat = Fight.Zombie(0, -390, new List<float>());
			BlackBatComponent.AttachedTo(bat, new ZombieSpotInfo { rowNum = 0, colNum = 15 });
			// Below its target from the start: it arrives at once, then stops bobbing at speed 0.
			EngineHost.RunFrames(2);
			bat.property.speed.value = 0;
			EngineHost.Step();
			float hurt = 0;
			Action<float> onHurt = d => hurt += d;
			GamingUIControler.delegateOnHeroHurt += onHurt;
			try
			{
				EngineHost.frameTime = 1f / 60;
				EngineHost.RunFrames(60);
			}
			finally
			{
				EngineHost.frameTime = 1f / 30;
				GamingUIControler.delegateOnHeroHurt -= onHurt;
			}
			Assert.Equal(9 * bat.property.damage.value, hurt, 2);
		}

		[Fact]
		public void KillsWithinTwoSecondsChainAndFillTheSkillEnergy()
		{
			Fight.Battle(100101);
			TutorialsControler.SetStep(8);
			ComboViewer.maxComboCnt = 0;
			Fight.Build<ComboViewer>("ComboEffect").gameObject.SetActive(true);
			SkillsControler.FullEnergy = GamingLevelData.currentLevelData.energyMax;
			SkillsControler.energyAmount = 0;
			List<float> hits = new List<float>();
			for (int i = 0; i < 3; i++)
			{
				Fight.Zombie(0, 100, hits).Hurt(20, BeAttackType.Normal);
				EngineHost.RunFrames(45);
			}
			Assert.Equal(3, ComboViewer.maxComboCnt);
			// Kills 1 and 2 add 2 each, kill 3 (a combo) 2.3.
			Assert.Equal(6.3f, SkillsControler.energyAmount, 3);

			// Past 2 s the chain ends: the next kill counts 1 again.
			EngineHost.RunFrames(30);
			Fight.Zombie(0, 100, hits).Hurt(20, BeAttackType.Normal);
			Assert.Equal(8.3f, SkillsControler.energyAmount, 3);
			Assert.Equal(3, ComboViewer.maxComboCnt);
		}

		[Fact]
		public void DeviceTakesItsLevelStatsAndItsBatteryShootsAZombieInRange()
		{
			Fight.Battle(100101);
			UserInformation.SetDeviceAmount((int)DevicesType.Cannon, 1);
			UserInformation.deviceList[(int)DevicesType.Cannon].Level = 2;
			List<float> near = new List<float>(), far = new List<float>();
			Fight.Zombie(0, 200, near);
			Fight.Zombie(0, -450, far);

			GameObject go = new GameObject("Cannon");
			go.SetActive(false);
			Obstacle obstacle = go.AddComponent<Obstacle>();
			Frames.Part<Sprite>(go.transform, "DeviceBlood(Clone)");
			Battery battery = go.AddComponent<Battery>();
			battery.bulletCreater = Frames.Part<BulletCreater>(go.transform, "BulletCreater");
			BulletOfBattery bullet = Fight.Bullet<BulletOfBattery>();
			bullet.speed = 600;
			battery.bulletCreater.prefabBullet = bullet.gameObject;
			go.SetActive(true);
			obstacle.initialData((int)DevicesType.Cannon);
			Assert.Equal(new[] { 210f, 14f, 400f }, new[] { obstacle.life, obstacle.damage, obstacle.attackRegion });
			Assert.Equal(1 / 1.4f, obstacle.coolingTime, 4);

			EngineHost.RunFrames(60);
			Assert.NotEmpty(near);
			Assert.All(near, d => Assert.Equal(14f, d));
			Assert.Empty(far);

			// A missile-type bullet hurts each zombie within 100 units of it once and is spent.
			BulletOfBattery missile = Fight.Bullet<BulletOfBattery>();
			missile.bulletType = BulletOfBattery.BatteryType.Missile;
			missile.transform.position = new Vector3(0, -380, 0);
			missile.SetDamage(14, Vector2.zero);
			missile.gameObject.SetActive(true);
			EngineHost.Step();
			Assert.Equal(new[] { 14f }, far);
			Assert.False(missile.gameObject.activeSelf);
		}

		[Fact]
		public void BossTakesItsLifeFromBossDataAndItsDeathEndsTheBattle()
		{
			Fight.Battle(100201);
			// The External/Boss0 prefabs, saved active (under an inactive holder, out of the scene):
			// the boss's parts, and its baked GAF clips with their animation.
			AssetBundle external = AssetBundle.CreateFromMemoryImmediate(new byte[0]);
			PrefabAssetManager.Bind(external, true);
			Transform saved = new GameObject("Saved").transform;
			saved.gameObject.SetActive(false);
			Transform go = Frames.Part<Boss0>(saved, "Boss0").transform;
			foreach (string part in new[] { "boss_0_up/11_68/Head", "boss_0_up/5_62/LeftHand", "boss_0_up/4_61/RightHand" })
				Frames.Part<Rectangle>(go, part);
			GAFAnimationAsset animation = ScriptableObject.CreateInstance<GAFAnimationAsset>();
			animation.sequences.Add(new GAF.Data.GAFSequenceData { name = "play", startFrame = 1, endFrame = 10 });
			foreach (string clip in new[] { "boss_0_up", "boss_0_down", "boss0_dead_0", "boss0_dead_1", "boss_0_hurt_head", "boss_0_hurt_hand" })
				Frames.Part<GAF.Core.GAFMovieClip>(go, clip).initialize(animation, 0, false);
			Frames.Part<Transform>(go, "sight");
			foreach (string bar in new[] { "Blood1/BloodSlow", "Blood1", "Blood2", "Blood3" })
				Frames.Part<Sprite>(saved, "BossBlood/" + bar);
			EngineHost.AddAsset(external, "External/Boss0/Boss0", go.gameObject);
			EngineHost.AddAsset(external, "External/Boss0/BossBlood", Frames.Part<BossBlood>(saved, "BossBlood").gameObject);
			// Every zombie of the battle has come and gone; the boss is out.
			GameFlag.hasStart = GameFlag.hadBoss = true;

			// BOSSData gives boss 100201 a life of 3000.
			BossControl.instance.BossHurt(300, BeAttackType.Normal, 1);
			Assert.Equal(0.9f, BossControl.instance.GetBoss().GetComponent<Boss0>().GetLifePercent(), 4);
			Assert.Equal(0.9f, GameObject.Find("BossBlood(Clone)").transform.Find("Blood1").GetComponent<Sprite>().meshWrapper.Part.width, 4);
			Assert.False(GameFlag.gameWin);

			// A second hit in the same frame counts no second kill.
			int kills = NoticeAndActivityData.killZombieTotalAmount;
			BossControl.instance.BossHurt(2700, BeAttackType.Normal, 1);
			BossControl.instance.BossHurt(10, BeAttackType.Normal, 1);
			Assert.True(EngineHost.RunUntil(() => GameFlag.bossDestroy, 200));
			Assert.True(GameFlag.gameWin);
			Assert.Equal(kills + 1, NoticeAndActivityData.killZombieTotalAmount);
		}
	}
}
