/*
 * Connects the mission, weapon, device and home views to the static show and hide delegates on
 * HomeUIController and MissionUIControler. On Start it reopens the view that homeState names.
 * OnDestroy mirrors each subscription one for one, so the static delegates drop these views when
 * the scene is destroyed.
 */
using UnityEngine;

public class UIGolobalView : MonoBehaviour {

	public MissionUIView missionUI;
	public WeaponUIControl weaponUI;
	public DeviceUIControl deviceUI;
	public HomeUIView homeUI;

	void Awake(){
		TouchManager.SetMultiTouch(false);
		weaponUI.Init();
		HomeUIController.delegateShowHome+=homeUI.Show;
		HomeUIController.delegateShowMission+=missionUI.Show;
		HomeUIController.delegateHideMission+=missionUI.Hide;
		MissionUIControler.delegateOnMissionSelected+=missionUI.SelectMission;
		HomeUIController.delegateShowWeapon+=weaponUI.Show;
		HomeUIController.delegateHideWeapon+=weaponUI.Hide;
		HomeUIController.delegateShowDevice+=deviceUI.Show;
		HomeUIController.delegateHideDevice+=deviceUI.Hide;
	}

	void Start(){
		// homeState is static, so a value set before this scene loads picks the view reopened
		// here. States not listed, such as Email, open nothing extra.
		if(HomeUIController.homeState==UIViewState.Mission){
			HomeUIController.ShowMissionUI();
		}else if(HomeUIController.homeState==UIViewState.Device){
			HomeUIController.ShowDeviceUI();
		}else if(HomeUIController.homeState==UIViewState.Weapon){
			HomeUIController.ShowWeaponUI(WeaponUIControl.isMainShow);
		}else if(HomeUIController.homeState==UIViewState.Shop){
			ShopWindowView.GetInstance().Show(GoodsType.Entrance);
		}else if(HomeUIController.homeState==UIViewState.Achievement){
			AchievementWindow.GetInstance().Show();
		}
	}

	void OnDestroy(){
		HomeUIController.delegateShowHome-=homeUI.Show;
		HomeUIController.delegateShowMission-=missionUI.Show;
		HomeUIController.delegateHideMission-=missionUI.Hide;
		MissionUIControler.delegateOnMissionSelected-=missionUI.SelectMission;
		HomeUIController.delegateShowWeapon-=weaponUI.Show;
		HomeUIController.delegateHideWeapon-=weaponUI.Hide;
		HomeUIController.delegateShowDevice-=deviceUI.Show;
		HomeUIController.delegateHideDevice-=deviceUI.Hide;
	}
}
