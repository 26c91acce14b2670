/*
 * Wraps a Java in-app billing helper through Unity's JNI bridge. Init creates one Java listener
 * and one Java helper bound to the current activity and keeps both in static fields. It then
 * registers product ids and asks for product data at once. Every other static method uses those
 * fields, so Init must run first. Results come back from Java through AndroidJavaProxy subclasses
 * that forward to C# delegates. The Set...Listener methods wrap the raw Java receipts and results
 * in Receipt and AmazonIabResult before handing them to the caller.
 */
using UnityEngine;
using System;

public class AmazonIab
{
	public const string PACKAGE = "com.lantevan.amazoniab";
	public const string ClassName_iabHelper = "com.lantevan.amazoniab.AmazonIABHelper";
	public const string ClassName_iabResult = "com.lantevan.amazoniab.AmazonIABResult";
	public const string ClassName_iabListener = "com.lantevan.amazoniab.AmazonIABListener";

    /// <summary>
    /// Both fields stay null until Init runs, so any call made before then throws a
    /// NullReferenceException.
    /// </summary>
    private static AndroidJavaObject _iabHelper;
	private static AndroidJavaObject _iabListener;
	public static void Init ()
	{
		// The listener is created first because the helper's constructor takes it as its second
		// argument.
		_iabListener = new AndroidJavaObject(ClassName_iabListener);
		_iabHelper = new AndroidJavaObject(ClassName_iabHelper,AndroidSystem.currentActivity, _iabListener);
		Log.Normal("iab helper is null: "+(_iabHelper == null)+"  ");
		getProductdata (IAPHelper.iapEvent);
	}
	/// <summary>
	/// Each id is added to the helper with its own JNI call, then one getProductData call follows,
	/// so three ids make four calls into Java.
	/// </summary>
	public static void getProductdata(string[] iapItems)
	{
		for(int i = 0; i < iapItems.Length; ++i)
		{
			_iabHelper.Call("addProductId",iapItems[i]);
		}
		_iabHelper.Call("getProductData");
	}
	public static void Purchase(string id)
	{
		_iabHelper.Call ("purchase", id);
	}

	/// <summary>
	/// Read from the Java listener on every access and never cached on the C# side.
	/// </summary>
	public static string userId
	{
		get { return _iabListener.Call<string> ("currentUserId"); }
	}

    /// <summary>
    /// Receipts and failure objects from Java are wrapped before the caller sees them. Neither
    /// callback is null-checked here, so a null callback throws when Java reports that outcome.
    /// </summary>
    public static void SetPurchaseListener(Action<Receipt> delegateSuccess, Action<AmazonIabResult> delegateFailed)
	{
        _iabListener.Call( "setPurchaseResponseListener", new onPurchaseResponseListener((iapReceipt)=>{ delegateSuccess( new Receipt(iapReceipt) );},(message)=>{ delegateFailed( new AmazonIabResult(message) );}));
	}
	/// <summary>
	/// Here a null callback is skipped, so either argument may be null.
	/// </summary>
	public static void SetGetUserDataListener(Action delegateSuccess, Action delegateFailed)
	{
		_iabListener.Call( "setUserDataResponseListener", new onUserDataResponseListener(()=>{if(delegateSuccess!=null){delegateSuccess();}},()=>{if(delegateFailed!=null){ delegateFailed();}}));
	}

	public static void SetPurchaseUpdateListener(Action<Receipt> delegateSuccess, Action delegateFailed)
	{
		_iabListener.Call( "setPurchaseUpdateResponseListener", new onPurchaseUpdateResponseListener((iabReceipt)=>{ delegateSuccess( new Receipt(iabReceipt) );},()=>{delegateFailed();}));
	}
	/// <summary>
	/// Only asks the helper to install its own product data handler; no C# callback is attached.
	/// </summary>
	public static void SetProductDataListener()
	{
		_iabHelper.Call ("setProductDataResponseListener");
	}
}

/// <summary>
/// Every member makes a JNI call to the held Java object, and nothing is cached.
/// </summary>
public class AmazonIabResult
{
	private AndroidJavaObject _javaObject;
	public AmazonIabResult(AndroidJavaObject rawObject)
	{
		_javaObject = rawObject;
	}

