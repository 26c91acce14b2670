/*
 * Checks the app version with the server and may show an update prompt, and runs coroutines that
 * wait for the Russia or USA resource download and then save that asset version. The version check
 * calls onDone on every path, either at once or after the player picks either option in the
 * confirm window. The resource coroutines poll a local flag once per frame until the download's
 * completion callback sets it.
 */
using System;
using System.Collections;

using Thrift.Collections;

using UnityEngine;


using HttpClient;

public class AssetDownLoadControl
{

    public static bool downLoadRussiaAssetsInGame = false;

    private static int _RussiaAssetVersion = 0;
    public static int RussiaAssetVersion
    {
        get { return _RussiaAssetVersion; }
    }
	
	private static int _halloweenVersion = 0;
	public static int halloweenVersion
	{
		get { return _halloweenVersion; }
	}
	
    private static int _USAAssetVersion = 1;

    /// <summary>
    /// Compared with "0" in CheckVersion; any other value makes the update prompt appear on every
    /// check.
    /// </summary>
    public static string needUpdateForce = "0";

    public static THashSet<byte> assetDownloadData = new THashSet<byte>();

    /*检查更新apk*/
    private static void CheckVersion(int checkResourcesVersionCount ,Action onDone)
    {
        NetworkCenter.CheckVersion(checkResourcesVersionCount, (versionInfo) => 
        {
			
			// With no version info the check simply completes, so the caller's flow goes on.
			if(versionInfo == null)
			{
				Debug.Log("versioninfo: null ");
				onDone();
				return;
			}
			
            string[] versions = versionInfo.resourceVersion.Split('_');
			
			Debug.Log("======version " + versionInfo.version + "====="+versionInfo.needUpdate);
			//版本不一致
	        if(versionInfo.needUpdate)
	        {
				Log.Normal("GameGlobal.updateApkWindowShowCount:  " + GameGlobal.updateApkWindowShowCount);
				Log.Normal("Force:  " + needUpdateForce);
				// Without a forced update, the prompt appears only when the counter is a multiple
				// of 5. Counts 0, 5 and 10 show it, while counts 1 to 4 just increase the counter
				// and finish.
				if( GameGlobal.updateApkWindowShowCount % 5 != 0 && needUpdateForce.Equals("0") )
				{
					onDone();
					GameGlobal.updateApkWindowShowCount++;
					return;
				}
				
				Log.Normal("need to update apk");
				
				// Newlines in the notes are replaced with '&' before the text is passed to the
				// window.
				string show = versionInfo.notes.Replace("\n","&");
				ConfirmWindow.GetInstance().ShowOptionalWindow(show,
					() => 
					{
						Debug.Log("versionInfo.url:  "+ versionInfo.url);
						Application.OpenURL(versionInfo.url);
						onDone();
						return;
					},
					() =>
					{
						onDone();
						return;
					});
	
				GameGlobal.updateApkWindowShowCount++;
	            return;
	        }
	       
	        onDone();
			return;
		});
	}
        
	public static void UpdateApk(Action onDone)
	{
		bool isGotRet = false;
		
		Log.Normal("Check version");
		CheckVersion(2,()=>
		{
			isGotRet = true;
			onDone();
		}
        );
	}
    /*检查下载Russia资源*/
    private static IEnumerator RoutineCheckRussiaResourcesVersion()
    {
        bool gotRet = false;
        DynamicResources.CheckAndDownloadRussiaAsset(name =>
            {
            },
            () =>
            {
                // The flag is set only after the version is saved, so the coroutine finishes after
                // the save.
                StorageManager.SaveAssetsVersion(_RussiaAssetVersion, ResourceType.Russia);
                gotRet = true;
            });


        while (!gotRet)
        {
            yield return 0;
        }
    }
    /*检查下载USA资源包*/
    public static IEnumerator RoutineCheckUSAResourcesVersion()
    {
        bool gotRet = false;
        DynamicResources.CheckAndDownloadUSAAsset(name =>
        {
        },
        () =>
        {
            StorageManager.SaveAssetsVersion(_USAAssetVersion, ResourceType.USA);
            gotRet = true;
        });


        while (!gotRet)
        {
            yield return 0;
        }
    }

    public static Coroutine LoadRussiaAssets()
    {
        return MainThreadRunner.RunCoroutine(RoutineCheckRussiaResourcesVersion());
    }
}
