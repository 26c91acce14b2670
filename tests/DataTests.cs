/*
 * Checks the rules the game reads from its data bundle and Names table against fixed numbers and
 * texts. Each test first calls Boot, which resets the scene and rebuilds the static player,
 * mission and tutorial state; DataScreenTests reuses Boot through its internal access. Because
 * that state is static and shared, the tests depend on running one at a time, which the assembly
 * attribute in Frames.cs enforces.
 */
using System;
using System.Collections.Generic;
using System.IO;
using com.lantevan.mission;
using UnityEngine;
using Xunit;

namespace Tests
{
	/// <summary>The rules the game reads from its data bundle and its Names table.</summary>
	public class DataTests
	{
		/// <summary>A fresh scene with the data bundle bound as the boot list binds it, a new player, and
		/// the sound and music managers their prefabs would give.</summary>
		internal static void Boot()
		{
			Frames.NewScene();
			// The bundle is read from the streaming assets folder, so Data/Data.unity3d must exist
			// there or every test fails here.
			DataAssetManager.Bind(AssetBundle.CreateFromMemoryImmediate(File.ReadAllBytes(
				Path.Combine(Application.streamingAssetsPath, "Data/Data.unity3d"))));
			// The AudioSource goes on the object before MusicManager is added.
			new GameObject("MusicManager").AddComponent<AudioSource>().gameObject.AddComponent<MusicManager>();
			new GameObject("SoundManager").AddComponent<SoundManager>();
			GameGlobal.isTest = false;
			// Mission data is set up empty with region 10 unlocked before the default player is
			// built.
			MissionData.initialMainMissionData(new MissionProInfo { UnlockRegion = 10, MissionsData = new Dictionary<byte, Dictionary<byte, MissionItem>>() });
			UserInformation.GetDefaultUserData();
			TutorialsControler.SetStep(8);
		}

		[Fact]
		public void GunAndDeviceValuesComeFromTheTablesAndAnUpgradeCostsTheTablePrice()
		{
			Boot();
			Assert.Equal(11f, GunDataSettings.GetGunData(101102).GetProValue(GunProperty.Damage, new[] { 2, 0, 0, 0, 0 }));
			Assert.Equal(600, DeviceDataSettings.GetDeviceData(DevicesType.Cannon).GetProduceCoins(1));

			UserInformation.AddGun(101102);
			UserInformation.coins = 5000;
			HomeUIController.UpgradeGun(GunType.AK47, GunProperty.Damage, GunCostType.Coins);
			HomeUIController.UpgradeGun(GunType.AK47, GunProperty.Damage, GunCostType.Coins);
			// Two coin upgrades of Damage cost 500 and then 1000, leaving 5000 - 1500 = 3500 coins
			// and the Damage level at 2.
			Assert.Equal(5000 - 500 - 1000, UserInformation.coins);
			Assert.Equal(2, UserInformation.GetGunLevel(101102)[(int)GunProperty.Damage]);
		}

		[Fact]
		public void MissionSettingsAndUnlocks()
		{
			Boot();
			// currentLevelData is read through currentTaskID, so the task must be set first.
			GameGlobal.currentTaskID = MissionData.GetMissionID(10, (byte)MissionSeriesType.Combo_Mission);
			LevelBaseData combo = GamingLevelData.currentLevelData;
			Assert.Equal(new[] { 2, 300, 20 }, new[] { combo.wpCost, combo.reward, combo.needCombo });

			// A saved unlock index of 5 in region 10, series 1, moves the current task to 100105;
			// finishing it unlocks 100106.
			MissionData.initialMainMissionData(new MissionProInfo { UnlockRegion = 10, MissionsData = new Dictionary<byte, Dictionary<byte, MissionItem>>
				{ { 10, new Dictionary<byte, MissionItem> { { 1, new MissionItem { UnlockIndex = 5 } } } } } });
			Assert.Equal(100105, GameGlobal.currentTaskID);
			MissionData.AddUnlockedAfterFinish();
			Assert.Equal(100106, MissionData.GetUnlockedKeyID());

			// Beating region 13's boss opens region 14 and moves the current task there.
			MissionData.unlockRegion = 13;
			GameGlobal.currentTaskID = 130201;
			MissionData.AddUnlockedAfterFinish();
			Assert.Equal(140101, GameGlobal.currentTaskID);
		}

