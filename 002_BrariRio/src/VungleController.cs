using com.lantevan.offerwall;

/// <summary>
/// Vungle rewarded videos; a video watched to the end counts as a watched video.
/// </summary>
public class VungleController
{
	private static bool _isListening;

	public static void Show()
	{
		if (!_isListening)
		{
			_isListening = true;
			VungleManager.onAdViewedEvent += OnAdViewed;
		}
		VunglePlugin.playIncentivizedAd(UserInformation.userID.ToString(), true);
	}

	private static void OnAdViewed(double watched, double length)
	{
		if (watched >= length)
		{
			NetworkCenter.WatchVideoComplete(VideoType.Vungle);
		}
	}
}
