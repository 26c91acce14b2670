/*
 * A shared modal message box that persists across scenes and is created from a prefab on first
 * use. The show calls set the title, body text and layout, store the OK, cancel and show-end
 * callbacks, save the current time scale and play an elastic scale-in. Hide puts that time scale
 * back. The OK and cancel handlers hide the window and then run and clear the stored callbacks.
 * The static isActive flag is true from a show until the next hide.
 */
using UnityEngine;
using System.Text.RegularExpressions;

public class ConfirmWindow : BaseMonoBehaviour 
{
	public NativeTextSprite title;
	
	public NativeTextSprite words;
	
	public TouchableObject okButton;
	
	public TouchableObject cancelButton;
	
	public static bool isActive = false;
	
	private static ConfirmWindow _instance = null;
	
	private System.Action _eventOnOk;
	
	private System.Action _eventOnCancel;
	
	private int _amount;
	
	private System.Action _eventOnShowEnd;
	
	/// <summary>
	/// Time.timeScale captured when the window is shown and written back by Hide, so a game that
	/// was paused stays paused after the window closes.
	/// </summary>
	private float _timeScale = 1.0f;
	
	private void Awake()
	{
		_instance = this;
		DontDestroyOnLoad(gameObject);
		transform.position = new Vector3(0, 0, -380);
		okButton.SetClickEvent(() => {
			SoundManager.GetInstance().Play("mission_start", 1.0f);
			Hide();
			// The callback is copied and the fields are cleared before it runs, so a callback that
			// reopens this window keeps the new callbacks it sets.
			System.Action eventOnOk = _eventOnOk;
			ResetCallBack();
			if(eventOnOk != null)
			{
				eventOnOk();
			}
		});
		
		okButton.transform.Find("Text").GetComponent<NativeTextSprite>().text = StaticData.textSettings.BUTTON_OK;
		
		cancelButton.transform.Find("Text").GetComponent<NativeTextSprite>().text = StaticData.textSettings.BUTTON_CANCEL;
		
		cancelButton.SetClickEvent(() => {
			Hide();
			DoCancelEvent();
			ResetCallBack();
		});
	}
	
	public void DoCancelEvent()
	{
		if(_eventOnCancel != null)
		{
			_eventOnCancel();
		}
	}
	
	public static ConfirmWindow GetInstance()
	{
		if(_instance == null)
		{
			_instance = (Instantiate(PrefabAssetManager.Load("Local/CommonUI/ConfirmWindow", typeof(GameObject))) as GameObject).GetComponent<ConfirmWindow>();
		}
		return _instance;
	}

	/// <summary>
	/// With cancel visible, OK sits to the right at x 150. Without it, OK is centred.
	/// </summary>
	private void SetCloseButtonState(bool isVisible)
	{
		cancelButton.gameObject.SetActive(isVisible);
		if(isVisible)
		{
			okButton.transform.localPosition = new Vector3(150, -180, -2);
		}
		else
		{
			okButton.transform.localPosition = new Vector3(0, -180, -2);
		}
	}

	public void ShowConfirmWindow(string text, System.Action delegateOnOK = null)
	{
		// The full setup runs first, then the title and the single-button layout override it.
		ShowOptionalWindow(text, delegateOnOK, null, null);
		title.text = StaticData.textSettings.TIPS_TITLE;
		SetCloseButtonState(false);
	}
	
	public void ShowConfirmWindow(string text, string titleText, System.Action delegateOnOK = null)
	{
		ShowOptionalWindow(text, delegateOnOK, null, null);
		title.text = titleText;
		SetCloseButtonState(false);
	}
	
	
	public void ShowOptionalWindow(string text, string titleText, System.Action delegateOnOK = null, System.Action delegateOnCancel = null, System.Action eventOnEnd = null)
	{
		ShowOptionalWindow(text, delegateOnOK, delegateOnCancel, eventOnEnd);
		title.text = titleText;
	}
	
	public void ShowOptionalWindow(string text, System.Action delegateOnOK = null, System.Action delegateOnCancel = null, System.Action eventOnEnd = null)
	{
		title.text = "提示";
		okButton.transform.Find("Text").GetComponent<NativeTextSprite>().text = StaticData.textSettings.BUTTON_OK;

		SetCloseButtonState(true);
		
		isActive = true;
		
		SoundManager.GetInstance().Play("button", 1.0f);
		
		_timeScale = Time.timeScale;
		GetInstance().gameObject.SetActive(true);
		
		// In the battle scene the window takes ConstantData.cameraScale instead of unit scale, and
		// ShowScaleAnimation then animates to this scale.
		if(LoadingView.currentScene == SceneType.Battle)
		{
			transform.localScale = ConstantData.cameraScale;
		}
		else
		{
			transform.localScale = Vector3.one;
		}
		
		words.text = text;
		AnimationForCoroutine.GetPlusStringByTotal(words, 800);
		
		_eventOnShowEnd = eventOnEnd;
		
		ShowScaleAnimation(0.8f, 0.5f);
		// The text moves up 15 units per line break, so two breaks give 30 and put it at y 110.
		// Multi-line text is left-aligned from x -285, and single-line text is centred.
		int lineCount = Regex.Matches(words.text, "\n").Count * 15;
		
		if(words.text.Contains("\n"))
		{
			words.textMesh.horizontalAlign = TextMeshWrapper.HorizontalAlign.Left;
			words.transform.localPosition = new Vector3(-285, 80 + lineCount, -2);
		}
		else
		{
			words.textMesh.horizontalAlign = TextMeshWrapper.HorizontalAlign.Center;
			words.transform.localPosition = new Vector3(0, 80 + lineCount, -2);
		}
		
		words.text = words.text;
		
		
		_eventOnOk = delegateOnOK;
		_eventOnCancel = delegateOnCancel;
	}
	
	public void SetOkButtonText(string s)
	{
		okButton.transform.Find("Text").GetComponent<NativeTextSprite>().text = s;
	}

	private void ShowScaleAnimation(float fromScale, float time = 1.0f)
	{
		gameObject.SetActive(true);
		// Starts at fromScale times the target, for example 0.8 of it, and tweens back using
		// unscaled time so the pop-in still plays when Time.timeScale is 0.
		Vector3 oldScale = transform.localScale;
		transform.localScale = oldScale * fromScale;
		iTween.ScaleTo(gameObject, iTween.Hash(
			"scale", oldScale,
			"time", time,
			"easetype", iTween.EaseType.easeOutElastic,
			"ignoretimescale", true,
			"oncompletetarget", gameObject,
			"oncomplete", "OnShowEnd"));
	}
	
	/// <summary>
	/// iTween calls this when the scale-in finishes. It runs the show-end callback once and then
	/// clears it.
	/// </summary>
	private void OnShowEnd()
	{
		if(_eventOnShowEnd != null)
		{
			_eventOnShowEnd();
			_eventOnShowEnd = null;
		}
	}

	private void ResetCallBack()
	{
		_eventOnOk = null;
		_eventOnCancel = null;
	}
	
	public void Hide()
	{
		SoundManager.GetInstance().Play("back", 1.0f);
		
		isActive = false;
		
		Time.timeScale = _timeScale;
		
		GetInstance().gameObject.SetActive(false);
	}
}
