using UnityEngine;
/// <summary>
/// logon选择界面
/// </summary>
public class ChooseLogon :MonoBehaviour
{
	#region Variables

	public System.Action delegateFBLogon;
	public System.Action delegateGuest;
   public System.Action delegateGooglePlus;
	public System.Action delegateAmazon;
	private NativeTextSprite _titleText;
	private BaseButton _facebook;
    private BaseButton _guest;


    private BaseButton _googlePlus;
    private BaseButton _amazon;

	#endregion

	#region MonoBehaviour

	void Awake()
	{
		_titleText = transform.Find("Text").GetComponent<NativeTextSprite>();

		string temp = StaticData.textSettings.LOGIN_BIND_TEXT;
		_titleText.text = temp;
		AnimationForCoroutine.GetPlusStringByTotal(_titleText, 600);


		_facebook = transform.Find("Facebook").GetComponent<BaseButton>();
        _facebook.delegateUpEvent = () =>
        {
			SoundManager.GetInstance().Play("button", 1f);
			if (delegateFBLogon != null)
			{
				delegateFBLogon();
			}
		};
        
        _guest = transform.Find ("Guest").GetComponent<BaseButton> ();
        _guest.transform.Find ("Text").GetComponent<NativeTextSprite> ().text = StaticData.textSettings.GUEST_BUTTON;
        _guest.delegateUpEvent = () => {
			SoundManager.GetInstance().Play("button", 1f);
			if (delegateGuest != null) {
				delegateGuest ();
			}
		};
        
        _googlePlus = transform.Find ("GooglePlus").GetComponent<BaseButton> ();
        _googlePlus.delegateUpEvent = () => {
			SoundManager.GetInstance().Play("button", 1f);
			if (delegateGooglePlus != null) {
				delegateGooglePlus ();
			}
		};

		_amazon = transform.Find ("Amazon").GetComponent<BaseButton> ();
		_amazon.delegateUpEvent = () => {
			SoundManager.GetInstance().Play("button", 1f);
			if (delegateAmazon != null) {
				delegateAmazon ();
			}
		};

		#if AMAZON
		_amazon.gameObject.SetActive (true);
		_googlePlus.gameObject.SetActive (false);
#else
		_amazon.gameObject.SetActive (false);
		_googlePlus.gameObject.SetActive (true);
		#endif

    }

	#endregion
}
