/*
 * Holds preference key names and the portrait and landscape file suffixes, and builds
 * feature-image cache paths from a package name and orientation.
 */
namespace Lantevan.BannerAd
{
    public static class GameADContacts
    {
        public const string GAME_AD_VERSION_PREFERENCE = "bannerad_game_ad_version_preference";
        public const string GAME_AD_VERSION = "bannerad_game_ad_version";
        public const string GAME_AD_MARKETLINK = "bannerad_game_ad_marketlink";
        public const string GAME_AD_ISCLICKED = "bannerad_game_ad_isclicked";
        public const string GAME_AD_HTTPLINK = "bannerad_game_ad_httplink";
        public const string GAME_AD_FULL_MARKETLINK = "bannerad_game_ad_full_marketlink";

        public const string LOCAL_AD_INFO_PREFERENCE = "bannerad_local_ad_info_preference";

        public const string SUFFIX_PORTRAIT = "_PORTRAIT.jpg";
        public const string SUFFIX_LANDSCAPE = "_LANDSCAPE.jpg";

        /// <summary>
        /// Follows FTAdGlobalSetting.isPortrait, which compares the configured game width and
        /// height.
        /// </summary>
        public static string currentFeatureAdSuffix
        {
            get
            {
                return FTAdGlobalSetting.isPortrait ? SUFFIX_PORTRAIT : SUFFIX_LANDSCAPE;
            }
        }

        /// <summary>
        /// For package "a.b" in portrait, this gives the cache root followed by "a.b_PORTRAIT.jpg".
        /// Reading CACHE_ROOT also runs GameAdCache's folder creation.
        /// </summary>
        public static string GenerateSavePathBy(string packageName, bool isPortrait)
        {
            return GameAdCache.CACHE_ROOT + packageName + (isPortrait ? SUFFIX_PORTRAIT : SUFFIX_LANDSCAPE);
        }               
    }
}
