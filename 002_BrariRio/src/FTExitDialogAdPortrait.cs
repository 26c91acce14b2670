/*
 * Portrait version of the quit dialog that shows up to two ads from FTBannerAdSource.icons through
 * immediate-mode GUI. Show and Hide toggle the GameObject, and only Show checks that ads exist,
 * while OnGUI draws nothing when the list is empty. OnGUI multiplies the GUI.matrix by the global
 * rate factors, with no extra pivot zoom, and places the background, title, items, Yes/No buttons
 * and an invisible close area relative to the design-space centre. Banner items are drawn at 0.7
 * through GUISupport, and text items use a download button shrunk to 80%. Item clicks open the
 * market link, Yes quits the application, and No or the close area hide the dialog.
 */
using UnityEngine;
using Lantevan.BannerAd;

//Exit dialog ad

[ AddComponentMenu ( "BannerAd/ExitDialog_Portrait" ) ]
public class FTExitDialogAdPortrait : MonoBehaviour 
{
   
    //The basic background whose texture contains the content of a title and middle items.  
    public Texture2D background;

    //The small background to highlight the target ad 
    public Texture2D itemBackground;

    //The download 
    public Texture2D button;

    //a Dialog
    public Texture2D okButton;

    //The font of the title and the text
    public Font font;

    /// <summary>
    /// Overflow clipping lets long descriptions draw past their 300-wide label rect instead of
    /// being cut off.
    /// </summary>
    GUIStyle _desStyle;
    /// <summary>
    /// Used for the dialog title and for each game name; DrawTitle changes its colour only for the
    /// title.
    /// </summary>
    GUIStyle _titleStyle;

    public bool showOnAwake;
   
    /// <summary>
    /// Draws the Yes/No buttons with the okButton texture as background and centred black text.
    /// </summary>
    GUIStyle _buttonStyle;



    void Awake()
    {
        _desStyle = new GUIStyle();
        _desStyle.font = font;
        _desStyle.normal.textColor = Color.black;
        _desStyle.clipping = TextClipping.Overflow;
        _desStyle.fontSize = 18;

        _titleStyle = new GUIStyle();
        _titleStyle.font = font;
        _titleStyle.normal.textColor = Color.black;
        _titleStyle.fontSize = 24;

        _buttonStyle = new GUIStyle();
        _buttonStyle.font = font;
        _buttonStyle.normal.textColor = Color.black;
        _buttonStyle.normal.background = okButton;
        _buttonStyle.alignment = TextAnchor.MiddleCenter;
        _buttonStyle.fontSize = 18;
        // While inactive the component gets no OnGUI calls, so showOnAwake decides whether the
        // dialog appears at start.
        gameObject.active = showOnAwake;

    }

    //If the ad exit return true else return false
    public bool Show()
    {
        // Refuses to show, and returns false, when no ad sources have loaded.
        var s = FTBannerAdSource.icons;
        if (s == null || s.Count == 0)
            return false;
        gameObject.active = true;
        return true;
    }

    public void Hide()
    {
        gameObject.active = false;
    }

    void OnGUI()
    {

        var s = FTBannerAdSource.icons;
        if (s == null || s.Count == 0) return;

        // Saved so the original matrix can be restored after drawing.
        Matrix4x4 mat = GUI.matrix;

        // For a 480×854 design size the centre is (240, 427), and every element below is offset
        // from it.
        float midX = FTAdGlobalSetting.gameSreenWidth / 2, midY = FTAdGlobalSetting.gameScreenHeight/ 2;
        // Scales by the rate factors directly, the reverse of the landscape dialog, which divides
        // by them.
        GUI.matrix = Matrix4x4.Scale(new Vector3(FTAdGlobalSetting.rateX,
                                     FTAdGlobalSetting.rateY, 1));

       
        //Background
        GUISupport.DrawTextureMiddle(background, midX, midY,1,0.8f);

        DrawTitle(midX - 130, midY - 190);
        
        
        // Items sit 140 units apart (−80 and +60); with two or more ads only the first two are
        // drawn.
        if (s.Count == 1)
        {
            DrawItem(midX, midY - 80, s[0]);
        }
        else
        {
            DrawItem(midX, midY - 80, s[0]);
            DrawItem(midX, midY + 60, s[1]);

        }

        //Cancle or Ok Button
        DrawYesButton(midX - 120, midY + 160, 100, 50);
        // Both buttons become 120×50, and their centres are 240 units apart.
        DrawNoButton(midX + 120, midY + 160, 100, 50);



        // A borderless, invisible 50×50 hit area near the top-right of the background closes the
        // dialog through Hide.
        if(GUI.Button(new Rect(midX + 160,midY-200,50,50),GUIContent.none,GUIStyle.none))
        {
            Hide();
        }

        // Restores the caller's matrix so later GUI is not scaled.
        GUI.matrix = mat;
    }

