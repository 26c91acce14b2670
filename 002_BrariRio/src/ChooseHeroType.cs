/// <summary>
/// 选择英雄（设定故事背景，介绍时间）
/// </summary>
using UnityEngine;

/// <summary>
/// Drives a four-entry picker: the current choice is held in _index, each arrow press moves it by
/// one and redraws the icon, title and three texts through SetInfo, and the start button copies it
/// into GameGlobal.registerImageIndex before calling delegateStartGame.
/// </summary>
public class ChooseHeroType : MonoBehaviour
{
    #region Variables

    private ImageSwitch _icon;
    private ImageSwitch _title;
    private NativeTextSprite _text1;
    private NativeTextSprite _text2;
    private NativeTextSprite _text3;
    private NativeTextSprite _titleText;
    /// <summary>
    /// One entry per choice; its length of four sets the index range 0 to 3 that ArrowControl
    /// keeps, so the text arrays read in SetText1 and SetText2 need at least as many entries.
    /// </summary>
    private string[] _text3String = new string[] { " ", " ", " ", " " };
    private BaseButton _arrowLeft;
    private BaseButton _arrowRight;
    private BaseButton _start;
    public System.Action delegateStartGame;
    /// <summary>
    /// Stays within 0 to 3 only because ArrowControl hides whichever arrow would take it out of
    /// that range.
    /// </summary>
    private int _index = 0;
    #endregion

    #region MonoBehaviour

    void Awake()
    {
        _titleText = transform.Find("Text").GetComponent<NativeTextSprite>();
        _titleText.text = StaticData.textSettings.CHOOSE_METHOD;

        // Shows the first choice before any arrow is pressed, matching _index starting at 0.
        SetInfo(0);

        InitArrows();

        startButton.transform.Find("Text").GetComponent<NativeTextSprite>().text = StaticData.textSettings.NEXT_BUTTON;
        startButton.delegateUpEvent = () =>
        {
			SoundManager.GetInstance().Play("button", 1);

            // The index is read when the button is released, so it records whatever choice is on
            // screen at that moment.
            GameGlobal.registerImageIndex = this._index;
			if (delegateStartGame != null)
			{
				delegateStartGame();
			}
        };
    }

    #endregion

    #region Properties

    /// <summary>
    /// The flag goes to the button's isTouchAble; the button object's active state is not changed
    /// here.
    /// </summary>
    public void SetStartGameButtonTouch(bool isVisible)
    {
        startButton.GetComponent<TouchableObject>().isTouchAble = isVisible;
    }

    /// <summary>
    /// Each of these properties looks up its child by name on first use and caches the component,
    /// so later calls skip the Find.
    /// </summary>
    private ImageSwitch icon
    {
        get
        {
            if (_icon == null)
            {
                _icon = transform.Find("Icon").GetComponent<ImageSwitch>();
            }
            return _icon;
        }
    }

    private ImageSwitch title
    {
        get
        {
            if (_title == null)
            {
                _title = transform.Find("Title").GetComponent<ImageSwitch>();
            }
            return _title;
        }
    }

    private NativeTextSprite text1
    {
        get
        {
            if (_text1 == null)
            {
                _text1 = transform.Find("Text1").GetComponent<NativeTextSprite>();
            }
            return _text1;
        }
    }

    private NativeTextSprite text2
    {
        get
        {
            if (_text2 == null)
            {
                _text2 = transform.Find("Text2").GetComponent<NativeTextSprite>();
            }
            return _text2;
        }
    }

    private NativeTextSprite text3
    {
        get
        {
            if (_text3 == null)
            {
                _text3 = transform.Find("Text3").GetComponent<NativeTextSprite>();
            }
            return _text3;
        }
    }

    private BaseButton startButton
    {
        get
        {
            if (_start == null)
            {
                _start = transform.Find("StartButton").GetComponent<BaseButton>();
            }
            return _start;
        }
    }
    #endregion

    #region Private Methods

    private void SetIcon(int index)
    {
        icon.SetImage(index);
    }

    private void SetTitle(int index)
    {
        title.SetImage(index);
    }

    private void SetText1(int index)
    {
        text1.text = StaticData.textSettings.TITLE_NAME_ARRAY[index];
    }

    private void SetText2(int index)
    {
        text2.text = StaticData.textSettings.TITLE_DES_ARRAY[index];
        AnimationForCoroutine.GetPlusStringByTotal(text2, 240);
    }

    private void SetText3(int index)
    {
        text3.text = _text3String[index];
        AnimationForCoroutine.GetPlusStringByTotal(text3, 440);
    }

    private void InitArrows()
    {
        _arrowLeft = transform.Find("LeftArrow").GetComponent<BaseButton>();
        _arrowRight = transform.Find("RightArrow").GetComponent<BaseButton>();

        // At Awake _index is still 0, so this branch hides the left arrow and shows the right one.
        if (_index == 0)
        {
            _arrowLeft.gameObject.SetActive(false);
            _arrowRight.gameObject.SetActive(true);
        }

        // Both handlers change _index first and then let ArrowControl redraw the content and fix
        // arrow visibility.
        _arrowLeft.delegateUpEvent = () => { _index--; ArrowControl(); };
        _arrowRight.delegateUpEvent = () => { _index++; ArrowControl(); };
    }

    private void SetInfo(int index)
    {
        SetIcon(index);
        SetTitle(index);
        SetText1(index);
        SetText2(index);
        SetText3(index);
    }

    private void ArrowControl()
    {
        // Example: at index 2 a right press gives 3, SetInfo(3) shows the last entry, the left
        // arrow stays shown and the right one is hidden; a left press then gives 2 and the right
        // arrow is shown again.
        SetInfo(_index);
        if (_index == 0)
        {
            _arrowLeft.gameObject.SetActive(false);
        }
        else if (!_arrowLeft.gameObject.activeSelf)
        {
            _arrowLeft.gameObject.SetActive(true);
        }

        if (_index == 3)
        {
            _arrowRight.gameObject.SetActive(false);
        }
        else if (!_arrowRight.gameObject.activeSelf)
        {
            _arrowRight.gameObject.SetActive(true);
        }
    }

    #endregion
}
