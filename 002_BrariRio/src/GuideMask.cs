/*
 * Runs one tutorial overlay that dims the screen, points a hand sprite at a target rectangle and
 * shows a speech tip, then hides itself when the player responds. GetInstance creates the
 * singleton from a prefab and hides it at once. Each show method sets up the hand, light and
 * circle objects, places rectWrapper and touchablePlace on the target, installs new press and
 * click handlers, activates the overlay and sets GameGlobal.isBackEnable to false. Hide reverses
 * this shared state and turns the back button on again. Handlers are replaced on each show, so
 * only the latest call's callbacks can fire.
 */
using UnityEngine;
using System.Collections;

public class GuideMask : BaseMonoBehaviour {
	public GameObject light, circle, hand, rectWrapper;
	public TutorialTipsView tipsView;
	public TouchableObject touchablePlace;

	/// <summary>
	/// Assigned both here and in Awake, so a prefab instance placed in a scene also becomes the
	/// singleton.
	/// </summary>
	static GuideMask _instance;

	System.Action _callBack;
	RectMesh _mesh;
	Rectangle _rect = null;

	public static GuideMask GetInstance () {
		if (!_instance) {
			// Instantiate runs Awake, which also stores _instance. The Hide call keeps the new
			// overlay inactive until a show method is called.
			_instance = (Instantiate (PrefabAssetManager.Load ("Local/CommonUI/TutorialHand", typeof(GameObject))) as GameObject).GetComponent<GuideMask> ();
			_instance.Hide ();
		}
		return _instance;
	}
	
	void Awake () {
		// The overlay sits at a fixed depth of -390, and the hand is moved to a local z of -9
		// within it.
		transform.position = new Vector3 (0, 0, -390);
		_instance = this;
		hand.transform.localPosition = new Vector3 (hand.transform.localPosition.x, hand.transform.localPosition.y,-9);
	}

	void FadeInAnimation () {
		// Tweens a value from 0 to 0.4 over 3 s and calls AlphaChangeAnimation by name on each
		// update. ignoretimescale lets the fade run while the game is paused.
		iTween.ValueTo (gameObject, iTween.Hash( "from", 0, "to", 0.4f, "time", 3f, "essetype", iTween.EaseType.easeInCirc, 
		                                        "onupdate", "AlphaChangeAnimation", "ignoretimescale", true));
	}
	
	void AlphaChangeAnimation (float t) {
		// The mesh is fetched on the first tween update and then reused.
		if (_mesh == null) {
			_mesh = GetComponent<RectMesh>();
		}
		_mesh.Color = new Color (0.1f, 0.1f, 0.1f, t);
	}
	
	/// <summary>
	/// The hand loops from the target's centre to moveToPosition. A press inside the target hides
	/// the overlay and returns false, and a press anywhere else returns true.
	/// </summary>
	public void ShowDrag (Rectangle s, string text, Vector2 moveToPosition, float time) {
		SoundManager.GetInstance ().Play ("tutorial_appear", 1);
		hand.SetActive (true);
		light.SetActive (true);
		circle.SetActive (false);
		
		Vector2 point = s.Position;
		Vector2 size = s.Size;
		Utils.SetPosition (rectWrapper, point);
		iTween.MoveTo (rectWrapper, iTween.Hash("x", moveToPosition.x,"y", moveToPosition.y, "easetype", iTween.EaseType.linear, "looptype", iTween.LoopType.loop, "time", time));
		touchableObject.SetDownEvent (delegate (TouchWrapper wrapper) {
			// Bounds are half-open around the centre. For point (0,0) and size (100,50), x must
			// lie in [-50,50) and y in [-25,25).
			if (wrapper.downPosition.x >= point.x - size.x / 2 && wrapper.downPosition.x < point.x + size.x / 2 &&
			    wrapper.downPosition.y >= point.y - size.y / 2 && wrapper.downPosition.y < point.y + size.y / 2) {
				Hide ();
				return false;
			}
			return true;
		});
		gameObject.SetActive (true);
		GameGlobal.isBackEnable = false;
	}
	
