/*
 * A tips window that offers account binding. The first read of instance loads and instantiates the
 * prefab, hidden. Awake then fills the text, wraps it at width 800 and wires the close, Google and
 * fc buttons, each of which hides the window after its action. Show slides the window in from y
 * 500 with a mask fade, Hide slides it back, and EndOfHide deactivates it; isBindShow tracks
 * whether it is up.
 */
using UnityEngine;

public class BindingTipsWindow : MonoBehaviour
{
    private static BindingTipsWindow _instance = null;
    public static BindingTipsWindow instance
    {
        get
        {
            // Created on first access; a destroyed window compares equal to null in Unity, so it
            // is loaded again.
            if (_instance == null)
            {
                _instance =((GameObject)(Instantiate(PrefabAssetManager.Load("Local/CommonUI/BindingWindow", typeof(GameObject), false)))).GetComponent<BindingTipsWindow>();
                _instance.gameObject.SetActive(false);
            }
            return _instance;
        }
       
    }
    public TouchableObject closeButton;
    public TouchableObject googleButton;
    public TextureRegion googleIcon;
    public TextureRegion amazonIcon;
    public TouchableObject fcButton;

    public NativeTextSprite text;

    public static bool isBindShow = false;

    void Awake()
    {
        var str = StaticData.textSettings.BIND_TIPS;

        googleButton.sprite.SetImageRegion(googleIcon);
        text.text = str;
        AnimationForCoroutine.GetPlusStringByTotal(text,800);

        closeButton.SetClickEvent(() =>
        {
            Hide();
        });
        googleButton.SetClickEvent(() =>
        {
            ChooseConnect();
            Hide();
        });
        fcButton.SetClickEvent(() =>
        {
            ConnectFB();
            Hide();
        });
    }

    public void Hide()
    {
        // The oncomplete value names EndOfHide, which iTween calls by name, so renaming that
        // method stops the hide from finishing.
        iTween.MoveTo(gameObject, iTween.Hash("y", 500, "easetype", iTween.EaseType.easeInBack, "time", 0.3f, "oncomplete", "EndOfHide"));

    }

    void EndOfHide()
    {	
        this.gameObject.SetActive(false);
        isBindShow = false;
    }

    public void CheckShow()
    {
        // Shows only to unbound users whose payPoint is nonzero, and only once, because the stored
        // openedBindTips flag is set before Show.
        if (!UserInformation.hasBinded && UserInformation.payPoint != 0 && PlayerPrefControler.openedBindTips == 0)
        {
            PlayerPrefControler.openedBindTips = 1;

            Show();
        }
    }

    public  void Show()
    {
        isBindShow = true;
        gameObject.SetActive(true);
        // Starts above the view at y 500 and tweens down to y 0; Hide reverses this.
        gameObject.transform.position = new Vector3(0, 500, -380);
        GetComponent<Mask>().FadeInAnimation(0.5f,0,0.7f);
        iTween.MoveTo(gameObject, iTween.Hash("y", 0, "easetype", iTween.EaseType.easeOutBack, "time", 0.3f));
    }
    void ConnectFB()
    {
        SoundManager.GetInstance().Play("button");
    }
    void ChooseConnect()
    {
        ConnectGoogle();
    }

    void ConnectGoogle()
    {
        SoundManager.GetInstance().Play("button");
        if (!PlusPlugin.CheckIfSetup())
            NetWorkMask.Hide();
        // After logon, tutorial step 1 or lower loads the Battle scene and later steps load Home.
        GooglePlusManager.Logon(()=>{
            NetWorkData.googleLogin = 1;
            if (TutorialsControler.GetCurrentStep() <= 1)
                LoadingView.LoadLevelAsync(SceneType.Battle);
            else
                LoadingView.LoadLevelAsync(SceneType.Home);
        }
            );
    }

    void ConnectAmazon()
    {
        SoundManager.GetInstance().Play("button");
        if (!PlusPlugin.CheckIfSetup())
            NetWorkMask.Hide();
        AmazonLogonControl.Logon(() => {
            NetWorkData.amazonLogin = 1;
            if (TutorialsControler.GetCurrentStep() <= 1)
                LoadingView.LoadLevelAsync(SceneType.Battle);
            else
                LoadingView.LoadLevelAsync(SceneType.Home);
        }
            );
    }
    void OnDestroy()
    {
        // Clears the static flag so a window destroyed while shown does not leave it set.
        isBindShow = false;
    }
   
}
