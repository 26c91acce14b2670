/*
 * Checks the server for updates to three asset groups and downloads the changed asset bundles.
 * Each public CheckAndDownload method loads the stored version through
 * StorageManager.LoadAssetsVersion and stores it in a static field. It then asks
 * NetworkCenter.CheckResourcesVersion with group 0, 1 or 2, and offers a retry dialog when no info
 * comes back. A non-empty AssetMap goes to CheckWifiAndDownload, which may ask first on mobile
 * data. StartDownLoadAssets then runs RoutineDownLoadAssets as a coroutine, fetching entries one
 * at a time and updating DownloadWindow. The shared statics downLoadKeys and isDownloading track
 * progress across that routine.
 */
using System.Collections;
using System.Collections.Generic;
using System;

using UnityEngine;
using Lantevan.common;
using LitJson;

public class DynamicResources
{
	/// <summary>
	/// Group indices; the check methods pass the same values 0, 1 and 2 as literals to
	/// CheckResourcesVersion.
	/// </summary>
	private const int USA_ASSETS = 0;
	private const int RUSSIA_ASSETS = 1;
	private const int HALLOWEEN_ASSETS = 2;
	public static int localAssetsVersion = 0;
	/// <summary>
	/// Each per-group version is overwritten with the stored version as soon as its check method
	/// loads it.
	/// </summary>
	public static int localUSAAssetsVersion = 1;
	public static int localRussiaAssetsVersion= 1;
	public static int loaclHalloweenAssetsVersion = 1;
	private static AndroidJavaClass _alarm;

	/// <summary>
	/// Keys already fetched by RoutineDownLoadAssets, which skips them and clears the list only
	/// after every entry is handled.
	/// </summary>
	public static List<string> downLoadKeys = new List<string> ();
	/// <summary>
	/// The size argument is the summed Size divided by 1000 with two decimals, the same figure the
	/// dialogs label as MB.
	/// </summary>
	private static string getTips(string name, string size){
		return StaticData.textSettings.NEW_ASSETS_LEFT_TIPS + name + StaticData.textSettings.NEW_ASSETS_MIDDLE_TIPS + size.ToString() + StaticData.textSettings.NEW_ASSETS_RIGHT_TIPS;
	}
	// URL为文件的完整路径地址
	private static string GetFileNameFromURL(string URL)
	{
		//从URL中分离出文件	
		int CutOffPos = URL.LastIndexOf('/');
		return URL.Substring(CutOffPos + 1, URL.Length - CutOffPos - 1);
		
	}

	/// <summary>
	/// Confirming reruns the given check; the cancel choice takes no action, so the flow stops
	/// there.
	/// </summary>
	private static void ShowCheckVersionFailedDialog(Action retry)
	{
		ConfirmWindow.GetInstance ().ShowOptionalWindow (StaticData.textSettings.VERSION_CHECK_FAILED, () => {
			retry();
		}, () => {
			
		});
	}

	/// <summary>
	/// Built on first use, so the Java class is only created when the mobile-data decline path
	/// calls it.
	/// </summary>
	private static AndroidJavaClass alarm{
		get{
			if (_alarm == null) {
				_alarm = new AndroidJavaClass("com.lantevan.notification.CheckWifi");
			}
			return _alarm;
		}
	}

	/// <summary>
	/// Returns true when the download started at once and false when the user was asked first.
	/// Example: entry sizes 1500 and 2500 show "4.00MB?". Declining starts the Java Wi-Fi check and
	/// quits the app.
	/// </summary>
	private static bool CheckWifiAndDownload(AssetVersionInfo info, string tipsString, Action<string> onStartDownload, Action onDone){
		NetworkReachability result = Application.internetReachability;   
		if(result == NetworkReachability.ReachableViaCarrierDataNetwork){//移动数据网络连接
			
			float assetsSize = 0.0f;
			
			foreach (string key in info.AssetMap.Keys)
			{
				assetsSize += info.AssetMap[key].Size;
			}
			
			ConfirmWindow.GetInstance().ShowOptionalWindow(StaticData.textSettings.DOWNLOAD_TIPS + (assetsSize/1000.0f).ToString("F2") + "MB?",
				() => {
					StartDownLoadAssets(info, onStartDownload, onDone);
				},
				() => {
					alarm.CallStatic("startCheckWifi");
					Application.Quit();
				});
			
			return false;

		}else{
			StartDownLoadAssets(info, onStartDownload, onDone);
			return true;
		}


	}


