/*
 * Shared in-memory store for loaded ad images: one current feature ad and a growing list of banner
 * or icon entries. FTGameAdLoader fills it as downloads finish, and GameAdShow reads the feature
 * ad. FeatureADSource and BannerAdSource are immutable holders pairing a texture with its market,
 * web and package data.
 */
using System.Collections.Generic;
using UnityEngine;


namespace Lantevan.BannerAd
{
    public static class FTBannerAdSource
    {
        /// <summary>
        /// The list exists from first use, so icons is never null even before any load.
        /// </summary>
        static FTBannerAdSource()
        {
            _bannerAds = new List<BannerAdSource>();
        }

        /// <summary>
        /// Null until SetFeatureAd is first called; each later call replaces the whole entry.
        /// </summary>
        public static FeatureADSource featureAd
        {
            get { return _featureAdSrc; }
        }

        public static void SetFeatureAd(Texture2D tex, string marketLink, string httpLink,string packageName)
        {
            _featureAdSrc = new FeatureADSource(tex, marketLink, httpLink, packageName);
        }

        /// <summary>
        /// Appends without checking for duplicates, and nothing here removes entries.
        /// </summary>
        public static void AddBannerAds(BannerAdSource src)
        {
            _bannerAds.Add(src);
        }

		/// <summary>
		/// Returns the live list, not a copy, so callers see later additions and any changes they
		/// make affect the store.
		/// </summary>
		public static List<BannerAdSource> icons {
			get {
				return	_bannerAds;
			}
		}
        ////////////////////////// private /////////////////////

        private static List<BannerAdSource> _bannerAds;
        private static FeatureADSource _featureAdSrc;        
    }

    public class FeatureADSource
    {
        private Texture2D _featureAd;
        private string _marketLink;
        private string _httpLink;
        private string _packageName;

        public FeatureADSource(Texture2D texture, string marketLink, string httpLink, string packageName)
        {
            _featureAd = texture;
            _marketLink = marketLink;
            _httpLink = httpLink;
            _packageName = packageName;
        }

        public Texture2D ad
        {
            get { return _featureAd; }
        }

        public string marketLink
        {
            get { return _marketLink; }
        }

        public string httpLink
        {
            get { return _httpLink; }
        }

        public string packageName
        {
            get { return _packageName; }
        }
    }

    public class BannerAdSource
    {
        private Texture2D _icon;
        private string _marketLink;
        private string _httpLink;
        private string _packageName;
        private string _desc;
        private string _gameName;

        /// <summary>
        /// True when the texture came from a banner link, false when it came from an icon link.
        /// </summary>
        public readonly bool isBannerBar;

        public BannerAdSource(Texture2D tex, string marketLink, string httpLink, string packageName, string desc, string gameName, bool isBannerBar)
        {
            _icon = tex;
            _marketLink = marketLink;
            _httpLink = httpLink;
            _packageName = packageName;
            _desc = desc;
            _gameName = gameName;
            this.isBannerBar = isBannerBar;
        }

        public Texture2D icon
        {
            get { return _icon; }
        }

        public string marketLink
        {
            get { return _marketLink; }
        }

        public string httpLink
        {
            get { return _httpLink; }
        }

        public string packageName
        {
            get { return _packageName; }
        }

        public string desc
        {
            get { return _desc; }
        }

        public string gameName
        {
            get { return _gameName; }
        }
    }
}
