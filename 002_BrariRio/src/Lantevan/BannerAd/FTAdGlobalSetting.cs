/*
 * Holds global ad settings: the reference game resolution with its scale rates against the real
 * screen, and server-provided ad-network shares and identifiers. LoadSetting fetches a
 * newline-separated text file for this package, parses fixed line positions into the static
 * fields, and toggles isDone around the request. Defaults stay in place whenever the request or
 * the parsing fails. CustomGUITexture draws a texture using the same rates.
 */
using UnityEngine;
using System.Collections;
using Lantevan.Transport;
using Lantevan.BannerAd;

/// <summary>
/// Runs in edit mode too, so the texture is visible in the editor without entering play mode.
/// </summary>
[ExecuteInEditMode]
public class CustomGUITexture : MonoBehaviour
{
    public Texture2D texture;

    void OnGUI()
    {
        // The z position sets GUI draw order, so objects at different depths can be layered.
        GUI.depth = (int)transform.position.z;

        Matrix4x4 matrix = GUI.matrix;
        // Scales GUI coordinates by the rates and restores the matrix afterwards, so other OnGUI
        // drawing is unaffected.
        GUI.matrix = Matrix4x4.Scale(new Vector3(FTAdGlobalSetting.rateX,
             FTAdGlobalSetting.rateY, 1.0f));
        GUISupport.DrawTexture(texture, transform.position.x, transform.position.y);
        GUI.matrix = matrix;
    }
}

namespace Lantevan.BannerAd
{
    public class FTAdGlobalSetting
    {
        public const string BASE_URL = "http://ads.example:8080/ads-server/felad?pname=";

        static private int _gameScreenWidth;
        static private int _gameScreenHeight;

        static private float _rateX;
        static private float _rateY;

        /// <summary>
        /// Written by ParseLine1 from the first line of the settings response; nothing shown here
        /// reads them back.
        /// </summary>
        static bool _isEnableAD = true;
        static bool _isEnableLocal = true;
        static string _admobID = null;

        /// <summary>
        /// Share values for the offerwall, feature and ad-network slots, overwritten from the
        /// server. Feature share defaults to 1 and Tapjoy to 1, while the others default to 0.
        /// </summary>
        static float _offerwallTapjoyPer = 1.0f;
        static float _offerwallSPonsorPer;
        static string _customPayload = string.Empty;
        static float _featureAdPer = 1;
        static float _chartboostPer;
        static float _applovinPer;

        /// <summary>
        /// The four video shares default to equal quarters that sum to 1.
        /// </summary>
        static float _videoVunglePer = 0.25f;
        static float _videoAdvolonyPer = 0.25f;
        static float _videoApplovinPer = 0.25f;
        static float _videoInmobiPer = 0.25f;

        public static Coroutine LoadSetting()
        {
            return FTTransportRunner.RunCoroutine(RoutineLoadSetting(FTBannerPlatformUtil.packageName));
        }

        public static string admobID
        {
            get
            {
                return _admobID;
            }
        }
        public static float tapjoyPer
        {
            get { return _offerwallTapjoyPer; }
        }

        public static float sponsorPer
        {
            get { return _offerwallSPonsorPer; }
        }

        public static float featureAdPer
        {
            get { return _featureAdPer; }
        }

        public static float chartboostPer
        {
            get { return _chartboostPer; }
        }
        public static float applovinPer
        {
            get { return _applovinPer; }
        }

        public static float videoVunglePer { get { return _videoVunglePer; } }
        public static float videoAdcolonyPer { get { return _videoAdvolonyPer; } }
        public static float videoApplovinPer { get { return _videoApplovinPer; } }
        public static float videoInmobiPer { get { return _videoInmobiPer; } }

        public static string customPayload
        {
            get { return _customPayload; }
        }

        /// <summary>
        /// Separators: newline splits lines, ';' splits value lists, and ':' splits a key from its
        /// value.
        /// </summary>
        static char[] separator1 = new char[] { '\n' };
        static char[] separator2 = new char[] { ';' };
        static char[] separator3 = new char[] { ':' };

        /// <summary>
        /// True when no load is running; cleared only while RoutineLoadSetting is in progress.
        /// </summary>
        static bool _isDone = true;
        public FTAdGlobalSetting()
        {
        }

        /// <summary>
        /// Assigning through the setters computes both rates at startup. 854x480 makes isPortrait
        /// false by default.
        /// </summary>
        static FTAdGlobalSetting()
        {
            gameSreenWidth = 854;
            gameScreenHeight = 480;
        }

