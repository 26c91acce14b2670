using UnityEngine;

/// <summary>
/// Bridge to the game's Android activity helper: the store's exit dialog and more-games page.
/// Also holds how the buy buttons and their price text are drawn.
/// </summary>
public class AndroidActivityHelper
{
	private const string CLASS_NAME = "com.lantevan.activityhelper.ActivityHelper";

	public static float buyTextAlpha = 1f;
	public static float buyButtonScale = 1f;
	public static float buyTextScale = 1f;

	/// <summary>
	/// The Java side shows the exit dialog and quits when the player confirms.
	/// </summary>
	public static void ShowExit()
	{
		using (AndroidJavaClass helper = new AndroidJavaClass(CLASS_NAME))
		{
			helper.CallStatic("showExit", AndroidSystem.currentActivity);
		}
	}

	public static void ShowMoreGames()
	{
		using (AndroidJavaClass helper = new AndroidJavaClass(CLASS_NAME))
		{
			helper.CallStatic("showMoreGames", AndroidSystem.currentActivity);
		}
	}
}
