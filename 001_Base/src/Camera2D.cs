/*
 * Singleton orthographic camera that maps a fixed design resolution onto the screen. Scale sets
 * the design aspect outright, while Crop widens the view along one axis so the whole design stays
 * visible. LateUpdate reapplies the fit when the screen size changes and dispatches TouchManager
 * events each frame.
 */
using UnityEngine;

[AddComponentMenu("2D/Camera2D")]
[RequireComponent(typeof(Camera))]
public class Camera2D : SingletonMonoBehaviour<Camera2D>
{
		public int width;
		public int height;
		public FitType fitType = FitType.Scale;

		private Vector2 _lastScreenSize;

		public enum FitType
		{
				Crop,
				Scale,
				// The game's names: Root and keep-ratio-out stretch the design to the screen, Full shows it whole.
				Root = Scale, Full = Crop, FIT_SIZE_BY_KEEP_RATIO_OUT = Scale
		}
	
		void Awake ()
		{
				SendMessage ("BeforeCamera2DAwake", SendMessageOptions.DontRequireReceiver);
				CheckSingleton ();
				DoFit ();
		}

		public Vector3 FitPosition (Vector3 point)
		{
				if (fitType == FitType.Scale) {
						return point;
				} else {
						// sx is the design aspect over the screen aspect. For 1280x720 on a
						// 1024x768 screen it is 1.778/1.333 = 1.333, so x is scaled.
						float sx = width * 1f / height / (Screen.width * 1f / Screen.height);
						if (sx > 1f) {
								point.x *= sx;
						} else {
								point.y *= sx;
						}
				}	
				return point;
		}

		public void DoFit ()
		{
				if (fitType == FitType.Crop) {
						if (Screen.width * 1f / Screen.height < width * 1f / height) {
								// When the screen is narrower than the design, the full width is
								// kept and the height grows. For 1280 wide on 1024x768, nh = 960,
								// the size is 480 and the aspect is 1.333.
								float nh = width * Screen.height * 1f / Screen.width;
								camera.orthographicSize = nh / 2f;
								camera.aspect = width / nh;
						} else {
								float nw = height * Screen.width * 1f / Screen.height;
								camera.orthographicSize = height / 2;
								camera.aspect = nw / height;
						}
				} else {
						camera.orthographicSize = height / 2;
						camera.aspect = width * 1f / height;
				}
		}

		protected override void Reset ()
		{
				base.Reset ();
				width = 1280;
				height = 720;
				DoFit ();
				camera.isOrthoGraphic = true;
				name = "Camera2D";
				_lastScreenSize = new Vector2 (Screen.width, Screen.height);
		}
	
		void LateUpdate ()
		{
				Vector2 currentSize = new Vector2 (Screen.width, Screen.height);
				if (_lastScreenSize != currentSize) {
						_lastScreenSize = currentSize;
						DoFit ();
				}	
				TouchManager.DispatchEvent ();
		}

		void OnApplicationQuit ()
		{
				TouchManager.Quit ();
		}
}
