/*
 * Wraps a Java plugin class through AndroidJavaClass for sign-in, connection state and player
 * profile data. Setup must run once before anything else: it creates a CallBack proxy, registers
 * it with the Java class and starts it. Connection callbacks from Java then reach the static C#
 * events. Every other member either calls a static Java method or reads from the client object
 * that getClient returns. When Setup has not run, members log an error and return a default, or
 * throw.
 */
using UnityEngine;
using System;

public class PlayGamePlugin {
	
	static AndroidJavaClass _playGameClass = null;
	/// <summary>
	/// The Java side calls onConnected, onDisconnected and onConnectionFailed on this proxy by
	/// name. The proxy runs whichever Action was stored for that callback and does nothing if none
	/// was stored.
	/// </summary>
	public class CallBack : AndroidJavaProxy{
		public CallBack(): base("com.lantevan.unityandroidplaygameservices.PlayGameUnityPlugin$CallBack"){}

		Action _onConnected = null;
		Action _onDisconnected = null;
		Action _onConnectionFailed = null;
		public void SetConnectedListener(Action onConnected){
			_onConnected = onConnected;
		}
		public void SetDisconnectedListener(Action onDisconnected){
			_onDisconnected = onDisconnected;
		}
		public void SetConnectionFailedListener(Action onConnectionFailed){
			_onConnectionFailed = onConnectionFailed;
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
	}


	public static event Action onConnected;
	public static event Action onDisconnected;
	public static event Action onConnectionFailed;

	public static void Setup(){
		// A second Setup call only logs an error, so the listener registered the first time stays
		// in place.
		if(_playGameClass != null){
			Debug.LogError("PlayGame has been setup!");
			return;
		}
		_playGameClass = new AndroidJavaClass("com.lantevan.unityandroidplaygameservices.PlayGameUnityPlugin");
		CallBack callback = new CallBack();
		// The lambdas read the static events when they fire, so handlers added after Setup are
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
		// The listener is handed over before the setup call, so the proxy is in place before the
		// Java side starts.
		_playGameClass.CallStatic("setListener",callback);
		_playGameClass.CallStatic("setup");
	}


	/// <summary>
	/// Guard used by the members below. It logs an error and returns false until Setup has created
	/// _playGameClass.
	/// </summary>
	static bool CheckIfSetup(){
		if(_playGameClass==null){
			Debug.LogError("PlayGame does not setup");
			return false;
		}
		return true;
	}


	public static void Login(){
		if(!CheckIfSetup())
			return;
		_playGameClass.CallStatic("login");
	}
	public static void Logout(){
		if(!CheckIfSetup())
			return;
		_playGameClass.CallStatic ("logout");
	}

	public static bool isConnected{
		get{
			if(!CheckIfSetup())
				return false;
			// Each read fetches the client again, and using releases the Java reference once the
			// value is read.
			using(var client = _playGameClass.CallStatic<AndroidJavaObject>("getClient")){
				return client.Call<bool>("isConnected");
			}
		}
	}

	public static bool isConnecting{
		get{
			if(!CheckIfSetup())
				return false;
			using(var client = _playGameClass.CallStatic<AndroidJavaObject>("getClient")){
				return client.Call<bool>("isConnecting");
			}
		}
	}
	public static string accountName{
		get{
			if(!CheckIfSetup())
				return string.Empty;
			using(var client = _playGameClass.CallStatic<AndroidJavaObject>("getClient")){
				return client.Call<string>("getCurrentAccountName");
			}
		}
	}

	public static string playerID{
		get{
			// Unlike the properties above, playerID throws when Setup has not run instead of
			// returning a default.
			if(!CheckIfSetup())
				throw new Exception("PlayGame doest not setup!");
			using(var client = _playGameClass.CallStatic<AndroidJavaObject>("getClient")){
				return client.Call<string>("getCurrentPlayerId");
			}
		}
	}
	public static AndroidJavaObject currentPlayer{
		get{
			if(!CheckIfSetup())
				throw new Exception("PlayGame doest not setup!");
			using(var client = _playGameClass.CallStatic<AndroidJavaObject>("getClient")){
				// The client is disposed, but the player object returned here belongs to the
				// caller, who must dispose it, as the properties below do.
				return client.Call<AndroidJavaObject>("getCurrentPlayer");
			}
		}
	}
	public static string playerName{
		get{
			// No setup check is made here; currentPlayer throws if Setup has not run.
			using(var player = currentPlayer){
				return player.Call<string> ("getDisplayName");
			} 
		}
	}
	public static string iconImageUri{
		get{
			// hasIconImage fetches and disposes its own player object, so this property fetches
			// the current player twice.
			if(!hasIconImage)
				return string.Empty;
			using(var player = currentPlayer){
				try{
					using(var uriObj = player.Call<AndroidJavaObject>("getIconImageUri"))
						return uriObj.Call<string>("getPath");
				}
				catch(Exception e){
					Debug.LogException(e);
					return string.Empty;
				}
			}
		}

	}
	public static string hiResImageUri{
		get{
			// Same pattern as iconImageUri, for the high-resolution image.
			if(!hasHiResImage)
				return string.Empty;
			using(var player = currentPlayer){
				try{
					using(var uriObj = player.Call<AndroidJavaObject>("getHiResImageUri"))
						return uriObj.Call<string>("getPath");
				}
				catch(Exception e){
					Debug.LogException(e);
					return string.Empty;
				}
			}
		}
	}
	public static bool hasIconImage{
		get{ 
			using(var player = currentPlayer) {
				// Throws through currentPlayer if Setup has not run.
				return player.Call<bool> ("hasIconImage");
			}
		}
	}
	public static bool hasHiResImage{
		get{ 
			using(var player = currentPlayer) {
				return player.Call<bool> ("hasHiResImage");
			}
		}
	}
}
