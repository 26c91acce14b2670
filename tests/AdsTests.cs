/*
 * Exercises the settings window's gift-code entry, the gift window's claim-all, the ad list
 * loader, the ad settings and the log collector. Each test builds only the objects it needs with
 * the Frames, Fight and EngineHost helpers, lets the frames run until the awaited state appears,
 * then checks the coins, lists or log file left behind.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using com.lantevan.shop;
using Lantevan.BannerAd;
using UnityEngine;
using Xunit;

namespace Tests
{
	/// <summary>Gift codes and ads against the ad server stand-in, and the log file.</summary>
	public class AdsTests
	{
		/// <summary>
		/// Adds a text part at path under root and gives it an Arial font; every text part these
		/// tests build goes through here.
		/// </summary>
		static NativeTextSprite Text(Transform root, string path)
		{
			NativeTextSprite text = Frames.Part<NativeTextSprite>(root, path);
			text.font = new Font("Arial");
			return text;
		}

		/// <summary>What the SettingWindow and ConfirmWindow prefabs hold for their Awake, with the gift
		/// window's Get button at the origin.</summary>
		static SettingWindow Windows()
		{
			Fight.Confirm();

			GameObject go = new GameObject("SettingWindow");
			// Built inactive, so the components' Awake waits for the SetActive(true) at the end,
			// when every part and field below is in place.
			go.SetActive(false);
			Transform t = go.transform;
			foreach (string p in new[] { "ExitButton", "MoreGames", "Cancle", "Sound/Button", "Sound/Touch" }) Frames.Part<TouchableObject>(t, p);
			foreach (string p in new[] { "GameInfo", "Health", "GiftButton", "Email" }) Frames.Part<BaseButton>(t, p);
			foreach (string p in new[] { "ExitButton", "MoreGames", "Cancle", "GameInfo", "Health", "GiftButton", "Email", "Sound" }) Text(t, p + "/Text");
			Text(t, "Sound/Bottom/On");
			Text(t, "Sound/Bottom/Off");
			Frames.Part<RectMesh>(t, "Email/Icon");
			// The mask is pushed back to z 10, behind the Get button, which is set at z -5 below.
			Frames.Part<Mask>(t, "Mask").transform.localPosition = new Vector3(0, 0, 10);
			SettingWindow w = go.AddComponent<SettingWindow>();
			// The gift window dims the settings behind it, and takes the touches that miss its buttons.
			w.giftWindow = Frames.Part<Mask>(t, "GiftWindow").gameObject;
			w.inputText = Frames.Part<UITextInput>(t, "GiftWindow/Input");
			w.inputText.textSprite = Text(t, "GiftWindow/Input/Text");
			w.getButton = Frames.Part<TouchableObject>(t, "GiftWindow/Get");
			// The Get button sits at the origin with a 100 by 60 rectangle, so ClickGet's touch at
			// (0, 0) lands on it.
			w.getButton.transform.localPosition = new Vector3(0, 0, -5);
			w.getButton.rectangle.Size = new Vector2(100, 60);
			w.closeButton = Frames.Part<TouchableObject>(t, "GiftWindow/Close");
			go.SetActive(true);
			return w;
		}

		[Fact]
		public void GiftCodeTheAdServerKnowsAddsItsCoinsOnce()
		{
			Frames.StartServer();
			Frames.NewScene();
			Frames.Camera();
			new GameObject("MusicManager").AddComponent<AudioSource>().gameObject.AddComponent<MusicManager>();
			new GameObject("SoundManager").AddComponent<SoundManager>();
			SettingWindow w = Windows();
			UserInformation.coins = 100;
			UserInformation.diamond = 5;

			w.inputText.text = "WELCOME500";
			ClickGet();
			// The server answers asynchronously, so the test lets frames run until the gift window
			// closes. The coins go from 100 to 600, while the diamonds stay at 5.
			Assert.True(Frames.WaitFor(() => !w.giftWindow.activeSelf, 30));
			Assert.Equal(600, UserInformation.coins);
			Assert.Equal(5, UserInformation.diamond);

			// The code is spent: the next try fails and the gift window stays open for another code.
			w.giftWindow.SetActive(true);
			ClickGet();
			// The failure message shows in the ConfirmWindow that Fight.Confirm set up inside
			// Windows.
			Assert.True(Frames.WaitFor(() => ConfirmWindow.GetInstance().words.text.Contains(StaticData.textSettings.GIFT_FAILED), 30));
			Assert.True(w.giftWindow.activeSelf);
			Assert.Equal(600, UserInformation.coins);
		}

		[Fact]
		public void ClaimAllAddsEveryGiftAndEmptiesTheList()
		{
			Fight.Battle(1);
			GiftGetAnimation pop = Fight.Build<GiftGetAnimation>("GiftGetAnimation");
			EngineHost.AddAsset(Fight.prefabs, "Local/CommonUI/GiftGetAnimation", pop.gameObject);
			GiftItemView item = Fight.Build<GiftItemView>("GiftItem");
			Text(item.claimBt.transform, "Text");
			List<GiftItem> gifts = new List<GiftItem>
			{
				new GiftItem { Type = CommodityType.Coin, Amount = 300 },
				new GiftItem { Type = CommodityType.Diamond, Amount = 7 },
			};
			NoticeAndActivityData.giftList = gifts;
			GiftWindowView w = Fight.Build<GiftWindowView>("GiftWindow", v => v.prefabGift = item.gameObject);
			Text(w.claimAllBt.transform, "Text");
			Text(w.transform, "TitleBar/Title");
			w.gameObject.SetActive(true);
			UserInformation.coins = 100;
			UserInformation.diamond = 5;

			// Coins go from 100 to 100 + 300 = 400 and diamonds from 5 to 5 + 7 = 12. The extra
			// single claim must not add the coin gift a second time.
			Frames.Tap(w.claimAllBt);
			// A gift's own claim while the claim-all animation runs adds nothing more.
			w.claimAllBt.transform.position = Vector3.zero;
			w.giftList[0].SetActive(true);
			Frames.Tap(w.giftList[0].GetComponent<GiftItemView>().claimBt);
			// The claim-all animation empties the list over many frames, so the test runs up to
			// 200 of them.
			Assert.True(EngineHost.RunUntil(() => gifts.Count == 0, 200));
			Assert.Equal(400, UserInformation.coins);
			Assert.Equal(12, UserInformation.diamond);
		}

		/// <summary>
		/// A press and a release at the origin, where Windows placed the gift window's Get button.
		/// </summary>
		static void ClickGet()
		{
			Frames.Touch(TouchPhase.Began, 0, 0);
			Frames.Touch(TouchPhase.Ended, 0, 0);
		}

		[Fact]
		public void AdLoaderFillsTheBannerSourceFromTheAdList()
		{
			Frames.StartServer();
			Frames.NewScene();
			// The icon list is static, so it is cleared first; otherwise entries from an earlier
			// test would stay in it.
			FTBannerAdSource.icons.Clear();
			FTGameAdLoader.StartLoad(0);
			Assert.True(Frames.WaitFor(() => FTGameAdLoader.isDone));

			// The order follows the server's ad list: the first entry is the banner-bar one and
			// also becomes the feature ad.
			Assert.Equal(new[] { "com.example.zombiefarm", "com.example.tankrush" }, FTBannerAdSource.icons.Select(a => a.packageName));
			Assert.Equal(new[] { true, false }, FTBannerAdSource.icons.Select(a => a.isBannerBar));
			Assert.Equal("market://details?id=com.example.tankrush", FTBannerAdSource.icons[1].marketLink);
			Assert.Equal("com.example.zombiefarm", FTBannerAdSource.featureAd.packageName);
		}

		[Fact]
		public void SettingsTextSetsTheAdShares()
		{
			Frames.StartServer();
			Frames.NewScene();
			FTAdGlobalSetting.LoadSetting();
			Assert.True(Frames.WaitFor(() => FTAdGlobalSetting.isDone));

			Assert.Equal("YOUR_ADMOB_ID", FTAdGlobalSetting.admobID);
			Assert.Equal(0.3f, FTAdGlobalSetting.sponsorPer);
			Assert.Equal("none", FTAdGlobalSetting.customPayload);
			Assert.Equal(0.2f, FTAdGlobalSetting.applovinPer);
			Assert.Equal(0.1f, FTAdGlobalSetting.videoInmobiPer);
		}

		[Fact]
		public void LogCollectorWritesErrorsAndNotPlainLogsToItsFile()
		{
			// A fresh guid marks this run's lines, so that older lines in the same log file don't
			// match.
			string marker = Guid.NewGuid().ToString();
			LogCollector.init();
			try
			{
				Debug.Log("plain " + marker);
				Debug.LogError("error " + marker);
			}
			finally
			{
				// The callback is removed even on failure, so that logs from later tests don't
				// reach the collector.
				Application.RegisterLogCallback(null);
			}
			string path = Path.Combine(Application.persistentDataPath, "Log", "zombie_evil2_log.txt");
			// The file is opened with ReadWrite sharing, so the read still works if the collector
			// has it open for writing.
			using (StreamReader reader = new StreamReader(new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
			{
				string[] lines = reader.ReadToEnd().Split('\n').Where(l => l.Contains(marker)).ToArray();
				// Only the error is written: the plain log with the same marker must be absent,
				// and the error line ends with its "E: [Error]" prefix and text.
				Assert.Single(lines);
				Assert.EndsWith("E: [Error]error " + marker, lines[0].TrimEnd());
			}
		}
	}
}
