/*
 * Settings popup that slides up over a dimming mask. It hosts exit, more-games, info, health,
 * gift-code, customer-service, sound and cancel controls. GetInstance builds one instance from a
 * prefab and leaves it inactive. Awake finds each child by a fixed name, sets its localized label
 * and attaches its handler, so the prefab hierarchy must match these paths. Show raises the window
 * and registers Hide with the back controller once the slide ends, and Hide reverses this. The
 * sound and notification rows are drag switches whose knob position stands for on or off, with
 * label opacity following the knob.
 */
using UnityEngine;
using System.Collections;
using Lantevan.Transport;

public class SettingWindow : MonoBehaviour
{
    private TouchableObject _notificationSwitch;
    private TouchableObject _soundSwitch;
    private TouchableObject _likeButton;
    private TouchableObject _cancle;
    private TouchableObject _exit;
    private BaseButton _close;
    private TouchableObject _moreGamesButton;

    private BaseButton _healthButton;
    private BaseButton _gameInfoButton;

    private BaseButton _help;
    private BaseButton _fb;
    private BaseButton _like;
    private BaseButton _email;
    private BaseButton _rate;
    private BaseButton _sound;
    private BaseButton _gift;

    public GameObject giftWindow;
    public UITextInput inputText;
    public TouchableObject getButton;
    public TouchableObject closeButton;
    private Mask _mask;
    public static bool needMoreGames = false;
    private static SettingWindow _instance = null;
    /// <summary>
    /// Negated in Show, so the window starts at y 520, 20 beyond this offset, before sliding to y
    /// 0.
    /// </summary>
    private float _offsetY = -500f;

    public static SettingWindow GetInstance()
    {
        if (_instance == null)
        {
            _instance =
                ((GameObject)(Instantiate(
                    PrefabAssetManager.Load("Local/CommonUI/SettingWindow", typeof (GameObject))))).GetComponent
                    <SettingWindow>();
            // Left inactive after creation, so the window stays hidden until Show is called.
            _instance.gameObject.SetActive(false);
        }
        return _instance;
    }

    private void Awake()
    {
        // Each Init step looks up its child by a fixed path. If a child is missing, Find returns
        // null and the following GetComponent call throws, which stops the rest of Awake.
        InitExit(); 
        InitMoreGames();
        InitGameInfoButton();
        InitHealthButton();

        // init button
        InitGiftButton();
        InitEmailButton();
        InitSound();
        InitCancel();

        _mask = transform.Find("Mask").GetComponent<Mask>();
        // Tapping the mask closes the window the same way Cancel does.
        _mask.touchableObject.SetClickEvent(() =>
        {
            Hide();
        });
        // GetGift runs as a coroutine because it waits on the gift request with yield.
        getButton.SetClickEvent(obj => { StartCoroutine(GetGift()); });
        closeButton.SetClickEvent(obj => { giftWindow.SetActive(false); });
    }

    /// <summary>
    /// Hooks account login and logout events to the handlers that record login flags in
    /// NetWorkData. OnDestroy removes the same four handlers so a destroyed window is no longer
    /// called.
    /// </summary>
    private void SetUserinfoListener()
    {
        UserInfoListeners.delegateUserinfoChange += HadBindFacebook;
        UserInfoListeners.delegateUserLogoutFB += LogoutFacebook;
        UserInfoListeners.delegateGooglePlusLogon += GoolgeLogon;
        UserInfoListeners.delegateGooglePlusLogout += GoogleLogout;
    }

    private void OnDestroy()
    {
        UserInfoListeners.delegateUserinfoChange -= HadBindFacebook;
        UserInfoListeners.delegateUserLogoutFB -= LogoutFacebook;
        UserInfoListeners.delegateGooglePlusLogon -= GoolgeLogon;
        UserInfoListeners.delegateGooglePlusLogout -= GoogleLogout;
    }

    private void HadBindFacebook()
    {
        if (NetWorkData.facebookLogin == 1)
        {
        }
        // With googleLogin at 0, PlusPlugin is told to log out.
        if (NetWorkData.googleLogin == 0)
        {
            PlusPlugin.Logout();
        }
    }

    private void LogoutFacebook()
    {
        NetWorkData.facebookLogin = 0;
    }

    private void LogonGooglePlus()
    {
        if (NetWorkData.googleLogin == 1)
        {
        }
        if (NetWorkData.facebookLogin == 0)
        {
        }
    }

    private void LogoutGooglePlus()
    {
        NetWorkData.googleLogin = 0;
    }

