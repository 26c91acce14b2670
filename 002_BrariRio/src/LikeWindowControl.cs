/*
 * Runs a popup that asks the player to like a social page. Awake sets the localized title, the
 * three button labels and the tip text, then wires the button handlers. Show disables back
 * navigation, fades in the mask and slides the panel down from y 500. Hide slides it back up, and
 * its tween callback EndOfHide turns back navigation on again and deactivates the window. Back
 * stays disabled from Show until EndOfHide runs.
 */
using UnityEngine;

public class LikeWindowControl : MonoBehaviour {
	
	public TouchableObject rateButton;
	public TouchableObject laterButton;
	public TouchableObject noButton;
	
	private Mask _mask;
	public NativeTextSprite rateText;
	public NativeTextSprite title;
	
	
	private void Awake()
	{
		title.text = StaticData.textSettings.LIKE_BUTTON;
		
		rateButton.transform.Find("Text").GetComponent<NativeTextSprite>().text = StaticData.textSettings.LIKE_BUTTON;
		laterButton.transform.Find("Text").GetComponent<NativeTextSprite>().text = StaticData.textSettings.LATER;
		noButton.transform.Find("Text").GetComponent<NativeTextSprite>().text = StaticData.textSettings.REMIND_ME;
		
		rateButton.SetClickEvent(
			delegate() {
				SoundManager.GetInstance().Play("button", 1.0f);
				Application.OpenURL("https://www.social.example/zombie-game-page");
			});
		
		laterButton.SetClickEvent(
			delegate() {
				SoundManager.GetInstance().Play("button", 1.0f);
				Hide();
			});
		
		noButton.SetClickEvent(
			delegate() {
				SoundManager.GetInstance().Play("button", 1.0f);
// haveLiked is set and saved right away, before the slide-out tween starts.
PlayerPrefControler.haveLiked = 1;
				PlayerPrefControler.SavePrefs();
				Hide();
			});
		
		rateText.text = StaticData.textSettings.LIKE_TIPS;
		// Runs after rateText holds the tip string, because it works on that text; 650 is passed
		// as the total.
		AnimationForCoroutine.GetPlusStringByTotal(rateText,650);
	}
	
	public void Show()
	{
		GameGlobal.isBackEnable = false;
		gameObject.SetActive(true);
		// The Mask child is looked up on the first Show and cached for later shows.
		if(_mask == null)
		{
			_mask = transform.Find("Mask").GetComponent<Mask>();
		}
		_mask.FadeInAnimation(0.5f,0,0.7f);
		transform.position = new Vector3(0,500,-330);
		// Moves to y 0 over 0.4 s; easeOutBack overshoots a little before it settles.
		iTween.MoveTo(gameObject, iTween.Hash("y", 0, "easetype", iTween.EaseType.easeOutBack, "time", 0.4f, "oncomplete", "EndOfShow"));
// needLike is cleared as soon as the prompt appears, whichever button is pressed afterwards.
PlayerPrefControler.needLike = 0;
	}
	
	private void Hide()
	{
		iTween.MoveTo(gameObject, iTween.Hash("y", 500, "easetype", iTween.EaseType.easeInBack, "time", 0.4f, "oncomplete", "EndOfHide"));
	}
	
	/// <summary>
	/// Called by name through iTween's oncomplete from Hide, so renaming it breaks the callback.
	/// </summary>
	public void EndOfHide()
	{
		GameGlobal.isBackEnable = true;
		gameObject.SetActive(false);
	}
}
