using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using com.lantevan.mission;
using UnityEngine;
using Xunit;

namespace Tests
{
	/// <summary>Home's page state and the back key, prefs, the notification switch, tutorial steps.</summary>
	public class ScreensTests
	{
		/// <summary>A fresh scene with what the SoundManager and MusicManager prefabs would hold.</summary>
		static void Scene()
		{
			Frames.NewScene();
			new GameObject("MusicManager").AddComponent<AudioSource>().gameObject.AddComponent<MusicManager>();
			new GameObject("SoundManager").AddComponent<SoundManager>();
		}

		static GameObject Child(GameObject parent, string name)
		{
			GameObject go = new GameObject(name);
			go.transform.parent = parent.transform;
			return go;
		}

		static void PressBack()
		{
			EngineHost.PressKey(KeyCode.Escape);
			EngineHost.Step();
		}

		/// <summary>Home with the boot object's BackController and the top bar's SettingController; the
		/// Mission, Weapon and Device panels are stood in for by handlers that log.</summary>
		static void Pages(List<string> log, Action test)
		{
			Scene();
			new GameObject("Boot").AddComponent<BackController>();
			GameObject bar = new GameObject("TopBar");
			bar.SetActive(false);
			SettingController settings = bar.AddComponent<SettingController>();
			settings.settingButton = Child(bar, "Setting").AddComponent<TouchableObject>();
			settings.backButton = Child(bar, "Back").AddComponent<TouchableObject>();
			bar.SetActive(true);
			LoadingView.SetCurrentScene(SceneType.Home);
			GameGlobal.isBackEnable = true;
			BackController.SetBackEvent(null);
			HomeUIController.homeState = UIViewState.Home;

			Action showMission = () => log.Add("+M"), hideMission = () => log.Add("-M"), showDevice = () => log.Add("+D");
			Action hideWeapon = () => log.Add("-W"), hideDevice = () => log.Add("-D");
			Action<bool> showWeapon = main => log.Add("+W");
			HomeUIController.delegateShowMission += showMission;
			HomeUIController.delegateHideMission += hideMission;
			HomeUIController.delegateShowWeapon += showWeapon;
			HomeUIController.delegateHideWeapon += hideWeapon;
			HomeUIController.delegateShowDevice += showDevice;
			HomeUIController.delegateHideDevice += hideDevice;
			try
			{
				HomeUIController.ShowMissionUI();
				HomeUIController.ShowWeaponUI(true);
				HomeUIController.ShowDeviceUI();
				Assert.True(settings.backButton.gameObject.activeSelf);
				log.Clear();
				test();
				Assert.True(settings.settingButton.gameObject.activeSelf);
				Assert.False(settings.backButton.gameObject.activeSelf);
			}
			finally
			{
				HomeUIController.delegateShowMission -= showMission;
				HomeUIController.delegateHideMission -= hideMission;
				HomeUIController.delegateShowWeapon -= showWeapon;
				HomeUIController.delegateHideWeapon -= hideWeapon;
				HomeUIController.delegateShowDevice -= showDevice;
				HomeUIController.delegateHideDevice -= hideDevice;
				GameGlobal.isBackEnable = true;
			}
		}

		[Fact]
		public void BackKeyReturnsThroughTheVisitedPagesToHome()
		{
			List<string> log = new List<string>();
			Pages(log, () =>
			{
				PressBack();
				Assert.Equal(UIViewState.Weapon, HomeUIController.homeState);
				PressBack();
				Assert.Equal(UIViewState.Mission, HomeUIController.homeState);
				PressBack();
				Assert.Equal(UIViewState.Home, HomeUIController.homeState);
				Assert.Equal(new[] { "-D", "+W", "-W", "+M", "-M" }, log);
				// Home has no history: the key does nothing more.
				PressBack();
				Assert.Equal(UIViewState.Home, HomeUIController.homeState);
			});
		}

		[Fact]
		public void BackKeyDoesNothingWhileATutorialHoldsIt()
		{
			Pages(new List<string>(), () =>
			{
				// GuideMask.Show, TutorialMask.Show and the rate window turn isBackEnable off.
				GameGlobal.isBackEnable = false;
				PressBack();
				Assert.Equal(UIViewState.Device, HomeUIController.homeState);
				GameGlobal.isBackEnable = true;
				// A window's back event takes the press, once.
				int closed = 0;
				BackController.SetBackEvent(() => closed++);
				for (int i = 0; i < 4; i++) PressBack();
				Assert.Equal(1, closed);
				Assert.Equal(UIViewState.Home, HomeUIController.homeState);
			});
		}