    /// <summary>
    /// Cancel and the mask both end in Hide.
    /// </summary>
    private void InitCancel()
    {
        _cancle = transform.Find("Cancle").GetComponent<TouchableObject>();
        _cancle.transform.Find("Text").GetComponent<NativeTextSprite>().text = StaticData.textSettings.BUTTON_CANCEL;
        _cancle.SetClickEvent(obj =>
        {
            Hide();
        });
    }

    /// <summary>
    /// The button is shown only while needMoreGames is true. The flag is read when Awake runs, so
    /// later changes do not reach a window that is already built.
    /// </summary>
    private void InitMoreGames()
    {
        _moreGamesButton = transform.Find("MoreGames").GetComponent<TouchableObject>();
        _moreGamesButton.transform.Find("Text").GetComponent<NativeTextSprite>().text =
            StaticData.textSettings.BUTTON_MORE_GAMES;
        _moreGamesButton.SetClickEvent(
            obj => { AndroidActivityHelper.ShowMoreGames(); });
        _moreGamesButton.gameObject.SetActive(needMoreGames);
    }

    private void GoolgeLogon()
    {
        NetWorkData.googleLogin = 1;
    }

    private void GoogleLogout()
    {
        NetWorkData.googleLogin = 0;
    }

    private void AmazonLogon()
    {
        NetWorkData.amazonLogin = 1;
    }

    private void AmazonLogout()
    {
        Log.Normal("amazon logout");
        NetWorkData.amazonLogin = 0;
    }

    /// <summary>
    /// Captures the label colour once. Its alpha dims to 0.6 while the button is pressed and
    /// returns to 1 on release; Rate, Email and Help use the same pattern.
    /// </summary>
    private void InitLike()
    {
        _like = transform.Find("Like").GetComponent<BaseButton>();
        _like.transform.Find("Text").GetComponent<NativeTextSprite>().text = StaticData.textSettings.LIKE_BUTTON;

        var color = _like.transform.Find("Text").GetComponent<TextMeshWrapper>().Color;
        _like.touchableObject.SetClickEvent(() =>
        {
            SoundManager.GetInstance().Play("button", 1f);
            Application.OpenURL("https://www.facebook.com/ZombieEvilSaga");
        });

        _like.delegateUpEvent = () =>
        {
            _like.transform.Find("Text").GetComponent<TextMeshWrapper>().Color =
                new Color(color.r, color.g, color.b, 1f);
            Debug.LogError("color up:   " + color);
        };
        _like.delegateDownEvent = () =>
        {
            _like.transform.Find("Text").GetComponent<TextMeshWrapper>().Color =
                new Color(color.r, color.g, color.b, 0.6f);
            Debug.LogError("color down:   " + color);
        };
    }

    /// <summary>
    /// Opens a customer-service text in the shared confirm window. Here the icon, not the label,
    /// dims while pressed.
    /// </summary>
    private void InitEmailButton()
    {
        _email = transform.Find("Email").GetComponent<BaseButton>();
        _email.transform.Find("Text").GetComponent<NativeTextSprite>().text = StaticData.textSettings.TITLE_SERVICE;
        _email.touchableObject.SetClickEvent(
            () => { ConfirmWindow.GetInstance().ShowConfirmWindow(StaticData.textSettings.SERVICE_TEXT); });
        var color = _email.transform.Find("Icon").GetComponent<RectMesh>().Color;
        _email.delegateDownEvent = () =>
        {
            _email.transform.Find("Icon").GetComponent<RectMesh>().Color = new Color(color.r, color.g, color.b, 0.6f);
        };
        _email.delegateUpEvent = () =>
        {
            _email.transform.Find("Icon").GetComponent<RectMesh>().Color = new Color(color.r, color.g, color.b, 1f);
        };
    }

    /// <summary>
    /// Only opens the gift-code window; the Get and Close buttons wired in Awake handle the rest.
    /// </summary>
    private void InitGiftButton()
    {
        _gift = transform.Find("GiftButton").GetComponent<BaseButton>();
        _gift.transform.Find("Text").GetComponent<NativeTextSprite>().text = StaticData.textSettings.TITLE_GIFT;
        _gift.touchableObject.SetClickEvent(() => { giftWindow.gameObject.SetActive(true); });
    }

