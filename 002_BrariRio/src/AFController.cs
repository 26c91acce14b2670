using UnityEngine;

public class AFController : MonoBehaviour {
	
	private static string AF_Key = "YOUR_APPSFLYER_DEV_KEY"; 

	public static void initialSDK() {
#if UNITY_ANDROID

		AndroidJavaClass afClass = new AndroidJavaClass ("com.appsflyer.AppsFlyerLib");
		afClass.CallStatic ("setAppsFlyerKey" ,AF_Key);
		afClass.CallStatic ("sendTracking" ,AndroidSystem.currentActivity);
		SendEvent ("Login", string.Empty);
#endif

	}
	public static void SendEvent(string key, string value)
	{
		#if UNITY_ANDROID
		AndroidJavaClass afClass = new AndroidJavaClass ("com.appsflyer.AppsFlyerLib");
		afClass.CallStatic ("sendTrackingWithEvent" ,AndroidSystem.currentActivity,key ,value);
		Debug.Log ("AppsFlyer send event");
		#endif
	}

}
