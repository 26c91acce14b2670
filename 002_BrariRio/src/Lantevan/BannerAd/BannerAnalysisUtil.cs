/*
 * Declares ad-type codes (feature 0, banner 1, more 2) and static click-submission entry points,
 * one per ad kind plus a generic one taking a package name and type code.
 */
using UnityEngine;

namespace Lantevan.BannerAd
{
    public class BannerAnalysisUtil
    {
        public const int ADS_TYPE_MORE = 2;
        public const int ADS_TYPE_BANNER = 1;
        public const int ADS_TYPE_FEATURE = 0;

        public static void SubmitClickBanner(string bannerPackageName)
        {
        }

        public static void SubmitClickFeature(string packagename)
        {
        }

        public static void SubmitClickMore(string packageName)
        {
        }

        public static void SubmitClick(string toPackageName, int type)
        {
        }
    }
}
