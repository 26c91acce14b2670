/*
 * Stores a per-package count of how often the feature ad was shown, in PlayerPrefs under a fixed
 * prefix plus the package name. An unknown package reads 0.
 */
using UnityEngine;

namespace Lantevan.BannerAd
{
    public static class FeatureAdShowCountCache
    {
        static string Prefix = "FTFeatureAdShowCount_";

        public static int GetShowCount(string package)
        {
            return PlayerPrefs.GetInt(Prefix + package, 0);
        }

        /// <summary>
        /// Read, then write one higher; the change reaches disk only when PlayerPrefs is saved.
        /// </summary>
        public static void AddShowCount(string package)
        {
            PlayerPrefs.SetInt(Prefix + package, GetShowCount(package) + 1);
        }

        public static void SetShowCount(string package, int cnt)
        {
            PlayerPrefs.SetInt(Prefix + package, cnt);
        }
    }
}
