/*
 * A 2000x2000 dark overlay whose down handler returns true for every press. Its alpha is faded by
 * iTween, which calls AlphaChangeAnimation by name. Awake sets 0.7 alpha unless needAwake is
 * false, and FadeInAnimation clears that flag.
 */
using UnityEngine;

[RequireComponent (typeof (RGBARectangle))]
[RequireComponent (typeof (TouchableObject))]
public class Mask : BaseMonoBehaviour {
	RGBARectangle _rec;
	public bool needAwake = true;
	void Awake() {
		_rec = GetComponent<RGBARectangle> ();
		if (needAwake) {
			_rec.meshWrapper.Color = new Color (0, 0, 0, 0.7f);	
		}
		
		_rec.SetSize (2000, 2000);
		touchableObject.SetDownEvent (delegate (TouchWrapper w) {
			return true;
		});
	}

	/// <summary>
	/// Fetches the rectangle on demand, so this also works before Awake has run.
	/// </summary>
	public void ResetAlpha (float a = 0) {
		if (_rec == null) {
			_rec = GetComponent<RGBARectangle> ();
		}
		_rec.meshWrapper.Color = new Color (0, 0, 0, a);
	}

	/// <summary>
	/// Activates the overlay and fades alpha between the given values over t seconds of unscaled
	/// time.
	/// </summary>
	public void FadeInAnimation (float t = 0.5f, float fromAlpha = 0, float toAlpha = 0.7f) {
		gameObject.SetActive (true);
		needAwake = false;
		iTween.ValueTo (gameObject, iTween.Hash ("from", fromAlpha, "to", toAlpha, "time", t, "essetype", iTween.EaseType.linear, 
		                                         "onupdate", "AlphaChangeAnimation", "ignoretimescale", true));
	}

	/// <summary>
	/// Always fades from 0.7 to 0, whatever the current alpha is.
	/// </summary>
	public void FadeOutAnimation (float time = 0.5f) {
		iTween.ValueTo (gameObject, iTween.Hash ("from", 0.7f, "to", 0, "time", time, "essetype", iTween.EaseType.linear, 
		                                         "onupdate", "AlphaChangeAnimation", "ignoretimescale", true));
	}

	void AlphaChangeAnimation (float t) {
		_rec.meshWrapper.Color = new Color (0, 0, 0, t);
	}
}
