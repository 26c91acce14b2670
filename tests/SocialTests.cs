using System;
using System.IO;
using UnityEngine;
using Xunit;

namespace Tests
{
	/// <summary>Google sign-in through the phone's plus plug-in (it answers nothing unless the
	/// test answers for it) and the account bind on the game server.</summary>
	public class SocialTests
	{
		const string Plus = "com.lantevan.unityandroidplaygameservices.PlusUnityPlugin";

		/// <summary>The phone's part: the plus client is signed in as googleId and the listener the game
		/// handed over is told so.</summary>
		static void PhoneConnects(string googleId)
		{
			EngineHost.JavaStatic(Plus, "getClient", EngineHost.JavaObject("GoogleApiClient",
				"getCurrentPerson", EngineHost.JavaObject("Person", "getId", googleId)));
			foreach (AndroidJavaProxy p in EngineHost.javaProxies.ToArray())
				if (p.javaInterfaceName == Plus + "$CallBack") p.Invoke("onConnected", null);
		}

		/// <summary>What the WarningText prefab holds (the first bind shows its gift there).</summary>
		static void TipsPrefab()
		{
			GameObject go = new GameObject("WarningText");
			go.SetActive(false);
			TipsWordsView tips = go.AddComponent<TipsWordsView>();
			tips.warningText = new GameObject("Text").AddComponent<NativeTextSprite>();
			tips.warningText.font = new Font("Arial");
			tips.warningText.transform.parent = go.transform;
			AssetBundle bundle = AssetBundle.CreateFromMemoryImmediate(new byte[0]);
			EngineHost.AddAsset(bundle, "Local/CommonUI/WarningText", go);
			PrefabAssetManager.Bind(bundle);
		}

		[Fact]
		public void GoogleSignInWaitsForThePhoneThenBindsTheGoogleIdToThePlayer()
		{
			Frames.StartServer();
			Frames.NewScene();
			Frames.Camera();
			new GameObject("MusicManager").AddComponent<AudioSource>().gameObject.AddComponent<MusicManager>();
			new GameObject("SoundManager").AddComponent<SoundManager>();
			new GameObject("Runner").AddComponent<MainThreadRunner>();
			TipsPrefab();
			NetworkCenter.Connect();
			Assert.True(Frames.WaitFor(() => NetworkCenter.client.hasConnected()));
			GameGlobal.Guid = Guid.NewGuid().ToString();
			bool loggedIn = false;
			NetworkCenter.Login(() => loggedIn = true);
			Assert.True(Frames.WaitFor(() => loggedIn));
			NetworkCenter.hasInitialed = true;
			UserInformation.hasBinded = false;
			UserInformation.diamond = 5;
			GooglePlusManager.googleId = null;

			bool signedIn = false;
			GooglePlusManager.Logon(() => signedIn = true);
			EngineHost.RunFrames(60);
			Assert.False(signedIn);
			Assert.Null(GooglePlusManager.googleId);

			string googleId = "g" + Guid.NewGuid().ToString("N");
			PhoneConnects(googleId);
			Assert.True(Frames.WaitFor(() => signedIn));
			Assert.Equal(googleId, GooglePlusManager.googleId);
			Assert.True(UserInformation.hasBinded);
			Assert.Equal(5 + ConstantData.bindGems, UserInformation.diamond);
			Assert.Equal(GameGlobal.Guid, GameGlobal.dictionaryGoogleToGuid[googleId]);

			// The same Google id on this device before any player data is loaded signs in as that
			// player again, from the ids the device kept.
			string player = GameGlobal.Guid;
			GameGlobal.Guid = Guid.NewGuid().ToString();
			GameGlobal.dictionaryGoogleToGuid.Clear();
			NetworkCenter.hasInitialed = false;
			DataAssetManager.Bind(AssetBundle.CreateFromMemoryImmediate(File.ReadAllBytes(Path.Combine(Application.streamingAssetsPath, "Data/Data.unity3d"))));
			signedIn = false;
			GooglePlusManager.Logon(() => signedIn = true);
			Assert.True(Frames.WaitFor(() => signedIn));
			Assert.Equal(player, GameGlobal.Guid);
			Assert.True(NetworkCenter.hasInitialed);

			// A Facebook sign-out that comes while no screen listens still signs the player out.
			NetWorkData.facebookLogin = 1;
			UserInfoListeners.LogouFB();
			Assert.Equal(0, NetWorkData.facebookLogin);
		}
	}
}
