/*
 * On click, hides the slider ad when an AdControl instance exists and opens the shared notices
 * window on the page chosen by urlType; the window is created on first use.
 */
using UnityEngine;
using Kogarasi.WebView;

[RequireComponent(typeof(BaseButton))]
public class WebViewButton : MonoBehaviour {
    public URLType urlType;
    BaseButton _button;

    void Awake()
    {
        _button = this.gameObject.GetComponent<BaseButton>();
        _button.touchableObject.SetClickEvent(() =>
        {
            if(AdControl.instance != null)
            {
                AdControl.instance.HideSliderAd();
            }
            
            NoticesWindow.GetInstance().ShowWebView(urlType);
        });
    }
}
