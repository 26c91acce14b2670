using System.Collections;
using UnityEngine;

/// <summary>
/// The BootStrap scene's boot object: the log file, prefs, the boot then the common bundles, the
/// version check, the connection, sign-in, the USA pack and the request for Home. Where the scene
/// holds an ImeLoginWindow, that window signs the player in and asks for the next scene itself.
/// </summary>
public class GameBoot : MonoBehaviour
{
	private IEnumerator Start()
	{
		DontDestroyOnLoad(gameObject);
		LogCollector.init();
		gameObject.AddComponent<MainThreadRunner>();
		gameObject.AddComponent<BackController>();
		gameObject.AddComponent<TimeController>();
		PlayerPrefControler.LoadPrefs();

		yield return SceneController.LoadBootAssets(null);
		yield return SceneController.LoadCommonAssete(null);

		bool versionChecked = false;
		AssetDownLoadControl.UpdateApk(() => versionChecked = true);
		while (!versionChecked)
		{
			yield return 0;
		}

		NetworkCenter.Connect();
		while (!NetworkCenter.client.hasConnected())
		{
			yield return 0;
		}

		if (FindObjectOfType(typeof(ImeLoginWindow)) != null)
		{
			yield break;
		}
		bool signedIn = false;
		NetworkCenter.Login(() => NetworkCenter.InitialGameData(() => signedIn = true));
		while (!signedIn)
		{
			yield return 0;
		}
		ZombieData.InitZombieTypesInLevel();
		// Every battle loads bundles of the USA pack (module 0): it is checked for, and downloaded
		// on a first start, before Home.
		yield return StartCoroutine(AssetDownLoadControl.RoutineCheckUSAResourcesVersion());
		LoadingView.LoadLevelAsync(SceneType.Home);
	}
}
