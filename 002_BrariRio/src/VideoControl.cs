using UnityEngine;

public class VideoControl
{
    // Shares of the video networks; the server's ad rates replace them (NetworkCenter.GetAdRate).
    public static float vunglePercent = 0.5f;
    public static float adcolonyPercent = 0.5f;
    public static float applovinPercent = 0f;
    public static float inmobiPercent = 0f;

    /// <summary>
    /// Plays a rewarded video. When both Vungle and AdColony have one ready, one is drawn by their
    /// shares; with none ready a red tip is shown.
    /// </summary>
    public static void ShowVideo()
    {
        bool vungle = VunglePlugin.isVideoAvailable();
        bool adColony = ADCAdManager.VedioIsAvailable();
        if (vungle && (!adColony || Random.value * (vunglePercent + adcolonyPercent) < vunglePercent))
        {
            VungleController.Show();
        }
        else if (adColony)
        {
            ADCAdManager.ShowVedio();
        }
        else
        {
            TipsWordsView.GetInstance().Show(StaticData.textSettings.VIDEO_TIPS, TipsColor.Red);
        }
    }
}