	public bool isSuccess
	{
		get{ return _javaObject.Call<bool>("success");}
	}

	public string getError()
	{
		return _javaObject.Call<string>("getError");
	}
}

/// <summary>
/// Like AmazonIabResult, each property is a fresh JNI call on the wrapped Java receipt.
/// </summary>
public class Receipt
{
	private AndroidJavaObject _javaObject;
    public Receipt(AndroidJavaObject rawObject)
    {
		_javaObject = rawObject;
	}

	public string id 
	{
		get { return _javaObject.Call<string>("getReceiptId"); }
	}
	public string sku {
		get { return _javaObject.Call<string>("getSku"); }
	}
	public bool isCanceled {
		get { return _javaObject.Call<bool> ("isCanceled"); }
	}
}

/// <summary>
/// AndroidJavaProxy implements the named Java interface, and Unity dispatches each interface call
/// to the C# method with the same name. These private method names must therefore match the Java
/// interface exactly; the same holds for the other listeners in this file.
/// </summary>
public class onPurchaseUpdateResponseListener : AndroidJavaProxy
{
	Action<AndroidJavaObject> _delegateSuccess;
	Action _delegateFailed;
	public onPurchaseUpdateResponseListener(Action<AndroidJavaObject> onPurchaseUpdateSuccess,Action onPurchaseUpdateFailed):
	base("com.lantevan.amazoniab.AmazonIABHelper$onPurchaseUpdateResponseListener")
	{
		_delegateSuccess = onPurchaseUpdateSuccess;
		_delegateFailed = onPurchaseUpdateFailed;
	}

	void onPurchaseUpdateSuccess(AndroidJavaObject receipt)
	{
		_delegateSuccess(receipt);
	}
	
	void onPurchaseUpdateFailed()
	{
		_delegateFailed();
	}
}

public class onProductDataResponseListener : AndroidJavaProxy
{
	Action<AndroidJavaObject> _delegateSuccess;
	Action _delegateFailed;
	public onProductDataResponseListener(Action<AndroidJavaObject> onProductDataResponseSuccess,Action onProductDataResponseFailed):
		base("com.lantevan.amazoniab.AmazonIABHelper$onProductDataResponseListener")
	{
		_delegateSuccess = onProductDataResponseSuccess;
		_delegateFailed = onProductDataResponseFailed;
	}
	
	void onProductDataResponseSuccess(AndroidJavaObject product)
	{
		_delegateSuccess(product);
	}
	
	void onProductDataResponseFailed()
	{
		_delegateFailed();
	}
}

public class onUserDataResponseListener : AndroidJavaProxy
{
	Action _delegateSuccess;
	Action _delegateFailed;
	public onUserDataResponseListener(Action onUserDataResponseSuccess,Action onUserDataResponseFailed):
	base("com.lantevan.amazoniab.AmazonIABHelper$onUserDataResponseListener")
	{
		_delegateSuccess = onUserDataResponseSuccess;
		_delegateFailed = onUserDataResponseFailed;
	}

	void onUserDataResponseSuccess()
	{
		_delegateSuccess();
	}

	void onUserDataResponseFailed()
	{
		_delegateFailed();
	}
}

/// <summary>
/// The failure path carries a Java object, which SetPurchaseListener turns into an AmazonIabResult.
/// </summary>
public class onPurchaseResponseListener : AndroidJavaProxy
{
	Action<AndroidJavaObject> _delegateSuccess; 
	Action<AndroidJavaObject> _delegateFailed;
	public onPurchaseResponseListener(Action<AndroidJavaObject> onPurchaseResponseSuccess,Action<AndroidJavaObject> onPurchaseResponseFailed):
	base("com.lantevan.amazoniab.AmazonIABHelper$onPurchaseResponseListener")
	{
		_delegateSuccess = onPurchaseResponseSuccess;
		_delegateFailed = onPurchaseResponseFailed;
	}

	void onPurchaseResponseSuccess(AndroidJavaObject receipt)
	{
		_delegateSuccess(receipt);
	}
	
	void onPurchaseResponseFailed(AndroidJavaObject message)
	{
		_delegateFailed(message);
	}
}
