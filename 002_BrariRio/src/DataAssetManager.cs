/*
 * Holds one asset bundle given through Bind and loads typed assets from it. Load returns null
 * until a bundle has been bound.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;

public class DataAssetManager {

    private static AssetBundle _assetBundle;

    public static void Bind(AssetBundle bundle)
    {
        _assetBundle = bundle;
    }

    public static Object Load(string path, Type type)
    {
        if (_assetBundle == null)
        {
            return null;
        }
        return _assetBundle.Load(path, type);
    }
}
