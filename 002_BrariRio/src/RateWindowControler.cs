/*
 * Runs a rating prompt. Awake sets the localized texts and wires four buttons. The rate, later and
 * no buttons each report a label to DataAnalysis before closing the window. The email button hands
 * off to StaticData.SendEmail and leaves the window open. Show disables back navigation, fades in
 * the mask, slides the panel from y 500 to 0 and clears needRated. Hide reverses the slide, and
 * EndOfHide, run by the tween callback, turns back navigation on again and deactivates the window.
 */
using UnityEngine;

public class RateWindowControler : MonoBehaviour {
	
	public TouchableObject rateButton;
	public TouchableObject laterButton;
	public TouchableObject noButton;
	
	private Mask _mask;
	public NativeTextSprite rateText;
	public NativeTextSprite title;
	public TouchableObject emailButton;
	
	
	private void Awake()
	{
		title.text = StaticData.textSettings.RATE_NOW_TITLE;
		
		
		rateButton.transform.Find("Text").GetComponent<NativeTextSprite>().text = StaticData.textSettings.RATE_NOW;
		laterButton.transform.Find("Text").GetComponent<NativeTextSprite>().text = StaticData.textSettings.LATER;
		noButton.transform.Find("Text").GetComponent<NativeTextSprite>().text = StaticData.textSettings.REMIND_ME;
		
		rateButton.SetClickEvent(
			delegate() {
				SoundManager.GetInstance().Play("button", 1.0f);
				Application.OpenURL("https://store.example/apps/details?id=com.example.zombiegame");
                DataAnalysis.RateClick("Rate");
				// The rate and no buttons both set haveRated and save it, so the choice lasts
				// across sessions; the later button records nothing.
				PlayerPrefControler.haveRated = 1;
				PlayerPrefControler.SavePrefs();
				Hide();
			});
		
		laterButton.SetClickEvent(
			delegate() {
				SoundManager.GetInstance().Play("button", 1.0f);
                DataAnalysis.RateClick("Later");
				Hide();
			});
		
		noButton.SetClickEvent(
			delegate() {
				SoundManager.GetInstance().Play("button", 1.0f);
PlayerPrefControler.haveRated = 1;
				PlayerPrefControler.SavePrefs();
                DataAnalysis.RateClick("No mind");
				Hide();
			});
		
		emailButton.SetClickEvent(
			delegate() {
				// No sound and no Hide here, so the prompt is still showing when the email flow
				// returns.
				StaticData.SendEmail();
			});
		
		rateText.text = StaticData.textSettings.RATE_WINDOW_TEXT;
		AnimationForCoroutine.GetPlusStringByTotal(rateText,650);
	}
	
	public void Show()
	{
		GameGlobal.isBackEnable = false;
		gameObject.SetActive(true);
		if(_mask == null)
		{
			// The Mask child is fetched once on the first Show and then reused.
			_mask = transform.Find("Mask").GetComponent<Mask>();
		}
		_mask.FadeInAnimation(0.5f,0,0.7f);
		transform.position = new Vector3(0,500,-430);
		iTween.MoveTo(gameObject, iTween.Hash("y", 0, "easetype", iTween.EaseType.easeOutBack, "time", 0.4f, "oncomplete", "EndOfShow"));
// needRated is cleared the moment the prompt is shown, before the player picks any button.
PlayerPrefControler.needRated = 0;
	}
	
	private void Hide()
	{
		// The tween's oncomplete calls EndOfHide by name, so that is where back navigation is
		// turned on again.
		iTween.MoveTo(gameObject, iTween.Hash("y", 500, "easetype", iTween.EaseType.easeInBack, "time", 0.4f, "oncomplete", "EndOfHide"));
	}
	
	public void EndOfHide()
	{
		GameGlobal.isBackEnable = true;
		gameObject.SetActive(false);
	}
}
