/*
 * Fetches a game banner ad list, or redeems a gift code, from the ad server. Each Start method
 * runs a coroutine on FTTransportRunner that turns the request object into JSON with LitJson and
 * posts it through a new HttpRpcChannel. The coroutine then parses the reply into a static field.
 * The results are shared static state, so read ad or gift only after the returned coroutine has
 * finished. When requests of one kind overlap, the last one to finish sets the field.
 */
using System.Collections;
using LitJson;
using UnityEngine;

namespace Lantevan.Transport
{
    /// <summary>
    /// Calls to the ad server. Each Start method returns a coroutine to yield on; once it ends,
    /// ad or gift holds the reply, or null when the request or its reply failed.
    /// </summary>
    public static class AdsTransport
    {
        public const string BASE_URL = "http://ads.example:8080/ads-server/";

        private static AdsPackage _ad;
        private static GiftPackage _gift;

        public static AdsPackage ad
        {
            get { return _ad; }
        }

        public static GiftPackage gift
        {
            get { return _gift; }
        }

        public static Coroutine StartGetGameBannerAds(BannerAdRemote remote)
        {
            return FTTransportRunner.RunCoroutine(RoutineGetGameBannerAds(remote));
        }

        public static Coroutine StartGetGift(GiftRemote remote)
        {
            return FTTransportRunner.RunCoroutine(RoutineGetGift(remote));
        }

        private static IEnumerator RoutineGetGameBannerAds(BannerAdRemote remote)
        {
            // Cleared first, so a reader sees null while the request runs or after it fails, never
            // the previous reply.
            _ad = null;
            IRpcChannel channel = new HttpRpcChannel(BASE_URL);
            // Once this yield returns, channel.text holds the reply body, or null if the HTTP
            // request reported an error.
            yield return channel.StartInvokeJSON("getGameBannerAds", JsonMapper.ToJson(remote));
            _ad = Parse<AdsPackage>(channel.text);
        }

        private static IEnumerator RoutineGetGift(GiftRemote remote)
        {
            _gift = null;
            IRpcChannel channel = new HttpRpcChannel(BASE_URL);
            yield return channel.StartInvokeJSON("getGift", JsonMapper.ToJson(remote));
            _gift = Parse<GiftPackage>(channel.text);
        }

        /// <summary>
        /// Returns null both for an empty or null body and for JSON that LitJson cannot map onto T;
        /// the parse error is logged.
        /// </summary>
        private static T Parse<T>(string json) where T : class
        {
            if (string.IsNullOrEmpty(json))
            {
                return null;
            }
            try
            {
                return JsonMapper.ToObject<T>(json);
            }
            catch (JsonException e)
            {
                Debug.Log(e);
                return null;
            }
        }
    }
}
