/*
 * Draws a landscape "quit?" dialog with immediate-mode GUI, showing up to two ads taken from
 * FTBannerAdSource.icons. Show activates the GameObject only when at least one ad exists, and
 * OnGUI returns early when the list is empty. OnGUI lays everything out in design-resolution
 * coordinates, using a GUI.matrix scaled by the global rate factors plus a further 1.1 zoom around
 * the screen centre. Each item is drawn either as a clickable banner image or as icon, name,
 * description and download button, and clicking it opens the ad's market link. Yes quits the
 * application and No deactivates the GameObject, which stops OnGUI.
 */
using UnityEngine;
using Lantevan.BannerAd;

//Exit dialog ad

[ AddComponentMenu ( "BannerAd/ExitDialog_Landscape" ) ]
public class FTExitDialogAdLandscape : MonoBehaviour {
   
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
    /// Style for descriptions and the "Download" label, built once in Awake from the assigned font.
    /// </summary>
    GUIStyle _desStyle;
    /// <summary>
    /// Shared by the dialog title and each item's game name; DrawTitle switches its colour only for
    /// the title call.
    /// </summary>
    GUIStyle _titleStyle;
    public bool showOnAwake;
   
    /// <summary>
    /// Uses okButton as its background, so the Yes and No buttons show that texture behind centred
    /// text.
    /// </summary>
    GUIStyle _buttonStyle;



    void Awake()
    {
        _desStyle = new GUIStyle();
        _desStyle.font = font;
        _desStyle.normal.textColor = Color.black;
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

        // The initial active state comes from showOnAwake; while inactive, OnGUI doesn't run.
        gameObject.active = showOnAwake;
    }

    //If the ad exit return true else return false
    public bool Show()
    {
        // Without any loaded ads the dialog stays hidden and the caller gets false back.
        var s = FTBannerAdSource.icons;
        if(s==null || s.Count==0)
            return false;
        
        gameObject.SetActive(true);

        return true;
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }
	
    void OnGUI()
    {

        var s = FTBannerAdSource.icons;
        if (s == null || s.Count == 0) return;

        // The incoming matrix is saved so it can be restored at the end, so other GUI drawn later
        // is not affected by this dialog's scaling.
        Matrix4x4 mat = GUI.matrix;

        // The centre is in design units: for an 854×480 design size it is (427, 240), so the title
        // lands at (297, 50).
        float midX = FTAdGlobalSetting.gameSreenWidth / 2, midY = FTAdGlobalSetting.gameScreenHeight / 2;
        GUI.matrix = Matrix4x4.Scale(new Vector3(1f/FTAdGlobalSetting.rateX,
                                      1f/ FTAdGlobalSetting.rateY, 1));
        
        // Adds a 10% zoom around the real screen centre on top of the rate scaling, enlarging the
        // whole dialog about its middle.
        GUIUtility.ScaleAroundPivot(new Vector2(1.1f,1.1f), GUIUtility.ScreenToGUIPoint(new Vector2(Screen.width/ 2, Screen.height / 2)));

        //Background
        GUISupport.DrawTextureMiddle(background, midX, midY, 1, 1.2f);

        DrawTitle(midX - 130, midY - 190);
        
        
        // With one ad only the upper slot is used; with two or more, the first two fill slots 150
        // units apart and any others are not drawn.
        if (s.Count == 1)
        {
            DrawItem(midX, midY - 70, s[0]);
        }
        else
        {
            DrawItem(midX, midY - 70, s[0]);
            DrawItem(midX, midY + 80, s[1]);

        }

        //Cancle or Ok Button
        DrawYesButton(midX - 150, midY + 190, 100, 50);
        // Buttons grow to 120×50 inside their draw methods; with midX 427 and midY 240, No spans x
        // 517–637 and y 405–455.
        DrawNoButton(midX + 150, midY + 190, 100, 50);

        GUI.matrix = mat;
    }

    /// <summary>
    /// Centres the texture on the point using its own pixel size: a 100×60 texture at (427, 170) is
    /// drawn from (377, 140).
    /// </summary>
    void DrawTextureMiddle(Texture2D tex, float midX, float midY)
    {
        GUISupport.DrawTexture(tex, midX - tex.width / 2, midY - tex.height / 2, 1);
    }

    void DrawItem(float midX, float midY, BannerAdSource src)
    {
        DrawTextureMiddle(itemBackground, midX, midY);

        // The source decides the layout: a banner-bar ad is a single clickable image, and other
        // ads use the text layout.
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
        GUISupport.DrawTextureMiddle(src.icon, midX, midY, 1, 1);

        // The click area is the icon's pixel size, centred on the item point.
        int width = src.icon.width;
        int height = src.icon.height;

        // An invisible button (no content, no style) makes the image area clickable without
        // drawing anything over it.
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
        DrawDownLoad(midX + 100, midY + 45, src);
        // The icon sits 200 units left of the item centre, and the name and description start at
        // midX−120, to its right.
        DrawTextureMiddle(src.icon, midX - 200, midY);
        
        GUI.Label(new Rect(midX  - 120, midY - 45, 400, 50),
                src.gameName, _titleStyle);

        // The description goes 35 units below the name, in a 600-wide rect.
        GUI.Label(new Rect(midX  - 120, midY - 10, 600, 50),
                src.desc, _desStyle);
    }

    //Draw the download button with  the texture or only with the txt.
    void DrawDownLoad(float midX, float midY, BannerAdSource src)
    {
        // The button texture serves as the whole button face at its native size, centred on the
        // point.
        if(GUI.Button(new Rect(midX - button.width / 2, midY - button.height / 2, button.width, button.height),
            button,GUIStyle.none))
        {
            Application.OpenURL(src.marketLink);
        }

        // The label is drawn after the button so it paints on top of the button texture.
        GUI.Label(new Rect(midX - 50, midY - 10, 200, 200), "Download", _desStyle);
    }


    void DrawYesButton(float midX,float midY,float width,float height)
    {
        // Widens the button by 20%: 100 becomes 120, still centred on midX.
        width *= 1.2f;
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
            // Deactivating the object hides the dialog and stops further OnGUI calls until Show
            // runs again.
            gameObject.active = false;
        }
    }

    void DrawTitle(float x,float y)
    {
            // Switches to white just for the title, then back to black, because the same style
            // also draws game names, which must stay black.
            _titleStyle.normal.textColor = Color.white;
            GUI.Label(new Rect(x,y,400,200),"Are you sure to QUIT?",_titleStyle);
            _titleStyle.normal.textColor = Color.black;
    }


    
}