    /// <summary>
    /// Sends the typed code and waits for the request to finish. The result is read from the static
    /// AdsTransport.gift, where null means no gift was granted.
    /// </summary>
    private IEnumerator GetGift()
    {
        yield return AdsTransport.StartGetGift(GiftRemote.Create("com.lantevan.zombiestorm", string.Empty, inputText.textSprite.text));
        if (Lantevan.Transport.AdsTransport.gift == null)
        {
            ConfirmWindow.GetInstance().ShowConfirmWindow(StaticData.textSettings.GIFT_FAILED);
        }
        else 
        {
            ConfirmWindow.GetInstance().ShowConfirmWindow(StaticData.textSettings.GIFT_GET);
            Debug.LogError("Get gift:" + Lantevan.Transport.AdsTransport.gift.type);
            // Type 1 adds the count to coins; every other type adds it to diamonds.
            if (Lantevan.Transport.AdsTransport.gift.type == 1)
            {
                UserInformation.coins += Lantevan.Transport.AdsTransport.gift.count;
            }
            else
            {
                UserInformation.diamond += Lantevan.Transport.AdsTransport.gift.count;
            }
            // The code window closes only on success, so a failed code can be edited and retried.
            giftWindow.SetActive(false);
        }
    }

    /// <summary>
    /// Uses the same press dimming as Like, applied to the text label.
    /// </summary>
    private void InitRate()
    {
        _rate = transform.Find("Rate").GetComponent<BaseButton>();
        _rate.transform.Find("Text").GetComponent<NativeTextSprite>().text = StaticData.textSettings.RATE_BUTTON;
        _rate.touchableObject.SetClickEvent(() =>
        {
            SoundManager.GetInstance().Play("button", 1f);
            Application.OpenURL("https://play.google.com/store/apps/details?id=com.lantevan.zet");
            // Records that the player has rated and saves the preferences right away.
            PlayerPrefControler.haveRated = 1;
            PlayerPrefControler.SavePrefs();
        });
        var color = _rate.transform.Find("Text").GetComponent<TextMeshWrapper>().Color;
        _rate.delegateUpEvent = () =>
        {
            _rate.transform.Find("Text").GetComponent<TextMeshWrapper>().Color =
                new Color(color.r, color.g, color.b, 1f);
        };
        _rate.delegateDownEvent = () =>
        {
            _rate.transform.Find("Text").GetComponent<TextMeshWrapper>().Color =
                new Color(color.r, color.g, color.b, 0.6f);
        };
    }

    /// <summary>
    /// Shows the health text with its own title in the shared confirm window.
    /// </summary>
    private void InitHealthButton()
    {
        _healthButton = transform.Find("Health").GetComponent<BaseButton>();
        _healthButton.transform.Find("Text").GetComponent<NativeTextSprite>().text = StaticData.textSettings.GAME_HEALTH;
        _healthButton.touchableObject.SetClickEvent(() =>
        {
            ConfirmWindow.GetInstance().ShowConfirmWindow(StaticData.textSettings.GAME_HEALTH_CONTENT,
                StaticData.textSettings.GAME_HEALTH);
        });
    }

    /// <summary>
    /// Shows the game info text in the shared confirm window.
    /// </summary>
    private void InitGameInfoButton()
    {
        _gameInfoButton = transform.Find("GameInfo").GetComponent<BaseButton>();
        _gameInfoButton.transform.Find("Text").GetComponent<NativeTextSprite>().text = StaticData.textSettings.GAME_INFO;
        _gameInfoButton.touchableObject.SetClickEvent(() =>
        {
            string userId = "游戏账号：" + UserInformation.userID;
            ConfirmWindow.GetInstance().ShowConfirmWindow(StaticData.textSettings.GAME_INFO_CONTENT);
        });
    }

    private void InitExit()
    {
        _exit = transform.Find("ExitButton").GetComponent<TouchableObject>();
        _exit.transform.Find("Text").GetComponent<NativeTextSprite>().text = StaticData.textSettings.EXIT;
        // Plays the click sound and hands exit to the Android helper.
        _exit.SetClickEvent(()  =>
        {
            SoundManager.GetInstance().Play("button", 1f);
            AndroidActivityHelper.ShowExit();
        });
    }

    /// <summary>
    /// Opens the help page in the NoticesWindow web view; the icon dims while pressed.
    /// </summary>
    private void InitHelp()
    {
        _help = transform.Find("Help").GetComponent<BaseButton>();

        _help.touchableObject.SetClickEvent(()=>
                                          {
                                              NoticesWindow.GetInstance().ShowWebView(URLType.HelpUrl);
                                          });

        var color = _help.transform.Find("Icon").GetComponent<RectMesh>().Color;
        _help.delegateDownEvent = () =>
        {
            _help.transform.Find("Icon").GetComponent<RectMesh>().Color = new Color
                (color.r, color.g, color.b, 0.6f);
        };
        _help.delegateUpEvent = () =>
        {
            _help.transform.Find("Icon").GetComponent<RectMesh>().Color = new Color
                (color.r, color.g, color.b, 1f);
        };
    }

