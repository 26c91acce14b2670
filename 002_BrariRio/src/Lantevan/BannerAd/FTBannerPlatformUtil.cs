/*
 * Reads the app's package name and the device's country code from the Android runtime once, when
 * the class is first used. Language comes from Unity, and install checks are delegated to
 * AndroidSystem.
 */
using System;


using UnityEngine;

namespace Lantevan.BannerAd
{
    public static class FTBannerPlatformUtil
    {
        static string _packageName = "com.lantevan.zombiestorm";
        static string _country = "US";

        /// <summary>
        /// Calls getPackageName on Unity's current activity and getCountry on the default
        /// java.util.Locale. A null result becomes an empty string, so the getters never return
        /// null after this runs.
        /// </summary>
        static FTBannerPlatformUtil()
        {
                using (AndroidJavaClass jcls_unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
                {
                    using (AndroidJavaObject jcls_curAct = jcls_unity.GetStatic<AndroidJavaObject>("currentActivity"))
                    {
                        _packageName = jcls_curAct.Call<String>("getPackageName");
                        if (_packageName == null) _packageName = string.Empty;
                    }
                }

                using (AndroidJavaClass local = new AndroidJavaClass("java.util.Locale"))
                {
                    using (AndroidJavaObject defLocale = local.CallStatic<AndroidJavaObject>("getDefault", new object[0]))
                    {
                        _country = defLocale.Call<string>("getCountry", new object[0]);
                        if (_country == null) _country = string.Empty;
                    }
                }
        }

        public static string packageName
        {
            get
            {
                return _packageName;
            }
        }
        public static string country
        {
            get
            {
                return _country;
            }
        }

        /// <summary>
        /// Returns the name of Unity's SystemLanguage value, such as "English", rather than an ISO
        /// code.
        /// </summary>
        public static string language
        {
            get
            {
                return Application.systemLanguage.ToString();
            }
        }

        public static bool isInstalled(string url)
        {
            return AndroidSystem.isInstalled(url);
        }
    }
}
