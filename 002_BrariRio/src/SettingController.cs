/*
 * Swaps a home-screen corner between a settings button and a back button. It subscribes to
 * HomeUIController's delegate in Awake and unsubscribes in OnDestroy, and each notification leaves
 * exactly one of the two buttons active. The back button calls HomeUIController.Back, and the
 * settings button opens the settings window.
 */
using UnityEngine;

public class SettingController : MonoBehaviour {
	
	public TouchableObject settingButton;
	public TouchableObject backButton;
	
	void Awake()
	{
        HomeUIController.delegateSetBackButton += SetBackVisiable;
		backButton.SetClickEvent(
							           delegate() {
			SoundManager.GetInstance().Play("back",1.0f);
			HomeUIController.Back();
									});
		
		settingButton.SetClickEvent(
			delegate() {
			SoundManager.GetInstance().Play("button",1.0f);
			SettingWindow.GetInstance().Show();
			
		});
	}
	
	/// <summary>
	/// true shows the back button and hides settings; false does the reverse.
	/// </summary>
	void SetBackVisiable(bool isBack)
	{
		backButton.gameObject.SetActive(isBack);
		settingButton.gameObject.SetActive(!isBack);
	}
	
	void OnDestroy() {
        HomeUIController.delegateSetBackButton -= SetBackVisiable;
	}
}
