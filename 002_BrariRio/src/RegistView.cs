/*
 * Shows a title and an OK button that plays a sound and hands control to delegateClickOk, or hides
 * this view when nothing is attached; it also listens to user-info events while it exists.
 */
using UnityEngine;

public class RegistView : MonoBehaviour
{
	public TouchableObject okButton;
	public UITextInput userName;
	public NativeTextSprite titleText;

	public TouchableObject[] images;

    public System.Action delegateClickOk;
	private int _selectedImage = 0;
	
	// Use this for initialization
	void Awake()
	{
        titleText.text = StaticData.textSettings.TITLE_LOGON;
		// okButton is optional; without it the view still subscribes to the events below.
		if (okButton != null)
		{
			okButton.SetClickEvent(() => 
			{
                        Debug.Log("register logon");
						SoundManager.GetInstance().Play("regist_button", 1f);
						if (delegateClickOk != null)
						{
							delegateClickOk();
						}
						else
						{
							gameObject.SetActive(false);
						}
					});
		}

		// Static events would keep calling this object after it is destroyed, so OnDestroy removes
		// both handlers.
		UserInfoListeners.delegateUserinfoChange += HadBindFacebook;
		UserInfoListeners.delegateUserLogoutFB += LogoutFacebook;
	}
	
	void OnDestroy()
	{
		UserInfoListeners.delegateUserinfoChange -= HadBindFacebook;
		UserInfoListeners.delegateUserLogoutFB -= LogoutFacebook;
	}

    void HadBindFacebook()
    {
    }

    void LogoutFacebook()
    {
        Debug.Log("show default view:  " + images.Length);
    }

	#region Properties

	public string UserName
	{
		get
		{
			return userName.text;
		}
		set
		{
			userName.text = value;
		}
	}

	/// <summary>
	/// Only stored here; nothing in this class reads it or uses images for it.
	/// </summary>
	public int ImageIndex
	{
		get
		{
			return _selectedImage;
		}
		set
		{
			_selectedImage = value;
		}
	}

	#endregion
	// Update is called once per frame
	void Update () {
	
	}
}
