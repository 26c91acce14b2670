/*
 * Plays a level-up popup and credits its reward. LevelUpAnimation stores the OK callback, resets
 * and slides the panel in, then plays a flash, shake, sound and particle burst. After that it
 * reveals the OK button and grants the reward. Awake wires OK to hide the panel and run the stored
 * callback, so the callback fires only on the player's press.
 */
using UnityEngine;
using System.Collections;

public class LevelUpUI : MonoBehaviour {

	public ParticleSystem levelUpLight;
	public NativeTextSprite gratsText, level, levelUpText, rewardText;

	public TouchableObject closeButton, mask;

	System.Action _eventOnOk = null;

	// Use this for initialization
	void Awake () {
		levelUpText.text = "等级提升";
		closeButton.transform.Find ("Text").GetComponent<NativeTextSprite> ().text = StaticData.textSettings.BUTTON_OK;
		// The down handler returns true, and the click handler closes the popup and invokes
		// _eventOnOk if it is set.
		closeButton.SetDownEvent (delegate () {
			return true;
		});
		closeButton.SetClickEvent (delegate () {
			gameObject.SetActive (false);
			if (_eventOnOk != null) {
				_eventOnOk();
			}
		});
		// An empty click handler on the mask means taps outside the panel do nothing.
		mask.SetClickEvent (delegate () {
		});

		transform.localScale = ConstantData.cameraScale;
	}

	/// <summary>
	/// The panel starts at y 410 and tweens to y 0 in 0.4 s of unscaled time. The mask touch and OK
	/// button are disabled until the animation ends.
	/// </summary>
	void InitialLevelUpUI (int coinsAmount) {
		gameObject.transform.position = new Vector3 (0, 410, -330);
		mask.isTouchAble = false;
		closeButton.gameObject.SetActive (false);
		rewardText.text = coinsAmount.ToString ();
		levelUpLight.gameObject.SetActive (false);

		gameObject.SetActive (true);
		gameObject.GetComponent<Mask> ().FadeInAnimation (0.5f, 0, 0.7f);

		GameGlobal.SetTimeScale (true);
		iTween.MoveTo (gameObject, iTween.Hash ("y", 0, "easetype", iTween.EaseType.easeOutBack, "time", 0.4f, "ignoretimescale", true));
	}

	/// <summary>
	/// Timeline: a 0.5 s slide wait, the star flash, 0.75 s of particles, then OK appears. The
	/// level text reads UserInformation.level, which must already hold the new level.
	/// </summary>
	public IEnumerator LevelUpAnimation (int coinsAmount, System.Action callBack = null) {
		level.text = UserInformation.level.ToString ();
		_eventOnOk = callBack;

		InitialLevelUpUI (coinsAmount);
		yield return new WaitForSeconds (0.5f);

		yield return StartCoroutine (AnimationForCoroutine.StarFlashIn (gratsText.gameObject, 2, 0.3f));
		SoundManager.GetInstance ().Play ("level_up", 1);
		iTween.ShakePosition (gameObject, new Vector3 (0, 10, 0), 0.3f);
		levelUpLight.gameObject.SetActive (true);
		levelUpLight.Play ();

		yield return new WaitForSeconds (0.75f);
		levelUpLight.gameObject.SetActive (false);
		closeButton.gameObject.SetActive (true);
		mask.isTouchAble = true;

		// warPoint is set to 10 rather than increased, while diamond grows by coinsAmount. Both
		// change only if the coroutine reaches this point.
		UserInformation.warPoint = 10;
		UserInformation.diamond += coinsAmount;
	
		SoundManager.GetInstance ().Play ("warPoint_full", 1);
	}
}
