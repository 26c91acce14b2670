/*
 * Picks a reference resolution that matches the screen orientation once, on first use, and reports
 * how the current screen size scales against it on each axis.
 */
using UnityEngine;

namespace Lantevan.Base
{
    public static class ScreenUtil
    {
        public static bool isPortrait;
        public static int STANDARD_WIDTH;
        public static int STANDARD_HEIGHT;

        static ScreenUtil()
        {
            isPortrait = Screen.width < Screen.height;
            if (isPortrait)
            {
                STANDARD_WIDTH = 480;
                STANDARD_HEIGHT = 854;
            }
            else
            {
                STANDARD_WIDTH = 854;
                STANDARD_HEIGHT = 480;
            }
        }

        /// <summary>
        /// Example: a 1708 by 960 landscape screen gives 1708 / 854 = 2.
        /// </summary>
        public static float rateX
        {
            get { return (Screen.width * 1.0f) / STANDARD_WIDTH; }
        }

        public static float rateY
        {
            get { return (Screen.height * 1.0f) / STANDARD_HEIGHT; }
        }
    }
}
