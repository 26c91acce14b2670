/*
 * Implements a lazily created singleton player-info popup. Show refreshes the equipped guns,
 * nickname and level from UserInformation in Init. It then registers the back handler, fades in
 * the mask and tweens the panel down into place. Hide stores the shown name as the nickname when
 * it passes validation and tweens the panel up. EndOfHide then clears the open-window flag and
 * deactivates the object. OnDestroy clears the static reference, so the next access to instance
 * loads the prefab again.
 */
using UnityEngine;

public class GamerInfoUI : MonoBehaviour
{
    /// <summary>
    /// Sets the start height of the show tween: -_offsetY - 100 gives 700 - 100 = 600, and the
    /// panel then eases to y -100.
    /// </summary>
    private float _offsetY = -700;

    public NativeTextSprite titleMain;
    public NativeTextSprite titleSub;
    public NativeTextSprite equippedText;
    
    private TouchableObject _ok;
    private TouchableObject _bindAccount;
    private UITextInput _nameInput;
    private NativeTextSprite _name;
    private NativeTextSprite _level;
    private TouchableObject _achievement;
    private GamerInfoGun _mainGun;
    private GamerInfoGun _subGun;
    private Mask _mask;
	
    private GameObject _currentProgress;

    private static GamerInfoUI _instance;
    public static GamerInfoUI instance
    {
        get
        {
            if (_instance == null)
            {
                // The first access instantiates the prefab and keeps it inactive until Show is
                // called.
                _instance = (Instantiate(PrefabAssetManager.Load("Local/CommonUI/GamerInfoUI", typeof(GameObject), false)) as GameObject).GetComponent<GamerInfoUI>();
                _instance.gameObject.SetActive(false);
            }
            return _instance;
        }
    }

    private Mask mask
    {
        get
        {
            if (_mask == null)
            {
                _mask = transform.Find("Mask").GetComponent<Mask>();
            }
            return _mask;
        }
    }

    private UITextInput nameInput
    {
        get
        {
            if (_nameInput == null)
            {
                _nameInput = transform.Find("Top/NameWrapper").GetComponent<UITextInput>();
            }
            return _nameInput;
        }
    }

    private TouchableObject ok
    {
        get
        {
            if (_ok == null)
            {
                _ok = transform.Find("Ok").GetComponent<TouchableObject>();
            }
            return _ok;
        }
    }

    private TouchableObject bindAccount
    {
        get
        {
            if (_bindAccount == null)
            {
                _bindAccount = transform.Find("Top/BindButton").GetComponent<TouchableObject>();
            }
            return _bindAccount;
        }
    }

    private NativeTextSprite userName
    {
        get
        {
            if (_name == null)
            {
                _name = transform.Find("Top/Name").GetComponent<NativeTextSprite>();
            }
            return _name;
        }
    }

    private TouchableObject achievement
    {
        get
        {
            if (_achievement == null)
            {
                _achievement = transform.Find("Top/Achievement").GetComponent<TouchableObject>();
            }
            return _achievement;
        }
    }

    private NativeTextSprite level
    {
        get
        {
            if (_level == null)
            {
                _level = transform.Find("Top/Level").GetComponent<NativeTextSprite>();
            }
            return _level;
        }
    }

    private GamerInfoGun mainGun
    {
        get
        {
            if (_mainGun == null)
            {
                _mainGun = transform.Find("MainEquip").GetComponent<GamerInfoGun>();
            }
            return _mainGun;
        }
    }

    private GamerInfoGun subGun
    {
        get
        {
            if (_subGun == null)
            {
                _subGun = transform.Find("SubEquip").GetComponent<GamerInfoGun>();
            }
            return _subGun;
        }
    }

    private GameObject currentProgress
    {
        get
        {
            if (_currentProgress == null)
            {
                _currentProgress = transform.Find("Top/Progress/CurrentProgress").gameObject;
            }
            return _currentProgress;
        }
    }

    private void Init()
    {
        // In the battle scene the panel takes the shared camera scale; everywhere else it uses
        // unit scale.
        if (LoadingView.currentScene == SceneType.Battle)
        {
            transform.localScale = ConstantData.cameraScale;
        }
        else
        {
            transform.localScale = Vector3.one;
        }
        mainGun.SetGunInfo(UserInformation.mainGunId);
        subGun.SetGunInfo(UserInformation.secondaryGunId);
        userName.text = UserInformation.nickName;
        level.text = StaticData.textSettings.LEVEL + ": " + UserInformation.level;

        // The progress fill always shows 0.7 of its width here, whatever the user data holds.
        currentProgress.GetComponent<RectMesh>().Part = new Rect(0, 0, 0.7f, 1);
    }

