/*
 * Works as a touch text field. A click activates it, which opens a TouchScreenKeyboard and takes
 * focus from any other instance through a static field. While active, Update copies the keyboard's
 * text into text and deactivates when the keyboard closes. The text setter writes to a
 * NativeTextSprite, masking with '*' in password mode, and shows defaultText while inactive and
 * empty. A cursor sprite is placed using the glyph widths and blinks through a coroutine.
 */
using System;
using UnityEngine;
using System.Collections;

/// <summary>
/// UI text input.
/// </summary>
[RequireComponent(typeof(TouchableObject))]
public class UITextInput : BaseMonoBehaviour {

    public event Action<bool> delegateStatus;


    /// <summary>
    /// This static field is shared by all instances, so at most one field is focused at a time.
    /// </summary>
    static UITextInput focusedTextInputInstance = null;
    public static UITextInput   focusedInstance
    {
        get { return focusedTextInputInstance;}
    }

    private TouchScreenKeyboard _keyboard;

    /// <summary>
    /// Gets or sets the default text.
    /// </summary>
    /// <value>
    /// The default text.
    /// </value>
    public string   defaultText = "";

    /// <summary>
    /// Gets or sets the text.
    /// </summary>
    /// <value>
    /// The text.
    /// </value>
    private string _text = "";
    /// <summary>
    /// Gets or sets the text.
    /// </summary>
    /// <value>
    /// The text.
    /// </value>
    public string text
    {
        get { return _text; }
        set {
            _text = value;
            if (_isPassword)
            {
                // Each character becomes one asterisk. For example, "abc" is shown as "***".
                textSprite.text = new string('*', value.Length);
            }
            else
            {
                textSprite.text = value;
            }

            // The placeholder replaces the display only when the field is inactive and empty.
            if (!active)
                if (value == string.Empty)
                {
                    textSprite.text = defaultText;
                }
        }
    }

    private bool    _active;
    /// <summary>
    /// Gets or sets a value indicating whether this <see cref="UITextInput"/> is active.
    /// </summary>
    /// <value>
    /// <c>true</c> if active; otherwise, <c>false</c>.
    /// </value>
    public bool active
    {
        get { return _active; }
        set {

            _active = value;

            // The event is raised on every set, including the false set in Awake.
            if (delegateStatus != null)
            {
                delegateStatus(value);
            }


            isCursoVisiable = value;
            if (value)
            {
                // The previous field is deactivated first. That clears the static field, because
                // it points to that field, before this instance takes it.
                if (UITextInput.focusedTextInputInstance != null && UITextInput.focusedInstance != this)
                {
                    UITextInput.focusedTextInputInstance.active = false;
                }

                UITextInput.focusedTextInputInstance = this;
                // Redraws the text through the setter, so password masking is applied.
                text = _text;

                // The cursor is placed after the last displayed character.
                SetCursoTo(textSprite.text.Length);
				_keyboard = TouchScreenKeyboard.Open(text);
            }
            else
            {
                if (_text == string.Empty)
                {
                    textSprite.text = defaultText;
                }
                if (UITextInput.focusedTextInputInstance == this)
                    UITextInput.focusedTextInputInstance = null;
            }

        }
    }

    /// <summary>
    /// Awake this instance.
    /// </summary>
    void Awake()
    {
        // The down handler returns true, and a click activates the field.
        touchableObject.SetDownEvent(()=>true);
        touchableObject.SetClickEvent(()=>{active = true;});
        active = false;
    }

    /// <summary>
    /// The text sprite.
    /// </summary>
    public NativeTextSprite textSprite;
    [HideInInspector]
    [SerializeField]
    private bool _isPassword = false;
    public bool isPassword
    {
        get { return _isPassword; }
        set { _isPassword = value;
            // Running the setter again applies or removes the masking on the display.
            text = text;
        }
    }

    public Sprite curso;

    private int _cursoIndex;

    public bool isCursoVisiable
    {
        get 
        {
            if (curso == null)
            {
                return false;
            }
            return curso.gameObject.activeSelf; 
        }
        set
        {
            if (curso == null)
            {
                return ;
            }

            curso.gameObject.SetActive(value);
            // StopAllCoroutines stops every coroutine on this component, so only one blink loop
            // runs after a restart.
            StopAllCoroutines();
            if (value)
            {
                StartCoroutine(_CursoAnimation());
            }
        }
    }

    private void SetCursoTo(int position)
    {
        if (curso == null)
        {
            return;
        }

        float cursoX = textSprite.transform.position.x + textSprite.CalculateWidth(0, position, 0)/2;
        curso.Position = new Vector2(cursoX, transform.position.y);
        _cursoIndex = position;
    }

    public void MoveCursoLeft()
    {

        if (_cursoIndex > 0)
        {
            _cursoIndex--;
            SetCursoTo(_cursoIndex);
        }
    }

    public void MoveCursoRight()
    {
        // The limit is the displayed length, which matches the masked or placeholder text shown.
        if (_cursoIndex < textSprite.text.Length)
        {
            _cursoIndex++;
            SetCursoTo(_cursoIndex);
        }
    }

    void PlayInputSound()
    {
        if (audio != null)
        {
            audio.Play();
        }
    }

    IEnumerator _CursoAnimation()
    {
        float alpha = 0;
        // Alpha moves between 0 and 1 at speed 2, so each fade takes about half a second before
        // the direction flips.
        int direction = 1;
        const float speed = 2;
        while (true)
        {


            curso.meshWrapper.Color = new Color(1, 1, 1, alpha);

            alpha += speed * direction * Time.deltaTime;

            if (alpha > 1)
            {
                alpha = 1;
                direction = -direction;
            }
            else if (alpha < 0)
            {
                alpha = 0;
                direction = -direction;
            }

            yield return 0;
        }
    }

    /// <summary>
    /// Update this instance.
    /// </summary>
    void Update()
    {
        if (active)
        {
            // Without a text sprite, keyboard text is not copied and closing the keyboard does not
            // deactivate the field.
            if (textSprite == null)
            {
                return ;
            }
            if(_keyboard.text != text)
            {
                // This goes through the setter, so masking and the display update together.
                text = _keyboard.text;
            }

            if (!_keyboard.active)
            {
                active = false;
            }
        }
    }
}
