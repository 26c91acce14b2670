/*
 * A button component that labels itself as free coins or free gems. When clicked, it plays a
 * sound, opens the shop on diamonds and calls StarterPackControl.Show(1). The static ShowOffWall
 * logs and records where the click came from, then launches one of two offer walls depending on
 * whether coins are wanted.
 */
using UnityEngine;


public class FreeGems : MonoBehaviour {
    public bool isCoins = true;
    private TouchableObject _basebutton;
    private static System.Action pendingAction;
    public string placeOfClick = "shop";
    /// <summary>
    /// Looks up the TouchableObject on first use and caches it for later calls.
    /// </summary>
    private TouchableObject baseButton
    {
        get
        {
            if (_basebutton == null)
            {
                _basebutton = GetComponent<TouchableObject>();
            }
            return _basebutton;
        }
    }
    void Awake()
    {

        // The label is set only when a child named "Text" exists, and isCoins picks which text
        // setting fills it.
        if (transform.Find("Text") != null)
        {
            if (isCoins)
            {
                transform.Find("Text").GetComponent<NativeTextSprite>().text = StaticData.textSettings.FREE_COINS;
            }
            else
            {
                transform.Find("Text").GetComponent<NativeTextSprite>().text = StaticData.textSettings.FREE_GEMS;
            }
        }

        baseButton.SetClickEvent(() => {
            SoundManager.GetInstance().Play("button");
            ShopWindowView.GetInstance().Show(GoodsType.Diamonds);
            StarterPackControl.Show(1);
        });
    }
    public static void ShowOffWall(string clickPlace, bool isCoin)
    {
        float sp = Random.value;
        Log.Error("sp percent:   " + Lantevan.BannerAd.FTAdGlobalSetting.sponsorPer);
        // Gems open the SponsorPay offer wall and coins open Tapjoy's. Both paths record the click
        // place first.
        if (!isCoin)
        {
            DataAnalysis.ClickOfferwall(clickPlace);
            SponsorPayPluginMonoBehaviour.PluginInstance.LaunchOfferWall("gems");
        }
        else
        {
            Log.Error("place click:  " + clickPlace);
            DataAnalysis.ClickOfferwall(clickPlace);

            TapjoyPlugin.ShowOffers();    
        }
    }
}
