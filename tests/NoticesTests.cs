/*
 * Checks the notices window end to end. A built window is registered in an empty asset bundle
 * under its load path, and a button with a WebViewButton is tapped through touches. After 30
 * frames the window must be shown at y 0 with the notice title and page address. A tap on its
 * Close button and 30 more frames must then hide it.
 */
using Kogarasi.WebView;
using UnityEngine;
using Xunit;

namespace Tests
{
	/// <summary>The notices web page window, opened by a WebViewButton and closed by its own button.</summary>
	public class NoticesTests
	{
		/// <summary>What the NoticesWindow prefab holds, put in the prefab bundle under its path.</summary>
		static void WindowPrefab()
		{
			GameObject go = new GameObject("NoticesWindow");
			// Kept inactive so the window and all its parts are set up before any of them wakes.
			go.SetActive(false);
			Transform t = go.transform;
			BaseButton close = Frames.Part<BaseButton>(t, "Close");
			close.transform.localPosition = new Vector3(400, 250, -5);
			close.rectangle.Size = new Vector2(80, 80);
			Frames.Part<NativeTextSprite>(t, "Close/Text");
			Frames.Part<Mask>(t, "Mask");
			Frames.Part<WebViewBehavior>(t, "WebView");
			NativeTextSprite title = Frames.Part<NativeTextSprite>(t, "Title");
			title.font = new Font("Arial");
			go.AddComponent<NoticesWindow>().titleText = title;
			AssetBundle bundle = AssetBundle.CreateFromMemoryImmediate(new byte[0]);
			EngineHost.AddAsset(bundle, "Local/CommonUI/NoticesWindow", go);
			PrefabAssetManager.Bind(bundle);
		}

		/// <summary>
		/// Each half steps one frame, so a click is a press frame followed by a release frame at
		/// the same world point, seen on screen at (640 + x, 360 + y).
		/// </summary>
		static void Click(float x, float y)
		{
			Frames.Touch(TouchPhase.Began, x, y);
			Frames.Touch(TouchPhase.Ended, x, y);
		}

		[Fact]
		public void NoticeButtonSlidesTheWindowInOnTheNoticePageAndCloseSlidesItOut()
		{
			Frames.NewScene();
			Frames.Camera();
			new GameObject("MusicManager").AddComponent<AudioSource>().gameObject.AddComponent<MusicManager>();
			new GameObject("SoundManager").AddComponent<SoundManager>();
			WindowPrefab();
			GameObject button = new GameObject("Notices");
			button.SetActive(false);
			button.AddComponent<BaseButton>().rectangle.Size = new Vector2(80, 80);
			button.AddComponent<WebViewButton>().urlType = URLType.NoticeUrl;
			button.SetActive(true);

			Click(0, 0);
			EngineHost.RunFrames(30);
			NoticesWindow w = Object.FindObjectOfType<NoticesWindow>();
			Assert.True(NoticesWindow.isActive);
			Assert.True(w.gameObject.activeSelf);
			Assert.Equal(0, w.transform.position.y, 2);
			Assert.Equal(StaticData.textSettings.TITLE_NOTICE, w.titleText.text);
			// Reads the window's private _url field by reflection; the button's NoticeUrl type is
			// expected to resolve to this address.
			Assert.Equal("http://server.example:57777/help/notices.html", typeof(NoticesWindow).GetField("_url",
				System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(w));

			// Aims at the Close button's local offset from the window, which the check above puts
			// at y 0.
			Click(400, 250);
			EngineHost.RunFrames(30);
			Assert.False(NoticesWindow.isActive);
			Assert.False(w.gameObject.activeSelf);
		}
	}
}
