using System;
using System.Collections.Generic;
using System.Reflection;
using com.lantevan.logon;
using UnityEngine;
using Xunit;

namespace Tests
{
	/// <summary>Achievements, daily tasks and the login bonus pay what their tables say, once.</summary>
	public class DataScreenTests
	{
		/// <summary>The boot and common bundles loaded as the boot object loads them, a new player,
		/// and a camera for taps.</summary>
		static void Boot()
		{
			DataTests.Boot();
			HomeUIController.homeState = UIViewState.Home;
			SceneController.LoadBootAssets(() => SceneController.LoadCommonAssete(null));
			Assert.True(Frames.WaitFor(() => SceneController.UICommon.isLoaded));
			Frames.Camera();
		}

		[Fact]
		public void AnAchievementOffersItsStarAtTheTargetAndPaysItOnce()
		{
			Boot();
			Build<AchievementBarView>("Local/CommonUI/AchievementBarView", null, ("claimButton/Text", typeof(NativeTextSprite)));
			AchievementItem card = Build<AchievementItem>(null, c => c.icons = new TextureRegion[2], ("currentProgress", typeof(RectMesh)));
			card.Init(UserInformation.achievementList[(int)AchievementType.UpgradeWeapon]);
			AchievementDataUnit row = AchievementData.GetAchievementData((int)AchievementType.UpgradeWeapon);
			int coins = UserInformation.coins;

			for (int i = 0; i < row.targetValue[0]; i++)
			{
				UserInformation.AddAchievement(AchievementType.UpgradeWeapon, 1);
			}
			AchievementBarView bar = AchievementBarView.GetInstance();
			Assert.True(bar.gameObject.activeSelf);
			EngineHost.RunFrames(40);
			Frames.Tap(bar.claimButton);
			Assert.Equal(coins + row.rewardAmount[0], UserInformation.coins);
			Assert.Equal(1, UserInformation.achievementList[(int)AchievementType.UpgradeWeapon].StarLevel);

			// The list's card no longer offers the star the banner paid.
			Frames.Tap(card.claim);
			Assert.Equal(coins + row.rewardAmount[0], UserInformation.coins);
			Assert.Equal(1, UserInformation.achievementList[(int)AchievementType.UpgradeWeapon].StarLevel);
		}

		[Fact]
		public void ADailyTaskReachesItsTargetAndItsClaimPays()
		{
			Boot();
			RewardWindow();
			NoticeAndActivityData.dailyTaskList = new List<DailyTask> { new DailyTask { TaskID = 26 } };
			DailyTaskUnit row = DailyTaskData.GetDailyTaskData(26);
			for (int i = 0; i < row.TargetValue; i++)
			{
				NoticeAndActivityData.UpdateTaskByIndex((int)TaskType.CompleteMission);
			}
			Assert.True(NoticeAndActivityData.CheckTaskFinished());

			DailyTaskItem item = Build<DailyTaskItem>(null, null, ("getButton/Text", typeof(NativeTextSprite)),
				("claim/Text", typeof(NativeTextSprite)), ("claimed/Text", typeof(NativeTextSprite)));
			item.Init(0);
			int gems = UserInformation.diamond;
			Frames.Tap(item.claim);
			Assert.Equal(gems + row.RewardAmount, UserInformation.diamond);
			Assert.False(NoticeAndActivityData.CheckTaskFinished());
		}

		[Fact]
		public void TheLoginBonusOfTheDayPaysTheTablesAmount()
		{
			Boot();
			RewardWindow();
			UserInformation.logonDay = 4;
			UserInformation.hasGetBonus = false;
			LogonRewardView view = Build<LogonRewardView>(null, v => v.prefabRewards = Build<RewardItem>(null, null, ("Bg", typeof(GameObject))).gameObject,
				("Tips_1", typeof(NativeTextSprite)), ("Tips_2", typeof(NativeTextSprite)));
			int coins = UserInformation.coins;
			view.Show();
			EngineHost.RunFrames(90);
			Assert.Equal(coins + LoginBonusData.logonBonus[4].amount, UserInformation.coins);
			Assert.True(UserInformation.hasGetBonus);
		}

		/// <summary>What a prefab would hold: T on an object, each empty public GameObject or component
		/// field (and array slot or three-item list) a child named after it holding that, the children
		/// (or components on them) the class finds by path, then setup, then Awake; or, given the path
		/// the game loads it from, left inactive in a prefab bundle of its own.</summary>
		static T Build<T>(string prefab, Action<T> setup, params (string path, Type type)[] children) where T : Component
		{
			GameObject go = new GameObject(typeof(T).Name);
			go.SetActive(false);
			T t = go.AddComponent<T>();
			foreach (FieldInfo f in typeof(T).GetFields(BindingFlags.Public | BindingFlags.Instance))
			{
				Type type = f.FieldType.IsArray ? f.FieldType.GetElementType() : f.FieldType;
				bool part = type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type);
				if (f.FieldType == typeof(List<GameObject>))
					f.SetValue(t, new List<GameObject> { (GameObject)Add(go, "star0", typeof(GameObject)), (GameObject)Add(go, "star1", typeof(GameObject)), (GameObject)Add(go, "star2", typeof(GameObject)) });
				else if (part && f.GetValue(t) is Array slots)
					for (int i = 0; i < slots.Length; i++) slots.SetValue(Add(go, f.Name + i, type), i);
				else if (part && f.GetValue(t) == null)
					f.SetValue(t, Add(go, f.Name, type));
			}
			foreach ((string path, Type type) in children) Add(go, path, type);
			setup?.Invoke(t);
			if (prefab == null)
			{
				go.SetActive(true);
				return t;
			}
			AssetBundle bundle = AssetBundle.CreateFromMemoryImmediate(new byte[0]);
			EngineHost.AddAsset(bundle, prefab, go);
			PrefabAssetManager.Bind(bundle);
			return t;
		}

		static object Add(GameObject root, string path, Type type)
		{
			Transform at = root.transform.Find(path);
			if (at == null)
			{
				int slash = path.LastIndexOf('/');
				at = new GameObject(path.Substring(slash + 1)).transform;
				at.parent = slash < 0 ? root.transform : root.transform.Find(path.Substring(0, slash));
			}
			return type == typeof(GameObject) ? at.gameObject : at.gameObject.AddComponent(type);
		}

		static RewardWindowView RewardWindow()
		{
			return Build<RewardWindowView>(null, null, ("okButton/Text", typeof(NativeTextSprite)), ("Mask", typeof(Mask)), ("bottomLight", typeof(ParticleSystem)));
		}

	}
}
