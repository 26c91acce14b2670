/*
 * Connects the game to its backend and stores the player's progress. Typed requests go out through
 * a shared socket client, and replies are passed to MainThreadRunner so game and UI state change
 * on the main thread. Blobs are read and written in a remote web cache under keys that start with
 * the player's Guid, and the local save is kept in PlayerPrefs as a Base64-encoded message.
 * Connect registers a disconnect handler that runs ConnectServerAndLogin, which connects, logs in,
 * reloads local data and then replays the single pending delegateAfterReconnect. Login sets
 * userId, which most requests send, so it must finish before those requests; GetUserData must run
 * before SaveData will write anything.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using com.lantevan.Friend;
using com.lantevan.common;
using com.lantevan.device;
using com.lantevan.gun;
using com.lantevan.iap;
using com.lantevan.logon;
using com.lantevan.message.common;
using com.lantevan.mission;
using com.lantevan.offerwall;
using com.lantevan.shop;
using com.lantevan.userinfo;
using Lantevan.common;
using BrariRio.ClientAPI;
using HttpClient;
using Thrift.Protocol;
using UnityEngine;
using WebCommon;

public class NetworkCenter
{
	private const string VersionCheckURL = "http://version.example:8181";

	private const string ResourcesVersionCheckURL = "http://version.example:8181";

	/// <summary>
	/// Built when the type is initialized; Connect replaces it with a fresh instance on its first
	/// call, and only that replacement gets the game ID and the disconnect and log handlers.
	/// </summary>
	private static IClient _client = new Client(12, new com.lantevan.zenribex.MessageFactory());
	/// <summary>
	/// Set once by the first Connect call and never cleared here; it keeps the client setup from
	/// running twice, and RequestAssetsVersion sends nothing until it is set.
	/// </summary>
	static bool _enable=false;
	
	
	
	
	
	public static bool isLogin=false;
	/// <summary>
	/// Counts reconnect attempts made by ReConnectCorutine; a successful ConnectServer and the
	/// start of ConnectServerAndLogin's callback both reset it to 0.
	/// </summary>
	static int _connectCount = 0;
	static float _lastConnectTime = 0;
	
	/// <summary>
	/// Used only by the Base64 helpers that turn the local save into a string and back.
	/// </summary>
	private static com.lantevan.zenribex.MessageFactory msgFactory = new com.lantevan.zenribex.MessageFactory();
	
	/// <summary>
	/// Remote key-value store; SaveTMsg, asynSaveTMsg and GetTMsg all put the player's Guid and a
	/// dot in front of the key they are given.
	/// </summary>
	private static WebCommon.WebCache webCache = new WebCommon.WebCache(new com.lantevan.zenribex.MessageFactory());
	private  static string baseUrl = "http://server.example:57777/webcache";
	private static string packageName = "com.lantevan.zet";
	
	private static string passCode = "YOUR_PASSCODE";
	
	
	
	/// <summary>
	/// Uploads a message in the background. A single shared instance keeps only the most recently
	/// given message and key, and each send starts a new thread that writes them.
	/// </summary>
	private class Sender
	{
		private WebCache webcache;
		
		private TBase msg;
		
		private string msgtype;
		
		public Sender()
		{}
		
		public Sender(WebCache webcache, TBase msg, string type)
		{
			this.webcache = webcache;
			this.msg = msg;
			msgtype = type;
			
		}
		
		/// <summary>
		/// Runs on the worker thread. It discards the put result and every exception, so a failed
		/// upload leaves no trace and the caller is never told.
		/// </summary>
		private void send0()
		{
			try
			{
				
				String tt = msgtype;
				
				bool result = webCache.webPutTMsg(baseUrl, packageName, tt, msg, passCode);
			}
			catch
			{}
		}
		
		
		/// <summary>
		/// Only stores the message and key; no thread is started, so nothing is uploaded until send
		/// is called.
		/// </summary>
		public void initial(TBase msg, String type)
		{
			this.msg = msg;
			msgtype = type;
		}
		
		/// <summary>
		/// Returns as soon as the thread is started; the upload finishes later, or fails silently,
		/// on that thread.
		/// </summary>
		public void send(WebCache webcache, TBase msg, String type)
		{
			this.webcache = webcache;
			this.msg = msg;
			msgtype = type;
			
			System.Threading.Thread thread = new System.Threading.Thread(send0);
			thread.Start();
		}
	}
	
	
	
	
	private static Sender sender = new Sender();
	
	
	
	/// <summary>
	/// Holds one action that ConnectServerAndLogin replays after a reconnect login and then clears.
	/// Each assignment replaces the one before, so only the latest pending retry survives.
	/// </summary>
	public static System.Action delegateAfterReconnect
	{
		get
		{
			return _delegateAfterReconnect;
		}
		set
		{
			_delegateAfterReconnect = value;
		}
	}
	
	public static IClient client
	{
		get
		{
			return _client;
		}
	}
	
	#region network part
	
	public static String USER_DATA = "USER_DATA";
	public static bool hasInitialed=false;
	
	/// <summary>
	/// The first call builds and configures the client. Later calls skip that setup and only try to
	/// connect, and ConnectServer does nothing if the client is already connected.
	/// </summary>
	public static void Connect()
	{
		
		if(!_enable)
		{
			
			_enable=true;
			_client = new  Client(12,new com.lantevan.zenribex. MessageFactory());
			
			_client.setGameID(1);
			
			
			
			// Any disconnect starts the full reconnect chain: connect, log in, reload local data,
			// then replay delegateAfterReconnect.
			_client.regDisconnect(delegate {
				
				ConnectServerAndLogin();
			});
			
			_client.regLogCallback(delegate(string tag, string message)
			                       {
				
			});
			
		}
		
		
		ConnectServer();
		
	}
	
	/// <summary>
	/// Returns without calling callBack when there is no client or it is already connected, so a
	/// caller that needs the callback must not rely on it in those cases. On a successful connect
	/// the callback runs on the main thread.
	/// </summary>
	public static void ConnectServer(System.Action callBack = null)
	{

		if (_client == null)
		{
			return;
		}
		if (_client.hasConnected())
		{
			return;
		}
		
		Debug.Log("Connect..." + Time.time);
		
		_client.connect(IP,Port, delegate (object obj)
		                {
			MainThreadRunner.Run(delegate
			{
				
				if (_client.hasConnected())
				{
					
					// The network mask stays up during battle and is hidden only in other scenes.
					if (LoadingView.currentScene != SceneType.Battle)
					{
						NetWorkMask.Hide();
					}
					
					_connectCount = 0;
					if (callBack != null)
					{
						callBack();
						// Clearing the captured callback means it runs at most once, even if this
						// closure runs again.
						callBack = null;
					}
				}
			});
			}, null
		);
	}
	
	/// <summary>
	/// Blocking write. For example, Guid "g1" and type "inv" give the key "g1.inv". Any exception,
	/// not only a false result from the put, returns false.
	/// </summary>
	public static bool SaveTMsg(TBase msg, String type)
	{
		
		try
		{
			
			String tt = GameGlobal.Guid + "." + type;
			
			bool result = webCache.webPutTMsg(baseUrl, packageName, tt, msg, passCode);
			
			return result;
		}
		catch
		{
			return false;
		}
	}
	
	
	
	/// <summary>
	/// Same key scheme as SaveTMsg, but it returns before the upload and gives no result. Nothing
	/// is sent if sender is null.
	/// </summary>
	public static void asynSaveTMsg(TBase msg, String type)
	{
		
		if(sender != null)
		{
			sender.send(webCache, msg, GameGlobal.Guid + "." + type);
		}
		
	}
	/// <summary>
	/// Uses the same key scheme as SaveTMsg but has no exception handling, so a failed read reaches
	/// the caller.
	/// </summary>
	public static TBase GetTMsg(string type)
	{
		String tt = GameGlobal.Guid + "." + type;
		return webCache.webGetTMsg(baseUrl, packageName, tt);
	}
	
	
	
	
	
	
	
	
	
	/// <summary>
	/// Serializes and then Base64-encodes, so the binary message can be stored as a PlayerPrefs
	/// string.
	/// </summary>
	private static string GetStringByMsg(TBase msg)
	{
		
		byte[] data = msgFactory.serialize(msg);
		

		string s = Convert.ToBase64String(data);
		
		return s;
		
	}
	
	/// <summary>
	/// index tells the factory which message type to build from the bytes, so it must match the
	/// type that was serialized.
	/// </summary>
	private static TBase GetMsgByString(string s, int index)
	{
		byte[] data = Convert.FromBase64String(s);
		
		TBase msg1 = msgFactory.create(index, data);
		

		
		return msg1;
		
	}
	
	#endregion
	
	#region version control
	
	private static string IP = "server.example";
	private static int Port = 10000;

	/// <summary>
	/// Fixed to Android. Both version checkers read it when the type is initialized, and the
	/// requests below set the same value directly.
	/// </summary>
	public static com.lantevan.common.OS os
	{
		get { return com.lantevan.common.OS.Android; }
	}

	private static VersionCheck apkVersionChecker = new VersionCheck
			(VersionCheckURL, os.ToString(), new com.lantevan.message.common.MessageFactory());
	/// <summary>
	/// A null response is passed on as null and leaves needUpdateForce unchanged. Otherwise the
	/// force flag is set before onDone runs, so onDone already sees it.
	/// </summary>
	public static void CheckVersion(int checkVersionCount, System.Action<VersionResponse> onDone)
	{
		apkVersionChecker.asynCheckVersion(checkVersionCount, "com.lantevan.zombiestorm", "1.0.0", delegate(VersionResponse response, object param)
		{
			
			MainThreadRunner.Run(delegate
			{
				if (response == null)
				{
					onDone(null);
					return;
				}
				AssetDownLoadControl.needUpdateForce = response.forceUpdate;
				onDone(response);
			});
			
		}, null
		);
	}
	
	#endregion
	
	
	#region library version control
	
	
	
	
	private static VersionCheck resourceVersionChecker = new VersionCheck(ResourcesVersionCheckURL, os.ToString(), new com.lantevan.message.common.MessageFactory());
	
	public static void CheckResourcesVersion(int moduleIndex, int currentResourcesVersion, Action<AssetVersionInfo> onDone)
	{
		// The check registers itself for replay first, so if the connection drops before the
		// reply, the reconnect chain sends it again with the same arguments. It is cleared once a
		// reply has been handled.
		delegateAfterReconnect = () => CheckResourcesVersion(moduleIndex, currentResourcesVersion, onDone);
		Log.Normal("asynCheckResourceVersion start");
		
		
		
		
		resourceVersionChecker.asynCheckResourceVersion("com.lantevan.zombiestorm", moduleIndex, currentResourcesVersion, delegate(TBase tMsg, object param)
		{
			Log.Normal("asynCheckResourceVersion end");
			MainThreadRunner.Run(delegate
			{
				// A reply of any other type reaches onDone as null.
				var versionInfo = tMsg as AssetVersionInfo;
				onDone(versionInfo);
				delegateAfterReconnect = null;
			});
			
			
		}, null
		);
	}
	
	public static void RequestAssetsVersion(Action<AssetVersionInfo> onDone)
	{
		// Sends nothing, and never calls onDone, until Connect has run.
		if(!_enable){return;}
		RequestAssetVersion request = new RequestAssetVersion();
		request.Os = OS.Android;

		_client.sendRequest(0, request, delegate(TBase message, object status)
		                    {
			MainThreadRunner.Run(delegate
			{
				if (CheckServerError(message)) { return; }
				onDone(message as AssetVersionInfo);
			});
		}, null);
	}
	
	/// <summary>
	/// The download runs as a coroutine on MainThreadRunner, so the callbacks run on the main
	/// thread.
	/// </summary>
	public static void DownLoadFile(string URL, Action<byte[]> onDone, Action<float> onProgress = null)
	{
		MainThreadRunner.RunCoroutine(RoutineDownloadFile(URL, onDone, onProgress));
	}
	
	static IEnumerator RoutineDownloadFile(string URL, Action<byte[]> onDone, Action<float> onProgress = null)
	{
		Log.Normal("startDownload:  "+URL);
		WWW www = new WWW(URL);
		while (!www.isDone)
		{
			if (onProgress != null)
			{
				onProgress(www.progress);
			}
			// Resumes once per frame. onProgress is called only while the request is unfinished,
			// so it may never be given the final value.
			yield return true;
		}
		
		Log.Normal("www.error:   "+www.error);
		// Any error gives onDone null instead of the bytes, so callers cannot tell a failed
		// download from one that returned no data.
		if (www.error != null)
		{
         
			onDone(null);
		}
		else
		{
			onDone(www.bytes);
		}
	}
	
	
	
	#endregion
	
	#region action part

	public static void RequestRevive()
	{
    
		// The revive purchase is recorded in analytics before the request is sent, whatever the
		// server answers.
		DataAnalysis.BuyRevive();
		RequestOnRevive request = new RequestOnRevive();
		request.UserId = userId;

		_client.sendRequest(0, request, delegate(TBase message, object status)
		                    {
			MainThreadRunner.Run(delegate
			{
				if (CheckServerError(message))
				{
					return;
				}
				
				
				
			});


		}, null);
	}


	/// <summary>
	/// onDone is called straight from the client callback, without MainThreadRunner or
	/// CheckServerError. A reply of another type arrives as null.
	/// </summary>
	public static void VerifyPurchase(List<VerifyPara> verifyList, Action<ResponseVerifyIAP> onDone)
	{
		RequestVerifyIAP request = new RequestVerifyIAP();
		request.Uid = UserInformation.userID;
		
		request.ParaList = verifyList;
		request.BillingType = BillingType.GOOGLE;
		request.IsBuy = true;


		_client.sendRequest(0, request, delegate(TBase message, object status) { onDone(message as ResponseVerifyIAP); }, null);

	}

	/// <summary>
	/// The same request as VerifyPurchase with IsBuy false marks a consume instead of a buy. Here
	/// the reply goes through the main thread before onDone.
	/// </summary>
	public static void VerifyConsume(List<VerifyPara> verifyList, Action<ResponseVerifyIAP> onDone)
	{
		RequestVerifyIAP request = new RequestVerifyIAP();
		request.Uid = UserInformation.userID;
		request.BillingType = BillingType.GOOGLE;
		request.ParaList = verifyList;
		request.IsBuy = false;

		_client.sendRequest(0, request, delegate(TBase message, object status)
		                    {
			MainThreadRunner.Run(delegate
			{
				
				if (CheckServerError(message))
				{
					return;
				}
				
					onDone(message as ResponseVerifyIAP);
			});
		}, null);
	}
	
	/// <summary>
	/// Uses a separate request type that carries no billing type or IsBuy flag, but expects the
	/// same response type as the other verify calls.
	/// </summary>
	public static void VerifyConsumeAmazon(List<VVerifyAmazon> verifyList, Action<ResponseVerifyIAP> onDone)
	{
		VRequestVerifyAmazonIAB request = new VRequestVerifyAmazonIAB();
		request.Uid = UserInformation.userID;
		request.ParaList = verifyList;

		_client.sendRequest(0, request, delegate(TBase message, object status)
		                    {
			MainThreadRunner.Run(delegate
			{

				if (CheckServerError(message))
				{
					return;
				}
					onDone(message as ResponseVerifyIAP);
			});
			
		}, null);
	}
	
	
	
	
	public static void AddGemsForUpgrade(int amount)
	{
	}
	
	
	/// <summary>
	/// The server's reply is only logged and checked; the local gem count is not changed here.
	/// </summary>
	public static void AddGems(int amount)
	{
		RequestAdd request = new RequestAdd();
		request.UserId = UserInformation.userID;
		request.Amount = amount;

		_client.sendRequest(0, request, delegate(TBase message, object status)
		                    {
			
			Log.Normal("add gems back:  ");
			
			
			MainThreadRunner.Run(delegate
			{
				
				if (CheckServerError(message))
				{
					return;
				}
				
			});
			
			
			
		}, null);

		}


	public static void SetNotification(bool setOn)
	{

		RequestSetNotification request = new RequestSetNotification();
		request.Uid = UserInformation.userID;
		request.Open = setOn;
		
		_client.sendRequest(0, request, delegate(TBase message, object status)
		                    {
			MainThreadRunner.Run(delegate
			{
				
				if (CheckServerError(message))
				{
					return;
				}
				
				
			
				
			});
			
			
			
		}, null);
		}

	#endregion

	#region Query Part
	/// <summary>
	/// The reply is cast directly to SocialLikeResponse, and its URL is opened in the system
	/// browser.
	/// </summary>
	public static void Like(SocialType type)
	{
        SocialLike request = new SocialLike();
		request.Type = type;
		
		_client.sendRequest(0, request, delegate(TBase message, object status)
		                    {
			MainThreadRunner.Run(delegate
			{
				if (CheckServerError(message))
				{
					return;
				}
				SocialLikeResponse result = (SocialLikeResponse)message;

                Application.OpenURL(result.Url);
			});
		}, client);

	}


	public static void GetEventData()
	{
        RequestGetEventState eventRequest = new RequestGetEventState();
		eventRequest.Uid = userId;
		
		_client.sendRequest(0, eventRequest, delegate(TBase message, object status)
		                    {
			MainThreadRunner.Run(delegate
			{
				// Passes an empty timeout callback and false so that no mask is hidden.
				if (CheckServerError(message, delegate
				{
					
				}, false))
				{ return; }
				ResponseEventState eventResponse = (ResponseEventState)message;
				// Copies the server's gem discount and gift count into global state for the UI to
				// read.
				GameGlobal.gemsDiscount = eventResponse.GemsDiscount;
				UserInformation.giftCount = eventResponse.GiftCount;
            });
		}, client);
	}

	public static void ClaimGift(string id)
	{
		RequestOnReceiveGift receive = new RequestOnReceiveGift();
		receive.UserId = userId;
		receive.GiftId = id;

		_client.sendRequest(0, receive, delegate(TBase message, object status)
		                    {
			MainThreadRunner.Run(delegate
			{
				ResponseStatus response = (ResponseStatus)message;
				if (CheckServerError(message))
				{
					return;
				}
			});
		}, client);
	}


	public static void ClaimAllGifts()
	{
        RequestOnReceiveAllGift receive = new RequestOnReceiveAllGift();
		receive.UserId = userId;

		_client.sendRequest(0, receive, delegate(TBase message, object status)
		                    {
			MainThreadRunner.Run(delegate
			{
				if (CheckServerError(message))
				{
					return;
				}
				
				
			});
		}, client);
		}


	/// <summary>
	/// The local task is set to the server's current value, not raised by amount, so local and
	/// server totals stay the same.
	/// </summary>
	public static void SubmitDailyTask(short taskId, int amount)
	{
		RequestUpdateDailyTaskStatus task = new RequestUpdateDailyTaskStatus();
		
		task.TaskID = taskId;
		task.IncValue = amount;
		
		_client.sendRequest(0, task, delegate(TBase message, object status)
		                    {
			MainThreadRunner.Run(delegate
			{
				
				
				if (CheckServerError(message))
				{
					return;
				}
				ResponseUpdateDailyTaskStatus result = (ResponseUpdateDailyTaskStatus)message;
				NoticeAndActivityData.RefreshTaskByID(result.TaskID, result.CurrValue);
			});
			
			
			
		}, client);
		
		}

	#endregion
	
	#region Facebook Part
	
	/// <summary>
	/// Raised only when the player refuses to switch to the save already bound to the account.
	/// </summary>
	public static event System.Action delegateBindAccountCancel;
	
	
	/// <summary>
	/// Binds the current Guid to a social account ID. The reply says whether this is the first bind
	/// and which Guid already owns the ID; when that Guid differs, the player is asked whether to
	/// take over that save.
	/// </summary>
	public static void BindAccount(string id, bool isFacebook, Action delegateCallback)
	{
		String tips = null;
		com.lantevan.logon.BindRequest bindRequest = new com.lantevan.logon.BindRequest();
		bindRequest.BindId = id;
		bindRequest.Guid = GameGlobal.Guid;
		
		if(isFacebook)
		{
			bindRequest.BindType = BindType.Facebook;
		}
		else
		{
			bindRequest.BindType = BindType.GooglePlus;
		}
		
		tips = StaticData.textSettings.HAVE_DATA_TIPS;
		
		_client.sendRequest(0, bindRequest, delegate(TBase message, object status)
		                    {
			MainThreadRunner.Run(delegate
			{
				
				if (CheckServerError(message, null, false))
				{
					return;
				}
				
				com.lantevan.logon.BindResponse response = (com.lantevan.logon.BindResponse)message;
				
				
				// A first bind marks the account as bound, adds the bind bonus gems and clears the
				// other provider's login flag.
				if (response.FirstBind)
				{
					UserInformation.hasBinded = true;
					UserInformation.diamond += ConstantData.bindGems;
					
					if (isFacebook)
					{ 
						if(NetWorkData.googleLogin == 1)
						{
							GooglePlusManager.Logout();
							NetWorkData.googleLogin = 0;
						}
						
					}
					else
					{						
						if(NetWorkData.facebookLogin == 1)
						{
							NetWorkData.facebookLogin = 0;
						}
						
					}
					
					TipsWordsView.GetInstance().Show(StaticData.textSettings.GET_BIND_GEMS, TipsColor.Golden);
				}
				
				NetWorkMask.Hide();

                Log.Normal("bind guid == gameglobal guid:  "+ (response.Guid == GameGlobal.Guid) +"    id : "+response.Guid);
				
				// A different non-null Guid means the social ID is already tied to another save.
				if ((response.Guid) != null && response.Guid != GameGlobal.Guid)
				{
					ConfirmWindow.GetInstance().ShowOptionalWindow(tips
					                                               , delegate
					                                               {
						// Taking over switches local identity to the server's Guid and Uid; the
						// rest of the state stays as it is until it is next loaded.
						GameGlobal.Guid = response.Guid;
						userId = response.Uid;
						
						
						
						
						
						if (isFacebook)
						{
							
						}
						else
						{
							// The player ID to Guid mapping is added once per player ID and also
							// saved as text, for example "p7,g1".
							if(!GameGlobal.dictionaryGoogleToGuid.ContainsKey(PlusPlugin.playerID))
							{
								GameGlobal.dictionaryGoogleToGuid.Add(PlusPlugin.playerID, GameGlobal.Guid);
								
								
								StorageManager.SaveGoogleID(PlusPlugin.playerID + "," + GameGlobal.Guid);
								
								
							}
							
							if(delegateCallback != null)
							{
								delegateCallback();
							}
							
							if(NetWorkData.facebookLogin == 1)
							{
								NetWorkData.facebookLogin = 0;
							}
						}
						

						
						
					}, delegate
					                                               {
						// Declining clears the login flag of the provider just tried, and for the
						// non-Facebook path also logs out, before raising the cancel event.
						if (isFacebook)
						{
							
							if(NetWorkData.facebookLogin == 1)
							{
								NetWorkData.facebookLogin = 0;
							}
							
						}
						else
						{
							if(NetWorkData.googleLogin == 1)
							{
								NetWorkData.googleLogin = 0;
								
								GooglePlusManager.Logout();
							}
						}
						
						
						if (delegateBindAccountCancel != null)
						{
							delegateBindAccountCancel();
						}
					}, null);
					
					
				}
				else
				{
					// The Guid matches or none was returned: a Facebook bind syncs friends before
					// calling back, and the other path calls back at once and records the mapping.
					if(isFacebook)
					{
						UpdateFBFriends(delegate{
							if(delegateCallback != null)
							{
								delegateCallback();
							}
						});							
					}
					else
					{
						if(delegateCallback != null)
						{
							delegateCallback();
						}
					}

					
					
					if(!isFacebook)
					{
						if(!GameGlobal.dictionaryGoogleToGuid.ContainsKey(PlusPlugin.playerID))
						{
							GameGlobal.dictionaryGoogleToGuid.Add(PlusPlugin.playerID, GameGlobal.Guid);
							
							
							StorageManager.SaveGoogleID(PlusPlugin.playerID + "," + GameGlobal.Guid);
						}
					}
				}
				
				Log.Normal("bind guid:  "+ GameGlobal.Guid);
			});
		}, client);
	}
	
	
	#endregion
	
	#region UpdateName

	
	/// <summary>
	/// Sent with sendInfo, so no reply is expected. Unlike UpdateFBFriends, it also sends
	/// nicknames.
	/// </summary>
	public static void UpdateFacebookFriends()
	{
        RequestUpdateFBFriends req = new RequestUpdateFBFriends();
		req.FbIDs = NetWorkData.UpdateFBFriends.FbIDs;
		req.ImageUrls = NetWorkData.UpdateFBFriends.ImageUrls;
		req.NickNames = NetWorkData.UpdateFBFriends.NickNames;		
		
		client.sendInfo(0, req);
	}

	/// <summary>
	/// Sends friend IDs and image URLs only, and runs callBack after the reply.
	/// </summary>
	public static void UpdateFBFriends(System.Action callBack)
	{
		RequestUpdateFBFriends req = new RequestUpdateFBFriends();
		req.FbIDs = NetWorkData.UpdateFBFriends.FbIDs;
		req.ImageUrls = NetWorkData.UpdateFBFriends.ImageUrls;

		client.sendRequest(0, req, delegate(TBase message, object status)
		                   {
            MainThreadRunner.Run(delegate
                                 {
                if (CheckServerError(message, null, false))
                {
                    return;
                }
                
                if (callBack != null)
                {
                    callBack();
                }
            });
        }, client);
    }
    
    /// <summary>
    /// callBack is called without a null check, so it must not be null. index is cast to byte, so
    /// only values from 0 to 255 keep their value.
    /// </summary>
    public static void UpdateName(string name, int index, Action callBack)
    {
        RequestUpdateName request = new RequestUpdateName();
        request.Name = name;
        request.UserId = userId;
        request.AvatarId = (byte)index;

        _client.sendRequest(0, request, delegate(TBase message, object status)
                            {
            MainThreadRunner.Run(delegate
                                 {
                if (CheckServerError(message))
                {
                    return;
                }
                callBack();

            });
        }, null);
		
    }
    
    #endregion 	
    
    #region Gun & Dollar
    
    public static void EquipeGun(int gunId, bool isMain)
    {
        RequestEquipGun equip = new RequestEquipGun();
        equip.GunId = gunId;
        equip.IsMainWeapon = isMain;
        _client.sendRequest(0, equip, delegate(TBase message, object status)
                            {
            MainThreadRunner.Run(delegate
                                 {
                if (CheckServerError(message))
                {
                    return;
                }
                
                
                
            });
        }, null);
		
    }
    
    
    #endregion






	#region Initial Data
	
	/// <summary>
	/// 0 until Login succeeds, and replaced when a bind takeover is confirmed. Most requests send
	/// it, and UpdateWP sends nothing while it is 0.
	/// </summary>
	private static int userId;
	
	/// <summary>
	/// Loads the local save synchronously and then calls back at once; there is no server round
	/// trip here.
	/// </summary>
	public static void InitialGameData(Action delegateInitCallback, bool needShowMask = false)
	{
		GetUserData();
		
		if (delegateInitCallback != null)
		{
			delegateInitCallback();
		}
	}
	
	
	public static void GetUserData()
	{
		string dataString = PlayerPrefs.GetString(NetworkCenter.USER_DATA, string.Empty);
		ResponseUserInit init = new ResponseUserInit();
		// With no save, a default message is used, so the data classes get its default fields.
		if (dataString != string.Empty)
		{
			init = (ResponseUserInit) GetMsgByString(dataString, 0x3ef);			
		}
		
		MissionData.initialMainMissionData(init.MissionInfo);
		
		NoticeAndActivityData.dailyTaskList = init.DailyTaskList;
		
		UserInformation.initialUserData(init.UserInfo);
		// Copies the login user ID, so it only holds a real ID when called after Login.
		UserInformation.userID = userId;

		hasInitialed=true;
	}
	
	/// <summary>
	/// Writes the current game state to PlayerPrefs. With needUpload it also sends a copy to the
	/// web cache in the background.
	/// </summary>
	public static void SaveData(bool needUpload = false)
	{
        if (GameGlobal.isTest)
		{
			return;
		}
				
		// Until GetUserData has run, the in-memory state may not be loaded, and writing it would
		// overwrite the stored save.
		if(!hasInitialed)
		{
			return;
		}
		
		ResponseUserInit init = new ResponseUserInit();
		UserInfo info = new UserInfo();
        info.NickName = UserInformation.nickName;
        info.MainWeaponId = UserInformation.mainGunId;
		info.SecondaryWeaponId = UserInformation.secondaryGunId;
		// These byte casts only keep values from 0 to 255; for example, a level of 300 would be
		// stored as 44.
		info.WarPoint = (byte)UserInformation.warPoint;
		info.Tutorial = (short)TutorialsControler.GetCurrentStep();
		UserStatus status = new UserStatus();
		status.Coins = UserInformation.coins;
		status.Diamonds = UserInformation.diamond;
		info.ResourceData = status;
		info.Level = (byte)UserInformation.level;
		info.Exp = UserInformation.experience;
		info.CurrLevelGainedExp = UserInformation.currLevelExp;
		info.LastLoginDay = UserInformation.lastLoginDay;
		info.CurrentDay = (byte)UserInformation.logonDay;
		info.PayPoint = UserInformation.payPoint;
		info.HasReceived = UserInformation.hasGetBonus;
		info.Devices = UserInformation.deviceList;
		info.Guns = UserInformation.gunList;
		info.WpRefreshTime = (int)UserInformation.wpRefreshTime;
		info.AchievementList = UserInformation.achievementList;

		MissionProInfo mission = new MissionProInfo();
		mission.MissionsData = MissionData.missionInfo;
		mission.UnlockRegion = MissionData.unlockRegion;
			
		init.UserInfo = info;
		init.MissionInfo = mission;
		init.GiftList = NoticeAndActivityData.giftList;
		init.DailyTaskList = NoticeAndActivityData.dailyTaskList;
		
		
		// The save holds user info, missions, gifts and daily tasks; GetUserData reads back only
		// the missions, daily tasks and user info.
		PlayerPrefs.SetString(NetworkCenter.USER_DATA, GetStringByMsg(init));
		
		PlayerPrefs.Save();
		
		
		if (needUpload)
		{
			// asynSaveTMsg adds the Guid again, so Guid "g1" gives the key "g1.user.g1".
			asynSaveTMsg(init, "user." + GameGlobal.Guid);
		}
		
	}
	#endregion

	/// <summary>
	/// Reconnect chain used by the disconnect handler: connect, log in, load local data, replay the
	/// pending action, then run any pending download callback.
	/// </summary>
	public static void ConnectServerAndLogin()
	{
		ConnectServer(delegate
		              {
			_connectCount = 0;
			Debug.Log("Login...");

			// false for needReconnectCallback keeps Login from replacing or clearing the pending
			// action, so it survives until it is replayed below.
			Login(delegate
			{

				InitialGameData(delegate
				                {
					

					if (delegateAfterReconnect != null)
					{
						delegateAfterReconnect();
						delegateAfterReconnect = null;
					}
					
					
					
					Debug.Log("Login success...");

					Log.Normal("DynamicResources.downloadCallBack!=null=="+(DynamicResources.downloadCallBack!=null));
					
					if(DynamicResources.downloadCallBack!=null)
					{
						
						DynamicResources.downloadCallBack();
						
					}
				});
				
				
			}, false, false, false);
		});
		
	}
	
	#region Helper
	/// <summary>
	/// True only when a client exists but is not connected. A missing client counts as no error.
	/// </summary>
	public static bool CheckNetWorkConnectError()
	{
		if (_client == null)
		{
			return false;
		}
		
		if (_client != null && _client.hasConnected())
		{
			return false;
		}
		
		return true;
	}
	
	/// <summary>
	/// Waits one second before each retry. Attempts 1 to 3 reconnect in any scene, and later
	/// attempts only in battle; for example, a fourth attempt on the home screen does nothing.
	/// </summary>
	static IEnumerator ReConnectCorutine(System.Action callBack)
	{
		if (!_client.hasConnected())
		{
			
			yield return new WaitForSeconds(1);
			_connectCount += 1;
			
			if (_connectCount <= 3)
			{
				ConnectServer(callBack);
				
				
			}
			else if (LoadingView.currentScene == SceneType.Battle)
			{
				
				ConnectServer(callBack);
				
				
			}
			
		}
	}

	/// <summary>
	/// Returns false for every input, so each caller's early return is never taken and every reply
	/// goes on to the code after it.
	/// </summary>
	private static bool CheckServerError(TBase message, System.Action timeOutCallBack = null, bool needHideMask = true)
	{
		return false;
	}

	/// <summary>
	/// Sorts a reply into error or success. Successful resource updates are applied to
	/// UserInformation along the way, and the mask is hidden first when needHideMask is set.
	/// </summary>
	private static bool IsServerError(TBase message, System.Action timeOutCallBack = null, bool needHideMask = true)
	{
		Log.Normal("Check Response:" + message);

		if (needHideMask)
		{
			NetWorkMask.Hide();
		}

		bool isError = false;

		// A null reply is treated as a timeout: a reconnect is started, timeOutCallBack runs only
		// after it connects, and true is returned.
		if (message == null)
		{
			Debug.LogError("message null!");
			ConnectServer(delegate
			{
				if (timeOutCallBack != null)
				{
					timeOutCallBack();
				}
			});
			return true;
		}

		if (message is ServerException)
		{
			isError = true;
		}
		else if (message is ResponseWithStatus)
		{
			ResponseWithStatus response = (ResponseWithStatus)message;
			// A successful status reply carries the player's new resources, which are applied
			// before returning false.
			if (response.Result)
			{
				UserInformation.SetResource(response.Status);
			}
			else
			{
				isError = true;
			}
		}
		else if (message is UserStatus)
		{
			UserInformation.SetResource((UserStatus)message);
		}
		else if (message is ResponseStatus)
		{
			ResponseStatus responseStatus = (ResponseStatus)message;
			// Any nonzero return code counts as an error.
			if (responseStatus.RetCode != 0)
			{
				isError = true;
			}
		}

		return isError;
	}
	#endregion
	
	/// <summary>
	/// Leaves _enable set, so a later Connect reconnects the same client without registering
	/// handlers again.
	/// </summary>
	public static void DisConnect()
	{
		if (_client != null)
		{
			_client.disconnect();
		}
	}
	
	#region Account part
	
	private static Action _delegateAfterReconnect;
	
	/// <summary>
	/// Logs in with the local Guid. With needReconnectCallback, a retry of this call is stored
	/// first, so a drop before the reply makes the reconnect chain repeat it.
	/// </summary>
	public static void Login(System.Action delegateLoginCallback = null, bool needShowMask = true, bool needLogonFacebook = false, bool needReconnectCallback=true)
	{
		if(needReconnectCallback)
		{
			// The stored retry calls Login with needReconnectCallback at its default of true, so
			// it stores a retry of its own again.
			delegateAfterReconnect = () => Login(delegateLoginCallback, needShowMask, needLogonFacebook);
		}
		
		LogonRequest request = new LogonRequest();
		request.Guid = GameGlobal.Guid;

		Log.Normal("login guid:  "+request.Guid);

		request.GcmRegID = GameGlobal.gcmRegisterID;
		request.Version = "1.0.0";
		

		client.sendRequest(0, request, delegate(TBase message, object status)
		                    {
			// No reply at all: a window is shown, and both of its choices retry the login on the
			// main thread.
			if (message == null)
			{
				MainThreadRunner.Run(delegate
				                     {
				ConfirmWindow.GetInstance().ShowOptionalWindow(StaticData.textSettings.NETWORK_ERROR, delegate
				                                               {
					MainThreadRunner.Run(delegate
					                     {
						Login(delegateLoginCallback, needShowMask, needLogonFacebook);
					});
				}, delegate
				                                               {
					MainThreadRunner.Run(delegate
					                     {
						Login(delegateLoginCallback, needShowMask, needLogonFacebook);
					});
				}, null);
				});
				return;
			}
			
			// A login that did not set the retry leaves the one it found, so that a reconnect's
			// login hands it on.
			if(needReconnectCallback)
			{
				delegateAfterReconnect = null;
			}

			MainThreadRunner.Run(delegate
                                {
				// The client was passed as the request's state argument, and it comes back here as
				// status.
				IClient temp = (IClient)status;
				LogonResponse response = (LogonResponse)message;
				
				// A Uid of 0 means the login did not produce an account; the call retries unless
				// the server asked for an update.
				if (response == null || response.Uid == 0)
				{
					if (needShowMask)
					{
						NetWorkMask.Hide();
					}
					
					if(!response.NeedUpdate)
					{
						Login(delegateLoginCallback, needShowMask, needLogonFacebook);						
					}
					
					return;
				}
				
				
				// Tags the client with the account ID before the update check, so the ID is set in
				// both branches.
				temp.setUserID((uint)response.Uid);

				if (response.NeedUpdate)
				{
					
					Log.Warn("need update");
					NetWorkMask.Hide();

					// Confirming goes back to the bootstrap scene; delegateLoginCallback is not
					// called on this path.
					ConfirmWindow.GetInstance().ShowConfirmWindow(StaticData.textSettings.NEW_VERSION_TEXT, delegate
					{
						LoadingView.LoadLevelAsync(SceneType.BootStrap, null);
					});
					
				}
				else
				{
					userId = response.Uid;



					if (delegateLoginCallback != null)
					{
						delegateLoginCallback();
					}
				}
			});
			
			}, client);
	}
	
	#endregion

	#region User Info
	
	/// <summary>
	/// Stamps the current userId onto the caller's object and sends it without waiting for a reply.
	/// </summary>
	public static void UpdateUserInfo(com.lantevan.userinfo.InfoUserInfoUpdate updateInfo)
	{
		updateInfo.UserId = userId;
		client.sendInfo(0, updateInfo);
	}
	
	#endregion


	#region GunLevel
	
	/// <summary>
	/// isCoins picks coins or gems as the currency for the upgrade; proIndex picks which property
	/// to upgrade.
	/// </summary>
	public static void UpgradeGunLevel(int id, byte proIndex, bool isCoins)
	{
		com.lantevan.gun.RequestUpgradeGun request = new com.lantevan.gun.RequestUpgradeGun();
		request.GunId = id;
        request.UserId = userId;
        request.ProIndex = proIndex;

        request.IsCoinsBuy = isCoins;

        _client.sendRequest(0, request, delegate(TBase message, object status)
		                    {
			MainThreadRunner.Run(delegate
			{
				
				if (CheckServerError(message))
				{
					return;
				}
			});
		}, null);

		}




    #endregion

	#region Equipment
	
	public static void BuyGun(int id)
	{
		com.lantevan.gun.RequestBuyGun request = new RequestBuyGun();
		request.GunId = id;
		request.UserId = userId;

		_client.sendRequest(0, request, delegate(TBase message, object status)
		                    {
			MainThreadRunner.Run(delegate
			{
				
				if (CheckServerError(message))
				{
					return;
				}
			});
		}, null);
	}
	
	#endregion
	
	#region Device
	
	public static void UpgradeDevice(int deviceId)
	{
		RequestUpgradeDevice request = new RequestUpgradeDevice();
		request.UserId = userId;
		request.DeviceId = deviceId;

		_client.sendRequest(0, request, delegate(TBase message, object status)
		                    {
			MainThreadRunner.Run(delegate
			{
				
				if (CheckServerError(message))
				{
					return;
				}
			});
		}, null);
	}
	
	
	public static void ProduceDevice(int deviceId)
	{
		RequestProduceDevice request = new RequestProduceDevice();
		request.DeviceId = deviceId;
		request.UserId = userId;

		_client.sendRequest(0, request, delegate(TBase message, object status)
		                    {
			MainThreadRunner.Run(delegate
			{
				
				if (CheckServerError(message))
				{
					return;
				}
			});
		}, null);
	}

	public static void CancelDevice(int deviceId){}

	public static void SpeedDevice(int deviceId){}



	#endregion
	
	#region achievement
	public static void GetMissionData()
	{
		RequestGetMissionData request = new RequestGetMissionData();
		request.UserId = userId;

		_client.sendRequest(0, request, delegate(TBase message, object status)
		                    {
			MainThreadRunner.Run(delegate
			{
				
				if (CheckServerError(message))
				{
					return;
				}
				
				MissionProInfo info = (MissionProInfo)message;
				MissionData.initialMainMissionData(info);
			});
		}, null);
	}

	public static void RequestGetTaskReward(int taskId){

		RequestGetTaskReward request = new RequestGetTaskReward();
		request.Uid = userId;
		// taskId is cast to byte, so only values from 0 to 255 keep their value.
		request.TaskID = (byte)taskId;

		_client.sendRequest(0, request, delegate (TBase message, object status)
		                    {
			MainThreadRunner.Run(delegate
			{
				
				if (CheckServerError(message))
				{
					return;
				}
			});
		}, null);
	}
	
	
	public static void UpdateWP(UpdateWPType type)
	{
		// Sends nothing before login, while userId is still 0.
		if (userId == 0){ return;}

		RequestUpdateWP request = new RequestUpdateWP();
		request.UserId = userId;
		request.OperationType = type;

		_client.sendRequest(0, request, delegate(TBase message, object status)
		                    {
			MainThreadRunner.Run(delegate
			{
				// A failed status reply ends the callback before the general check.
				if (message is ResponseWithStatus && !((ResponseWithStatus)message).Result)
				{
					return;
				}

				
				if (CheckServerError(message))
				{
					return;
				}
			});
		}, null);
		}


	#endregion
	
	#region Battle
	
	public static void RequestGoBattle(int taskID)
	{
        RequestBeginBattle request = new RequestBeginBattle();
		request.UserId = userId;
		request.TaskId = taskID;

		_client.sendRequest(0, request, delegate(TBase message, object status)
		                    {
			MainThreadRunner.Run(delegate
			{
				
				if (CheckServerError(message))
				{
					return;
				}
				
				// The reply is cast only to check its type; a mismatch is logged instead of
				// breaking the main-thread callback.
				try
				{
					ResponseUpdateWP result = (ResponseUpdateWP)message;
				}
				catch (Exception ex)
				{
					UnityEngine.Debug.LogException(ex);
				}
			});
		}, null);
	}
	
	public static void RequestWinBattle(int taskId, bool isWin, FinishRequestData data)
	{
		RequestFinishBattle request = new RequestFinishBattle();
		request.UserId = userId;
		request.TaskId = taskId;
		request.IsSuccess = isWin;
		request.FinishData = data;

		_client.sendRequest(0, request, delegate(TBase message, object status)
		                    {
			MainThreadRunner.Run(delegate
			{
				
				// The empty callback means a timeout reconnect has nothing else to do afterwards.
				if (CheckServerError(message,delegate{}))
				{
					return;
				}
			});
		}, null);
	}
	
	#endregion
	
	
	/// <summary>
	/// Blocking read of a semicolon-separated list whose first four fields, in order, become the
	/// video networks' percentages. Fewer fields, a parse error or a failed read is only logged,
	/// and values already assigned stay as they are.
	/// </summary>
	private static void GetAdRate()
	{
		try
		{
			byte[] data = webCache.webGet(baseUrl, "a.b.c", "ad");
			string s = System.Text.Encoding.Default.GetString(data);
			
			string[] adpercent = s.Split(new char[] { ';' });
			
			
			
			VideoControl.vunglePercent = float.Parse (adpercent[0]);
			VideoControl.adcolonyPercent = float.Parse (adpercent[1]);
			VideoControl.applovinPercent = float.Parse (adpercent[2]);
			VideoControl.inmobiPercent = float.Parse (adpercent[3]);
			
			Debug.LogError("adconlony:" + VideoControl.adcolonyPercent + "applovin:" + VideoControl.applovinPercent + "inmobi:" + VideoControl.inmobiPercent);
			
			
		} 
		catch (Exception e1)
		{
			Debug.LogError("exception: "+e1);
			
			
		}
	}
	
	#region offerwall
	
	
	
	public static void OfferwallComplete(OfferwallType type, int amount, string spId)
	{
		// One offerwall type pays coins and every other type pays diamonds; both paths then add
		// one to the offerwall daily task.
		if (type == OfferwallType.Tapjoy)
		{
			UserInformation.AddResource(CommodityType.Coin, amount);
		}
		else
		{
			UserInformation.AddResource(CommodityType.Diamond, amount);
		}

		NoticeAndActivityData.RefreshTaskByAddOne(TaskType.Offerwall);
		HomeUIController.RefreshDailyTask();
	}
	
	
	
	#endregion
	
	#region Planet view

	public static void WatchVideoComplete(VideoType type)
	{
		
		MainThreadRunner.RunCoroutine(WatchVideoCoroutine());

	}

	/// <summary>
	/// After a one-second wait, adds one to the watch-video task and one war point, then refreshes
	/// the daily task UI.
	/// </summary>
	static IEnumerator WatchVideoCoroutine()
	{
		yield return new WaitForSeconds(1f);
		
		NoticeAndActivityData.RefreshTaskByAddOne(TaskType.WatchVideo);
		UserInformation.warPoint += 1;

		HomeUIController.RefreshDailyTask();
	}

	#endregion
}
