/*
 * Shows one ad, picked at random from FTBannerAdSource.icons, as a sliding panel anchored to the
 * GameObject's transform position. Refresh chooses the ad, Show refreshes and enables the
 * component, and Hide disables it, which stops OnGUI. OnGUI scales the GUI matrix by scale over
 * the global rates and draws either a banner image or a background with icon, texts and a download
 * button. Clicking the ad opens its market link and reports the click with the package name.
 */
using UnityEngine;
using Lantevan.BannerAd;
//BannerAd extension component

[ AddComponentMenu ( "BannerAd/SlidAd" ) ]
public class FTSlideAd : MonoBehaviour 
{
    public Texture2D background;
    public Texture2D downloadNormal;
    public Texture2D downloadPress;


    public Font font;
    /// <summary>
    /// Stays null until a refresh finds ads, and OnGUI draws nothing while it is null.
    /// </summary>
    BannerAdSource _current;

    GUIButton _download;
    GUIStyle _desStyle;
    GUIStyle _titleStyle;

    void Awake()
    {
        _desStyle = new GUIStyle();
        _desStyle.font = font;
        _desStyle.normal.textColor = Color.white;
        _desStyle.fontSize = 18;

        _titleStyle = new GUIStyle();
        _titleStyle.font = font;
        _titleStyle.normal.textColor = Color.white;
        _titleStyle.fontSize = 24;

        // Refreshing in Awake means the ad is only ready at once if the sources loaded before this
        // component woke.
        _download = new GUIButton();

        //Just initialize the ad source;
        Refresh();
    }

    //Show a random ad from BannerAdSource.sources
    public void Refresh()
    {
        // When the list is null or empty, the previous choice stays unchanged.
        var s = FTBannerAdSource.icons;
        if (s != null && s.Count > 0)
        {
            // The int overload of Random.Range excludes the maximum, so the index runs from 0 to
            // Count−1; with three ads it is 0, 1 or 2.
            _current = s[Random.Range(0,s.Count)];
      
          
        }
    }

    public void Show()
    {
        Refresh();
        enabled = true;
    }

    public void Hide()
    {
        enabled = false;
    }

    /// <summary>
    /// Zoom factor applied through the GUI matrix; OnGUI divides the position by it so the anchor
    /// stays in place.
    /// </summary>
    public float scale = 1.0f;

    void OnGUI()
    {
        if (_current == null ) return;

        // Dividing by scale cancels the matrix's scale factor, so the anchor ends at
        // position/rate: with scale 2, x 400 and rateX 1, x becomes 200 and is drawn at 400.
        float x = transform.position.x / scale;
        float y = transform.position.y / scale;
   
        Matrix4x4 mat = GUI.matrix;
        GUI.matrix = Matrix4x4.Scale(new Vector3(1f/FTAdGlobalSetting.rateX * scale,
                                  1f/FTAdGlobalSetting.rateY * scale, 1));
        //Show the ad with icon,description and game name
        if (_current.isBannerBar)
        {
            DrawSlideAdWithBanner(x, y);
        }
        else
        {
            DrawSlideAdWithText(x, y);
        }

        GUI.matrix = mat;
    }

    void DrawSlideAdWithText(float x, float y)
    {
        // Shifts the origin so the background is centred on the anchor point.
        x -= background.width / 2;
        y -= background.height / 2;
        //Draw background
        GUISupport.DrawTexture(background, x, y, 1);

        //Draw Icon
        GUISupport.DrawTexture(_current.icon,x + 8,y + 5, 1);

        //Draw Texts                    
        GUI.Label(new Rect(x + 130, y + 20, 400, 100),
                _current.gameName, _titleStyle);
       
        GUI.Label(new Rect(x + 130, y + 50, 400, 100),
                _current.desc, _desStyle);
        
        //Draw download Button
        if(_download.OnGUI(downloadNormal, downloadPress,x + 370,y + 65))
        {
           
        }
        // A transparent button covering the whole background makes the entire panel clickable.
        if(GUI.Button(new Rect(x,y,background.width, background.height),GUIContent.none,GUIStyle.none))
        {
            Application.OpenURL(_current.marketLink);
            // Reports the click under the ad's package name after opening the store link.
            BannerAnalysisUtil.SubmitClickBanner(_current.packageName);
        }
    }
    void DrawSlideAdWithBanner(float x, float y)
    {
        // Centres the banner image on the anchor, using its own pixel size for both drawing and
        // the click area.
        x -= _current.icon.width/2;
        y -= _current.icon.height / 2;
        GUISupport.DrawTexture(_current.icon, x,y,1);
        if(GUI.Button(new Rect(x,y,_current.icon.width, _current.icon.height),GUIContent.none,GUIStyle.none))
        {
            Application.OpenURL(_current.marketLink);
            BannerAnalysisUtil.SubmitClickBanner(_current.packageName);
        }
    }

  
}
