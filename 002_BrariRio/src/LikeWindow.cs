/*
 * A social popup with a lazily created singleton. Awake wires the buttons: the mask closes the
 * popup, two buttons open an external page and close, the greyed instagram button does nothing,
 * and tumblr calls NetworkCenter.Like. The static isShow flag follows Show and Hide.
 */
using UnityEngine;

public class LikeWindow : MonoBehaviour {
	public GameObject bg;
	public TouchableObject mask, fbBt, googleBt, instagramBt, tumblrBt;

	public TextureRegion googleIcon, amazonIcon;

	public static bool isShow = false;
	
	private static LikeWindow _instance = null;
	public static LikeWindow GetInstance () {
		if (!_instance) {
			_instance = (Instantiate (PrefabAssetManager.Load ("Local/CommonUI/LikeWindow", typeof(GameObject))) as GameObject).GetComponent<LikeWindow> ();
		}
		return _instance;
	}
	
	void Awake () {
		instagramBt.sprite.meshWrapper.Color = Color.grey;

		googleBt.sprite.SetImageRegion (googleIcon);

		mask.SetClickEvent (delegate () {
			Hide ();
		});
		fbBt.SetClickEvent (delegate () {
			Application.OpenURL ("https://www.facebook.com/ExampleGamePage");
			Hide ();
		});
		googleBt.SetClickEvent (delegate () {
			Application.OpenURL ("https://play.google.com/store/apps/details?id=com.example.game");
			Hide ();
		});
		instagramBt.SetClickEvent (delegate () {
		});
		tumblrBt.SetClickEvent (delegate () {
			NetworkCenter.Like (com.lantevan.common.SocialType.TumblrShare);
			Hide ();
		});
	}
	
	/// <summary>
	/// Places the popup at z -310, fades the mask from 0 to 0.7 alpha over 0.5 s and scales bg from
	/// 0 to 1.
	/// </summary>
	public void Show () {
		transform.position = new Vector3 (0, 0, -310);
		isShow = true;
		SoundManager.GetInstance ().Play ("sound_tips", 1);
		GetInstance().gameObject.SetActive (true);
		mask.GetComponent<Mask> ().FadeInAnimation (0.5f, 0, 0.7f);
		StartCoroutine(AnimationForCoroutine.AnimationOnItweenScale (bg, 0, 1, 0.5f));
	}
	
	/// <summary>
	/// The object is deactivated before the mask fade-out is requested, and isShow is cleared.
	/// </summary>
	public void Hide () {
		gameObject.SetActive (false);
		mask.GetComponent<Mask> ().FadeOutAnimation (0.5f);
		isShow = false;
	}
}
