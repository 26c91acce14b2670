/*
 * Wraps a second Java plugin class through AndroidJavaClass for sign-in, sign-out, access
 * revocation and the signed-in person's profile. Setup must run once first. It registers a
 * CallBack proxy whose five Java callbacks reach the static C# events, starts the plugin, and
 * subscribes OnActivityResult to AndroidSystem.onActivityResult so activity results reach the Java
 * side. Members fetch the client with getClient and the person with getCurrentPerson, disposing
 * each after use. When either fetch fails or the person is missing, most profile properties return
 * null or false rather than throwing.
 */
using UnityEngine;
using System;

public class PlusPlugin {

	static AndroidJavaClass _plusClient = null;

	/// <summary>
	/// Proxy whose methods the Java side calls by name. Each method runs the Action stored by its
	/// setter and does nothing if none was stored.
	/// </summary>
	public class CallBack : AndroidJavaProxy{
		public CallBack(): base("com.lantevan.unityandroidplaygameservices.PlusUnityPlugin$CallBack"){}

		Action _onConnected = null;
		Action _onDisconnected = null;
		Action _onConnectionFailed = null;
		Action _onRevokeAccessAndDisconnect = null;
		Action _onConnectionCanceled = null;
		public void SetConnectedListener(Action onConnected){
			_onConnected = onConnected;
		}
		public void SetDisconnectedListener(Action onDisconnected){
			_onDisconnected = onDisconnected;
		}
		public void SetConnectionFailedListener(Action onConnectionFailed){
			_onConnectionFailed = onConnectionFailed;
		}
		public void SetRevokeAccessAndDisconnectListener(Action onRevokeAccessAndDisconnect){
			_onRevokeAccessAndDisconnect = onRevokeAccessAndDisconnect;
		}
		public void SetConnectionCanceledListener(Action onConnectionCanceled){
			_onConnectionCanceled = onConnectionCanceled;
		}
		void onConnected(){
			if(_onConnected != null)
				_onConnected();
		}
		void onDisconnected(){
			if(_onDisconnected != null)
				_onDisconnected();
		}
		void onConnectionFailed(){
			if(_onConnectionFailed != null)
				_onConnectionFailed();
		}
		void onRevokeAccessAndDisconnect(){
			if(_onRevokeAccessAndDisconnect != null)
				_onRevokeAccessAndDisconnect();
		}
		void onConnectionCanceled(){
			if(_onConnectionCanceled != null)
				_onConnectionCanceled();
		}
	}


	public static event Action onConnected;
	public static event Action onDisconnected;
	public static event Action onConnectionFailed;
	public static event Action onRevokeAccessAndDisconnect;
	public static event Action onConnectionCanceled;
	
	public static void Setup(){
		if(_plusClient != null){
			Debug.LogError("Plus has been setup!");
			return;
		}
		_plusClient = new AndroidJavaClass("com.lantevan.unityandroidplaygameservices.PlusUnityPlugin");
		CallBack callback = new CallBack();
		// Each lambda reads its static event when it fires, so handlers added after Setup are
		// still called.
		callback.SetConnectedListener(()=>{
			if(onConnected != null)
				onConnected();
		});
		callback.SetDisconnectedListener(()=>{
			if(onDisconnected != null)
				onDisconnected();
		});
		callback.SetConnectionFailedListener(()=>{
			if(onConnectionFailed != null)
				onConnectionFailed();
		});
		callback.SetRevokeAccessAndDisconnectListener(()=>{
			if(onRevokeAccessAndDisconnect != null)
				onRevokeAccessAndDisconnect();
		});
		callback.SetConnectionCanceledListener(()=>{
			if(onConnectionCanceled != null)
				onConnectionCanceled();
		});
		_plusClient.CallStatic("setListener",callback);
		_plusClient.CallStatic("setup");
		// This subscription is made only once, because a repeated Setup returns before reaching
		// this line.
		AndroidSystem.onActivityResult+=OnActivityResult;
	}

	/// <summary>
	/// Public guard. It logs an error and returns false until Setup has created _plusClient.
	/// </summary>
	public static bool CheckIfSetup(){
		if(_plusClient==null){
			Debug.LogError("Plus does not setup");
			return false;
		}
		return true;
	}

