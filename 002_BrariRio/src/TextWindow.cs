/*
 * Shows one shared tooltip bubble whose arrow points at a given position; the instance property
 * creates it from a prefab, and it is kept across scenes. Show places the bubble above or below
 * the point, keeps it within fixed horizontal limits, and scales it up while fading it in.
 * Touching the mask starts the Hide coroutine, which reverses the animation and then deactivates
 * the window.
 */
using UnityEngine;
using System.Collections;

public class TextWindow : MonoBehaviour {
	private const int _z = -400;

	public GameObject  windowWrapper;
	public GameObject  bgWrapper;
	public Sprite      bg;
	public TouchableObject mask;
	public GameObject  arrow;
	public NativeTextSprite text;

	private float _width;
	private float _height;
	private static TextWindow _instance;
	public static TextWindow instance{
		get{
			if(_instance == null){
				_instance = ((GameObject)Instantiate(PrefabAssetManager.Load("Local/CommonUI/TextWindow",typeof(GameObject),false))).GetComponent<TextWindow>();
			}
			// The z position is reset to -400 on every access, not only when the window is
			// created.
			_instance.transform.position = new Vector3(0,0,_z);
			return _instance;
		}
	}
	void Awake(){
		_instance = this;
		DontDestroyOnLoad(gameObject);
		mask.SetDownEvent(()=>{
			StartCoroutine(Hide());
			return false;
		});
		_width  = 270f;
		_height = 190f;
	}
	public void Show(Vector2 p,string content ,bool down=true){
		// Cancels any Hide still running, so it can't deactivate the bubble that is now being
		// shown.
		StopAllCoroutines();
		if(down){
			p += new Vector2(0,-37);
		}
		else{
			p += new Vector2(0,37);
		}
		windowWrapper.transform.localScale = new Vector3(1,1,1);
		Utils.SetPosition(windowWrapper,p);
		arrow.transform.position = new Vector3(p.x,p.y,arrow.transform.position.z);
		if(down){
			arrow.transform.rotation = Quaternion.Euler(new Vector3(0,0,180));
		}
		else{
			arrow.transform.rotation = Quaternion.Euler(new Vector3(0,0,0));
		}
		text.text = content;
		AnimationForCoroutine.GetPlusStringByTotal(text,400f);

		float x = p.x;
		// Keeps the 270-wide bubble between x = -427 and 427. For p.x = 400, 400 + 135 is past
		// 427, so the bubble centre moves to 292 while the arrow stays at 400 and still points at
		// the target.
		if((x - _width/2f)<-427f){
			x = -427f+_width/2f;
		}
		else if((x + _width/2f)>427f){
			x = 427f-_width/2f;
		}
		Utils.SetPosition(windowWrapper,new Vector2(x,p.y));
		arrow.transform.position = new Vector3(p.x,p.y,arrow.transform.position.z);
		if(down){
			text.transform.localPosition = new Vector3(0,-10,-3f);
		}
		else{
			text.transform.localPosition = new Vector3(0,170,-3f);
		}
		windowWrapper.transform.localScale = new Vector3(0.8f,0.8f,1f);
		iTween.ScaleTo(windowWrapper,iTween.Hash("scale",new Vector3(1,1,1),"time",0.2f,"easetype",iTween.EaseType.easeOutBack));
		AnimationForCoroutine.RectMeshFadeIn(transform,0.2f);
		gameObject.SetActive(true);
	}
	/// <summary>
	/// Because this is an iterator, calling it has no effect unless it runs through StartCoroutine.
	/// </summary>
	public IEnumerator Hide(){
		iTween.ScaleTo(windowWrapper,iTween.Hash("scale",new Vector3(0.8f,0.8f,1f),"time",0.2f,"easetype",iTween.EaseType.easeInBack));
		AnimationForCoroutine.RectMeshFadeOut(transform,0.2f);
		yield return new WaitForSeconds(0.2f);
		gameObject.SetActive(false);
	}
}
