/*
 * Declares an empty class with only a parameterless constructor.
 */
using UnityEngine;

public class GAFCacheAssetsManager
{
	public GAFCacheAssetsManager ()
	{
	}
}
