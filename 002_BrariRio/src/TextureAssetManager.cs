/*
 * Keeps a table of bundles keyed by TextureType, but Load reads from the bundles held by
 * SceneController instead. Any key other than TextureDevice falls back to UICommon.
 */
using System;
using System.Collections.Generic;

using UnityEngine;
public class TextureAssetManager
{
    private static Dictionary<TextureType,AssetBundle> _assetBundles = new Dictionary<TextureType, AssetBundle>();

    /// <summary>
    /// An existing key is overwritten with the new bundle, even a null one, without logging. A new
    /// key is added and logged when its bundle is null.
    /// </summary>
    public static void Bind(TextureType key, AssetBundle bundle)
    {
        if (_assetBundles.ContainsKey(key))
        {
            _assetBundles[key] = bundle;

            if (_assetBundles[key] == null)
            {
                _assetBundles.Remove(key);
                _assetBundles.Add(key, bundle);
            }

            return;
        }

        _assetBundles.Add(key, bundle);

        if (_assetBundles[key] == null)
        {
            Debug.LogError("Asset none@!" + key);
        }
    }

    public static UnityEngine.Object Load(TextureType key, string path, Type type)
    {
        if (key == TextureType.UICommon)
        {
            return SceneController.UICommon._bundle.Load(path, type);
        }

        if (key == TextureType.TextureDevice)
        {
            return SceneController.DeviceImage._bundle.Load(path, type);
        }

        return SceneController.UICommon._bundle.Load(path, type);
    }



    /// <summary>
    /// Returns null when the gun's bundle is null. A gun missing from the dictionary throws
    /// KeyNotFoundException.
    /// </summary>
    public static UnityEngine.Object LoadGunImage(GunType gun, string path, Type type)
    {
        UnityEngine.Object obj = null;

        if (SceneController.gunTextureDictionary[gun]._bundle != null)
        {
            obj = SceneController.gunTextureDictionary[gun]._bundle.Load(path, type);
        }

        return obj;
    }

    public static UnityEngine.Object LoadDeviceImage(DevicesType device, string path, Type type)
    {   
        return SceneController.deviceTextureDictionary[device]._bundle.Load(path, type);
    }
}