        public static int gameSreenWidth
        {
            get
            {
                return _gameScreenWidth;
            }
            // The rate is captured at assignment time from the current Screen.width. With value
            // 854 on a 1708-pixel-wide screen, rateX becomes 0.5.
            set
            {
                _gameScreenWidth = value;
                _rateX = ((float)value) / Screen.width;
            }
        }

        /// <summary>
        /// Derived only from the configured game size, not from the device's actual orientation.
        /// </summary>
        public static bool isPortrait
        {
            get
            {
                return gameSreenWidth < gameScreenHeight;
            }
        }

        public static int gameScreenHeight
        {
            get
            {
                return _gameScreenHeight;
            }
            // As with width, Screen.height is sampled when the value is set. For example, 480 on a
            // 960-pixel-tall screen gives rateY 0.5.
            set
            {
                _gameScreenHeight = value;
                _rateY = ((float)value) / Screen.height;
            }
        }

        public static float rateX
        {
            get { return _rateX; }
        }

        public static float rateY
        {
            get { return _rateY; }
        }

        #region private
        /// <summary>
        /// Any network error, missing line or bad number is logged and leaves the remaining fields
        /// at their previous values. Fields already assigned before the failure keep their new
        /// values. isDone becomes true in every case.
        /// </summary>
        static IEnumerator RoutineLoadSetting(string packageName)
        {
            _isDone = false;
            WWW www = new WWW(BASE_URL + packageName);
            yield return www;

            if (www.error != null)
            {
                Debug.Log(www.error);
            }
            else
            {
                try
                {
                    string text = www.text;
                    // Empty lines are removed, so the indices below count only non-empty lines; a
                    // blank line in the response shifts every later field.
                    string[] strs = text.Split(separator1, System.StringSplitOptions.RemoveEmptyEntries);
					Debug.LogError("strs length:  " + strs.Length + " text:  " + text );
                    ParseLine1(strs[0]);
                    // Takes the text after the first ':' on the third line, trimmed, as the AdMob
                    // ID.
                    _admobID = strs[2].Split(separator3, System.StringSplitOptions.RemoveEmptyEntries)[1].Trim();
                    // The fourth line holds "tapjoy;sponsor", and each value is parsed with
                    // float.Parse.
                    _offerwallTapjoyPer = float.Parse(strs[3].Split(separator2, System.StringSplitOptions.RemoveEmptyEntries)[0]);
                    _offerwallSPonsorPer = float.Parse(strs[3].Split(separator2, System.StringSplitOptions.RemoveEmptyEntries)[1]);

                    // The fifth line is taken whole, only trimmed, as the custom payload.
                    _customPayload = strs[4].Trim();

                    // The sixth line holds "feature;chartboost;applovin".
                    _featureAdPer = float.Parse(strs[5].Split(separator2, System.StringSplitOptions.RemoveEmptyEntries)[0]);
                    _chartboostPer = float.Parse(strs[5].Split(separator2, System.StringSplitOptions.RemoveEmptyEntries)[1]);
                    _applovinPer = float.Parse(strs[5].Split(separator2, System.StringSplitOptions.RemoveEmptyEntries)[2]);

                    // The eighth line holds the four video shares in the order Vungle, AdColony,
                    // AppLovin, InMobi.
                    _videoVunglePer = float.Parse(strs[7].Split(separator2, System.StringSplitOptions.RemoveEmptyEntries)[0]);
                    _videoAdvolonyPer = float.Parse(strs[7].Split(separator2, System.StringSplitOptions.RemoveEmptyEntries)[1]);
                    _videoApplovinPer = float.Parse(strs[7].Split(separator2, System.StringSplitOptions.RemoveEmptyEntries)[2]);
                    _videoInmobiPer = float.Parse(strs[7].Split(separator2, System.StringSplitOptions.RemoveEmptyEntries)[3]);
                }
                catch (System.Exception e)
                {
                    Debug.Log(e);
                }
            }

            _isDone = true;
        }

        /// <summary>
        /// Field 0 sets the ad switch and field 2 sets the local switch; only the exact trimmed
        /// text "1" means true. For "1;0;0", ads are enabled and local is disabled. Missing fields
        /// leave the current values unchanged.
        /// </summary>
        static void ParseLine1(string line1)
        {
            string[] strs1 = line1.Split(separator2, System.StringSplitOptions.RemoveEmptyEntries);

            if (strs1.Length > 0)
            {
                _isEnableAD = strs1[0].Trim() == "1";
            }

            if (strs1.Length > 2)
            {
                _isEnableLocal = strs1[2].Trim() == "1";
            }
        }

        public static bool isDone { get { return _isDone; } }

        #endregion
    }
}
