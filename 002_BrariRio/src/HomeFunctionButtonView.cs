/*
 * Wires the home gift, login-reward and daily-task buttons to their windows and keeps two markers
 * current. A red dot appears on the task button while a finished task exists. Every frame, an open
 * or closed mail icon is chosen from whether the shared gift list is empty.
 */
using UnityEngine;
using System.Collections;

public class HomeFunctionButtonView : MonoBehaviour
{
	 
	public TouchableObject giftButton;
	public TouchableObject loginRewardButton;
	 
	public TouchableObject taskButton;

	public GameObject emailOpen;
	public GameObject emailClose;

	private void Awake(){
		giftButton.SetClickEvent(()=>StartCoroutine(ShowEmail()));
		loginRewardButton.SetClickEvent(()=>{
			LogonRewardView.GetInstance().Show();
			emailOpen.SetActive(HomeUIController.homeState==UIViewState.LogonReward);
			emailClose.SetActive(HomeUIController.homeState!=UIViewState.LogonReward);
		});
		taskButton.SetClickEvent(()=>{
			// CheckDailyTaskPoint is handed to Show so the task window can refresh the red dot.
			DailyTaskWindow.GetInstance().Show(CheckDailyTaskPoint);
		});
		CheckDailyTaskPoint();
	}



	private void CheckDailyTaskPoint(){
		if(NoticeAndActivityData.CheckTaskFinished()){
			taskButton.gameObject.GetComponent<RedPointView>().Show(70,-100);
		}else{
			taskButton.gameObject.GetComponent<RedPointView>().Hide();
		}
	}

	IEnumerator ShowEmail(){
		// The gift window opens 0.5 s after the tap.
		yield return new WaitForSeconds(0.5f);
		GiftWindowView.GetInstance().Show();
	}



	private void Update()
	{
		if(NoticeAndActivityData.giftList.Count==0){
			emailClose.SetActive(true);
			emailOpen.SetActive(false);
		}else{
			emailClose.SetActive(false);
			emailOpen.SetActive(true);
		}
	}
}
