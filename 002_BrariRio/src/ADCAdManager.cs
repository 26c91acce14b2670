using com.lantevan.offerwall;

/// <summary>
/// AdColony rewarded (V4VC) videos; a video watched to the end counts as a watched video.
/// </summary>
public class ADCAdManager
{
	// Placeholders: the game's AdColony app and V4VC zone ids go here.
	private const string APP_ID = "YOUR_ADCOLONY_APP_ID";
	private const string V4VC_ZONE_ID = "YOUR_ADCOLONY_V4VC_ZONE_ID";

	static ADCAdManager()
	{
		AdColony.Configure("1.0.0", APP_ID, V4VC_ZONE_ID);
		AdColony.OnV4VCResult += OnV4VCResult;
	}

	public static bool VedioIsAvailable()
	{
		return AdColony.IsV4VCAvailable(V4VC_ZONE_ID);
	}

	public static void ShowVedio()
	{
		AdColony.ShowV4VC(false, V4VC_ZONE_ID);
	}

	private static void OnV4VCResult(bool success, string name, int amount)
	{
		if (success)
		{
			NetworkCenter.WatchVideoComplete(VideoType.Adcoloy);
		}
	}
}
