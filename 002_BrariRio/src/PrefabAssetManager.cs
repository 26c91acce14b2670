/*
 * Keeps two static asset bundles, internal and external, set by Bind and read by Load. The flag
 * picks the slot, and that slot must be bound before Load.
 */
using UnityEngine;

public class PrefabAssetManager
{
	public static void Bind(AssetBundle bundle, bool isExternal = false)
	{
		if (isExternal)
			_assetBundleExternal = bundle;
		else
			_assetBundleInternal = bundle;
	}

	public static Object Load(string path, System.Type type, bool isExternal = false)
	{
		if (isExternal)
			return _assetBundleExternal.Load(path, type);
		else
			return _assetBundleInternal.Load(path, type);
	}

	private static AssetBundle _assetBundleInternal;
	private static AssetBundle _assetBundleExternal;
	
}
