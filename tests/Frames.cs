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
			// A scene change turns touches off until its loading screen turns them on again.
			TouchManager.SetAllTouchAble(true);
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

		public static void Touch(TouchPhase phase, float worldX, float worldY)
		{
			EngineHost.SetTouches(EngineHost.MakeTouch(0, new Vector2(640 + worldX, 360 + worldY), phase));
			EngineHost.Step();
		}
	}
}
