/*
 * A click plays the mission start sound, then opens the mission view.
 */
using UnityEngine;

public class MissionButton : BaseMonoBehaviour
{

	void Awake(){
		touchableObject.SetClickEvent(()=>{
			SoundManager.GetInstance().Play("mission_start",1f);
			HomeUIController.ShowMissionUI() ;
		});
	}

}
