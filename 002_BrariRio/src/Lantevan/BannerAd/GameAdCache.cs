/*
 * Defines the fixed external-storage cache folder and its icon subfolder, and checks whether a
 * file exists in either one. Both folders are created the first time any static member is used.
 */
using System.IO;
using UnityEngine;

namespace Lantevan.BannerAd
{
    public class GameAdCache
    {
        public static string CACHE_ROOT
        {
            get { return "/sdcard/.gameAd/"; }
        }

        public static string CACHE_ICON_ROOT
        {
            get { return CACHE_ROOT + "icon/"; }
        }

        /// <summary>
        /// Runs before any static member is first accessed. Any use of CACHE_ROOT or
        /// CACHE_ICON_ROOT therefore creates the folders before files are written there.
        /// </summary>
        static GameAdCache()
        {
            EnsureFolder();
        }

        public GameAdCache()
        {
        }

        /// <summary>
        /// The root is created first; CreateDirectory would also create missing parents, and it
        /// does nothing when the folder already exists.
        /// </summary>
        public static void EnsureFolder()
        {
            // cache
            if (!Directory.Exists(CACHE_ROOT))
            {
                Directory.CreateDirectory(CACHE_ROOT);
            }

            // cache icon
            if (!Directory.Exists(CACHE_ICON_ROOT))
            {
                Directory.CreateDirectory(CACHE_ICON_ROOT);
            }
        }

        /// <summary>
        /// Looks only directly under the root; ExistIcon looks in the icon subfolder.
        /// </summary>
        public static bool Exist(string filename)
        {
            return File.Exists(CACHE_ROOT + filename);
        }

        public static bool ExistIcon(string fileName)
        {
            return File.Exists(CACHE_ICON_ROOT + fileName);
        }
    }
}