	public static void Login(){
		if(!CheckIfSetup())
			return;
		_plusClient.CallStatic("login");
	}
	public static void Logout(){
		if(!CheckIfSetup())
			return;
		_plusClient.CallStatic ("logout");
	}
	public static void RevokeAccessAndDisconnect(){
		if(!CheckIfSetup())
			return;
		_plusClient.CallStatic("revokeAccessAndDisconnect");
	}
	/// <summary>
	/// Passes the request code, result code and intent data unchanged to the Java plugin. It is a
	/// no-op before Setup.
	/// </summary>
	public static void OnActivityResult(int requestCode, int resultCode, AndroidJavaObject intentData){
		if(!CheckIfSetup())
			return;
		_plusClient.CallStatic("setOnActivityResult",requestCode, resultCode, intentData);
	}

	public static bool isConnected{
		get{
			if(!CheckIfSetup())
				return false;
			using(var client = _plusClient.CallStatic<AndroidJavaObject>("getClient")){
				return client.Call<bool>("isConnected");
			}
		}
	}
	
	public static bool isConnecting{
		get{
			if(!CheckIfSetup())
				return false;
			using(var client = _plusClient.CallStatic<AndroidJavaObject>("getClient")){
				return client.Call<bool>("isConnecting");
			}
		}
	}
	public static string accountName{
		get{
			if(!CheckIfSetup())
				return string.Empty;
			using(var client = _plusClient.CallStatic<AndroidJavaObject>("getClient")){
				// Returns an empty string before Setup; otherwise it returns the account name the
				// client reports.
				return client.Call<string>("getAccountName");
			}
		}
	}

	/// <summary>
	/// Returns a fresh client reference that the caller owns and must dispose. An exception from
	/// getClient is logged and yields null.
	/// </summary>
	public static AndroidJavaObject plusClient{
		get{
			if(!CheckIfSetup())
				throw new Exception("Plus doest not setup!");
			try{
				return  _plusClient.CallStatic<AndroidJavaObject>("getClient");
			}
			catch(Exception e){
				Debug.LogException(e);
				return null;
			}
		}
	}
	/// <summary>
	/// The client is disposed once the person is read, and the returned person belongs to the
	/// caller. A null client or a failed call gives null.
	/// </summary>
	public static AndroidJavaObject currentPerson{
		get{
			if(!CheckIfSetup())
				throw new Exception("Plus doest not setup!");
			// using accepts a null client, so the null check inside still runs.
			using(var client = plusClient){
				if(client!=null){
					try{
						return client.Call<AndroidJavaObject>("getCurrentPerson");
					}
					catch(Exception e){
						Debug.LogException(e);
						return null;
					}
				}
				return null;
			}
		}
	}
	/// <summary>
	/// Throws before Setup, but gives null when no person is available.
	/// </summary>
	public static string playerID{
		get{
			if(!CheckIfSetup())
				throw new Exception("Plus doest not setup!");
			using(var player = currentPerson){
				if(player!=null)
				return player.Call<string>("getId");
				return null;
			}
		}
	}
	/// <summary>
	/// No setup check here; currentPerson throws if Setup has not run.
	/// </summary>
	public static string playerName{
		get{
			using(var player = currentPerson){
				if(player!=null)
				return player.Call<string>("getDisplayName");
				return null;
			}
		}
	}
	public static string photoURL{
		get{
			// hasPhoto fetches its own person first, so the current person is fetched twice.
			if(!hasPhoto)
				return null;
			using(var player = currentPerson){
				if(player!=null){
					try{
						// The image URL is read through the person's image object; any failure is
						// logged and gives null.
						return  player.Call<AndroidJavaObject>("getImage").Call<string>("getUrl");
					}
					catch(Exception e){
						Debug.LogException(e);
						return null;
					}
			}
			return null;
			}
		}
	}
	/// <summary>
	/// False both when no person is available and when the person reports no image.
	/// </summary>
	public static bool hasPhoto{
		get{ 
			using(var player = currentPerson) {
				if(player!=null)
				return player.Call<bool> ("hasImage");
				return false;
			}
		}
	}
	/// <summary>
	/// The person's profile URL, or null when no person is available.
	/// </summary>
	public static string profileURL{
		get{
			using(var player = currentPerson){
				if(player!=null)
				return player.Call<string>("getUrl");
				return null;
			}
		}
	}
}