	/// <summary>
	/// The tip starts at fromPosition, and the hand ping-pongs between the two points at z -330.
	/// Any press hides the overlay.
	/// </summary>
	public void ShowDrag (string text, Vector2 fromPosition, Vector2 moveToPosition, float time) {
		tipsView.Show (PersonType.COMMANDER, text, fromPosition);
		hand.SetActive (true);
		light.SetActive (true);
		circle.SetActive (false);
		
		rectWrapper.transform.position = new Vector3 (fromPosition.x, fromPosition.y, -330);
		iTween.MoveTo (rectWrapper, iTween.Hash("position", new Vector3(moveToPosition.x, moveToPosition.y, -330), "easetype", iTween.EaseType.linear, 
		                                        "looptype", iTween.LoopType.pingPong, "time", time));
		
		touchableObject.SetDownEvent (delegate (TouchWrapper wrapper) {
			Hide ();
			return false;
		});
		
		GameGlobal.isBackEnable = false;
		gameObject.SetActive (true);
	}
	
	/// <summary>
	/// touchablePlace is given the target's position and size, and a click on it hides the overlay.
	/// On the full-screen object, presses inside the target return false and presses outside return
	/// true.
	/// </summary>
	public void ShowHand (Rectangle s, string text = "") {
		tipsView.gameObject.SetActive (false);
		Vector2 point = s.Position;
		Vector2 size = s.Size;
		Utils.SetPosition (touchablePlace.gameObject, point);
		touchablePlace.rectangle.Size = size;
		
		hand.SetActive (true);
		tipsView.Show (PersonType.COMMANDER, text, new Vector2 (100, 0));
		Utils.SetPosition (rectWrapper, point);
		
		touchableObject.SetDownEvent (delegate (TouchWrapper wrapper) {
			if (wrapper.downPosition.x >= point.x - size.x / 2 && wrapper.downPosition.x < point.x + size.x / 2 &&
				wrapper.downPosition.y >= point.y - size.y / 2 && wrapper.downPosition.y < point.y + size.y / 2) {
				return false;
			}
			return true;
		});
		
		touchablePlace.SetClickEvent (() => {
			Hide ();
		});
		
		touchablePlace.gameObject.SetActive (true);
		gameObject.SetActive (true);
		GameGlobal.isBackEnable = false;
	}
	
	/// <summary>
	/// With a rectangle, the tip moves to s.Position and a click hides the overlay before invoking
	/// the callback. Without one, the callback runs at once and is cleared, and HideText closes the
	/// overlay about 3.4 s later.
	/// </summary>
	public void ShowText (PersonType person, string text, Rectangle s, System.Action callBack = null) {
		gameObject.SetActive (true);
		FadeInAnimation ();
		light.SetActive (false);
		circle.SetActive (false);
		// The colour is reset to fully transparent so the fade started above begins from zero
		// alpha.
		GetComponent<RectMesh> ().Color = new Color (0,0,0,0);
		SoundManager.GetInstance ().Play ("tutorial_appear", 1);
		_callBack = callBack;
		tipsView.Show (person, text, new Vector2(-100, 0));
		if (s != null) {
			tipsView.Show (person, text, s.Position);
			touchableObject.SetDownEvent (delegate (TouchWrapper wrapper) {
				return true;
			});
			touchableObject.SetClickEvent (delegate (TouchWrapper wrapper) {
				Hide ();
				if (_callBack != null) {
					_callBack ();
				}
			});
		}
		else {
			StartCoroutine (HideText ());
			if (_callBack != null) {
				_callBack ();
				_callBack = null;
			}
			
			touchableObject.SetDownEvent (delegate (TouchWrapper wrapper) {
				return false;
			});
		}
		GameGlobal.isBackEnable = false;
	}
	
	/// <summary>
	/// Hides first, then waits one frame before running the callback.
	/// </summary>
	IEnumerator CallBackCoroutine (System.Action callBack) {
		Hide ();
		yield return 0;
		if (callBack != null) {
			callBack ();
		}
	}
	
	/// <summary>
	/// After 3 s the tip slides 500 units right over 0.6 s. Hide is called 0.4 s into that slide,
	/// before it ends.
	/// </summary>
	IEnumerator HideText () {
		yield return new WaitForSeconds (3f);
		iTween.MoveTo (tipsView.gameObject, tipsView.transform.position + new Vector3 (500, 0, 0), 0.6f);
		yield return new WaitForSeconds (0.4f);
		Hide ();
	}
	
