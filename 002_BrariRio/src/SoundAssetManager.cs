/*
 * Keeps one asset bundle in a static field, and Load returns null until Bind has supplied one.
 */
using UnityEngine;

public class SoundAssetManager
{
    private static AssetBundle _assetBundleInternal = null;

    public static void Bind(AssetBundle bundle)
    {
        _assetBundleInternal = bundle;
    }

    public static Object Load(string path, System.Type type)
    {
        if (_assetBundleInternal == null)
        {
            return null;
        }

        return _assetBundleInternal.Load(path, type);
    }
}
