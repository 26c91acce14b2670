/*
 * Drives one weapon card of the battle HUD, either main or secondary as chosen by Init.
 * SetGunEnergy gets updates for both weapons. When gunPos is 1 the value is the main gun's round
 * count; otherwise it is the secondary energy as a fraction from 0 to 1. Each card draws the value
 * as text, colour or a sliding bar depending on isMain. ReloadCoroutine hides the count while it
 * runs, and ReloadFinish restores the bar, the sound and the text. The red background answers both
 * the reload-tips event and the low-energy check.
 */
using UnityEngine;
using System.Collections;

public class GunShowItemInGame : MonoBehaviour {
    private NativeTextSprite _mainGunPower;
    private Sprite _gunImage;
    private NativeTextSprite _subGunPower;
    private GameObject _reloadImage;
    private RectMesh _reloadBar;
    private GameObject _redBg;
    private GameObject _whiteBg;

    /// <summary>
    /// Shared by every card. It is compared with incoming round counts to detect a full clip and is
    /// written into the text by ReloadFinish.
    /// </summary>
    public static int clipSize;

    /// <summary>
    /// gunImage picks its child path from this flag on its first access and caches it. Init
    /// therefore sets the flag before it reads gunImage.
    /// </summary>
    private bool isMain = true;

    private NativeTextSprite mainGunPower
    {
        get
        {
            if (_mainGunPower == null)
            {
                _mainGunPower = transform.Find("MainGun/Power").GetComponent<NativeTextSprite>();
            }
            return _mainGunPower;
        }
    }

    private GameObject relaodImage
    {
        get
        {
            if (_reloadImage == null)
            {
                _reloadImage = transform.Find("MainGun/Reload").gameObject;
            }
            return _reloadImage;
        }
    }

    private GameObject redBg
    {
        get
        {
            if (_redBg == null)
            {
                _redBg = transform.Find("Bg/Red").gameObject;
            }
            return _redBg;
        }
    }

    private GameObject whiteBg
    {
        get
        {
            if (_whiteBg == null)
            {
                _whiteBg = transform.Find("Bg/WhiteLight").gameObject;
            }
            return _whiteBg;
        }
    }
 
    private RectMesh reloadBar
    {
        get
        {
            if (_reloadBar == null)
            {
                _reloadBar = transform.Find("Bg/Line").GetComponent<RectMesh>();
            }
            return _reloadBar;
        }
    }

    private Sprite gunImage
    {
        get
        {
            if (_gunImage == null)
            {
                if (isMain)
                {
                    _gunImage = transform.Find("MainGun/Image").GetComponent<Sprite>();
                }
                else
                {
                    _gunImage = transform.Find("SubGun/Image").GetComponent<Sprite>();
                }
            }
            return _gunImage;
        }
    }

    private NativeTextSprite subGunPower
    {
        get
        {
            if (_subGunPower == null)
            {
                _subGunPower = transform.Find("SubGun/Power").GetComponent<NativeTextSprite>();
            }
            return _subGunPower;
        }
    }

    void Awake()
    {
        GamingUIControler.delegateOnShowReloadTips += ShowReloadImage;
    }

    void ShowReloadImage(bool isShow)
    {
        redBg.SetActive(isShow);
    }

    public void Init(bool isMainGun)
    {
        isMain = isMainGun;
        // Both cards compute the clip size from the main gun's data at its current level.
        int clipTemp = (int)GunDataSettings.GetGunData(UserInformation.mainGunId).GetProValue(GunProperty.ClipSize, UserInformation.GetGunLevel(UserInformation.mainGunId));

        mainGunPower.text = "" + clipTemp;
        // The secondary count starts at 100, the full-energy percentage.
        subGunPower.text = "" + 100;
        if (isMain)
        {
            gunImage.SetImageRegion(GunDataSettings.GetGunBigImageByID(UserInformation.mainGunId));
        }
        else
        {
            if (UserInformation.secondaryGunId != 0)
            {
                gunImage.SetImageRegion(GunDataSettings.GetGunBigImageByID(UserInformation.secondaryGunId));
            }
        }
    }

