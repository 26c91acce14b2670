/*
 * A persistent controller whose full-screen mask maps touch positions on the exit window to
 * actions. One area quits the application and two other areas hide the window.
 */
using UnityEngine;

public class ExitGameController : MonoBehaviour 
{
	private static ExitGameController _instance;
	
	public FTExitDialogAdLandscape exitWindow;

	public TouchableObject mask;

	private void Awake()
	{
		transform.position = new Vector3(0, 0, -490);
		_instance = this;
		DontDestroyOnLoad(gameObject);
		mask.touchableObject.SetClickEvent(wrapper => {
			if(exitWindow.gameObject.activeSelf)
			{
				// Areas are matched by the touch-down position. For example, (-150, -200) lies in
				// x -230..-100, y -235..-180 and quits. The range x 100..230 in that same band, or
				// x 320..365, y 175..222, hides the window.
				if(wrapper.downPosition.x >= -230 && wrapper.downPosition.x < -100 &&
					wrapper.downPosition.y >= -235 && wrapper.downPosition.y < -180)
				{
					Application.Quit();
				}
				else if(wrapper.downPosition.x >= 100 && wrapper.downPosition.x < 230 &&
					wrapper.downPosition.y >= -235 && wrapper.downPosition.y < -180)
				{
					exitWindow.Hide();
				}
				else if(wrapper.downPosition.x >= 320 && wrapper.downPosition.x < 365 &&
					wrapper.downPosition.y >= 175 && wrapper.downPosition.y < 222)
				{
					exitWindow.Hide();
				}
			}
		});
	}
	
	public static ExitGameController GetInstance()
	{
		return _instance;
	}
	
	public void ShowExitWindow()
	{
		AndroidActivityHelper.ShowExit();
	}
}
