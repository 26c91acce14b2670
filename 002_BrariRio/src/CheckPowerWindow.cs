/*
 * A popup warning window shown before a battle. Show fills its texts and gun image, registers Hide
 * as the back action and slides the window in from above. The continue button hides it and starts
 * a new battle, the check button hides it and runs MissionUIControler.CheckPower, and tapping the
 * window itself just hides it. Hide slides it up, and EndOfHide deactivates it once the tween
 * ends.
 */
using UnityEngine;

public class CheckPowerWindow : BaseMonoBehaviour
{

	public NativeTextSprite title;
	public TouchableObject continueButton;
	public TouchableObject checkButton;
	public NativeTextSprite content;
	public Sprite image;
	
	public TextureRegion[] textures;

	void Awake () 
	{
		title.text = StaticData.textSettings.WARNING;
        _checkButtonText = checkButton.transform.FindChild("Text").GetComponent<NativeTextSprite>();

		AnimationForCoroutine.GetPlusStringByTotal( content, 800);
        touchableObject.SetClickEvent ( () =>
        {
            Hide ();
        });
		continueButton.transform.Find("Text").GetComponent<NativeTextSprite>().text = StaticData.textSettings.ACCEPT_BUTTON ;
        continueButton.SetClickEvent ( () =>
        {
            Hide ();
		    GameGlobal.BeginNewBattle();
        } );

        checkButton.SetClickEvent ( () =>
        {
            Hide ();
		    MissionUIControler.CheckPower();
        } );
	}

    private NativeTextSprite _checkButtonText;

	public void Show ( )
	{
		SoundManager.GetInstance ( ).Play ( "power_check", 1f );
        gameObject.SetActive(true);
        BackController.hasWindowOpen = true;
        BackController.SetBackEvent ( Hide );
        _checkButtonText.text = StaticData.textSettings.CHECK_TYPE_ARRAT [ (int)MissionUIView.checkType ];
        
		// The hundreds digit picks the image, counting from 1. For example, gunType 1203 gives
		// 1203 % 1000 = 203, then 203 / 100 = 2, and 2 - 1 = 1, so textures[1] is used.
		int gunIndex = GamingLevelData.currentLevelData.gunType%1000/100 -1;
		image.SetImageRegion(textures[gunIndex]);
		
		content.text = PowerTipsUI.tipsString;
        AnimationForCoroutine.GetPlusStringByTotal(content, 600);
        
        transform.position = new Vector3 ( 0, 515, -360 );
        // Both tweens set ignoretimescale, so the window still animates when Time.timeScale is 0.
        iTween.MoveTo ( gameObject, iTween.Hash ( "y", 15, "easetype", iTween.EaseType.easeOutBack, "time", .4f, "oncomplete", "EndOfShow",
                                                    "ignoretimescale",true) );
	}

	private void EndOfShow ()
	{
		
	}

	public void Hide ( )
	{
        BackController.hasWindowOpen = false;
        SoundManager.GetInstance ( ).Play ( "button", 1f );
		iTween.MoveTo ( gameObject, iTween.Hash ( "y", 500, "easetype", iTween.EaseType.easeInBack, "time", .4f,"oncomplete","EndOfHide"
		,"ignoretimescale",true) );
	}

	private void EndOfHide ()
	{
		this.gameObject.SetActive(false);
	}
}
