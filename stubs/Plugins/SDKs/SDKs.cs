// Stand-ins for the ad, offer-wall and analytics SDKs (Tapjoy, SponsorPay, Vungle, Countly, Apsalar, Adx):
// they need the phone, so here no offer wall or video shows, no event leaves, and no reward is granted.
using System.Collections.Generic;
using UnityEngine;

public static class TapjoyPlugin
{
	public static void ShowOffers() { }
}

public class SponsorPayPluginMonoBehaviour : MonoBehaviour
{
	public static readonly SponsorPayPlugin PluginInstance = new SponsorPayPlugin();
}

public class SponsorPayPlugin
{
	public void LaunchOfferWall(string currencyId) { }
}

public static class VunglePlugin
{
	public static bool isVideoAvailable() { return false; }
	public static void playIncentivizedAd(string user, bool showCloseButton) { }
}

public static class VungleManager
{
	// No video plays, so this is never raised.
	public static event System.Action<double, double> onAdViewedEvent { add { } remove { } }
}

public class Countly
{
	public static readonly Countly Instance = new Countly();
	public void PostEvent(CountlyEvent evt) { }
}

public class CountlyForZENRIBEX
{
	public static readonly CountlyForZENRIBEX Instance = new CountlyForZENRIBEX();
	public void PostEvent(CountlyEvent evt, bool flag) { }
}

public static class Apsalar
{
	public static void SendEvent(Dictionary<string, object> args, string eventName) { }
}

public class AdxController
{
	public static readonly AdxController INSTANCE = new AdxController();
	public void recordEvent(string eventName) { }
}
