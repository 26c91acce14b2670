/*
 * Shows one shared purchase prompt when the player lacks coins or diamonds, with confirm and
 * cancel buttons that hide the prompt and then run callbacks the caller supplied. GetInstance
 * creates the window from a prefab on first use, and the window then survives scene loads. Show
 * fills in the text, image and callbacks and starts an elastic pop-in, and Hide restores the time
 * scale that Show saved. The static isActive flag tells other code whether the prompt is up.
 */
using UnityEngine;
using System;

public class PurchaseWindow : MonoBehaviour {
	private static PurchaseWindow _instance = null;

	public TextureRegion[]        textures;
	public Sprite                 image;
	
	public NativeTextSprite       amountText;
	
	public NativeTextSprite       title;
	public NativeTextSprite       words;
	public TouchableObject        okButton;
	public TouchableObject        cancelButton;
	
	
	private Action                _eventOnOk = null         ;
	private Action                _eventOnCancel = null     ;
	public static bool            isActive                   = false;

	private Action                _eventOnShowEnd            = null;
	private float                 _timeScale                 = 1f      ;
	
	void Awake(){
		_instance = this;
		
		DontDestroyOnLoad(gameObject);
		transform.position = new Vector3(0f,0f,-380f);
		okButton.SetClickEvent(()=>{
			SoundManager.GetInstance().Play("mission_start",1f);
			Hide();	
			// The callback is copied before ResetCallBack clears the field, so it still runs, and
			// any new callback it registers through Show is not wiped afterwards.
			Action callOnce = _eventOnOk;
			ResetCallBack();
			if(callOnce != null)
				callOnce();
		});
		okButton.transform.Find("Text").GetComponent<NativeTextSprite>().text = StaticData.textSettings.BUY_BUTTON;
		cancelButton.SetClickEvent(()=>{
			Hide();
			DoCancelEvent();
			ResetCallBack();
		});
	}
	public void DoCancelEvent(){
		if(_eventOnCancel != null)
			_eventOnCancel ();
	}
	public static PurchaseWindow GetInstance(){
		if(_instance == null){
			_instance = ((GameObject)GameObject.Instantiate(PrefabAssetManager.Load ("Local/CommonUI/PurchaseWindow",typeof(GameObject),false))).GetComponent<PurchaseWindow>();
		}
		return _instance;
	}
	public void Show(int amount,int price,bool isCoin,Action delegateOnOK = null,Action delegateOnCancel = null){
		isActive = true;
		SoundManager.GetInstance().Play("button",1f);
		// Saved so that Hide can restore the time scale that was in force when the prompt opened.
		_timeScale = Time.timeScale;
		GetInstance().gameObject.SetActive(true);
		// The scale is set before the pop-in because ShowScaleAnimation uses the current scale as
		// its end value.
		if(LoadingView.currentScene == SceneType.Battle){
			transform.localScale = ConstantData.cameraScale;
		}
		else{
			transform.localScale = Vector3.one;
		}
		AnimationForCoroutine.GetPlusStringByTotal(words,800f);
		ShowScaleAnimation(0.8f,0.5f);

		// textures[0] holds the coin image and textures[1] the diamond image; the body text
		// combines price and amount.
		if(isCoin){
			image.SetImageRegion(textures[0]);
			title.text = StaticData.textSettings.COINS_LACK_TITLE;
			words.text = "金币不足，"+price+"元购买"+amount+"金币";
		}
		else{
			image.SetImageRegion(textures[1]);
			title.text = StaticData.textSettings.GEMS_LACK_TITLE;
			words.text = "钻石不足，"+price+"元购买"+amount+"钻石";
		}
		amountText.text = "X"+amount;
		_eventOnOk = delegateOnOK;
		_eventOnCancel = delegateOnCancel;
	}
	private void ShowScaleAnimation(float fromScale, float time = 1f){
		gameObject.SetActive(true);
		// For example, with a scale of one and fromScale 0.8, the window starts at 0.8 and springs
		// back to 1; ignoretimescale lets the animation run even when the time scale is zero.
		Vector3 scale = transform.localScale;
		transform.localScale = scale * fromScale;
		
		iTween.ScaleTo(gameObject,iTween.Hash("scale",scale,"time",time,
		                                      "easetype",iTween.EaseType.easeOutElastic,"ignoretimescale",true,
		                                      "oncompletetarget",gameObject,"oncomplete","OnShowEnd"));
	}
	/// <summary>
	/// iTween calls this by name through oncomplete, so renaming it stops the call without any
	/// error.
	/// </summary>
	private void OnShowEnd(){
		if(_eventOnShowEnd != null){
			_eventOnShowEnd();
			_eventOnShowEnd = null;
		}
	}
	private void ResetCallBack(){
		_eventOnOk = null;
		_eventOnCancel = null;
	}
	public void Hide(){
		SoundManager.GetInstance().Play("back",1f);
		isActive = false;
		Time.timeScale = _timeScale;
		GetInstance().gameObject.SetActive(false);
	}
}
