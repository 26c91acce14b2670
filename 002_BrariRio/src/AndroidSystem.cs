/*
 * Bridges Unity code to the Android activity through AndroidJavaObject calls. It reads the OS
 * version, checks whether packages are installed, runs actions on the UI thread and launches a
 * contact-pick intent. It also forwards activity-result and new-intent callbacks to static C#
 * events. The two AndroidJavaProxy listener classes wrap a C# delegate so Java code can invoke it
 * through the named Java listener interfaces. Every call that goes through currentActivity or
 * _clazz depends on those static fields having been assigned beforehand.
 */
using System;
using UnityEngine;

public class AndroidSystem 
{
	
	static AndroidJavaClass _clazz;
	static AndroidJavaObject _activity;
	static AndroidJavaObject _wakeLock;
	
	public static event Action<int, int, AndroidJavaObject> onActivityResult;
	
	public static event Action<AndroidJavaObject> onNewIntent;

	/// <summary>
	/// Each read asks the PowerManager system service for a new FULL_WAKE_LOCK wake lock and
	/// overwrites the cached field with it, so repeated reads do not return the same lock object.
	/// </summary>
	static AndroidJavaObject wakeLock{
		get {
			using (AndroidJavaObject pm = currentActivity.Call<AndroidJavaObject> ("getSystemService", currentActivity.GetStatic<string>("POWER_SERVICE")))  
			{
				_wakeLock = pm.Call<AndroidJavaObject>("newWakeLock",new AndroidJavaClass("android.os.PowerManager").GetStatic<int>("FULL_WAKE_LOCK"), "My Lock");
			}
			return _wakeLock;}
	}
		
	public static void AquireScreenAwake()
	{
	}
	
	public static void ReleaseScreenAwake()
	{
	}
	
	/// <summary>
	/// Wraps the delegate in an AndroidJavaRunnable so the activity runs it on the Android UI
	/// thread rather than on Unity's thread.
	/// </summary>
	public static void RunOnUiThread(Action onRun)
	{
		currentActivity.Call("runOnUiThread",new AndroidJavaRunnable(onRun));
	}
	
	private static void OnActivityResult(int requestCode, int resultCode, AndroidJavaObject intentData)
	{
		// The null check skips the call when no handler is subscribed, since invoking an empty
		// event would throw.
		if(onActivityResult!=null)
			onActivityResult(requestCode,resultCode,intentData);
	}
		
	private static void OnNewIntent(AndroidJavaObject intent)
	{
		if(onNewIntent!=null)
			onNewIntent(intent);
	}
	
	public static AndroidJavaObject currentActivity{
		get{return _activity;}
	}
	
	public static bool isInstalled(string packageName)
	{
		// Returns false rather than calling into Java when the Java class has not been set.
		if(_clazz==null)return false;
		return _clazz.CallStatic<bool>("isInstalled",new object[]{packageName});
	}
	
	public static int osVersion{
		get{
			// Returns 0 when the Java class has not been set, so callers can't tell an unknown
			// version apart from a real value.
			if(_clazz==null)return 0;
			return _clazz.CallStatic<int>("osVersion");
		}
	}
	
	
	/// <summary>
	/// Builds an ACTION_PICK intent on the contacts content URI and starts it with request code 2;
	/// the chosen contact comes back through the activity-result path.
	/// </summary>
	public static void TestStartActivityForResult()
	{
		var intentClazz = new AndroidJavaClass("android.content.Intent");
		var action = intentClazz.GetStatic<AndroidJavaObject>("ACTION_PICK");
		var contactsClazz = new AndroidJavaClass("android.provider.ContactsContract$Contacts");
		var contactUri = contactsClazz.GetStatic<AndroidJavaObject>("CONTENT_URI");
		var it = new AndroidJavaObject("android.content.Intent",action,contactUri);
		_activity.Call("startActivityForResult",it,2);
	}
}

public class ActivityResultListener:AndroidJavaProxy
{
	Action<int, int, AndroidJavaObject> _onActivityResult;
	
	/// <summary>
	/// The base constructor binds this proxy to the named Java interface, so Java invocations of
	/// onActivityResult are routed to the private method below.
	/// </summary>
	public ActivityResultListener(Action<int, int, AndroidJavaObject>
	                              
	                              onActivityResult):base("com.lantevan.unityandroidsystem.UnityAndroidSystem$IOnActivityResultListener")
	{
		_onActivityResult = onActivityResult;
	}
	
	/// <summary>
	/// Java calls this reflectively by name, so the lower-case name must match the Java interface
	/// method exactly.
	/// </summary>
	void onActivityResult(int requestCode, int resultCode, AndroidJavaObject intentData)
	{
		_onActivityResult(requestCode,resultCode,intentData);
	}
}

public class AndroidNewIntentListener : AndroidJavaProxy{
	Action<AndroidJavaObject> _onNewIntent;
	
	public AndroidNewIntentListener(Action<AndroidJavaObject> onNewIntent)
	:base("com.lantevan.unityandroidsystem.UnityAndroidSystem$IOnNewIntent")
	{
		_onNewIntent = onNewIntent;
	}
	
	/// <summary>
	/// Invoked from Java by name through the proxy, and passes the intent on to the stored
	/// delegate.
	/// </summary>
	void onNewIntent(AndroidJavaObject intent)
	{
		_onNewIntent(intent);
	}
}