	/// <summary>
	/// Checks group 1. Unlike the other groups, completion also sets
	/// PlayerPrefControler.assetVersion to 1 and saves prefs. An empty AssetMap calls onDone at
	/// once.
	/// </summary>
	public static void CheckAndDownloadRussiaAsset(Action<string> onStartDownload, Action onDone){
		StorageManager.LoadAssetsVersion (
			(version) => {
				Log.Normal("localassetversion:  " +localRussiaAssetsVersion);
				Log.Normal("version:  " + version);
				localRussiaAssetsVersion = version;
				NetworkCenter.CheckResourcesVersion(1, version, (info) => {
					// Hides the network mask before branching, so it goes away on both null and
					// valid results.
					NetWorkMask.Hide();
					if(info == null)
					{
						Debug.LogError("AssetVersionInfo is null!");
						// The retry reruns the whole method, reloading the stored version first.
						ShowCheckVersionFailedDialog(() => CheckAndDownloadRussiaAsset(onStartDownload, onDone));
					}
					else
					{
						Log.Normal("info.AssetMap.Count:   "+ info.AssetMap.Count);
						if (info.AssetMap.Count > 0)
						{
							
							float assetsSize = 0.0f;
							
							foreach (string key in info.AssetMap.Keys)
							{
								assetsSize += info.AssetMap[key].Size;
							}
							
							
							CheckWifiAndDownload(info, getTips("Russia", (assetsSize / 1000.0f).ToString ("F2")), onStartDownload, (() => {
								onDone.Invoke();
								PlayerPrefControler.assetVersion = 1;
								Debug.Log ("Download finsh!");
								PlayerPrefControler.SavePrefs ();
								DataAnalysis.CheckDownLoad("Russia", "Finish");
							}));
							// Logged right after CheckWifiAndDownload returns, so it is recorded
							// even while the mobile-data dialog is still waiting.
							DataAnalysis.CheckDownLoad("Russia", "Begin");
						}
						else
						{		
							onDone.Invoke();
						}
					}
					
				});
			}, ResourceType.Russia);



	}

	/// <summary>
	/// Checks group 2 with the same flow as the Russia check, without the prefs update.
	/// </summary>
	public static void CheckAndDownHalloweenAssets(Action<string> onStartDownload, Action onDone){

		StorageManager.LoadAssetsVersion (
			(version) => {
				Log.Normal("localassetversion:  " + loaclHalloweenAssetsVersion);
				Log.Normal("version:  " + version);
				loaclHalloweenAssetsVersion = version;
				NetworkCenter.CheckResourcesVersion(2, version, (info) => {
					NetWorkMask.Hide();
					if(info == null)
					{
						Debug.LogError("AssetVersionInfo is null!");
						ShowCheckVersionFailedDialog(() => CheckAndDownHalloweenAssets(onStartDownload, onDone));
					}
					else
					{
						if (info.AssetMap.Count > 0)
						{
							
							float assetsSize = 0.0f;
							
							foreach (string key in info.AssetMap.Keys)
							{
								assetsSize += info.AssetMap[key].Size;
							}
							
							CheckWifiAndDownload(info, getTips("Halloween", (assetsSize / 1000.0f).ToString ("F2")), onStartDownload, (() => {
								onDone.Invoke();
								DataAnalysis.CheckDownLoad("Halloween", "Finish");
							}));
							DataAnalysis.CheckDownLoad("Halloween", "Begin");
						}
						else
						{		
							onDone.Invoke();
						}
					}
					
				});
			}, ResourceType.Halloween);


	}

	/// <summary>
	/// Checks group 0; unlike the other two, it neither hides NetWorkMask nor writes logs.
	/// </summary>
	public static void CheckAndDownloadUSAAsset(Action<string> onStartDownload, Action onDone)
	{
		StorageManager.LoadAssetsVersion (
			(version) => {
				localUSAAssetsVersion = version;
				NetworkCenter.CheckResourcesVersion(0, version, (info) => {
					if(info == null)
					{
						
						ShowCheckVersionFailedDialog(() => CheckAndDownloadUSAAsset(onStartDownload, onDone));
					}
					else
					{
						if (info.AssetMap.Count > 0)
						{
							
							float assetsSize = 0.0f;
							
							foreach (string key in info.AssetMap.Keys)
							{
								assetsSize += info.AssetMap[key].Size;
							}
							
							CheckWifiAndDownload(info, getTips("USA", (assetsSize / 1000.0f).ToString ("F2")), onStartDownload, (() => {
								onDone.Invoke();
								DataAnalysis.CheckDownLoad("USA", "Finish");
							}));
							DataAnalysis.CheckDownLoad("USA", "Begin");
						}
						else
						{		
							onDone.Invoke();
						}
					}
					
				});
			}, ResourceType.USA);
	}

