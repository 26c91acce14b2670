using UnityEngine;

/// <summary>
/// Android immersive mode: the Java side hides the system bars for every activity added and
/// hides them again when they come back.
/// </summary>
public class ImmersiveMode
{
	public static void AddCurrentActivity()
	{
		using (AndroidJavaClass immersive = new AndroidJavaClass("com.lantevan.immersivemode.ImmersiveMode"))
		{
			immersive.CallStatic("addActivity", AndroidSystem.currentActivity);
		}
	}
}
