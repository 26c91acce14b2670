/*
 * Exposes the Android-side banner ad size constant, read from the Java AdSize class loaded once in
 * the static constructor.
 */
using UnityEngine;

public static class AdSize
{
	static AndroidJavaClass _adSizeClazz;
	
	static AdSize()
	{
		_adSizeClazz = new AndroidJavaClass("com.lantevan.unityadmobwrapper.AdSize");
	}
	
	public static AndroidJavaObject BANNER{
		get{
			return _adSizeClazz.GetStatic<AndroidJavaObject>("BANNER");}
	}
}
