/*
 * Runs the game's start path and its asset bundle handling against the files in the streaming
 * assets folder. The first test builds what the boot scene holds. It then waits in real time until
 * GameBoot has loaded the data, prefab, shader and sound bundles, signed a new player in and
 * reached Home. The second moves the scene controller to Battle and back, checking that the
 * level's three bundles are cached only during the battle. The third checks that a second load of
 * one URL gives the cached bundle, and that a missing file gets no callback and no entry.
 */
using System.IO;
using UnityEngine;
using Xunit;

namespace Tests
{
	/// <summary>The boot object starts the game; bundles load and unload with the scenes.</summary>
	public class StartTests
	{
		/// <summary>
		/// The same string has to be built for loading and for the Contains checks, since the cache
		/// is looked up by URL.
		/// </summary>
		static string Url(string bundle)
		{
			return "file://" + Application.streamingAssetsPath + "/" + bundle;
		}

		/// <summary>The objects the LoadingObject, SoundManager and MusicManager prefabs would hold.</summary>
		static void LoadingObjects()
		{
			GameObject go = new GameObject("LoadingObject");
			go.SetActive(false);
			go.AddComponent<TouchableObject>();
			LoadingView view = go.AddComponent<LoadingView>();
			view.tips = new GameObject("Tips").AddComponent<NativeTextSprite>();
			view.mask = new GameObject("Mask").AddComponent<Mask>();
			// Chained assignment: both children go under the loading object.
			view.tips.transform.parent = view.mask.transform.parent = go.transform;
			go.SetActive(true);
			new GameObject("MusicManager", typeof(AudioSource)).AddComponent<MusicManager>();
			new GameObject("SoundManager").AddComponent<SoundManager>();
		}

		[Fact]
		public void BootLoadsTheBundlesSignsANewPlayerInAndAsksForHome()
		{
			Frames.StartServer();
			Frames.NewScene();
			Application.LoadLevel("BootStrap");
			EngineHost.Step();
			// With no saved user data and a fresh Guid, boot has to register a new player.
			PlayerPrefs.DeleteKey(NetworkCenter.USER_DATA);
			GameGlobal.Guid = System.Guid.NewGuid().ToString();
			// This device has the USA pack already (NetworkTests download it).
			StorageManager.SaveAssetsVersion(1, ResourceType.USA);
			LoadingObjects();
			new GameObject("Boot").AddComponent<GameBoot>();

			// Up to 30 seconds at wall clock pace, since boot waits on the socket and on bundle
			// reads.
			Assert.True(Frames.WaitFor(() => Application.loadedLevelName == "Home", 30));
			Assert.StartsWith("region", DataAssetManager.Load("Data/ZombieData/texttest", typeof(TextAsset)).ToString());
			Assert.NotNull(PrefabAssetManager.Load("Local/UITexture/Any", typeof(Texture2D)));
			Assert.NotNull(ShaderAssetManager.GetShader());
			Assert.NotNull(SoundAssetManager.Load("AudioSource/button", typeof(AudioClip)));
			Assert.True(NetworkCenter.client.hasConnected());
			Assert.NotEqual(0u, NetworkCenter.client.getUserID());
			Assert.True(NetworkCenter.hasInitialed);
			Assert.Equal(SceneType.Home, LoadingView.currentScene);
		}

		[Fact]
		public void BattleLoadsTheLevelsBundlesAndHomeUnloadsThem()
		{
			Frames.NewScene();
			new GameObject("Runner").AddComponent<MainThreadRunner>();
			DataAssetManager.Bind(AssetBundle.CreateFromMemoryImmediate(File.ReadAllBytes(Path.Combine(Application.streamingAssetsPath, "Data/Data.unity3d"))));
			ZombieData.InitZombieTypesInLevel();
			GameGlobal.currentTaskID = 100107;
			string zombie = Url("Zombie/Zombie_100006.unity3d"), map = Url("OtherTexture/USAMaps/Map_1.unity3d");
			string decoration = Url("OtherTexture/MapDecorations/USA.unity3d");

			bool done = false;
			SceneController.ToScene(SceneType.Battle, null, () => done = true);
			// RunUntil counts frames, not seconds: the load gets up to 300 frames.
			Assert.True(EngineHost.RunUntil(() => done, 300));
			Assert.True(AssetBundleManager.Contains(zombie) && AssetBundleManager.Contains(map) && AssetBundleManager.Contains(decoration));

			done = false;
			SceneController.ToScene(SceneType.Home, null, () => done = true);
			Assert.True(EngineHost.RunUntil(() => done, 300));
			Assert.False(AssetBundleManager.Contains(zombie) || AssetBundleManager.Contains(map) || AssetBundleManager.Contains(decoration));
		}

		[Fact]
		public void BundleManagerCachesByUrlAndSkipsAMissingFile()
		{
			Frames.NewScene();
			new GameObject("Runner").AddComponent<MainThreadRunner>();
			string url = Url("Font/Font.unity3d");
			AssetBundle first = null, second = null;
			AssetBundleManager.LoadAssetBundle(url, b => first = b);
			Assert.True(EngineHost.RunUntil(() => first != null, 100));
			AssetBundleManager.LoadAssetBundle(url, b => second = b);
			// No frames run between the two calls, so the cached bundle reaches the second
			// callback at once.
			Assert.Same(first, second);

			bool called = false;
			Coroutine missing = AssetBundleManager.LoadAssetBundle(Url("NoSuch.unity3d"), b => called = true);
			EngineHost.RunFrames(10);
			Assert.False(called);
			Assert.False(AssetBundleManager.Contains(Url("NoSuch.unity3d")));
		}
	}
}
