/*
 * Runs a shared pop-up that shows notice and help pages in a native web view. GetInstance builds
 * the window from a prefab on first use. ShowWebView sets the title, shows the mask, works out the
 * page address and slides the window from y 520 to 0; iTween then calls EndOfShow, which reveals
 * the web view with screen-scaled margins and loads the page. Hide hides the web view and mask at
 * once and slides the window back up, and EndOfHide then deactivates it and clears isActive.
 */
using UnityEngine;
using Kogarasi.WebView;

public class NoticesWindow : MonoBehaviour
{
    private WebViewCallback _webviewCallback;
    private WebViewBehavior _webView;
    private BaseButton _close;
    private float _rateX;
    private float _rateY;
    /// <summary>
    /// The slide-in starts at -(-500) + 20 = 520, the same height Hide slides back to.
    /// </summary>
    private float _offsetY = -500;
    private Mask _mask;
    private string _url;
    public static string ENGLISH = "en";
    public static string FRENCH = "fr";
    public static string ITALIAN = "it";
    public static string PORTUGUESE = "pt";
    public static string RUSSIAN = "ru";
    public static string SPANISH = "es";
    public static string GERMAN = "de";
    public NativeTextSprite titleText;
    private static NoticesWindow _instance;
    /// <summary>
    /// True from ShowWebView until the slide-out finishes in EndOfHide.
    /// </summary>
    public static bool isActive = false;

    /// <summary>
    /// A new window is stored and kept hidden until ShowWebView; every call, first or not, rebuilds
    /// the callback and looks up the web view again.
    /// </summary>
    public static NoticesWindow GetInstance()
    {
        if (_instance == null)
        {
            _instance = ((GameObject)Instantiate(PrefabAssetManager.Load("Local/CommonUI/NoticesWindow", typeof(GameObject)))).GetComponent<NoticesWindow>();
            _instance.gameObject.SetActive(false);
        }

        _instance.InitWebView();
        return _instance;
    }

    void Awake()
    {
        _instance = this;

        _close = transform.Find("Close").GetComponent<BaseButton>();
        _close.transform.Find("Text").GetComponent<NativeTextSprite>().text = StaticData.textSettings.CLOSE_TEXT;
        _close.touchableObject.SetClickEvent(() =>
        {
            Hide();
        });

        _mask = transform.Find("Mask").GetComponent<Mask>();
        _mask.gameObject.SetActive(false);

        // The rates convert design units to screen pixels: a 1280-pixel-wide screen over a
        // 960-unit camera gives 1.333. With the keep-ratio-out fit each axis gets its own rate;
        // otherwise the vertical rate copies the horizontal one.
        if (Camera2D.instance.fitType == Camera2D.FitType.FIT_SIZE_BY_KEEP_RATIO_OUT)
        {
            _rateX = Screen.width / (float)(Camera2D.instance.width);
            _rateY = Screen.height / (float)Camera2D.instance.height;
        }
        else
        {
            _rateX = Screen.width / (float)Camera2D.instance.width;
            _rateY = _rateX;
        }
        InitWebView();
    }

    private void InitWebView()
    {
        _webviewCallback = new WebViewCallback();
        _webView = this.transform.Find("WebView").GetComponent<WebViewBehavior>();
    }

    public void ShowWebView(URLType url)
    {
        // Only NoticeUrl gets the notice title; every other type shows the help title.
        if (url == URLType.NoticeUrl)
        {
            titleText.text = StaticData.textSettings.TITLE_NOTICE;
        }
        else
        {
            titleText.text = StaticData.textSettings.TITLE_HELP;
        }

        isActive = true;

        SoundManager.GetInstance().Play("button");
        gameObject.SetActive(true);

        _mask.gameObject.SetActive(true);
        _mask.FadeInAnimation();

        _url = GetURLByType(url);

        transform.position = new Vector3(0, -_offsetY + 20, -430);
        iTween.MoveTo(this.gameObject, iTween.Hash("y", 0, "easetype", iTween.EaseType.easeOutBack, "time", 0.4f, "oncomplete", "EndOfShow"));
    }

    /// <summary>
    /// Runs when the slide-in completes. The margins of 250, 200, 250 and 195 design units become
    /// pixels through the rates, for example 250 * 1.333 = 333.
    /// </summary>
    private void EndOfShow()
    {
        if (_webView != null)
        {
            _webView.SetVisibility(true);
            _webView.SetMargins((int)(250 * _rateX), (int)(200 * _rateY), (int)(250 * _rateX), (int)(195 * _rateY));

            _webView.LoadURL(_url);
            _webView.setCallback(_webviewCallback);
        }
    }

    public void Hide()
    {
        SoundManager.GetInstance().Play("back");
        // The web view disappears at once, before the 0.4 s slide-out, and the mask alpha is reset
        // for the next show.
        _webView.SetVisibility(false);

        _mask.ResetAlpha();
        _mask.gameObject.SetActive(false);
        iTween.MoveTo(this.gameObject, iTween.Hash("y", 520, "easetype", iTween.EaseType.easeInBack, "time", 0.4f, "oncomplete", "EndOfHide"));
    }

    private void EndOfHide()
    {
        gameObject.SetActive(false);
        isActive = false;
    }


    /// <summary>
    /// Maps StaticData.language, compared against SystemLanguage names such as "French", to a
    /// two-letter code; any other language falls back to English.
    /// </summary>
    private static string GetLanguageType()
    {
        if (StaticData.language == SystemLanguage.English.ToString())
        {
            return ENGLISH;
        }
        else if (StaticData.language == SystemLanguage.French.ToString())
        {
            return FRENCH;
        }
        else if (StaticData.language == SystemLanguage.Italian.ToString())
        {
            return ITALIAN;
        }
        else if (StaticData.language == SystemLanguage.Portuguese.ToString())
        {
            return PORTUGUESE;
        }
        else if (StaticData.language == SystemLanguage.Spanish.ToString())
        {
            return SPANISH;
        }
        else if (StaticData.language == SystemLanguage.German.ToString())
        {
            return GERMAN;
        }
        else if (StaticData.language == SystemLanguage.Russian.ToString())
        {
            return RUSSIAN;
        }
        else
        {
            return ENGLISH;
        }
    }

    /// <summary>
    /// The address is baseUrl + "/" + language code + page path, for example baseUrl/fr followed by
    /// helpUrl for HelpUrl in French. NoticeUrl leaves out the language segment, and unlisted types
    /// get the help page. DataAnalysis.ClickHelp records every request before the choice is made.
    /// </summary>
    private static string GetURLByType(URLType type)
    {
        string url = NoticeAndActivityData.baseUrl + "/" + GetLanguageType();
        DataAnalysis.ClickHelp(type);
        switch (type)
        {
            case URLType.DeviceUrl:
                return url + NoticeAndActivityData.deviceUrl;
            case URLType.HelpUrl:
                return url + NoticeAndActivityData.helpUrl;
            case URLType.NoticeUrl:
                return NoticeAndActivityData.baseUrl + NoticeAndActivityData.noticesUrl;
            case URLType.MissionUrl:
                return url + NoticeAndActivityData.missionUrl;
            case URLType.ShopUrl:
                return url + NoticeAndActivityData.shopUrl;
            case URLType.WeaponUrl:
                return url + NoticeAndActivityData.weaponUrl;
            case URLType.GachaUrl:
                return url + NoticeAndActivityData.gachaUrl;
            case URLType.TitleUrl:
                return url + NoticeAndActivityData.titleUrl;
            default:
                return url + NoticeAndActivityData.helpUrl;
        }
    }
}
