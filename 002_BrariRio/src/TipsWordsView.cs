/*
 * Shows a short floating warning line in a chosen colour, created from a prefab on first use. Show
 * sets the scale and position for the camera size, sets the colour and text, and restarts the
 * FadeOut coroutine. FadeOut fades the text in, drifts it upward, holds it, then fades it out and
 * deactivates it.
 */
using UnityEngine;
using System.Collections;

public class TipsWordsView : MonoBehaviour {
	
	public NativeTextSprite warningText;

	private string _text;
	private static TipsWordsView _instance;
	private bool _isAppear;

	private float _scale = 1f;
	public static TipsWordsView GetInstance(){
		if(_instance == null){
			
			_instance = ((GameObject)GameObject.Instantiate(PrefabAssetManager.Load("Local/CommonUI/WarningText",typeof(GameObject),false))).GetComponent<TipsWordsView>();
		}
		return _instance;
	}

	public void Show(string text, TipsColor color = TipsColor.Red){
		
		SoundManager.GetInstance().Play("energy_lack",1f);
		// Positions scale with camera height divided by 480: at a height of 720, _scale is 1.5, so
		// the text starts at y 180 and drifts up to 300.
		_scale = Camera2D.instance.height / 480f;
		transform.localScale = new Vector3(Camera2D.instance.width/1280f,Camera2D.instance.height/720f);
		_instance.gameObject.SetActive(true);
		
		transform.position = new Vector3(0f,120f*_scale,-380f);
		SetTextColor(color);
		_instance.warningText.text = text;
		// Stopping the running tweens and coroutines lets a new warning start cleanly over one
		// that is still on screen.
		iTween.Stop(base.gameObject);
		StopAllCoroutines();
		StartCoroutine(FadeOut());
	}
	private void OnHide(){
		_isAppear = false;
		StartCoroutine(AnimationForCoroutine.RectMeshFadeIn(transform,0.5f));
	}
	private void SetTextColor(TipsColor color){
		switch (color) {
		case TipsColor.Golden:
			warningText.textMesh.Color = new Color(1,0.7294118f,0,1);
			break;
		case TipsColor.Red:
			warningText.textMesh.Color = new Color(1,0,0,1);
			break;
		case TipsColor.White:
			warningText.textMesh.Color = new Color(1,1,1,1);
			break;
		default:
			warningText.textMesh.Color = new Color(1,1,1,1);
			break;
		}
	}
	
	IEnumerator FadeOut(){
		StartCoroutine(AnimationForCoroutine.RectMeshFadeIn(transform,0.5f));
		iTween.MoveTo(gameObject,iTween.Hash("position", new Vector3(0,200f*_scale,-380f),"easetype",iTween.EaseType.easeOutQuart,"time",1f));
		yield return new WaitForSeconds(2f);
		yield return StartCoroutine(AnimationForCoroutine.RectMeshFadeOut(transform,1f));
		gameObject.SetActive(false);
		_isAppear = false;
	}

}
