/*
 * Holds the device fields that AdsTransport serializes with LitJson as the body of a
 * getGameBannerAds request.
 */
namespace Lantevan.Transport
{
    /// <summary>
    /// The device description the ad server picks its banner list by.
    /// </summary>
    public class BannerAdRemote
    {
        public string packageName;
        public string country;
        public string language;
        public string ip;
        public string deviceId;
        public int sdkCode;

        /// <summary>
        /// Takes the arguments in field order, copies them as given and does no checks.
        /// </summary>
        public static BannerAdRemote Create(string packageName, string country, string language, string ip, string deviceId, int sdkCode)
        {
            BannerAdRemote remote = new BannerAdRemote();
            remote.packageName = packageName;
            remote.country = country;
            remote.language = language;
            remote.ip = ip;
            remote.deviceId = deviceId;
            remote.sdkCode = sdkCode;
            return remote;
        }
    }
}
