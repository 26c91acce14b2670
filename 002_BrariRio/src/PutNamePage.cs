/*
 * Lets the player pick a name, typed or filled in by the Sifter button with a random one, and on
 * Next checks it before saving it to GameGlobal.registerName and calling delegateNext. Blank input
 * shows one tip window; a name with other characters or longer than INPUT_LENGTH shows another.
 */
using UnityEngine;

/// <summary>
/// 取名界面
/// </summary>
public class PutNamePage : MonoBehaviour
{
    #region Variables
    private NativeTextSprite _name;
    private TouchableObject _sifter;
    private BaseButton _next;
    public System.Action delegateNext;
	private UITextInput _inputUI;
	private NativeTextSprite _tipsText; 
    static int INPUT_LENGTH = 20;
    #endregion

    #region MonoBehaviour

    void Awake()
    {
		_inputUI = transform.Find("InputBar").GetComponent<UITextInput>();
        _sifter = transform.Find("Sifter").GetComponent<TouchableObject>();
        _name = transform.Find("InputBar/text").GetComponent<NativeTextSprite>();

        _tipsText = transform.Find("Text").GetComponent<NativeTextSprite>();
        _tipsText.text = StaticData.textSettings.INPUT_NAME_TIPS;

        _next = transform.Find("Next").GetComponent<BaseButton>();
        _next.transform.Find("Text").GetComponent<NativeTextSprite>().text = StaticData.textSettings.NEXT_BUTTON;
        _sifter.SetClickEvent(() =>
        {
            // Two separate GetRandomName calls fill the display text and the input field.
            _name.text = NameSettingData.GetRandomName();
			_inputUI.text = NameSettingData.GetRandomName ();
            _inputUI.isCursoVisiable = false;
        });
        _next.delegateUpEvent = () =>
        {
			SoundManager.GetInstance().Play("button", 1f);

			// Only this blank check reads the input field; the checks below read the display text
			// _name.
			if (_inputUI.text.Trim() == string.Empty)
			{
				ConfirmWindow.GetInstance().ShowOptionalWindow(StaticData.textSettings.UPDATE_NAME_TIPS, null, null, null);
			}
			else
			{
				// Allowed characters are a to z, A to Z, 0 to 9, space, apostrophe, period and
				// '\0'; for example "Jo Ann" passes and "Zoë" fails.
				char[] inputName = _name.text.Trim().ToCharArray();
				bool isCorrectInput = true;
				for (int i = 0; i < inputName.Length; i++) // check input string should be in English
				{
					if (inputName[i] >= 'a' && inputName[i] <= 'z') //小写
					{ }
					else if (inputName[i] >= 'A' && inputName[i] <= 'Z') //大写
					{ }
                    else if (inputName[i].Equals(' ') || inputName[i].Equals('\'')|| inputName[i].Equals('.') ||inputName[i].Equals('\0'))//可能存在的特殊符号，注意 '\0'是看不见的一个char
					{ }
					else if (inputName[i] >= '0' && inputName[i] <= '9')//数字
					{ }
					else
					{
						isCorrectInput = false;
					}
				}

				if (_name.text.Trim() == string.Empty)
				{
					isCorrectInput = false;
				}

				// A 21-character name made only of allowed characters still fails here, since
				// INPUT_LENGTH is 20 and the length is counted after trimming.
				if ((!isCorrectInput) || (inputName.Length>INPUT_LENGTH))
				{
					ConfirmWindow.GetInstance().ShowOptionalWindow(StaticData.textSettings.UPDATE_NAME_LIMITS, null, null, null);
				}
				else
				{
					// The untrimmed display text is stored.
					GameGlobal.registerName = _name.text;

					if (delegateNext != null)
					{
						delegateNext();
					}
				}
			}
        };
    }
    #endregion
}
