/*
 * Runs the home screen. It adds its mask fade to HomeUIController's static delegate, makes the
 * weapon, device and shop buildings open their views, and on Start shows the top bar and then the
 * login reward or an ad. The handler is removed in OnDestroy so the static delegate does not keep
 * calling this view after it is destroyed.
 */
using UnityEngine;
using System;

public class HomeUIView : MonoBehaviour
{
	public GameObject bgMask;
	public TouchableObject weaponBuilding;
	public TouchableObject deviceBuilding;
	public TouchableObject shopBuilding;

	public RateWindowControler rateWindow;


	private void Awake()
	{
		LoadingView.SetCurrentScene(SceneType.Home);

		HomeUIController.delegateShowMaskFade+=ShowMaskFadeIn;

		weaponBuilding.SetClickEvent(arg=>{
			// A tap counts only if the finger moved less than 30 units in x, so a drag from x =
			// 100 to x = 140 opens nothing.
			if(Mathf.Abs(arg.lastPosition.x-arg.downPosition.x)<30){
				HomeUIController.ShowWeaponUI(WeaponUIControl.isMainShow);
			}
		});
		deviceBuilding.SetClickEvent(arg=>{
			if(Mathf.Abs(arg.lastPosition.x-arg.downPosition.x)<30){
					HomeUIController.ShowDeviceUI();
			}
		});
		shopBuilding.SetClickEvent(arg=>{
			if(Mathf.Abs(arg.lastPosition.x-arg.downPosition.x)<30){
					SoundManager.GetInstance().Play("shop",1f);
					ShopWindowView.GetInstance().Show(GoodsType.Entrance);
			}

		});
		ShowTutorial();
	}

	void ShowTutorial(){
		if(MissionData.GetUnlockedKeyID()>=100107){
			TutorialsControler.ShowSmallTutorial(6,1,PersonType.COMMANDER,deviceBuilding.rectangle,new Action(()=>{
			}),false);
		}
	}

	void CheckResource(){
		if(MissionData.GetUnlockedKeyID()>=102101&&PlayerPrefControler.assetVersion==0){
			Debug.LogWarning("Download begin");
			DownloadWindow.GetInstance().Show(true);
		}
	}

	void Start(){
		TopBarView.instance.Show(false);
		TopBarView.instance.shopButton.gameObject.SetActive(true);

		if(PlayerPrefControler.haveRated==0&&PlayerPrefControler.needRated==1){
		}
		// If the bonus is untaken and the tutorial is at step 6 or later, the ad waits for the
		// reward window's callback. At step 6 or later with the bonus taken, the ad shows at once.
		// Before step 6, neither appears.
		if(!UserInformation.hasGetBonus&&TutorialsControler.GetCurrentStep()>=6){
			LogonRewardView.GetInstance().Show(()=>{
				if(AdControl.instance!=null){
						AdControl.instance.ShowBigAd();
				}
			});

		}else if(TutorialsControler.GetCurrentStep()>=6){
			if(AdControl.instance!=null){
					AdControl.instance.ShowBigAd();
			}
		}
	}

	private void ShowMaskFadeIn(bool isShow)
	{
		if(isShow)
		{
			// A mask that is already visible is not faded in again.
			if(bgMask.activeSelf){
				return;
			}
			StartCoroutine(AnimationForCoroutine.RectMeshFadeIn(bgMask.transform,0.3f));
		}else{
			bgMask.SetActive(false);
		}
	}


	public void Show()
	{
		gameObject.SetActive(true);
	}

	public void Hide()
	{
		gameObject.SetActive(false);
	}

	private void OnDestroy(){
		HomeUIController.delegateShowMaskFade-=ShowMaskFadeIn;
	}

}