		[Fact]
		public void SavedPrefsKeepTheSoundSwitchAndRaidCountAcrossARestart()
		{
			Scene();
			SoundManager.SetMute(true);
			PlayerPrefControler.raidMissionCount = 3;
			PlayerPrefControler.SavePrefs();

			// A new start: the prefs are read again from the file, then the SoundManager prefab wakes.
			SoundManager.SetMute(false);
			PlayerPrefControler.raidMissionCount = 0;
			typeof(PlayerPrefs).GetMethod("Reload", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);
			Scene();
			PlayerPrefControler.LoadPrefs();
			Assert.Equal(3, PlayerPrefControler.raidMissionCount);
			new GameObject("SoundManager").AddComponent<SoundManager>();
			Assert.True(SoundManager.closeSound);
			Assert.True(MusicManager.GetInstance().audio.mute);

			SoundManager.SetMute(false);
			PlayerPrefControler.SavePrefs();
		}

		[Fact]
		public void NotificationSwitchTapTellsTheServer()
		{
			Frames.StartServer();
			Scene();
			Frames.Camera();
			new GameObject("Runner").AddComponent<MainThreadRunner>();
			NetworkCenter.Connect();
			Assert.True(Frames.WaitFor(() => NetworkCenter.client.hasConnected()));

			// What the settings prefab's switch holds.
			GameObject go = new GameObject("Notification");
			go.SetActive(false);
			Child(go, "notifi").AddComponent<NativeTextSprite>();
			Child(go, "Text").AddComponent<NativeTextSprite>();
			Child(go, "Point").AddComponent<BaseButton>();
			Child(go, "TouchObject").AddComponent<TouchableObject>().rectangle.Size = new Vector2(40, 40);
			NotificationSwitch sw = go.AddComponent<NotificationSwitch>();
			sw.onBottom = Child(go, "On");
			sw.offBottom = Child(go, "Off");
			// A new player signs in and his data is loaded, as at the start: the switch sends his uid.
			GameGlobal.Guid = Guid.NewGuid().ToString();
			bool signedIn = false;
			NetworkCenter.Login(() => NetworkCenter.InitialGameData(() => signedIn = true));
			Assert.True(Frames.WaitFor(() => signedIn));
			int uid = (int)NetworkCenter.client.getUserID();
			UserInformation.receiveNotification = false;
			go.SetActive(true);
			EngineHost.Step();

			// Off, the knob's touch area sits at x 90; on, at x 50.
			Frames.Touch(TouchPhase.Began, 90, 0);
			Frames.Touch(TouchPhase.Ended, 90, 0);
			Assert.True(UserInformation.receiveNotification);
			Assert.True(Frames.WaitFor(() => GameServer.GameService.players.NotificationOf(uid) == true));
			Frames.Touch(TouchPhase.Began, 50, 0);
			Frames.Touch(TouchPhase.Ended, 50, 0);
			Assert.True(Frames.WaitFor(() => GameServer.GameService.players.NotificationOf(uid) == false));
		}

		[Fact]
		public void TutorialStepIsKeptInThePlayersSave()
		{
			Scene();
			GameGlobal.isTest = false;
			DataAssetManager.Bind(AssetBundle.CreateFromMemoryImmediate(File.ReadAllBytes(Path.Combine(Application.streamingAssetsPath, "Data/Data.unity3d"))));
			PlayerPrefs.DeleteKey(NetworkCenter.USER_DATA);
			NetworkCenter.GetUserData();
			// The third key mission of region 10 is open, so the saved step is floored at 6, not forced.
			MissionItem item = new MissionItem { UnlockIndex = 3 };
			MissionData.initialMainMissionData(new MissionProInfo
			{
				UnlockRegion = 10,
				MissionsData = new Dictionary<byte, Dictionary<byte, MissionItem>> { { 10, new Dictionary<byte, MissionItem> { { 1, item } } } },
			});
			TutorialsControler.SetStep(7);
			Assert.False(TutorialsControler.hasFinished);
			NetworkCenter.SaveData();
			TutorialsControler.SetStep(0);
			NetworkCenter.GetUserData();
			Assert.Equal(7, TutorialsControler.GetCurrentStep());
		}
	}
}