    /// <summary>
    /// Centres the texture at native size; here it is used only for icons in the text layout.
    /// </summary>
    void DrawTextureMiddle(Texture2D tex, float midX, float midY)
    {
        GUISupport.DrawTexture(tex, midX - tex.width / 2, midY - tex.height / 2, 1);
    }

    void DrawItem(float midX, float midY, BannerAdSource src)
    {
        // The item background is drawn through the shared helper with the extra factor 0.5f,
        // centred on the item point.
        GUISupport.DrawTextureMiddle(itemBackground, midX, midY, 1, 0.5f);

        if (src.isBannerBar)
        {
            DrawItemWithBanner(midX, midY, src);
        }
        else
        {
            DrawItemWithText(midX, midY, src);
        }
    }

    //Draw the Item like "File Mate"
    void DrawItemWithBanner(float midX, float midY, BannerAdSource src)
    {
        //Draw the icon part
        float width =  src.icon.width;
        float height = src.icon.height;

        // The image is drawn with the extra 0.7f factor, but the click rect below uses the icon's
        // full pixel size, centred on the same point.
        GUISupport.DrawTextureMiddleWithSize(src.icon, midX, midY,width,height, 0.7f);
       
        if (GUI.Button(new Rect(midX - width / 2, midY - height / 2, width, height),
                       GUIContent.none,GUIStyle.none))
        {
            Application.OpenURL(src.marketLink);
        }

    }

    //Draw Item like "Rescue the panda"
    void DrawItemWithText(float midX, float midY, BannerAdSource src)
    {
        //Draw the Download button part
        DrawDownLoad(midX + 100, midY + 30, src);
        // The icon sits 150 units left of centre, with the text block starting at midX−100.
        DrawTextureMiddle(src.icon, midX - 150, midY);
        
        GUI.Label(new Rect(midX - 100, midY - 45, 400, 50),
                src.gameName, _titleStyle);


        // This rect is narrower than the landscape one; overflow clipping in _desStyle lets longer
        // text run past it.
        GUI.Label(new Rect(midX - 100, midY - 10, 300, 50),
                src.desc, _desStyle);
    }

    //Draw the download button with  the texture or only with the txt.
    void DrawDownLoad(float midX, float midY, BannerAdSource src)
    {
        // Every dimension is multiplied by 0.8: a 150×60 button texture gets a 120×48 rect centred
        // on the point.
        if(GUI.Button(new Rect(midX - button.width * 0.8f / 2, midY - button.height * 0.8f/ 2, button.width * 0.8f, button.height * 0.8f),
            button,GUIStyle.none))
        {
            Application.OpenURL(src.marketLink);
        }
        // Drawn after the button so the text appears on top of its texture.
        GUI.Label(new Rect(midX - 50, midY - 10, 200, 200), "Download", _desStyle);
    }


    void DrawYesButton(float midX,float midY,float width,float height)
    {
        // Widens the 100-unit button to 120 while keeping it centred.
        width = width * 1.2f;
        if(GUI.Button(new Rect(midX - width / 2, midY - height / 2, width, height), 
            "Yes",_buttonStyle))
        {
            Application.Quit();
        }
    }

    void DrawNoButton(float midX, float midY, float width, float height)
    {
        width *= 1.2f;
        if (GUI.Button(new Rect(midX - width / 2, midY - height / 2, width, height),
            "No",_buttonStyle))
        {
            // Hides the dialog the same way Hide does, by deactivating the object.
            gameObject.active = false;
        }
    }

    void DrawTitle(float x,float y)
    {
            // Temporarily white for the title, then back to black, because the style is shared
            // with the game-name labels.
            _titleStyle.normal.textColor = Color.white;
            GUI.Label(new Rect(x,y,400,200),"Are you sure to QUIT?",_titleStyle);
            _titleStyle.normal.textColor = Color.black;
    }


    
}