    private void InitSound()
    {
        // Knob x runs from 43 (muted) to 98 (sound on), a travel of 55 units. The starting
        // position comes from SoundManager.closeSound.
        var onText = transform.Find("Sound/Bottom/On").GetComponent<NativeTextSprite>();
        var offText = transform.Find("Sound/Bottom/Off").GetComponent<NativeTextSprite>();
        transform.Find("Sound/Text").GetComponent<NativeTextSprite>().text = StaticData.textSettings.MUSIC;
        onText.text = StaticData.textSettings.TEXT_ON;
        offText.text = StaticData.textSettings.TEXT_OFF;
        _soundSwitch = transform.Find("Sound/Button").GetComponent<TouchableObject>();
        var touch = transform.Find("Sound/Touch").GetComponent<TouchableObject>();
        if (SoundManager.closeSound)
        {
            _soundSwitch.transform.localPosition =new Vector3( 43 , -5.6f, -3f);
        }
        else
        {
            _soundSwitch.transform.localPosition = new Vector3( 98 , -5.6f, -3f);
        }
        _soundSwitch.SetDownEvent(obj =>
        {
            return true;
        });
        _soundSwitch.SetMoveEvent(obj =>
        {
            // Follows only the horizontal part of the drag; y is never changed by the delta.
            _soundSwitch.Position += new Vector2(obj.deltaPosition.x, 0);
            // Each label's alpha is the cube of the knob's distance from the far end divided by
            // 55. At x 43, Off shows fully and On is hidden. Halfway, at 70.5, each gets 0.5^3 =
            // 0.125, so both fade sharply near the middle.
            offText.textMesh.Color = new Color(0, 0, 0, Mathf.Pow((98 - _soundSwitch.transform.localPosition.x) / 55,3));
            onText.textMesh.Color = new Color(0, 0, 0, Mathf.Pow((_soundSwitch.transform.localPosition.x - 43) / 55, 3));
            // Keeps the knob within the 43 to 98 track.
            if (_soundSwitch.transform.localPosition.x > 98)
           {
               _soundSwitch.Position = new Vector2(98, -5.6f);
            }
            else if (_soundSwitch.transform.localPosition.x < 43)
            {
                _soundSwitch.Position = new Vector2(43, -5.6f);
            }

        });
        // Releasing flips the mute state based on SoundManager.closeSound, whatever the drag
        // distance, and snaps the knob to the matching end. The labels are then recoloured from
        // that final position.
        _soundSwitch.SetUpEvent(obj =>
        {
            SetSoundState();
            offText.textMesh.Color = new Color(0, 0, 0, Mathf.Pow((98 - _soundSwitch.transform.localPosition.x) / 55, 3));
            onText.textMesh.Color = new Color(0, 0, 0, Mathf.Pow((_soundSwitch.transform.localPosition.x - 43) / 55, 3));
        });
        // Tapping the row toggles the same way as releasing the knob.
        touch.SetClickEvent(obj =>
        {
            SetSoundState();
            offText.textMesh.Color = new Color(0, 0, 0, Mathf.Pow((98 - _soundSwitch.transform.localPosition.x) / 55, 3));
            onText.textMesh.Color = new Color(0, 0, 0, Mathf.Pow((_soundSwitch.transform.localPosition.x - 43) / 55, 3));
        });
    }

    /// <summary>
    /// Chooses by the current closeSound flag, so each call toggles. When muted, it moves the knob
    /// to 98 and unmutes; when unmuted, it moves the knob to 43 and mutes.
    /// </summary>
    private void SetSoundState()
    {
        if (SoundManager.closeSound)
        {
            _soundSwitch.transform.localPosition = new Vector3(98, -5.6f, -3f);
            SoundManager.SetMute(false);
        }
        else
        {
            _soundSwitch.transform.localPosition = new Vector3(43, -5.6f, -3f);
            SoundManager.SetMute(true);
        }
    }

