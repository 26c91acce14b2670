/*
 * A persistent loading screen that also keeps scene history. LoadLevelAsync activates the view and
 * runs _LoadLevelAsync through MainThreadRunner. That routine pushes the current scene, switches
 * music, optionally runs SceneController.ToScene, waits for isLoading to clear, then loads the
 * scene asynchronously. Afterwards it sets the view's scale, runs the callback, and hides the view
 * 0.5 s later. The static pageStack and _currentScene are shared with PushPage, PopPage and
 * SetCurrentScene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LoadingView : BaseMonoBehaviour {
	/// <summary>
	/// The Home scene uses _bigScale and every other scene _smallScale.
	/// </summary>
	private static Vector3 _smallScale = new Vector3 (1f, 1f, 1);
	private static Vector3 _bigScale = new Vector3(1.498829f, 1.5f, 1.0f);

	private static Stack pageStack = new Stack ();
	private static SceneType _currentScene = SceneType.BootStrap;

	public static bool isLoading = false;
	public static bool needLoad = true;

	public static SceneType currentScene {
		get {
			return _currentScene;
		}
	}
	
	public static void SetCurrentScene (SceneType type) {
		_currentScene = type;
	}

	/// <summary>
	/// A 1000x1000 touch area whose down handler returns true covers the screen. DontDestroyOnLoad
	/// keeps the view across scene loads.
	/// </summary>
	private void Awake () {
		_instance = this;
		gameObject.transform.position = new Vector3 (0, -1, -470);
		gameObject.transform.localScale = _bigScale;
		touchableObject.rectangle.Size = new Vector2(1000, 1000);
		touchableObject.SetDownEvent (delegate () {
			return true;
		});
		StartCoroutine (ChangeLoading ());

		DontDestroyOnLoad (gameObject);
	}

	/// <summary>
	/// Cycles four text states every 0.4 s, forever. Unity stops the coroutine when the object is
	/// deactivated, so OnEnable starts it again.
	/// </summary>
	IEnumerator ChangeLoading () {
		while (true) {
			tips.text = "加载中 . . .";
			yield return new WaitForSeconds (0.4f);
			tips.text = "加载中";
			yield return new WaitForSeconds (0.4f);
			tips.text = "加载中 .";
			yield return new WaitForSeconds (0.4f);
			tips.text = "加载中 . .";
			yield return new WaitForSeconds (0.4f);
		}
	}
	
	void OnEnable () {
		StartCoroutine (ChangeLoading ());
	}
	
	public NativeTextSprite tips;
	public Mask mask;

	static IEnumerator _LoadLevelAsync (SceneType type, System.Action doneCallBack, bool isBack = false) {
		BackController.hasWindowOpen = false;
		GameGlobal.SetTimeScale (true);
		PushPage(_currentScene);
		// Home to Battle skips the pre-load step. Any other move fades the mask from 0 to 1.2 over
		// 0.5 s, turns it black and runs SceneController.ToScene, whose callback clears isLoading.
		if (_currentScene == SceneType.Home && type == SceneType.Battle) {
			needLoad = false;
		}
		else {
			needLoad = true;
		}

		SoundManager.GetInstance ().StopAll ();
		SoundManager.GetInstance ().Play ("loading_open", 1);
		MusicManager.GetInstance ().PlayByScene (type);
		if (needLoad) {
			GetInstance ().mask.FadeInAnimation (0.5f, 0, 1.2f);
			yield return new WaitForSeconds (0.5f);

			GetInstance ().mask.GetComponent<RectMesh> ().Color = Color.black; 
			isLoading = true;
			SceneController.ToScene (type, null, () => {
				isLoading = false;
			}, null, true);
		}
		else {
			GetInstance ().mask.GetComponent<RectMesh> ().Color = Color.black; 
		}

		_currentScene = type;
		float starttime = Time.time;
		if (Time.timeScale != 1) {
			GameGlobal.SetTimeScale (true);
		}

		// Without a pre-load, the routine still waits one frame.
		if (!isLoading) {
			yield return 0;
		}

		while (isLoading) {
			yield return 0;
		}
	
		// The scene is loaded by the enum's name, so scene names must match SceneType values.
		AsyncOperation op = Application.LoadLevelAsync (type.ToString ());
		
		while (!op.isDone) {
			yield return 0;
		}
		
		if (_currentScene == SceneType.Home) {
			GetInstance().transform.localScale = _bigScale;
		}
		else {
			GetInstance().transform.localScale = _smallScale;
		}

		if (doneCallBack != null) {
			doneCallBack ();
		}

		yield return new WaitForSeconds (0.5f);
		Hide ();
		TouchManager.SetAllTouchAble (true);
	}
	
	public static void LoadLevelAsync (SceneType type, System.Action doneCallBack = null) {
		GetInstance ().gameObject.SetActive (true);
		MainThreadRunner.RunCoroutine (_LoadLevelAsync (type, doneCallBack));
	}
	
	private static LoadingView _instance;
	public static LoadingView GetInstance () {
		if (!_instance) {
			_instance = (Instantiate (PrefabAssetManager.Load ("Local/CommonUI/LoadingObject", typeof(GameObject))) as GameObject).GetComponent<LoadingView> ();
			_instance.transform.position = new Vector3 (0, 0, -490);
		}
		return _instance;
	}
	
	/// <summary>
	/// Returns early while a load is running. Otherwise it hides the slider ad if one exists and
	/// activates the view.
	/// </summary>
	public static void Show (System.Action callBack) {
		if (isLoading) {
			return;
		}
		isLoading = true;
		if (AdControl.instance != null) {
			AdControl.instance.HideSliderAd ();
		}
		isLoading = true;
		GetInstance ().ShowLoading (callBack);
	}
	
	private void ShowLoading (System.Action callBack) {
		gameObject.SetActive (true);
	}
	
	/// <summary>
	/// Deactivates the view and resets the mask to a fully transparent colour.
	/// </summary>
	public static void Hide () {
		_instance.gameObject.SetActive (false);
		GetInstance ().mask.GetComponent<RectMesh> ().Color = new Color ();
	}

	/// <summary>
	/// BootStrap resets the stack to hold only BootStrap, and Battle empties the stack without
	/// being pushed. Any other scene is pushed: leaving Home for Shop pushes Home.
	/// </summary>
	public static void PushPage (SceneType type) {
		if (type == SceneType.BootStrap) {
			pageStack.Clear ();
			pageStack.Push (SceneType.BootStrap);
		}
		else if (type == SceneType.Battle) {
			pageStack.Clear ();
		}
		else {
			pageStack.Push (type);
		}
	}

	/// <summary>
	/// An empty stack yields Home, so going back always has a destination.
	/// </summary>
	public static SceneType PopPage () {
		if (pageStack.Count > 0) {
			return (SceneType)pageStack.Pop ();
		}
		else {
			return SceneType.Home;
		}
	}

	public static void ClearPageStack () {
		pageStack.Clear ();
	}
}
