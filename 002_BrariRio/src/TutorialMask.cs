/*
 * One shared tutorial dialog that shows a character's name and portrait, a main text and a small
 * tip. Its instance, text, callback and fade flag are static, so GetInstance can create it from a
 * prefab on demand. Show fills the texts, places or fades in the portrait and slides the panel up.
 * The text is then either typed out by PrintText or shown at once. The OK button first completes
 * an unfinished print; pressed again, it calls Hide, which parks the panel, re-enables back input
 * and runs the callback given to Show.
 */
using UnityEngine;
using System;
using System.Collections;

public class TutorialMask : BaseMonoBehaviour {
    public TextureRegion[] personTextures;
    public Sprite personImage;
    public NativeTextSprite title;
    public NativeTextSprite content;
    public NativeTextSprite smallTips;
    public TouchableObject okButton;
    public GameObject arrow;
    public Mask mask;

    /// <summary>
    /// These statics outlive any single Show call, and OnDestroy resets them.
    /// </summary>
    private static TutorialMask _instance;
    private static Action delegateOnHide;
    private static string _text;
    private static bool _isFadeIn;

    private int _flag;
    /// <summary>
    /// The portrait's resting position, set by GetPersonPosition and used as the end point of the
    /// fade-in slide.
    /// </summary>
    private Vector3 _toPosition = new Vector3(-280, -80, -1);

    private static float _timeScale = 1;

    //人物的位置
    private Vector3[] _imagePos = new Vector3[5]{
        new Vector3(-280, -80, -1), new Vector3(-280, -99, -1), new Vector3(-280, -80, -1), 
        new Vector3(-280, -89, -1), new Vector3(-280, -93, -1),
    };

    /// <summary>
    /// Each new instance replaces _instance, so the static calls below act on the most recently
    /// woken dialog.
    /// </summary>
    void Awake() {
        _flag = -1;
        _instance = this;
        okButton.SetClickEvent(() => {
            // If content still differs from _text, typing is unfinished. The press then stops the
            // print coroutine and shows the full text, tip and arrow instead of hiding.
            if (_instance.content.text != _text) {//文字还没有显示完了
                StopAllCoroutines();
                _instance.content.text = _text;
                smallTips.gameObject.SetActive(true);
                arrow.SetActive(true);
            } else {
                Hide();
            }
        });

        content.transform.localScale = new Vector3(1, 1, 1);
        smallTips.transform.localScale = new Vector3(0.9f, 0.9f, 1);
        // French titles are squeezed to 55% width.
        if (StaticData.language == SystemLanguage.French.ToString()) {
            UtilsForTransform.SetLocalScaleX(title.transform, 0.55f);
        }
    }

    public static void SetPersonFadeIn(bool isFirst) {
        _isFadeIn = isFirst;
    }

    public static TutorialMask GetInstance() {
        if (_instance == null) {
            // On first use the prefab is loaded and instantiated and its panel is parked below the
            // screen at y -300. The new object's Awake also sets _instance.
            _instance = (UnityEngine.Object.Instantiate(PrefabAssetManager.Load("Local/CommonUI/TutorialWindowBig", typeof(GameObject), false))
                as GameObject).GetComponent<TutorialMask>();
            _instance.transform.position = new Vector3(0, -300, -340);
        }
        return _instance;
    }