    void Awake()
    {
        titleMain.text = StaticData.textSettings.MAIN_TEXT;
        titleSub.text = StaticData.textSettings.SUB_TEXT;
        equippedText.text = StaticData.textSettings.EQUIP_WEAPON_TEXT;
        ok.transform.Find("Text").GetComponent<NativeTextSprite>().text = StaticData.textSettings.CLOSE_TEXT;

        // Tapping the mask, pressing Ok and pressing the back key all go through Hide, so each one
        // triggers the same name save and close animation.
        mask.touchableObject.SetClickEvent(() =>
            {
                Hide();
            });

        ok.SetClickEvent(() =>
        {
            Hide();
        });

        bindAccount.SetClickEvent(() =>
            {
                SoundManager.GetInstance().Play("button", 1.0f);
                // The bind button makes the name input's cursor visible and stores the currently
                // shown name as the nickname when it is valid.
                nameInput.isCursoVisiable = true;
                if (CheckNameIllegal())
                {
                    UserInformation.nickName = userName.text;
                }
            });

        // Closes this panel before showing the achievement window.
        achievement.SetClickEvent((obj) =>
            {
                Hide();
                AchievementWindow.GetInstance().Show();
            });

        CheckAchievement();
    }

    public void CheckAchievement()
    {
        if (UserInformation.CheckHasFinishAchievement())
        {
            // The red marker appears at offset (76, -60) only while UserInformation reports a
            // finished achievement.
            achievement.gameObject.GetComponent<RedPointView>().Show(76, -60);
        }
        else
        {
            achievement.gameObject.GetComponent<RedPointView>().Hide();
        }
    }

    //检查名字是否合法
    bool CheckNameIllegal()
    {
        // Returns true when the trimmed name is valid. Every character must be an ASCII letter, a
        // digit, a space, an apostrophe, a period or NUL. For example, "Bob J.2" passes, and
        // "Bob_J" fails at the underscore. A name that is empty after trimming passes.
        char[] nameChar = userName.text.Trim().ToCharArray();
        bool flag = true; 
        for (int i = 0; i < nameChar.Length;i++)
        {
            if (nameChar[i] < 'a' || nameChar[i] > 'z')
            {
                if (nameChar[i] < 'A' || nameChar[i] > 'Z')
                {
                    if (!nameChar[i].Equals(' ') && !nameChar[i].Equals('\'') && !nameChar[i].Equals('.') && !nameChar[i].Equals('\0'))
                    {
                        if (nameChar[i] < '0' || nameChar[i] > '9')
                        {
                            flag = false;
                        }
                    }
                }
            }
        }
        // The length is counted after trimming, so 21 visible characters fail even if they are all
        // letters.
        if (nameChar.Length > 20)
        {
            flag = false; 
        }
        if (!flag)
        {
            // The limits dialog opens on each failed check, including the one inside Hide, and the
            // old nickname is kept.
            ConfirmWindow.GetInstance().ShowConfirmWindow(StaticData.textSettings.UPDATE_NAME_LIMITS, null);
        }
        return flag;
    }

    public void Show()
    {
        Init();
        // Stays true until EndOfHide runs after the close tween ends.
        BackController.hasWindowOpen = true;
        BackController.SetBackEvent(Hide);
        SoundManager.GetInstance().Play("button", 1f);
        gameObject.SetActive(true);
        mask.gameObject.SetActive(true);
        mask.FadeInAnimation(.5f, 0f, 0.7f);
        transform.position = new Vector3(0, - _offsetY - 100, -350);
        // iTween calls EndOfShow by name on this object when the 0.4 s ease-out finishes, and that
        // call sets the back event to Hide again.
        iTween.MoveTo(gameObject, iTween.Hash("y", -100, "easetype", iTween.EaseType.easeOutBack, "time", .4f, "oncomplete", "EndOfShow"));
    }

    void EndOfShow()
    {
        BackController.SetBackEvent(Hide);
    }

    public void Hide()
    {
        // The top bar's achievement marker and the nickname are updated before the panel starts
        // moving away.
        TopBarView.instance.CheckAchievement();
        if (CheckNameIllegal())
        {
            UserInformation.nickName = userName.text;
        }
        SoundManager.GetInstance().Play("back", 1.0f);
        nameInput.isCursoVisiable = false;
        // Uses the backing field directly. This works because Awake has already filled it through
        // the mask property.
        _mask.ResetAlpha(0);
        _mask.gameObject.SetActive(false);
        // The panel eases up to y 500 over 0.4 s, and only then does EndOfHide deactivate it.
        iTween.MoveTo(gameObject, iTween.Hash("y", 500, "easetype", iTween.EaseType.easeInBack, "time", .4f, "oncomplete", "EndOfHide"));
    }

    void EndOfHide()
    {
        BackController.hasWindowOpen = false;
        gameObject.SetActive(false);
    }

    void OnDestroy()
    {
        // Clears the static reference so that a destroyed panel is replaced on the next access to
        // instance.
        _instance = null;
    }
}
