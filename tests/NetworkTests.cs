/*
 * Tests the game's networking against a game server run inside the test: sign-in by guid, buying a
 * gun, the retry after a reconnect, the forced update when a newer version is published, request
 * timeouts, the cloud save round trip, the version check, the USA pack download, and the joining
 * of a response frame split across two writes. Most tests start with Frames.Connect or
 * Frames.StartServer, then assert that Frames.WaitFor sees a condition come true. The tests share
 * static state such as GameGlobal.Guid, PlayerPrefs and the server's AppVersion, and set what they
 * need themselves.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using BrariRio.ClientAPI;
using BrariRio.Message;
using com.lantevan.logon;
using com.lantevan.userinfo;
using com.lantevan.zenribex;
using GAF.Assets;
using HttpClient;
using Thrift.Protocol;
using UnityEngine;
using Xunit;

namespace Tests
{
	/// <summary>The game-server connection, sign-in, cloud saves and the version check.</summary>
	public class NetworkTests
	{
		/// <summary>A message type no factory knows, so the server reads it and answers nothing.</summary>
		class Unknown : UserStatus
		{
		}

		/// <summary>
		/// Sets the guid the login sends, asserts that the login callback arrives, and returns the
		/// uid the client holds afterwards.
		/// </summary>
		static uint LoginAs(string guid)
		{
			GameGlobal.Guid = guid;
			bool done = false;
			NetworkCenter.Login(() => done = true);
			Assert.True(Frames.WaitFor(() => done));
			return NetworkCenter.client.getUserID();
		}

		[Fact]
		public void LoginGivesAUidKeptForTheGuidAndBuyGunReachesTheServerUnderIt()
		{
			Frames.Connect();
			string guid = Guid.NewGuid().ToString();
			uint uid = LoginAs(guid);
			Assert.NotEqual(0u, uid);
			// A fresh guid gets a different uid, and the first guid gets its first uid back, so
			// the server keeps one uid per guid.
			Assert.NotEqual(uid, LoginAs(Guid.NewGuid().ToString()));
			Assert.Equal(uid, LoginAs(guid));

			// The last login used the first guid, so the purchase must be recorded under uid.
			NetworkCenter.BuyGun(102201);
			Assert.True(Frames.WaitFor(() => GameServer.GameService.players.HasBought((int)uid, 102201)));

			// A lost connection signs in again and then retries what was waiting on it.
			bool retried = false;
			// The delegate is set before the disconnect so the test can see the retry fire.
			NetworkCenter.delegateAfterReconnect = () => retried = true;
			NetworkCenter.client.disconnect();
			Assert.True(Frames.WaitFor(() => retried));
		}

		[Fact]
		public void SignInWhileANewerVersionIsPublishedTakesTheForcedUpdate()
		{
			Frames.StartServer();
			Fight.Battle(100101);
			new GameObject("Runner").AddComponent<MainThreadRunner>();
			NetworkCenter.Connect();
			Assert.True(Frames.WaitFor(() => NetworkCenter.client.hasConnected()));
			ConfirmWindow confirm = Fight.Confirm();
			bool signedIn = false;
			// With the published version above the client's, login opens the confirm window and
			// does not call back; finally restores 1.0.0 so later tests sign in normally.
			GameServer.WebServices.AppVersion = "1.1.0";
			try
			{
				NetworkCenter.Login(() => signedIn = true);
				Assert.True(Frames.WaitFor(() => ConfirmWindow.isActive));
			}
			finally
			{
				GameServer.WebServices.AppVersion = "1.0.0";
			}
			// The window wraps its text at spaces.
			Assert.Equal(StaticData.textSettings.NEW_VERSION_TEXT, confirm.words.text.Replace("\n", " ").Trim());
			// The forced update stops sign-in, so the callback never runs.
			Assert.False(signedIn);
		}

		[Fact]
		public void ARequestTheServerLeavesUnansweredCallsBackWithNullAfterTheTimeout()
		{
			Frames.Connect();
			bool called = false;
			// Starts non-null so that Assert.Null proves the callback replaced it.
			TBase reply = new UserStatus();
			DateTime sent = DateTime.UtcNow;
			// The last argument is the wait the test checks: the null reply must come no sooner
			// than one second after sending.
			NetworkCenter.client.sendRequest(0, new Unknown(), (message, status) => { reply = message; called = true; }, null, 1);

			Assert.True(Frames.WaitFor(() => called, 5));
			Assert.Null(reply);
			Assert.True(DateTime.UtcNow - sent >= TimeSpan.FromSeconds(1));
		}

		[Fact]
		public void SaveDataUploadsTheUserInitThatGetTMsgGivesBack()
		{
			Frames.Connect();
			GameGlobal.Guid = Guid.NewGuid().ToString();
			GameGlobal.isTest = false;
			// With no saved user data, GetUserData builds a new player.
			PlayerPrefs.DeleteKey(NetworkCenter.USER_DATA);
			// A new player's defaults (his random name) come from the data bundle.
			DataAssetManager.Bind(AssetBundle.CreateFromMemoryImmediate(File.ReadAllBytes(Path.Combine(Application.streamingAssetsPath, "Data/Data.unity3d"))));
			NetworkCenter.GetUserData();
			UserInformation.coins = 4321;

			NetworkCenter.SaveData(true);
			TBase back = null;
			// Polls the server until the uploaded message can be read back under this guid's key.
			Assert.True(Frames.WaitFor(() => (back = NetworkCenter.GetTMsg("user." + GameGlobal.Guid)) != null));

			// The local save is kept in PlayerPrefs as Base64; decoded by the factory, it must
			// match what the server returned, field for field.
			TBase saved = new MessageFactory().create(1007, Convert.FromBase64String(PlayerPrefs.GetString(NetworkCenter.USER_DATA)));
			Assert.Equal(4321, ((ResponseUserInit)back).UserInfo.ResourceData.Coins);
			Assert.Equivalent(saved, back, strict: true);
		}

		[Fact]
		public void CheckVersionHandsTheServiceAnswerToItsCallback()
		{
			Frames.StartServer();
			Frames.NewScene();
			new GameObject("Runner").AddComponent<MainThreadRunner>();
			// Cleared so that the "0" asserted below can only have come from CheckVersion.
			AssetDownLoadControl.needUpdateForce = null;
			VersionResponse response = null;

			NetworkCenter.CheckVersion(1, r => response = r);

			Assert.True(Frames.WaitFor(() => response != null));
			Assert.Equal("1.0.0", response.version);
			Assert.False(response.needUpdate);
			Assert.Equal("market://details?id=com.lantevan.zombiestorm", response.url);
			Assert.Equal("0", AssetDownLoadControl.needUpdateForce);
		}

		[Fact]
		public void AFirstStartDownloadsTheUSAPackOnceAndABattleLoadsItsZombieFromIt()
		{
			Frames.StartServer();
			Fight.Battle(100107);
			new GameObject("Runner").AddComponent<MainThreadRunner>();
			ZombieData.InitZombieTypesInLevel();
			Fight.Confirm();
			// What the DownloadWindow prefab holds.
			DownloadWindow window = Fight.Build<DownloadWindow>("DownloadWindow");
			foreach (TouchableObject button in new[] { window.okButton, window.cancelButton, window.cancelDownloadBt })
				Frames.Part<NativeTextSprite>(button.transform, "Text");
			Fight.Set(window.bossIcon, "animationAsset", ScriptableObject.CreateInstance<GAFAnimationAsset>());
			EngineHost.AddAsset(Fight.prefabs, "Local/CommonUI/DownloadWindow", window.gameObject);
			string pack = StorageManager.GetFullPath("Package");
			// Deleting the pack folder makes the first check behave as a first start.
			if (Directory.Exists(pack)) Directory.Delete(pack, true);

			// On Wi-Fi the pack downloads with no prompt, and its version is saved.
			IEnumerator check = AssetDownLoadControl.RoutineCheckUSAResourcesVersion();
			// Drives the coroutine by hand; MoveNext returns false once it has finished.
			Assert.True(Frames.WaitFor(() => !check.MoveNext()));
			Assert.False(ConfirmWindow.isActive);
			Assert.Equal(new[] { "Boss0.unity3d", "Device4.unity3d", "Device5.unity3d", "ExternalPrefabs.unity3d", "Zombie_100004.unity3d", "versionUSA" },
				Directory.GetFiles(pack).Select(Path.GetFileName).Order(StringComparer.Ordinal));

			// The next start has version 1: nothing is offered, so the check ends with no prompt to
			// answer. A battle loads the saved zombie.
			check = AssetDownLoadControl.RoutineCheckUSAResourcesVersion();
			Assert.True(Frames.WaitFor(() => !check.MoveNext()));
			bool done = false;
			SceneController.ToScene(SceneType.Battle, null, () => done = true);
			Assert.True(Frames.WaitFor(() => done));
			Assert.True(AssetBundleManager.Contains("file://" + pack + "/Zombie_100004.unity3d"));
		}

		[Fact]
		public void AFrameSplitAcrossTwoReadsIsJoinedBeforeItIsDecoded()
		{
			// Port 0 lets the OS choose a free port, which is then read back from LocalEndpoint.
			TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
			listener.Start();
			MessageFactory factory = new MessageFactory();
			Client client = new Client(12, factory);
			client.connect("127.0.0.1", ((IPEndPoint)listener.LocalEndpoint).Port, o => { }, null);
			using TcpClient peer = listener.AcceptTcpClient();
			listener.Stop();
			Assert.True(SpinWait.SpinUntil(client.hasConnected, 5000));

			TBase reply = null;
			client.sendRequest(0, new LogonRequest { Guid = "g" }, (message, status) => reply = message, null);
			NetworkStream stream = peer.GetStream();
			byte[] frame = new byte[4];
			stream.ReadExactly(frame);
			// The first 4 bytes hold the frame length in network byte order, and that length
			// counts those 4 bytes: for a length of 30 the array grows to 30 and 26 more bytes are
			// read.
			Array.Resize(ref frame, IPAddress.NetworkToHostOrder(BitConverter.ToInt32(frame)));
			stream.ReadExactly(frame, 4, frame.Length - 4);
			Request request = new Request();
			request.decode(frame, 0, frame.Length);
			// Built from the request so that the client can match the reply to its callback.
			Response response = new Response(request) { DataType = 506, Data = factory.serialize(new LogonResponse { Uid = 77 }) };
			byte[] bytes = response.encode();
			// Only the first 12 bytes go out; after the pause the reply must still be null,
			// showing that the client waits for the whole frame before decoding it.
			stream.Write(bytes, 0, 12);
			Thread.Sleep(200);
			Assert.Null(reply);
			stream.Write(bytes, 12, bytes.Length - 12);

			Assert.True(SpinWait.SpinUntil(() => reply != null, 5000));
			Assert.Equal(77, ((LogonResponse)reply).Uid);
			client.disconnect();
		}
	}
}
