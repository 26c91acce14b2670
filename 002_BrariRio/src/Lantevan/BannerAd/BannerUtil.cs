/*
 * Opens the Android market details page, either for a given package name or for the running app's
 * own package.
 */
using System;
using UnityEngine;

namespace Lantevan.BannerAd
{
    public static class BannerUtil
    {        
        public static void toMarket(String packageName)
        {
            Application.OpenURL("http://market.android.com/details?id=" + packageName);
        }

        public static void ToRate()
        {
            Application.OpenURL("http://market.android.com/details?id=" + FTBannerPlatformUtil.packageName);
        }
    }

}
