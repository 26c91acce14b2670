using System.Collections;
using UnityEngine;

/// <summary>
/// The BootStrap scene's boot object: the log file, prefs, the boot then the common bundles, the
/// version check, the connection, sign-in and the request for Home. Where the scene holds an
/// ImeLoginWindow, that window signs the player in and asks for the next scene itself.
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
		NetworkCenter.Login(() => NetworkCenter.InitialGameData(() =>
		{
			ZombieData.InitZombieTypesInLevel();
			LoadingView.LoadLevelAsync(SceneType.Home);
		}));
	}
}
