/*
 * Debug logon screen. One button logs in, sets a fixed user name, loads game data and opens the
 * Home scene, each step started from the previous step's callback. The other button resets the
 * tutorial to step 1.
 */
using UnityEngine;

public class LogonTest : BaseMonoBehaviour
{
    public TouchableObject superButton;
    public TouchableObject resetButton;

	// Use this for initialization
	void Awake () {
        superButton.SetClickEvent(() =>
        {
            SoundManager.GetInstance().Play("button", 1f);
            NetworkCenter.Login(() =>
            {
                NetworkCenter.UpdateName("cheat", 0, () =>
                {
                    NetworkCenter.InitialGameData(() => { LoadingView.LoadLevelAsync(SceneType.Home, null); });
                });
            });
        });
        resetButton.SetClickEvent(()=>
        {
            SoundManager.GetInstance().Play("button", 1f);
            TutorialsControler.SetStep(1);
        });
	}
}
