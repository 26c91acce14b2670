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

		public static void Touch(TouchPhase phase, float worldX, float worldY)
		{
			EngineHost.SetTouches(EngineHost.MakeTouch(0, new Vector2(640 + worldX, 360 + worldY), phase));
			EngineHost.Step();
		}
	}
}
