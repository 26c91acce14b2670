using System;
using System.Collections.Generic;
using com.lantevan.mission;
using GAF.Assets;
using UnityEngine;
using Xunit;

namespace Tests
{
	/// <summary>The battle's end, the paid revive, rewards and the level-up.</summary>
	public class BattleEndTests
	{
		/// <summary>The server stand-in and a player signed in under a new guid; his uid.</summary>
		static int Online()
		{
			Frames.StartServer();
			new GameObject("Runner").AddComponent<MainThreadRunner>();
			NetworkCenter.Connect();
			Assert.True(Frames.WaitFor(() => NetworkCenter.client.hasConnected()));
			GameGlobal.Guid = Guid.NewGuid().ToString();
			bool done = false;
			NetworkCenter.Login(() => done = true);
			Assert.True(Frames.WaitFor(() => done));
			return (int)NetworkCenter.client.getUserID();
		}

		/// <summary>The top bar the TopBarView prefab holds, shown.</summary>
		static void TopBar()
		{
			TopBarView bar = Fight.Build<TopBarView>("TopBarView", b =>
			{
				b.settingController = Fight.Build<SettingController>("Setting");
				b.wpUnitPrefab = new GameObject("WpUnit", typeof(Sprite));
			});
			bar.userImage.gameObject.AddComponent<TouchableObject>();
			bar.userImage.gameObject.AddComponent<RedPointView>();
			bar.wpIcon.gameObject.AddComponent<TouchableObject>();
			bar.gameObject.SetActive(true);
		}

		/// <summary>The hero prefab's parts, and the prefab of the main gun it arms.</summary>
		static Hero Hero()
		{
			GameObject gun = new GameObject("Gun");
			gun.SetActive(false);
			Fight.Gun(gun, (GunType)UserInformation.mainGunId);
			EngineHost.AddAsset(Fight.prefabs, "Local/Prefabs/Guns/Gun_" + UserInformation.mainGunId, gun);
			Hero hero = Fight.Build<Hero>("Hero", h => h.gameObject.AddComponent<AudioSource>());
			foreach (GameObject clip in new[] { hero.bodyImage, hero.carWrapper })
				Fight.Set(clip.AddComponent<ZEOGAFCreator>(), "animationAsset", ScriptableObject.CreateInstance<GAFAnimationAsset>());
			hero.skillsWrapper.hero = hero;
			Fight.Wire(hero.skillsWrapper);
			return hero;
		}

		/// <summary>The phone's billing answering each listener and runnable the game hands it until done:
		/// set-up, purchase and consume succeed, for an order the server is told is paid.</summary>
		static void PhonePays(string sku, Func<bool> done)
		{
			string order = Guid.NewGuid().ToString();
			GameServer.Players.MarkPaid(order);
			AndroidJavaObject ok = EngineHost.JavaObject("IabResult", "isSuccess", true);
			AndroidJavaObject purchase = EngineHost.JavaObject("Purchase", "getOrderId", order, "getSku", sku);
			int answered = 0;
			Assert.True(Frames.WaitFor(() =>
			{
				while (answered < EngineHost.javaProxies.Count)
				{
					AndroidJavaProxy p = EngineHost.javaProxies[answered++];
					if (p is OnIabSetupFinishedListener) p.Invoke("onIabSetupFinished", new object[] { ok });
					else if (p is OnIabPurchaseFinishedListener) p.Invoke("onIabPurchaseFinished", new object[] { ok, purchase });
					else if (p is OnConsumeFinishedListener) p.Invoke("onConsumeFinished", new object[] { purchase, ok });
					else p.Invoke("run", new object[0]);
				}
				return done();
			}));
		}

		[Fact]
		public void HeroAtNoLifeEndsTheBattleUnlessTheOfferedReviveIsPaid()
		{
			Fight.Battle(100101);
			Online();
			TopBar();
			Fight.Build<ComboViewer>("ComboEffect").gameObject.SetActive(true);
			ConfirmWindow confirm = Fight.Confirm();
			EngineHost.AddAsset(Fight.prefabs, "Local/CommonUI/WarningText", Fight.Build<TipsWordsView>("WarningText").gameObject);
			UserInformation.AddGun((int)GunType.Betrayer);
			UserInformation.mainGunId = (int)GunType.Betrayer;
			Hero hero = Hero();
			// A zombie still alive, so the battle is not won.
			Fight.Zombie(0, 100, new List<float>());
			Fight.Build<GamingUIManager>("GamingUI", m => m.hero = hero).gameObject.SetActive(true);
			EngineHost.Step();
			GamingUIControler.StartGame();
			// The waves have begun (ZombieSystemManager.Start needs the WaveTips prefab).
			Fight.Set(ZombieSystemManager.instance, "_isZombieCreating", true);

			GamingUIControler.HeroHurt(hero.lifeMax);
			Assert.True(GameFlag.gameOverByLife);
			EngineHost.Step();
			Assert.Equal(0, Time.timeScale);
			Assert.True(ConfirmWindow.isActive);

			Vector3 ok = confirm.okButton.transform.position;
			Frames.Touch(TouchPhase.Began, ok.x, ok.y);
			Frames.Touch(TouchPhase.Ended, ok.x, ok.y);
			PhonePays("com.lantevan.zet.revive", () => !GameFlag.gameOverByLife);
			Assert.Equal(hero.lifeMax, hero.life);
			Assert.Equal(1, Time.timeScale);
			Assert.False(GameFlag.isGameOver);
		}

		[Fact]
		public void AWonBattlePaysReportsUnlocksTheNextMissionAndLevelsUp()
		{
			Fight.Battle(100105);
			int uid = Online();
			TutorialsControler.SetStep(8);
			TopBar();
			GameFinishView view = Fight.Build<GameFinishView>("GameFinishUI", v => v.gameObject.AddComponent<Mask>());
			foreach (Component c in new Component[] { view.nextButton, view.homeButton, view.hitRateWrapper.transform, view.taskWrapper.transform, view.comboWrapper.transform })
				Frames.Part<NativeTextSprite>(c.transform, "Text");
			view.levelUpUI.gameObject.AddComponent<Mask>();
			Frames.Part<NativeTextSprite>(Fight.Wire(view.levelUpUI).closeButton.transform, "Text");
			view.gameObject.SetActive(true);
			MissionData.unlockRegion = 10;
			MissionData.missionInfo = new Dictionary<byte, Dictionary<byte, MissionItem>> { { 10, new Dictionary<byte, MissionItem> { { 1, new MissionItem { UnlockIndex = 5 } } } } };
			UserInformation.coins = 1000;
			UserInformation.level = 1;
			UserInformation.currLevelExp = 90;
			GameGlobal.bulletAmount = 40;
			GameGlobal.missAmount = 2;
			GameGlobal.killZombieAmount = 50;
			ComboViewer.maxComboCnt = 30;

			view.FinishBattle(true);
			// Task reward 180, hit rate 95% (tier 5 of 5: 5% of 180), combo ceil(30 * 0.2 * 180 / 200).
			Assert.Equal(1000 + 180 + 9 + 6, UserInformation.coins);
			Assert.Equal(100106, MissionData.GetMissionID(10, 1));
			// The server stand-in counts the win only with the game's checksum.
			Assert.True(Frames.WaitFor(() => GameServer.GameService.players.HasWon(uid, 100105)));
			// Exp 90 + 18 passes level 1's 100.
			Assert.True(EngineHost.RunUntil(() => UserInformation.level == 2, 300));
			Assert.Equal(8, UserInformation.currLevelExp);
		}
	}
}
