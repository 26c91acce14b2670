/*
 * Static wrappers that read Android device details through JNI. Model, brand and manufacturer come
 * from android.os.Build fields. OS, version, device, carrier and a UUID come from static methods
 * of a Java helper class, and the last two take the current Unity activity. Each Java handle is
 * created on first use and cached in a static field.
 */
using UnityEngine;

public class CountlyAndroidUtil
{
		/// <summary>
		/// Fetched once from UnityPlayer.currentActivity and reused afterwards.
		/// </summary>
		static AndroidJavaObject _currentActivity = null;
		static AndroidJavaObject currentActivity {
				get { 
						if (_currentActivity == null) {
								AndroidJavaClass jc = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
								_currentActivity = jc.GetStatic<AndroidJavaObject> ("currentActivity");
						}
						return _currentActivity;
				}
		}
		static AndroidJavaClass _build = null;
		static AndroidJavaClass build {
				get { 
						if (_build == null) {
								_build = new AndroidJavaClass ("android.os.Build"); 
						}
						return _build;
				}
		}
		static AndroidJavaClass _util = null;
		static AndroidJavaClass util {
				get { 
						if (_util == null) {
								_util = new AndroidJavaClass ("com.countly.CountlyUtil"); 
						}
						return _util;
				}
		}
		/// <summary>
		/// Each read makes a fresh JNI call; only the class handles are cached, not the strings.
		/// </summary>
		public static string MODEL {
				get {
						return build.GetStatic<string> ("MODEL");
				}
		}
		public static string BRAND {
				get {
						return build.GetStatic<string> ("BRAND");
				}
		}
		public static string MANUFACTURER {
				get {
						return build.GetStatic<string> ("MANUFACTURER");
				}
		}
		public static string OS {
				get {
						return util.CallStatic<string> ("getOS");
				}
		}
		public static string OSVersion {
				get {
						return util.CallStatic<string> ("getOSVersion");
				}
		}
		public static string Device {
				get { 
						return util.CallStatic<string> ("getDevice"); 
				}
		}
		public static string Carrier {
				get { 
						return util.CallStatic<string> ("getCarrier", currentActivity); 
				}
		}
		public static string UUID {
				get { 
						return util.CallStatic<string> ("getUUID", currentActivity);
				}
		}
}