    /// <summary>
    /// Same drag switch for notifications, with the knob between 114 (off) and 170 (on), a travel
    /// of 56 units. Here the position is clamped before the label alpha is computed.
    /// </summary>
    private void InitNotification()
    {
        var onText = transform.Find("Notification/Bottom/On").GetComponent<NativeTextSprite>();
        var offText = transform.Find("Notification/Bottom/Off").GetComponent<NativeTextSprite>();
        onText.text = StaticData.textSettings.TEXT_ON;
        offText.text = StaticData.textSettings.TEXT_OFF;
        _notificationSwitch = transform.Find("Notification/Button").GetComponent<TouchableObject>();
        var touch = transform.Find("Notification/Touch").GetComponent<TouchableObject>();
        transform.Find("Notification/Text").GetComponent<NativeTextSprite>().text = StaticData.textSettings.NOTIFICATION_BUTTON;
        if (UserInformation.receiveNotification)
        {
            _notificationSwitch.transform.localPosition = new Vector3( 170 , 10f, -3f);
        }
        else
        {
            _notificationSwitch.transform.localPosition = new Vector3( 114 , 10f, -3f);
        }

        _notificationSwitch.SetDownEvent(obj =>
        {
            return true;
        });
        _notificationSwitch.SetMoveEvent(obj =>
        {
            _notificationSwitch.Position += new Vector2(obj.deltaPosition.x, 0);
            if (_notificationSwitch.transform.localPosition.x > 170)
            {
                _notificationSwitch.Position = new Vector2(170, 10f);
            }
            else if (_notificationSwitch.transform.localPosition.x < 114)
            {
                _notificationSwitch.Position = new Vector2(114, 10f);
            }
            offText.textMesh.Color = new Color(0, 0, 0, Mathf.Pow((170 - _notificationSwitch.transform.localPosition.x) /56,3));
            onText.textMesh.Color = new Color(0, 0, 0, Mathf.Pow((_notificationSwitch.transform.localPosition.x - 114) / 56, 3));

        });
        _notificationSwitch.SetUpEvent(obj =>
        {
            SetNotificationState();
            offText.textMesh.Color = new Color(0, 0, 0, Mathf.Pow((170 - _notificationSwitch.transform.localPosition.x) / 56, 3));
            onText.textMesh.Color = new Color(0, 0, 0, Mathf.Pow((_notificationSwitch.transform.localPosition.x - 114) / 56, 3));
        });
        touch.SetClickEvent(obj =>
        {
            SetNotificationState();
            offText.textMesh.Color = new Color(0, 0, 0, Mathf.Pow((170 - _notificationSwitch.transform.localPosition.x) / 56, 3));
            onText.textMesh.Color = new Color(0, 0, 0, Mathf.Pow((_notificationSwitch.transform.localPosition.x - 114) / 56, 3));
        });
    }

    /// <summary>
    /// Toggles UserInformation.receiveNotification first, then places the knob at the end for the
    /// new value. It uses z -5 here, rather than the -3 used when the row is built.
    /// </summary>
    private void SetNotificationState()
    {
        UserInformation.receiveNotification = !UserInformation.receiveNotification;
        if (UserInformation.receiveNotification)
        {
            _notificationSwitch.transform.localPosition = new Vector3(170, 10f, -5f);
        }
        else
        {
            _notificationSwitch.transform.localPosition = new Vector3(114, 10f, -5f);
        }
    }

    public void Show()
    {
        // Marks a window as open for the back controller and hides the slider ad before showing.
        BackController.hasWindowOpen = true; 
        if (AdControl.instance != null)
        {
            AdControl.instance.HideSliderAd();
        }
        SoundManager.GetInstance().Play("button", 1f);
        gameObject.SetActive(true);
        if (_mask == null)
        {
            _mask = transform.Find("Mask").GetComponent<Mask>();
        }
        _mask.gameObject.SetActive(true);
        // The mask fades in while the panel eases from y 520 to 0 over 0.4 seconds.
        _mask.FadeInAnimation(0.5f ,0 , 0.7f);
        transform.position = new Vector3(0, -_offsetY + 20, -370);
        // iTween calls EndOfShow on this object by name when the tween completes, so the back
        // button only closes the window after it has arrived.
        iTween.MoveTo(gameObject, iTween.Hash("y", 0, "easetype", iTween.EaseType.easeOutBack, "time", 0.4f, "oncomplete", "EndOfShow"));
    }

    private void EndOfShow()
    {
        BackController.SetBackEvent(this.Hide);
    }

    public void Hide()
    {
        SoundManager.GetInstance().Play("back", 1f);
        // The mask is cleared and hidden at once while the panel eases up to y 500 over 0.4
        // seconds. EndOfHide then clears the open flag and deactivates the window.
        _mask.ResetAlpha(0f);
        _mask.gameObject.SetActive(false);
        iTween.MoveTo(gameObject, iTween.Hash("y", 500, "easetype", iTween.EaseType.easeInBack, "time", 0.4f, "oncomplete", "EndOfHide"));
    }

    private void EndOfHide()
    {
        BackController.hasWindowOpen = false;
        gameObject.SetActive(false);
    }
}
