/*
 * Caches loaded asset bundles in a static dictionary keyed by URL, so a later request for the same
 * URL gets the stored bundle instead of downloading it again. LoadAssetBundle passes a coroutine
 * to MainThreadRunner. That coroutine reports progress while the request runs, and on success
 * stores the bundle and passes it to onDone. Unload removes the bundle's entry, unloads the
 * bundle, and then asks Unity to free unused assets.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

using Object = UnityEngine.Object;

public class AssetBundleManager {


    /// <summary>
    /// Shared by all callers; an entry is added only after a download that finished with no error.
    /// </summary>
    private static Dictionary<string, AssetBundle> _assetMap = new Dictionary<string, AssetBundle>();

    public static int Count
    {
        get
        {
            return _assetMap.Count;
        }
    }

    public static bool Contains(string URL)
    {
        return _assetMap.ContainsKey(URL);
    }

    public static bool Contains(AssetBundle asset)
    {
        return _assetMap.ContainsValue(asset);
    }

    public static AssetBundle GetAssetBundle(string url)
    {
        // The indexer throws KeyNotFoundException for a URL that was never loaded, so callers
        // check Contains first.
        return _assetMap[url];
    }
    
    public static Coroutine LoadAssetBundle(string url, Action<AssetBundle> onDone, Action<float> onProgress = null, bool loadFromCacheOrDownload = false)
    {
        return MainThreadRunner.RunCoroutine(RoutineLoadAssetBundle(url, onDone, onProgress, loadFromCacheOrDownload));
    }
    private static IEnumerator RoutineLoadAssetBundle(string url, Action<AssetBundle> onDone, Action<float> onProgress = null, bool loadFromCacheOrDownload = false)
    {
        string guid = System.Guid.NewGuid().ToString();

        if (Contains(url))
        {
            onDone(_assetMap[url]);
            if (onProgress != null)
            {
                onProgress(1);
            }

            yield break;
        }

        WWW www = new WWW(url);

        // Polls once per frame, reporting progress each frame until the request is done.
        while (!www.isDone) // DO NOT USE yield return www ,Sometimes it will crash with "Couldn't open asset file: char*, char*>"
        {
            if (onProgress != null)
            {
                onProgress(www.progress);
            }
            yield return 0;
        }

        if (onProgress != null)
        {
            onProgress(1);
        }

        try
        {
            // On error onDone is never called. The empty catch also swallows exceptions from Add
            // or onDone, for example a duplicate key when two loads of the same URL finish one
            // after the other.
            if (www.error == null)
            {
                _assetMap.Add(url, www.assetBundle);
                onDone(www.assetBundle);
            }
        }
        catch
        {
        }
    }

    public static void Unload(AssetBundle bundle, bool unloadAll)
    {
        if (Contains(bundle))
        {
            // The entry is removed inside the foreach, so the loop must break at once; going on
            // with the enumeration after Remove would throw.
            foreach (string key in _assetMap.Keys)
            {
                if (_assetMap[key] == bundle)
                {
                    _assetMap.Remove(key);
                    break;
                } 
            }

            if (bundle != null)
            {
                bundle.Unload(unloadAll);
            }
        }

        // Runs even when the bundle was not in the map.
        Resources.UnloadUnusedAssets();
    }
}
