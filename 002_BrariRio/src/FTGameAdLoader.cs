/*
 * Downloads promotional game ads from a server and stages them for display. StartLoad(timeout)
 * builds a request from device and locale data and hands it to StartLoad(remote), which runs
 * RoutineLoad on FTTransportRunner. RoutineLoad fetches the ad package, drops ads whose package is
 * already installed, loads one feature image, then loads up to two banner or icon images. Images
 * are read from the on-disk cache when present, otherwise downloaded and written there, and the
 * results are pushed into FTBannerAdSource. The shared _isDone flag is false while a load is
 * running and is exposed through isDone.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using Lantevan.Transport;
using Lantevan.BannerAd;
using UnityEngine;

public static class FTGameAdLoader
{
    #region Constructors
    static bool _isPortrait;
    static bool _isDone;

    /// <summary>
    /// Leaves isDone reading true before any load has started, so a caller polling it does not
    /// block when no load was ever requested.
    /// </summary>
    static FTGameAdLoader()
    {
        _isDone = true;
        _isPortrait = false;
		_isDone = true;
    }
    #endregion

    #region Private Methods

    static void Log(string message)
    {
    }

    /// <summary>
    /// Both paths are normalized with GetFullPath before comparing. The separator is appended so
    /// that a sibling whose name only begins with the folder's name does not match: with folder
    /// "/c/ad", "/c/adx/f" fails while "/c/ad/f" passes. The comparison is ordinal, so it is
    /// case-sensitive.
    /// </summary>
    static bool IsInsideFolder(string path, string folder)
    {
        string fullFolder = Path.GetFullPath(folder);
        if (!fullFolder.EndsWith(Path.DirectorySeparatorChar.ToString()))
        {
            fullFolder += Path.DirectorySeparatorChar;
        }
        return Path.GetFullPath(path).StartsWith(fullFolder, System.StringComparison.Ordinal);
    }

    #endregion

    #region Public Methods

    /// <summary>
    /// Clears isDone before the coroutine starts, so isDone already reads false when this call
    /// returns.
    /// </summary>
    public static Coroutine StartLoad(BannerAdRemote remote)
    {
        _isDone = false;
        return FTTransportRunner.RunCoroutine(RoutineLoad(remote));
    }

    /// <summary>
    /// Forces isDone to true after the given number of seconds, whether or not the load routine has
    /// finished. The load itself keeps running afterwards.
    /// </summary>
    static IEnumerator RoutineMarkDoneDelay(int delay)
    {
        yield return new WaitForSeconds(delay);
        _isDone = true;
    }

    /// <summary>
    /// When timeout is positive, the timer coroutine starts first, so isDone can turn true after
    /// timeout seconds even while the download is still in progress. If building the request
    /// throws, this returns null and isDone is left unchanged.
    /// </summary>
    public static Coroutine StartLoad(int timeout = 0)
    {
        if (timeout > 0)
        {
            FTTransportRunner.RunCoroutine(RoutineMarkDoneDelay(timeout));
        }

        BannerAdRemote remote = null;
		Debug.LogError("start to load ");
        try
        {
            string packageName = FTBannerPlatformUtil.packageName;
            string country = FTBannerPlatformUtil.country;
            string language = FTBannerPlatformUtil.language;
            int sdkCode = 0;
            sdkCode = AndroidSystem.osVersion;
            string deviceId = string.Empty;
            string ip = string.Empty;
            // The IP value is not passed; an empty string goes in its slot and deviceId stays
            // empty.
            remote = BannerAdRemote.Create(packageName, country, language, string.Empty, deviceId, sdkCode);
        }
        catch(System.Exception e)
        {
			Debug.LogException(e);
            return null;
        }
		Debug.LogError("start to load remote");
        return StartLoad(remote);
    }

    public static bool isDone
    {
        get
        {
            return _isDone;
        }
    }
    #endregion

    #region Coroutines

    /// <summary>
    /// Every exit path sets isDone back to true: the early exit when no package arrives, and the
    /// end of the routine after both image stages finish.
    /// </summary>
    static IEnumerator RoutineLoad(BannerAdRemote remote)
    {
        Log("Start Load Ad from server");
        _isDone = false;
        AdsPackage ads = null;

        yield return AdsTransport.StartGetGameBannerAds(remote);
        ads = AdsTransport.ad;

        if (ads == null)
        {
            Debug.LogError("can't get adInfo from server");
            _isDone = true;
            yield break;
        }

        Log("Get AdInfo From Server Success");

        // The filtered list keeps the server's order, and both later stages pick ads from the
        // front of it.
        List<GameAdBanner> uninstalledList = FilterGameAdListIfInstalled(ads.ads);
        // DownLoadFeatureAd returns null when no feature ad qualifies, and yielding null just
        // waits one frame. The feature stage therefore finishes, or is skipped, before banners
        // load.
        yield return DownLoadFeatureAd(uninstalledList);
        
        // load bannerAds
        yield return FTTransportRunner.RunCoroutine(RoutineLoadBannerAd(uninstalledList));

        _isDone = true;
    }

    /// <summary>
    /// Loads images for at most the first two ads in the list. The counter also advances when a
    /// download fails, so a failed ad uses up one of the two slots.
    /// </summary>
    static IEnumerator RoutineLoadBannerAd(List<GameAdBanner> uninstalledList)
    {
        int currentAdCount = 0;
        foreach (GameAdBanner ad in uninstalledList)
        {
            string bannerLink = ad.bannerLink;
            string iconLink = ad.iconLink;
            string fileName = null;
            bool isBannerBar = false;
            // A banner link takes precedence over an icon link. The cache file name is the text
            // after the last '/', so "x/y/a.png" becomes "a.png"; a link with no '/' uses the
            // whole string. Two ads whose links end in the same file name share one cache entry.
            if (!string.IsNullOrEmpty(bannerLink))
            {
                fileName = bannerLink.Substring(bannerLink.LastIndexOf("/") + 1); 
                isBannerBar = true;
            }
            else
            {
                fileName = iconLink.Substring(iconLink.LastIndexOf("/") + 1);
                isBannerBar = false;
            }

            if (GameAdCache.ExistIcon(fileName))
            {
                WWW www = new WWW("file://" + GameAdCache.CACHE_ICON_ROOT + fileName);
                while (!www.isDone)
                {
                    yield return 0;
                }
                if (www.error != null)
                {
                    Debug.LogError(www.error);
                }
                else
                {
                    FTBannerAdSource.AddBannerAds(new BannerAdSource(www.texture, ad.marketLink, ad.httpLink, ad.packageName, ad.desc, ad.gameName, isBannerBar));
                }
            }
            else
            {
                WWW www = new WWW(isBannerBar ? bannerLink : iconLink);
                while (!www.isDone)
                {
                    yield return 0;
                }
                if (www.error != null)
                {
                    Debug.LogError(www.error);
                }
                else
                {
                    FTBannerAdSource.AddBannerAds(new BannerAdSource(www.texture, ad.marketLink, ad.httpLink, ad.packageName, ad.desc, ad.gameName, isBannerBar));
                    // The image is registered before it is written to the cache, so a failed write
                    // does not stop it from being shown.
                    File.WriteAllBytes(GameAdCache.CACHE_ICON_ROOT + fileName, www.bytes);               
                }
            }
            currentAdCount++;
            if (currentAdCount >= 2)
            {
                break;
            }
        }
    }

    /// <summary>
    /// Keeps only ads whose package is not reported as installed, so games the player already has
    /// are never promoted.
    /// </summary>
    private static List<GameAdBanner> FilterGameAdListIfInstalled(List<GameAdBanner> adsListFromServer)
    {
        List<GameAdBanner> uninstalledList = new List<GameAdBanner>();
        foreach (GameAdBanner adFromServer in adsListFromServer)
        {
            if (!FTBannerPlatformUtil.isInstalled(adFromServer.packageName))
            {
                uninstalledList.Add(adFromServer);
            }
        }

        return uninstalledList;
    }

	#endregion
    #region Coroutines for Load AD

	/// <summary>
	/// Returns the first ad in list order that has both the portrait and the landscape feature link
	/// and has been shown fewer than 5 times. GameAdShow sets the count to 6 on a download click,
	/// which keeps that ad from being chosen again.
	/// </summary>
	static  GameAdBanner GetFeatureAdForDownload(List<GameAdBanner> uninstalledGameAdList)
    {
        foreach (GameAdBanner gameAd in uninstalledGameAdList)
        {
			if(string.IsNullOrEmpty(gameAd.featureHLink) || string.IsNullOrEmpty ( gameAd.featureSLink))
			{
				continue;
			}
            int showCount = FeatureAdShowCountCache.GetShowCount(gameAd.packageName);
            if (showCount < 5)
            {
                return gameAd;
            }            
        }

        return null;
    }

    /// <summary>
    /// The returned Coroutine lets RoutineLoad wait for the feature image; null means there is
    /// nothing to wait for.
    /// </summary>
    private static Coroutine DownLoadFeatureAd(List<GameAdBanner> uninstalledList)
    {
        GameAdBanner featureAd = GetFeatureAdForDownload(uninstalledList);
        if (featureAd != null)
        {
            Log("Get Current Featured Ad info:" + featureAd.packageName);
            return FTTransportRunner.RunCoroutine(LoadImagesFromServerOrCache(featureAd));
        }
        else
        {
            Log("No Current Feature ad");
        }
        return null;
    }

    /// <summary>
    /// Picks the orientation-specific file path, uses the cached file if one exists, and otherwise
    /// downloads the image for the current orientation and caches it. On success the result
    /// replaces FTBannerAdSource's feature ad.
    /// </summary>
    private static IEnumerator LoadImagesFromServerOrCache(GameAdBanner ad)
    {
        Log("Start download Image from server");
        string rootName = GameAdCache.CACHE_ROOT;

        bool isPortrait = FTAdGlobalSetting.isPortrait;
        // The path is the cache root plus the package name plus an orientation suffix, so portrait
        // and landscape images are cached separately.
        string savePath = GameADContacts.GenerateSavePathBy(ad.packageName, isPortrait);

        bool isOnDisk = false;
        try
        {
            // A package name that resolves outside the cache root, for example one containing
            // "../" segments, is rejected before any file is read or written.
            if (!IsInsideFolder(savePath, rootName))
            {
                Log("Invalid save path:" + savePath);
                yield break;
            }

            if (File.Exists(savePath))
            {
                Log("Image has existed in disk,no need to download");
                isOnDisk = true;
            }
        }
        catch (System.Exception e)
        {
            Debug.LogError(e.StackTrace);
            yield break;
        }

        if (isOnDisk)
        {
            // The cache hit is handled after the try block because C# forbids yield return inside
            // a try that has a catch clause.
            WWW wwwDisk = new WWW("file://" + savePath);
            yield return wwwDisk;
            if (wwwDisk.error != null)
            {
                Log(wwwDisk.error);
            }
            else
            {
                FTBannerAdSource.SetFeatureAd(wwwDisk.texture, ad.marketLink, ad.httpLink, ad.packageName);
            }
            yield break;
        }

        // Portrait uses the S link and landscape uses the H link, matching the suffix chosen for
        // savePath above.
        string url = isPortrait ? ad.featureSLink : ad.featureHLink;
        WWW www = new WWW(url);
        while (!www.isDone)
        {
            yield return 0;
        }

        if (www.error != null)
        {
            Log(www.error);
            Log("Can't download image from:" + url);
            yield break;
        }

        try
        {
            // The feature ad is set before the file is written, so a failed write is only logged
            // and the ad still shows this session.
            FTBannerAdSource.SetFeatureAd(www.texture, ad.marketLink, ad.httpLink, ad.packageName);
            File.WriteAllBytes(savePath, www.bytes);
        }
        catch (System.Exception e)
        {
            Debug.LogError(e.StackTrace);
        }

    }
    #endregion

}
