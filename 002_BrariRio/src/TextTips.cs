/*
 * Shows one shared modal text message with a single OK button; the window is created from a prefab
 * on first use and kept across scenes. Show stores the message and an optional callback, saves the
 * time scale, and in battle calls GameGlobal.SetTimeScale(false). The static Hide restores the
 * saved time scale, hides the window and runs the callback. Because the message, callback and time
 * scale are static, each Show replaces what the previous one stored.
 */
using UnityEngine;
using System.Collections;
using System;

public class TextTips : BaseMonoBehaviour {
	public NativeTextSprite          tips                      ;
	public TouchableObject           okButton                  ;
	public Mask                      mask                      ;
    public static bool               isActive                   = false;
	private static TextTips          _instance                 ;
	private static Action            delegateOnHide            ;
	private static float             _timeScale                 = 1f;
	private static string            _text                     ;
	

	private int                       _flag                     = -1;
	
	
	void Awake(){
		_flag = -1;
		_instance = this;
		DontDestroyOnLoad(gameObject);
		okButton.SetClickEvent(()=>{
				// While the shown text is not yet the full message, a tap stops any typing
				// coroutine and shows all of it; only a tap on the complete text hides the window.
				if(_instance.tips.text != _text){
					StopAllCoroutines();
					_instance.tips.text = _text;
				}
				else{
					Hide();
				}
		});
	}
	
	void Start(){
		mask.ResetAlpha(0.8f);
	}
	
	public static TextTips GetInstance()
	{
		if(_instance == null)
		{
			_instance = ((GameObject)GameObject.Instantiate(PrefabAssetManager.Load ("Local/CommonUI/InfoWindow",typeof(GameObject),false))).GetComponent<TextTips>();
		}
		return _instance;
	}
	public void Show(string text,bool needPrint = false , Action eventOnContinue = null){

		isActive = true;
		SoundManager.GetInstance().Play("sound_tips",1f);

		GetInstance().gameObject.SetActive(true);
		transform.position = new Vector3(0f,0f,-450f);
		StartCoroutine(AnimationForCoroutine.AnimationOnItweenScale(gameObject,0.8f,1f,0.5f));
		delegateOnHide = eventOnContinue;
			_timeScale = Time.timeScale;
			_instance.tips.text = text;
			AnimationForCoroutine.GetPlusStringByTotal(_instance.tips,370f);
			// Read back from the sprite after GetPlusStringByTotal, so the OK check compares
			// against the text the sprite holds, not the raw argument.
			_text = _instance.tips.text;
			if(LoadingView.currentScene == SceneType.Battle){
				GameGlobal.SetTimeScale(false);
			}
	}
	private IEnumerator PrintText(){
		// Types the message out starting from its first two characters, waiting 0.04 seconds after
		// each step except when the shown prefix ends in a space.
		for(int i=1;i<_text.Length;i++){
				_instance.tips.text = _text.Substring(0,i+1);
				if(!_instance.tips.text.EndsWith(" ")){
					yield return new WaitForSeconds(0.04f);
				}
		}
	}
	public static void Hide(){
		isActive = false;
		Time.timeScale = _timeScale;
		GetInstance().gameObject.SetActive(false);
		// The callback stays stored after it runs and is replaced only by the next Show.
		if(delegateOnHide != null){
			delegateOnHide();
		}
	}
}
