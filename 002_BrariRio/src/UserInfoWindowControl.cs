using UnityEngine;

/// <summary>
/// The player's account window, opened from the profile photo (UserInfoControl).
/// </summary>
public class UserInfoWindowControl : MonoBehaviour
{
	public TouchableObject closeButton;

	void Awake()
	{
		closeButton.SetClickEvent(() =>
		{
			SoundManager.GetInstance().Play("button", 1.0f);
			gameObject.SetActive(false);
		});
	}

	public void Show()
	{
		gameObject.SetActive(true);
		StartCoroutine(AnimationForCoroutine.RectMeshFadeIn(transform, 0.3f, 0, 1));
	}
}
