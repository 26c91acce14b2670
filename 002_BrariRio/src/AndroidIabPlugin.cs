/*
 * Drives a Java in-app billing helper from Unity C#. Init stores the public key, creates the
 * single static Java helper and forwards activity results to it. Every public call first checks
 * that the helper exists and logs an error instead of throwing when it does not. Purchase, consume
 * and inventory calls are posted to the Android UI thread. Each hands the helper an
 * AndroidJavaProxy listener whose callback wraps raw Java objects in IabResult, Purchase or
 * Inventory before calling the caller's delegate. Destroy disposes the helper and clears the
 * field, returning the class to its uninitialised state.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class AndroidIab
{
	public const string PACKAGE = "com.lantevan.unityandroidinappbillingplugin.util";
	public const string ClassName_IabHelper = "com.lantevan.unityandroidinappbillingplugin.util.IabHelper";
	public const string ClassName_IabResult = "com.lantevan.unityandroidinappbillingplugin.util.IabResult";

	/// <summary>
	/// _publicKey is set only by a successful Init, and _iabHelper doubles as the initialised flag
	/// that CheckIsInitDone tests.
	/// </summary>
	private static string _publicKey;
	private static AndroidJavaObject _iabHelper = null;
	
	public static void Init (string base64EncodedPublicKey)
	{
		// A null or empty key leaves the helper null, so CheckIsInitDone refuses every later call.
		if (string.IsNullOrEmpty (base64EncodedPublicKey)) {
			Debug.LogError ("key is null or empty");
			return;
		}

		_publicKey = base64EncodedPublicKey;
		_iabHelper = new AndroidJavaObject (ClassName_IabHelper, AndroidSystem.currentActivity, _publicKey);

		// Results delivered to the activity reach the helper through OnActivityResult.
		AndroidSystem.onActivityResult += OnActivityResult;
	}

	/// <summary>
	/// Logs and returns false instead of throwing, so callers simply return early before Init or
	/// after Destroy.
	/// </summary>
	private static bool CheckIsInitDone ()
	{
		if (_iabHelper == null) {
			Debug.LogError ("Call AndroidIab.Init(string publicKey) first");
			return false;
		}
		return true;
	}

	public static void EnableDebug (bool enable, string tag)
	{
		if (!CheckIsInitDone ()) {
			return;
		}

		_iabHelper.Call ("enableDebugLogging", enable, tag);
	}

	/// <summary>
	/// Posts run to the activity's UI thread and returns at once, so run executes later and sees
	/// the state at that time. A new AndroidJavaClass is created on each call. The using block
	/// releases only the local activity reference; the posted runnable is passed on before that.
	/// </summary>
	public static void RunOnAndroidThread (Action run)
	{
		AndroidJavaClass unityPlayer = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
		using (AndroidJavaObject activity = unityPlayer.GetStatic<AndroidJavaObject> ("currentActivity")) {
			activity.Call ("runOnUiThread", new AndroidJavaRunnable (run));
		}
	}

	// Starts setup; the listener signals that the setup process is done.
	public static void StartSetup (Action<IabResult> OnIabSetupFinishedListener)
	{
		// Setup is started on the calling thread, not posted to the UI thread like the calls
		// below.
		if (!CheckIsInitDone ()) {
			return;
		}
		_iabHelper.Call ("startSetup", new OnIabSetupFinishedListener ((iabResult) => {
			OnIabSetupFinishedListener ((new IabResult (iabResult)));
		}));
	}

	//Starts the in app purchase process. 
	public static void LaunchPurchaseFlow (string productID, int requestCode,
		Action<IabResult, Purchase> onIabPurchaseFinished, string payload)
	{
		// The init check runs inside the posted delegate, so it reflects the state when the UI
		// thread runs it, not when this method was called.
		RunOnAndroidThread (delegate {
			if (!CheckIsInitDone ()) {
				return;
			}
			_iabHelper.Call ("launchPurchaseFlow", AndroidSystem.currentActivity, productID, requestCode, new OnIabPurchaseFinishedListener (
				(iabResult, purchase) => {
					// Each callback builds fresh wrappers around the Java result and purchase
					// objects.
					onIabPurchaseFinished (new IabResult (iabResult), new Purchase (purchase));
				}
			), payload);
		});
	}

	//Consumes a single in app purchase.
	public static void ConsumeAsync (Purchase purchase, Action<Purchase, IabResult> onConsumeFinished)
	{
		RunOnAndroidThread (delegate {
			if (!CheckIsInitDone ()) {
				return;
			}
			// The caller's Purchase is unwrapped back to its Java object. It should therefore wrap
			// a helper-produced object, such as one from LaunchPurchaseFlow's callback or from
			// Inventory.GetPurchase.
			_iabHelper.Call ("consumeAsync", purchase.javaObject, new OnConsumeFinishedListener (
				(pur, iabResult) => {
					onConsumeFinished (new Purchase (pur), new IabResult (iabResult));
				}
			));
		});
	}

	//Consumes a list of in app purchase.
	public static void ConsumeAsync (List<Purchase> purchases, Action<List<Purchase>, List<IabResult>> onConsumeMultiFinished)
	{
		RunOnAndroidThread (delegate {
			if (!CheckIsInitDone ()) {
				return;
			}

			// The C# list is copied into a java.util.ArrayList to pass to the helper.
			// ArrayList.add returns a boolean, hence Call<bool>. An empty list still produces an
			// empty ArrayList that is passed on.
			AndroidJavaObject purchaseList = new AndroidJavaObject ("java.util.ArrayList");
			for (int i = 0; i < purchases.Count; ++i) {
				purchaseList.Call<bool> ("add", purchases [i].javaObject);
			}

			_iabHelper.Call ("consumeAsync", purchaseList, new OnConsumeMultiFinishedListener (
				(purchaseListJavaObj, resultListJavaObj) => {
					List<Purchase> listPurchase = new List<Purchase> ();
					List<IabResult> listIabResult = new List<IabResult> ();

					// The two Java lists are sized and converted independently, so the C# lists
					// are not forced to the same length. With two purchases returned, two Purchase
					// wrappers are built from get(0) and get(1).
					int countPurchase = purchaseListJavaObj.Call<int> ("size");
					int countIabResult = resultListJavaObj.Call<int> ("size");
					for (int i = 0; i < countPurchase; ++i) {
						listPurchase.Add (new Purchase (purchaseListJavaObj.Call<AndroidJavaObject> ("get", i)));
					}
					for (int i = 0; i < countIabResult; ++i) {
						listIabResult.Add (new IabResult (resultListJavaObj.Call<AndroidJavaObject> ("get", i)));
					}

					onConsumeMultiFinished (listPurchase, listIabResult);
				}
			));
		});
	}

	//Queries the inventory of owned items.
	public static void QueryInventoryAsync (Action<IabResult, Inventory> onQueryInventoryFinished)
	{
		RunOnAndroidThread (delegate {
			if (!CheckIsInitDone ()) {
				return;
			}
			_iabHelper.Call ("queryInventoryAsync", new QueryInventoryFinishedListener (
				(result, inv) => {
					// The Inventory wrapper keeps the Java object, and HasPurchase and GetPurchase
					// query it later through JNI.
					onQueryInventoryFinished (new IabResult (result), new Inventory (inv));
				}
			));
		});
	}

	// 处理Activity的返回
	private static void OnActivityResult (int reuqestCode, int resultCode, AndroidJavaObject intentData)
	{
		// The handler stays subscribed after Destroy, but this check drops results that arrive
		// while the helper is null. The boolean from handleActivityResult is read and discarded.
		if (!CheckIsInitDone ()) {
			return;
		}
		_iabHelper.Call<bool> ("handleActivityResult", reuqestCode, resultCode, intentData);
	}

	/// <summary>
	/// The helper is disposed before the field is cleared. Afterwards every method logs an error
	/// until Init is called again.
	/// </summary>
	public static void Destroy ()
	{
		if (!CheckIsInitDone ()) {
			return;
		}
		_iabHelper.Call ("dispose");
		_iabHelper = null;
	}
}


//IabResult class

public class IabResult
{
	/// <summary>
	/// Each member calls into the held Java object with nothing cached, and ToString returns the
	/// Java object's own text.
	/// </summary>
	private AndroidJavaObject _javaObject;

	public IabResult (AndroidJavaObject rawObject)
	{
		_javaObject = rawObject;
	}
	
	public bool isSuccess {
		get { return _javaObject.Call<bool> ("isSuccess"); }
	}
	
	public override string ToString ()
	{
		return _javaObject.Call<string> ("toString");
	}
}



//Purchase class
public class Purchase
{
	/// <summary>
	/// Every getter is a separate JNI call on the held object. The javaObject property exposes it
	/// so ConsumeAsync can pass it back to Java.
	/// </summary>
	private AndroidJavaObject _javaObject;

	public Purchase (AndroidJavaObject rawObject)
	{
		_javaObject = rawObject;
	}

	public AndroidJavaObject javaObject {
		get { return _javaObject; }
	}

	public string GetOriginalJson ()
	{
		return javaObject.Call<string> ("getOriginalJson");
	}

	public string GetDeveloperPayload ()
	{
		return javaObject.Call<string> ("getDeveloperPayload");
	}

	public string GetOrderId ()
	{
		return javaObject.Call<string> ("getOrderId");
	}

	public string GetItemType ()
	{
		return javaObject.Call<string> ("getItemType");
	}

	public string GetToken ()
	{
		return javaObject.Call<string> ("getToken");
	}

	public string GetSignature ()
	{
		return javaObject.Call<string> ("getSignature");
	}

	public string GetSku ()
	{
		return javaObject.Call<string> ("getSku");
	}

	public string GetPackageName ()
	{
		return javaObject.Call<string> ("getPackageName");
	}

	public override string ToString ()
	{
		return _javaObject.Call<string> ("toString");
	}
}


//Inventory class
public class Inventory
{
	private AndroidJavaObject _javaObject;
	public Inventory (AndroidJavaObject rawObject)
	{
		_javaObject = rawObject;
	}

	public AndroidJavaObject javaObject {
		get { return _javaObject; }
	}

	public bool HasPurchase (string productID)
	{
		return javaObject.Call<bool> ("hasPurchase", productID);
	}

	/// <summary>
	/// Returns null when the product is not owned; otherwise a second JNI call fetches it, so each
	/// lookup costs one or two calls.
	/// </summary>
	public Purchase GetPurchase (string productID)
	{
		if (!HasPurchase (productID)) {
			return null;
		}

		AndroidJavaObject javaObj = javaObject.Call<AndroidJavaObject> ("getPurchase", productID); 
		return new Purchase (javaObj);
	}
}



//IabHelper.OnIabSetupFinishedListener
public class OnIabSetupFinishedListener : AndroidJavaProxy
{
	/// <summary>
	/// Each method here is invoked by name from Java through the AndroidJavaProxy, so its name and
	/// parameter count must match the interface given to the base constructor. The same holds for
	/// every listener below.
	/// </summary>
	Action<AndroidJavaObject> _delegate;
	
	public OnIabSetupFinishedListener (Action<AndroidJavaObject> onIabSetupFinished):
		base ("com.lantevan.unityandroidinappbillingplugin.util.IabHelper$OnIabSetupFinishedListener")
	{
		_delegate = onIabSetupFinished;
	}

	void onIabSetupFinished (AndroidJavaObject result)
	{
		_delegate (result);
	}
}


//IabHelper.OnIabPurchaseFinishedListener
public class OnIabPurchaseFinishedListener : AndroidJavaProxy
{
	Action<AndroidJavaObject, AndroidJavaObject> _delegate;
	
	public OnIabPurchaseFinishedListener (Action<AndroidJavaObject, AndroidJavaObject> onIabPurchaseFinished):
		base ("com.lantevan.unityandroidinappbillingplugin.util.IabHelper$OnIabPurchaseFinishedListener")
	{
		_delegate = onIabPurchaseFinished;
	}
	
	void onIabPurchaseFinished (AndroidJavaObject result, AndroidJavaObject purchase)
	{
		_delegate (result, purchase);
	}
}



//IabHelper.OnConsumeFinishedListener
public class OnConsumeFinishedListener : AndroidJavaProxy
{
	Action<AndroidJavaObject, AndroidJavaObject> _delegate;
	
	public OnConsumeFinishedListener (Action<AndroidJavaObject, AndroidJavaObject> onConsumeFinished):
		base ("com.lantevan.unityandroidinappbillingplugin.util.IabHelper$OnConsumeFinishedListener")
	{
		_delegate = onConsumeFinished;
	}
	
	void onConsumeFinished (AndroidJavaObject purchase, AndroidJavaObject result)
	{
		_delegate (purchase, result);
	}
}



//IabHelper.OnConsumeMultiFinishedListener
public class OnConsumeMultiFinishedListener : AndroidJavaProxy
{
	Action<AndroidJavaObject, AndroidJavaObject> _delegate;

	public OnConsumeMultiFinishedListener (Action<AndroidJavaObject, AndroidJavaObject> onConsumeMultiFinished):
		base ("com.lantevan.unityandroidinappbillingplugin.util.IabHelper$OnConsumeMultiFinishedListener")
	{
		_delegate = onConsumeMultiFinished;
	}

	/// <summary>
	/// The first argument is the Java list of purchases and the second the list of results, as
	/// AndroidIab.ConsumeAsync reads them back.
	/// </summary>
	void onConsumeMultiFinished (AndroidJavaObject purchase, AndroidJavaObject result)
	{
		_delegate (purchase, result);
	}
}


//IabHelper.QueryInventoryFinishedListener
public class QueryInventoryFinishedListener : AndroidJavaProxy
{
	Action<AndroidJavaObject, AndroidJavaObject> _delegate;
	
	public QueryInventoryFinishedListener(Action<AndroidJavaObject, AndroidJavaObject> onQueryInventoryFinished):
		base("com.lantevan.unityandroidinappbillingplugin.util.IabHelper$QueryInventoryFinishedListener")
	{
		_delegate = onQueryInventoryFinished;
	}

	/// <summary>
	/// Forwards the raw Java result and inventory unchanged; QueryInventoryAsync does the wrapping.
	/// </summary>
	void onQueryInventoryFinished (AndroidJavaObject iabresult, AndroidJavaObject inv)
	{
		_delegate (iabresult, inv);
	}
}
