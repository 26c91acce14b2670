using System.Runtime.CompilerServices;
using UnityEngine;
using Xunit;

// The engine stand-in is one static world, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
	/// <summary>Test helper: a fresh scene, and screen points for world points under a Camera2D.</summary>
	static class Frames
	{
		public static void NewScene()
		{
			EngineHost.Reset();
			EngineHost.SetScreenSize(1280, 720);
			// Touch state is static: a scene change turns touches off until its loading screen turns
			// them on again, and an earlier test may leave positions cached or a finger pressed.
			TouchManager.SetAllTouchAble(true);
			TouchManager.Quit();
			// So is the scene history: an earlier test may have left a battle.
			SceneController.Reset();
		}

		/// <summary>A 1280x720 Camera2D at the origin, so a world point (x, y) is screen (640 + x, 360 + y).</summary>
		public static Camera2D Camera()
		{
			GameObject go = new GameObject("Camera2D");
			go.SetActive(false);
			go.AddComponent<Camera>();
			Camera2D camera2D = go.AddComponent<Camera2D>();
			camera2D.width = 1280;
			camera2D.height = 720;
			go.SetActive(true);
			return camera2D;
		}

		static bool _serverStarted;

		/// <summary>Starts the server stand-in in this process, once (the hosts line of .ci/run points
		/// the game's hosts at 127.0.0.1).</summary>
		public static void StartServer()
		{
			if (_serverStarted) return;
			_serverStarted = true;
			// A server stand-in already listening on these ports (the README's start) serves as well.
			try { GameServer.Program.Start(); }
			catch (System.Exception e) { System.Console.WriteLine("Server stand-in not started here: " + e.Message); }
		}

		/// <summary>Frames at the wall clock's pace until the condition holds, for work that waits on
		/// sockets and threads; false when the seconds ran out first.</summary>
		public static bool WaitFor(System.Func<bool> condition, float seconds = 10)
		{
			EngineHost.realTime = true;
			try { return EngineHost.RunUntil(condition, (int)(seconds / EngineHost.frameTime)); }
			finally { EngineHost.realTime = false; }
		}

		/// <summary>The stand-in, a main-thread runner and a connected NetworkCenter.</summary>
		public static void Connect()
		{
			StartServer();
			NewScene();
			new GameObject("Runner").AddComponent<MainThreadRunner>();
			NetworkCenter.Connect();
			Assert.True(WaitFor(() => NetworkCenter.client.hasConnected()));
		}

		/// <summary>The child at path under root (made as needed), with a T on the last one: the objects
		/// a prefab would hold.</summary>
		public static T Part<T>(Transform root, string path) where T : Component
		{
			foreach (string name in path.Split('/'))
			{
				Transform next = root.Find(name);
				if (next == null)
				{
					next = new GameObject(name).transform;
					next.parent = root;
				}
				root = next;
			}
			T c = root.GetComponent<T>();
			return c != null ? c : root.gameObject.AddComponent<T>();
		}

		/// <summary>A tap on the button alone at the front of the screen.</summary>
		public static void Tap(TouchableObject button)
		{
			button.transform.position = new Vector3(300, 200, -900);
			button.rectangle.Size = new Vector2(100, 100);
			EngineHost.Step();
			Touch(TouchPhase.Began, 300, 200);
			Touch(TouchPhase.Ended, 300, 200);
		}

		public static void Touch(TouchPhase phase, float worldX, float worldY)
		{
			EngineHost.SetTouches(EngineHost.MakeTouch(0, new Vector2(640 + worldX, 360 + worldY), phase));
			EngineHost.Step();
		}
	}
}