    /// <summary>
    /// 显示教程面板
    /// </summary>
    /// <param name="person">显示人物枚举 person 0：指挥官，1：科学家，2：赌场女孩，3：下士，4：商店女孩 </param>
    /// <param name="mainText">屏幕中间显示的内容</param>
    /// <param name="smallText">弹出的小箭头内容</param>
    /// <param name="eventOnContinue">继续回调事件</param>
    /// <param name="needPrint">是否需要打印效果</param>
    public void Show(PersonType person, string mainText, string smallText, Action eventOnContinue = null, bool needPrint = true) {
        // Back input stays disabled until Hide or OnDestroy.
        GameGlobal.isBackEnable = false;
        SoundManager.GetInstance().Play("tutorial_appear", 1);
        gameObject.SetActive(true);
        smallTips.gameObject.SetActive(false);
        _instance.title.text = StaticData.textSettings.PERSON_TYPE_ARRAY[(int)person];
        _instance.personImage.SetImageRegion(personTextures[(int)person]);
        GetPersonPosition(person);
        _instance.smallTips.text = smallText;
        AnimationForCoroutine.GetPlusStringByTotal(_instance.smallTips, 580);

        _instance.content.text = mainText;
        AnimationForCoroutine.GetPlusStringByTotal(_instance.content, 500);
        // _text is read after GetPlusStringByTotal has processed content, so the button check and
        // PrintText compare against the processed text.
        _text = _instance.content.text;
        if (_isFadeIn) {
            // The fade tween runs t from -1 to 1 over 0.6 seconds, ignoring time scale, and calls
            // OnItweenUpdate with each value.
            iTween.ValueTo(gameObject, iTween.Hash("from", -1, "to", 1, "ignoretimescale", true,
                        "time", 0.6f, "onupdate", "OnItweenUpdate", "easetype", iTween.EaseType.easeInCirc));
        } else {
            _instance.personImage.meshWrapper.Color = new Color(1, 1, 1, 1);
        }
        // Slides the panel from its parked y up to 0.
        iTween.MoveTo(gameObject, iTween.Hash("y", 0, "time", 0.5f, "ignoretimescale", true,
            "easetype", iTween.EaseType.easeInOutQuad));

        // A single static slot holds the callback, so each Show replaces the previous one.
        delegateOnHide = eventOnContinue;
        // The typing path calls SetTimeScale(true) and the instant path calls SetTimeScale(false).
        // Hide calls SetTimeScale(true) again.
        if (needPrint) {
            GameGlobal.SetTimeScale(true);
            StartCoroutine(PrintText());
        } else {
            arrow.SetActive(true);
            smallTips.gameObject.SetActive(true);
            GameGlobal.SetTimeScale(false);
        }
    }

    private void OnItweenUpdate(float t) {
        // The portrait sits 200 * (1 - t) below _toPosition: at t = -1 it is 400 below, at 0 it is
        // 200 below, at 1 it is in place. Alpha changes only while t is positive, rising to 1.
        personImage.transform.localPosition = _toPosition - new Vector3(0, 200, 0) + new Vector3(0, 200 * t, 0);
        if (t > 0) {
            personImage.meshWrapper.Color = new Color(1, 1, 1, t);
        }
    }

    /// <summary>
    /// 获取人物的位置通过人物的枚举
    /// </summary>
    /// <param name="type">人物类型枚举</param>
    private void GetPersonPosition(PersonType type) {
        // A type matching no case leaves the current position, which then becomes _toPosition.
        switch (type) {
            case PersonType.COMMANDER:
                personImage.transform.localPosition = _imagePos[0];
                break;
            case PersonType.SCIENTIST:
                personImage.transform.localPosition = _imagePos[1];
                break;
            case PersonType.CASINOGIRL:
                personImage.transform.localPosition = _imagePos[2];
                break;
            case PersonType.SERGEANT:
                personImage.transform.localPosition = _imagePos[3];
                break;
            case PersonType.SHOPGIRL:
                personImage.transform.localPosition = _imagePos[4];
                break;
        }
        _toPosition = personImage.transform.localPosition;
    }

    /// <summary>
    /// 文字打印效果
    /// </summary>
    private IEnumerator PrintText() {
        // Starting at i = 1 makes the first prefix two characters long. A prefix ending in a space
        // gets no pause or sound, so a space appears together with the next character. Text
        // shorter than two characters skips the loop and shows the arrow at once.
        for (int i = 1; i < _text.Length; i++) {
            _instance.content.text = _text.Substring(0, i + 1);
            if (!_instance.content.text.EndsWith(" ")) {
                SoundManager.GetInstance().Play("sound_typing", 0.5f);
                yield return new WaitForSeconds(0.05f);
            }
        }
        arrow.SetActive(true);
        smallTips.gameObject.SetActive(true);
    }

    private void Hide() {
        GameGlobal.SetTimeScale(true);
        gameObject.SetActive(false);
        // Returns the panel to its parked position so the next Show slides up again.
        gameObject.transform.position = new Vector3(0, -300, -340);
        arrow.SetActive(false);
        GameGlobal.isBackEnable = true;
        if (delegateOnHide != null) {
            delegateOnHide();
        }
    }
  
    /// <summary>
    /// Clears the static callback and instance and destroys the instance's object, so the next
    /// GetInstance builds a fresh dialog.
    /// </summary>
    void OnDestroy() {
        GameGlobal.isBackEnable = true;
        delegateOnHide = null;
        if (_instance != null) {
            UnityEngine.Object.Destroy(_instance.gameObject);
        }
        _instance = null;
    }
}