	/// <summary>
	/// Runs the download through MainThreadRunner as a Unity coroutine, so waiting yields frames
	/// instead of blocking.
	/// </summary>
	private static void StartDownLoadAssets(AssetVersionInfo info, Action<string> onStartDownload, Action onDone)
	{
		MainThreadRunner.RunCoroutine(RoutineDownLoadAssets(info, onStartDownload, onDone));
	}



	private static void ShowDialogDownloadFailed(AssetBean assetBean, Action onDone)
	{
	}
	

	/// <summary>
	/// Non-null bytes are saved under the URL's file name, then onDone runs. A null result goes to
	/// ShowDialogDownloadFailed instead of onDone. Byte progress is passed straight to onProgress.
	/// </summary>
	private static void DownLoadAssetBean(AssetBean assetBean, Action onDone, Action<float> onProgress)
	{
		Log.Error("====download asset===");
		NetworkCenter.DownLoadFile(assetBean.URL, (binary) => {
			if (binary != null)
			{
				StorageManager.SaveAssetBundle(binary, GetFileNameFromURL(assetBean.URL));
				onDone();
			}
			else
			{
				ShowDialogDownloadFailed(assetBean, onDone);
			}
		}, onProgress);
	}

	/// <summary>
	/// True from the start of RoutineDownLoadAssets until every entry is processed and onDone has
	/// returned.
	/// </summary>
	public static bool isDownloading = false;
	public static Action downloadCallBack = null;
	private static IEnumerator RoutineDownLoadAssets(AssetVersionInfo assetVersions, Action<string> onStartDownload, Action onDone)
	{
		isDownloading = true;
		Debug.LogError("RoutineDownLoadAssets");
		// The total excludes keys starting with "-"; it is only used for the MB label.
		float assetsSize = 0.0f;
		foreach (string key in assetVersions.AssetMap.Keys)
		{
			Log.Error ("key:  " + key);
			if (key.StartsWith("-")) {
					continue;
			}else{
				assetsSize += assetVersions.AssetMap[key].Size;
			}


			
		}


		// Counting starts from keys already in downLoadKeys, so finished entries keep their share
		// of the bar.
		int downLoadCount = downLoadKeys .Count;
		foreach (string key in assetVersions.AssetMap.Keys)
		{



			if (key.StartsWith("-")) {
				continue;
			}




			// Each entry gets one band of the bar: with 4 entries and 1 done, this download spans
			// 0.25 to 0.5.
			float startProgress = ((float) downLoadCount) / assetVersions.AssetMap.Count;
			float max = ((float) (downLoadCount+1)) /assetVersions.AssetMap.Count;
			
			bool gotRet = false;
			
			// update the current downloading tips
			onStartDownload(key);

			AssetBean assetBean = assetVersions.AssetMap[key];
			if (!downLoadKeys.Contains(key)) {
				DownLoadAssetBean(assetBean, () => { gotRet = true; }, (progress) => {
					// Example: in band 0.25–0.5 at half progress, prog is 0.375. Capped below 1,
					// it maps to window progress 0.8 + 0.375/5 = 0.875. With assetsSize 4000 the
					// label is "1.50/4.00MB".
					float prog = startProgress + (max - startProgress) * progress;
					if (prog >= 1) prog = 0.99f;

					DownloadWindow.GetInstance().SetProgress(0.8f + prog / 5,  (assetsSize * prog / 1000.0f).ToString("F2") + "/"+ (assetsSize / 1000.0f).ToString ("F2") + "MB");
				});
				// Polls every 0.1 s until the completion callback sets the captured flag.
				while (!gotRet)
				{
					yield return new WaitForSeconds(0.1f);
				}
				downLoadCount ++;
				downLoadKeys.Add(key);
			}
		}
		// The shared list is reset before onDone runs, but isDownloading stays true until onDone
		// returns.
		downLoadCount = 0;
		downLoadKeys.Clear ();
		onDone();
		isDownloading = false;
		downloadCallBack = null;
		yield break;
	}



	/// <summary>
	/// Waits on the async bundle request, then hands the resulting bundle to onDone.
	/// </summary>
	private static IEnumerator RoutineCreateAssetBundleFromMemory(byte[] binary, Action<AssetBundle> onDone)
	{
		AssetBundleCreateRequest req = AssetBundle.CreateFromMemory(binary);
		yield return req;
		onDone(req.assetBundle);
	}
}
