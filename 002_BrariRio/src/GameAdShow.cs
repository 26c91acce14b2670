/*
 * Displays the downloaded feature ad full-screen through immediate-mode GUI, with a close button
 * and a download button. When enabled, it takes the current feature ad from FTBannerAdSource, or
 * hides itself if there is none. Show and the download button both update the per-package show
 * count in FeatureAdShowCountCache, which FTGameAdLoader reads to decide whether the ad may be
 * picked again. Close and download each hide the object and raise their own event.
 */
using UnityEngine;
using System;

[AddComponentMenu("BannerAd/GameAdShow")]
public class GameAdShow : MonoBehaviour {

    public Texture2D closeNormal;
    public Texture2D closePress;
    public Texture2D downLoadNormal;
    public Texture2D downLoadPress;

    /// <summary>
    /// Divides the position and multiplies the GUI scale, so the ad's center on screen stays fixed
    /// while its size changes.
    /// </summary>
    public float scale = 1.0f;

    private Texture2D _displayAds;

    private Lantevan.BannerAd.GUIButton _close;
    private Lantevan.BannerAd.GUIButton _downLoad;

    private string _packageName;
    private string _marketLink;
    private string _httpLink;

    /// <summary>
    /// When true, each call to Show counts as one impression. FTGameAdLoader stops choosing an ad
    /// as the feature once it reaches 5.
    /// </summary>
    public bool autoAddShowCount = true;

    public event Action delegateOnClose;
    public event Action delegateOnDownload;

    #region Unity's Functions
    void Awake()
    {
        _close = new Lantevan.BannerAd.GUIButton();
        _downLoad = new Lantevan.BannerAd.GUIButton();
    }

    /// <summary>
    /// Copies texture and links from the shared feature source. Returns false when no feature ad
    /// has been loaded yet.
    /// </summary>
    private bool RefetchAds()
    {
        Lantevan.BannerAd.FeatureADSource featureSrc = Lantevan.BannerAd.FTBannerAdSource.featureAd;
        if (featureSrc != null)
        {
            _displayAds = featureSrc.ad;
            _marketLink = featureSrc.marketLink;
            _httpLink = featureSrc.httpLink;
            _packageName = featureSrc.packageName;

            return true;
        }

        return false;
    }

    public Texture2D displayAds
    {
        get
        {
            return _displayAds;
        }
    }

    public void Show()
    {
        gameObject.SetActive(true);

        if (autoAddShowCount)
        {
            AddShowCount();
        }
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    public void AddShowCount()
    {
        Lantevan.BannerAd.FeatureAdShowCountCache.AddShowCount(_packageName);
    }

    /// <summary>
    /// Writes the show counts set through PlayerPrefs to disk, so they survive even if the app is
    /// killed instead of exiting normally.
    /// </summary>
    void OnDestroy()
    {
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Fetches only while no texture is held, so a feature ad replaced later in FTBannerAdSource is
    /// not picked up by an instance that already has one.
    /// </summary>
    void OnEnable()
    {
        if (_displayAds == null && RefetchAds() == false)
        {
            Hide();
            return;
        }
    }

    /// <summary>
    /// Drawing is skipped until a texture exists; OnEnable has already hidden the object in that
    /// case.
    /// </summary>
    void OnGUI()
    {
        if (_displayAds != null)
        {
            float x = transform.position.x;
            float y = transform.position.y;

            // record matrix
            Matrix4x4 matrix = GUI.matrix;
            // Scaling by the inverse of rateX and rateY maps the fixed game resolution (854x480 by
            // default) onto the real screen. The extra scale factor enlarges or shrinks everything
            // drawn after this.
            GUI.matrix = Matrix4x4.Scale(new Vector3(1.0f / Lantevan.BannerAd.FTAdGlobalSetting.rateX * scale,
                1.0f / Lantevan.BannerAd.FTAdGlobalSetting.rateY * scale, 1.0f));

            // Treats the transform position as the ad's center in scaled units. With scale 1,
            // rateX 1 and x 427 on an 854-wide game screen, the left edge becomes 0 and the ad
            // spans 0 to 854.
            x /= scale;
            y /= scale;
            x = x - Lantevan.BannerAd.FTAdGlobalSetting.gameSreenWidth / 2;
            y = y - Lantevan.BannerAd.FTAdGlobalSetting.gameScreenHeight / 2;

            Lantevan.BannerAd.GUISupport.DrawTexture(_displayAds, x, y,
                Lantevan.BannerAd.FTAdGlobalSetting.gameSreenWidth, Lantevan.BannerAd.FTAdGlobalSetting.gameScreenHeight);

            // The close button sits flush with the top-right corner of the ad, sized to the close
            // texture.
            if (_close.OnGUI(closeNormal, closePress,
                x + Lantevan.BannerAd.FTAdGlobalSetting.gameSreenWidth - closeNormal.width, y,
                closeNormal.width, closeNormal.height))
            {
                Hide();
                if (delegateOnClose != null)
                {
                    delegateOnClose();
                }
            }

            // Centered horizontally, three quarters of the way down the ad, and pushed 50 units
            // lower in portrait.
            if (_downLoad.OnGUI(downLoadNormal, downLoadPress,
                x + Lantevan.BannerAd.FTAdGlobalSetting.gameSreenWidth / 2 - downLoadNormal.width / 2,
                y + Lantevan.BannerAd.FTAdGlobalSetting.gameScreenHeight * 3 / 4 + (Lantevan.BannerAd.FTAdGlobalSetting.isPortrait ? 50 : 0),
                downLoadNormal.width, downLoadNormal.height))
            {
                Application.OpenURL(_marketLink);
                // A count of 6 is above the limit of 5 in FTGameAdLoader, so this ad is never
                // chosen as the feature again after a download click.
                Lantevan.BannerAd.FeatureAdShowCountCache.SetShowCount(_packageName, 6);
                Hide();

                if (delegateOnDownload != null)
                {
                    delegateOnDownload();
                }

                Lantevan.BannerAd.BannerAnalysisUtil.SubmitClickFeature(_packageName);
            }

            // Restores the saved matrix so that later OnGUI drawing elsewhere is not scaled.
            GUI.matrix = matrix;
        }
    }
    #endregion
}
