/*
 * Caches the Android package name and the default locale's country once, in the static
 * constructor, by calling into Java through Unity's JNI wrappers. It exposes them, along with the
 * system language, as static properties. The using blocks dispose each Java reference as soon as
 * its value is read.
 */
using UnityEngine;
using AndroidJNI = UnityEngine.AndroidJNI;
using AndroidJNIHelper = UnityEngine.AndroidJNIHelper;
using AndroidJavaObject = UnityEngine.AndroidJavaObject;
using AndroidJavaClass = UnityEngine.AndroidJavaClass;
using AndroidJavaRunnable = UnityEngine.AndroidJavaRunnable;

public static class PlatformUtil
{
    #region

    public static bool isInstalled(string url)
    {
        return false;
    }

    private static string _packageName;

    static PlatformUtil()
    {
        using (var unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (var currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                _packageName = currentActivity.Call<string>("getPackageName");
            }
        }
        using (var locale = new AndroidJavaClass("java.util.Locale"))
        {
            using (AndroidJavaObject defaultLocale = locale.CallStatic<AndroidJavaObject>("getDefault"))
            {
                _country = defaultLocale.Call<string>("getCountry");
            }
        }
    }

    public static string packageName
    {
        get { return _packageName; }
    }

    private static string _country;

    public static string country
    {
        get { return _country; }
    }

    public static string language
    {
        // Read anew on every call as the name of Unity's SystemLanguage enum value, such as
        // English.
        get { return Application.systemLanguage.ToString(); }
    }

    #endregion
}