		[Fact]
		public void WarPointsAndDevicesComeBackWhileTheGameWasClosed()
		{
			Boot();
			bool initialed = NetworkCenter.hasInitialed;
			NetworkCenter.hasInitialed = true;
			UserInformation.warPoint = 4;
			UserInformation.wpRefreshTime = TimeController.ADD_WP_SECONDS;
			UserInformation.deviceList[(int)DevicesType.Cannon].Level = 5;
			UserInformation.ProduceDevices(DevicesType.Cannon);
			// The last login is two refresh periods plus 10 seconds ago, so a reload grants two
			// war points (4 to 6) and leaves ADD_WP_SECONDS - 10 on the refresh timer.
			UserInformation.lastLoginDay = DateTime.Now.Ticks - (2 * TimeController.ADD_WP_SECONDS + 10) * TimeSpan.TicksPerSecond;
			UserInformation.nickName = "Zed";
			NetworkCenter.SaveData();
			NetworkCenter.GetUserData();
			// The flag is restored and the saved player deleted so that later tests don't load
			// this player.
			NetworkCenter.hasInitialed = initialed;
			PlayerPrefs.DeleteKey(NetworkCenter.USER_DATA);

			Assert.Equal(6, UserInformation.warPoint);
			Assert.Equal(TimeController.ADD_WP_SECONDS - 10, UserInformation.wpRefreshTime, 1f);
			Assert.Equal(5, UserInformation.GetDeviceAmount((int)DevicesType.Cannon));
			Assert.Equal("Zed", UserInformation.nickName);
		}

		[Fact]
		public void TheBootClockCountsWarPointsAndDevicesWhileTheGameRuns()
		{
			Boot();
			new GameObject("Boot").AddComponent<TimeController>();
			UserInformation.warPoint = 9;
			UserInformation.wpRefreshTime = 1;
			// With one second left on the refresh timer, the TimeController should add the tenth
			// point within three wall-clock seconds.
			Assert.True(Frames.WaitFor(() => UserInformation.warPoint == 10, 3));
			Assert.True((DateTime.Now - new DateTime(UserInformation.lastLoginDay)).TotalSeconds < 2);

			// Each second counted alone still finishes a unit every produceTime.
			UserInformation.ProduceDevices(DevicesType.Cannon);
			// 130 one-second ticks must add up to exactly one finished unit.
			for (int i = 0; i < 130; i++)
			{
				UserInformation.initialTime(1);
			}
			Assert.Equal(1, UserInformation.GetDeviceAmount((int)DevicesType.Cannon));
		}

		[Fact]
		public void EnglishTextsComeFromTheNamesTableThroughTheGeneratedClass()
		{
			Boot();
			Assert.Equal("Kill 50 zombies.", NoticeAndActivityData.GetTaskDesById(DailyTaskData.GetDailyTaskData(1)));
			Assert.Equal("Japan", MissionData.GetRegionName(11));

			// GenerateNames writes relative to the current directory, so a temporary directory
			// stands in as the working directory.
			string cwd = Directory.GetCurrentDirectory(), dir = Directory.CreateTempSubdirectory().FullName;
			Directory.CreateDirectory(Path.Combine(dir, "Assets/Scripts/Data/Names"));
			// The German source table exists only for this test and is removed in the finally
			// block.
			string german = Directory.CreateDirectory(Path.Combine(Application.dataPath, "Resources/Data/DataSettings/German")).FullName;
			try
			{
				Directory.SetCurrentDirectory(dir);
				TextSettings.GenerateNames(SystemLanguage.English);
				// A quote or a backslash in a cell stays text in the generated literal.
				File.WriteAllText(Path.Combine(german, "Names.txt"), "name\ttext\nOK_BUTTON\tSay \"yes\" \\ no\n&&end");
				TextSettings.GenerateNames(SystemLanguage.German);
			}
			finally
			{
				// The working directory is restored before any asserts, so a failure can't leave
				// later tests resolving paths in the deleted folder.
				Directory.SetCurrentDirectory(cwd);
				Directory.Delete(german, true);
			}
			string generated = File.ReadAllText(Path.Combine(dir, "Assets/Scripts/Data/Names/TextNamesEnglish.cs"));
			string quoted = File.ReadAllText(Path.Combine(dir, "Assets/Scripts/Data/Names/TextNamesGerman.cs"));
			Directory.Delete(dir, true);
			// The English output must match the checked-in class byte for byte.
			Assert.Equal(File.ReadAllText(Path.Combine(Application.dataPath, "src/Data/Names/TextNamesEnglish.cs")), generated);
			Assert.Contains("OK_BUTTON = \"Say \\\"yes\\\" \\\\ no\";", quoted);
		}
	}
}