	/// <summary>
	/// isDown decides whether a press or a click on the target completes the step. The hand
	/// animation plays in click mode and is stopped in press mode.
	/// </summary>
	public void Show (PersonType person, bool needLight, Rectangle rect, string text = "", System.Action delegateOnClick = null, bool isDown = false) {
		_rect = rect;
		light.SetActive (true);
		hand.SetActive (true);
		if (!isDown) {
			hand.GetComponent<SpriteAnimation>().Play();
		}
		else {
			hand.GetComponent<SpriteAnimation>().Stop();
		}
		SoundManager.GetInstance ().Play ("tutorial_appear", 1);
		Vector2 point = _rect.Position;
		Vector2 size = _rect.Size;
		tipsView.Show (person, text, point);
		Utils.SetPosition (touchablePlace.gameObject, point);
		// The touch area uses the rectangle size times its world scale. Size (100,40) at scale
		// (2,1) gives (200,40). The press test below uses the unscaled size.
		touchablePlace.rectangle.Size = new Vector2(size.x * _rect.transform.lossyScale.x, size.y * _rect.transform.lossyScale.y);
		
		// The target's position is saved before its z is pulled to -397, and restored before Hide
		// in both completion paths.
		Vector3 originalPosition = _rect.transform.position;
		Utils.SetPosition (rectWrapper, point);
		UtilsForTransform.SetZ (_rect.gameObject, -397f);
		
		// Acts only in press mode: it restores the target, hides the overlay, then runs
		// delegateOnClick.
		touchablePlace.SetDownEvent (delegate (TouchWrapper wrapper) {
			if (isDown) {
				_rect.transform.position = originalPosition;
				Hide ();
				if (delegateOnClick != null) {
					delegateOnClick ();
				}
			}
			return false;
		});
		
		// In press mode, presses inside the unscaled target return false. Every other press
		// returns true.
		touchableObject.SetDownEvent (delegate (TouchWrapper wrapper) {
			if (isDown) {
				if (wrapper.downPosition.x >= point.x - size.x / 2 && wrapper.downPosition.x < point.x + size.x / 2 &&
					wrapper.downPosition.y >= point.y - size.y / 2 && wrapper.downPosition.y < point.y + size.y / 2) {
					return false;
				}
			}
			return true;
		});
		
		// Acts only in click mode and mirrors the press-mode completion above.
		touchablePlace.SetClickEvent (delegate (TouchWrapper wrapper) {
			if (!isDown) {
				_rect.transform.position = originalPosition;
				Hide ();
				if (delegateOnClick != null) {
					delegateOnClick ();
				}
			}
		});
		
		touchablePlace.gameObject.SetActive (true);
		gameObject.SetActive (true);
		FadeInAnimation ();
		GameGlobal.isBackEnable = false;
	}
	
	/// <summary>
	/// Forces Time.timeScale to 1 for one frame, restores the previous scale, then runs the event.
	/// </summary>
	IEnumerator RunEventAfterYield (System.Action eventCall) {
		float timeScale = Time.timeScale;
		Time.timeScale = 1;
		yield return 1;
		Time.timeScale = timeScale;
		if (eventCall != null) {
			Debug.Log ("callBack");
			eventCall ();
		}	
	}
	
	/// <summary>
	/// Only the sign of x matters: x = 5 gives (-270, 100) and x = -5 gives (270, 100). y is always
	/// 100.
	/// </summary>
	Vector2 getTipsPosition (float x, float y) {
		x = x >= 0 ? -270 : 270;
		y = 100;
		return new Vector2 (x, y);
	}
	
	/// <summary>
	/// Restores the overlay colour to alpha 0.5 and replaces the click handler with an empty one,
	/// so stale callbacks can't fire.
	/// </summary>
	public void Hide () {
		_rect = null;
		gameObject.SetActive (false);
		GetComponent<RectMesh> ().Color = new Color (0, 0, 0, 0.5f);
		touchableObject.SetClickEvent (delegate (TouchWrapper wrapper) {
		});
		iTween.Stop (rectWrapper);
		touchablePlace.gameObject.SetActive (false);
		circle.SetActive (true);
		hand.GetComponent<SpriteAnimation> ().Stop();
		hand.SetActive (false);
		tipsView.Hide ();
		GameGlobal.isBackEnable = true;
	}

	/// <summary>
	/// Ensures the back button is enabled again, and clears the singleton so the next GetInstance
	/// builds a fresh overlay.
	/// </summary>
	void OnDestroy () {
		GameGlobal.isBackEnable = true;
		_callBack = null;
		Destroy (_instance.gameObject);
		_instance = null;
	}
}
