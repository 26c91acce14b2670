using UnityEngine;
using GAFMasterSpace;

public class GAFCacheAssetsManager
{
	public GAFCacheAssetsManager ()
	{
	}
}