    public void SetGunEnergy(int gunPos, float percent)
    {
        if (gunPos == 1)
        {
            if (isMain)
            {
                if (percent <= 0)
                {
                    percent = 0;
                }
                mainGunPower.text = "" + (int)percent;
                if (gameObject.activeInHierarchy)
                    StartCoroutine(NumberJump());
                // With clipSize 30, a count of 5 turns red, 30 turns green and 20 stays white.
                if (percent < 10)
                {
                    mainGunPower.textMesh.Color = Color.red;
                }
                else if (percent == clipSize)
                {
                    redBg.SetActive(false);
                    mainGunPower.textMesh.Color = Color.green;
                }
                else
                {
                    redBg.SetActive(false);
                    mainGunPower.textMesh.Color = Color.white;
                }
            }
            else
            {
                // On the secondary card the main ammo becomes a bar. For example, with clipSize 30
                // and 15 rounds, the ratio is 0.5, x becomes -92.5 and the drawn part starts at
                // 0.5.
                float ratio = percent / clipSize;
                mainGunPower.text = "" + (int)percent;
                reloadBar.transform.localPosition = new Vector3(-185 * (1 - ratio), reloadBar.transform.localPosition.y, -1);
                reloadBar.Part = new Rect(1 - ratio, 0, 1, 1);
            }
            // A full clip runs ReloadFinish on whichever card gets the update, which stops the
            // looping reload sound and resets the bar.
            if (percent == clipSize)
            {
                ReloadFinish();
            }
        }
        else
        {
            if (isMain)
            {
                // On the main card the secondary fraction drives the bar directly. For example,
                // 0.25 shifts it to x -138.75.
                reloadBar.transform.localPosition = new Vector3(-185 * (1 - percent), reloadBar.transform.localPosition.y, -1);
                reloadBar.Part = new Rect(1 - percent, 0, 1, 1);
                // The percentage is truncated, so 0.456 shows as 45.
                subGunPower.text = "" + (int)(percent * 100);
                if (percent < 0.1f)
                {
                    subGunPower.textMesh.Color = Color.red;
                }
                else if (percent == 1)
                {
                    subGunPower.textMesh.Color = Color.green;
                }
                else
                {
                    subGunPower.textMesh.Color = Color.white;
                }
            }
            else
            {
                subGunPower.text = "" + (int)(percent * 100);
                // The secondary card warns below 0.2 and also shows the red background. The main
                // card's secondary text warns only below 0.1.
                if (percent < 0.2f)
                {
                    redBg.SetActive(true);
                    subGunPower.textMesh.Color = Color.red;
                }
                else if (percent == 1)
                {
                    subGunPower.textMesh.Color = Color.green;
                    redBg.SetActive(false);
                }
                else
                {
                    subGunPower.textMesh.Color = Color.white;
                    redBg.SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// The count grows to 0.6 scale and returns to 0.5, taking about 0.2 s in all.
    /// </summary>
    IEnumerator NumberJump()
    {
        iTween.ScaleTo(mainGunPower.gameObject, new Vector3(0.6f, 0.6f, 1f), 0.1f);
        yield return new WaitForSeconds(0.1f);
        iTween.ScaleTo(mainGunPower.gameObject, new Vector3(0.5f, 0.5f, 1f), 0.1f);
    }

    public IEnumerator ReloadCoroutine(float time)
    {
        SoundManager.GetInstance().PlayLoop("reload");
        relaodImage.SetActive(true);
        if (isMain)
        {
            mainGunPower.gameObject.SetActive(false);
        }
        else
        {
            subGunPower.gameObject.SetActive(false);
        }
        // The loop adds 0.01 per wait. With time 2 it runs about 199 passes, and each
        // WaitForSeconds lasts at least one frame.
        float t = 0.01f;

        while (t < time)
        {
            if (!isMain)
            {
                // Only the secondary card animates the bar, sliding it from nearly empty to full
                // as t nears time.
                reloadBar.transform.localPosition = new Vector3(-185 * (1 - t / time), reloadBar.transform.localPosition.y, -1);
                reloadBar.Part = new Rect(1 - t / time, 0, 1, 1);
            }
            t += 0.01f;
            yield return new WaitForSeconds(0.01f);
        }
        ReloadFinish();
    }

    public IEnumerator ShowWhiteLight()
    {
        if (gameObject.activeInHierarchy)
        {
            whiteBg.SetActive(true);
            // The fade-out starts only after the 0.1 s fade-in completes, and it is not awaited.
            yield return StartCoroutine(AnimationForCoroutine.RectMeshFadeIn(whiteBg.transform, 0.1f, 0, 1));
            StartCoroutine(AnimationForCoroutine.RectMeshFadeOut(whiteBg.transform, 0.2f, 1, 0));
        }
    }

    void ReloadFinish()
    {
        // Stops the loop started by ReloadCoroutine, then plays the one-shot completion sound.
        SoundManager.GetInstance().StopLoop();
        reloadBar.transform.localPosition = new Vector3(0, reloadBar.transform.localPosition.y, -1);
        reloadBar.Part = new Rect(0, 0, 1, 1);
        SoundManager.GetInstance().Play("reload_ok", 1);
        relaodImage.SetActive(false);
        if (isMain)
        {
            mainGunPower.gameObject.SetActive(true);

            mainGunPower.text = "" + clipSize;
        }
        else
        {
            subGunPower.gameObject.SetActive(true);

            // The secondary card's text also shows clipSize once a reload finishes.
            subGunPower.text = "" + clipSize;
        }
    }

    void OnDestroy()
    {
        GamingUIControler.delegateOnShowReloadTips -= ShowReloadImage;
    }
}
