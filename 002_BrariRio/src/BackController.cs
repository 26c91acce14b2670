using System;
using UnityEngine;

/// <summary>
/// The device back key: nothing while GameGlobal.isBackEnable is off (a tutorial guide or a rate
/// window is up), else the open window's back event first, the pause menu in a battle, else
/// Home's Back. The boot object adds it, so it lives across scenes.
/// </summary>
public class BackController : MonoBehaviour
{
	public static bool hasWindowOpen;

	public static event Action showPauseWindow;

	private static Action _backEvent;

	/// <summary>
	/// The next back press calls this once, instead of the default.
	/// </summary>
	public static void SetBackEvent(Action backEvent)
	{
		_backEvent = backEvent;
	}

	public static void OnBackKey()
	{
		if (!GameGlobal.isBackEnable)
		{
			return;
		}
		if (_backEvent != null)
		{
			Action backEvent = _backEvent;
			_backEvent = null;
			backEvent();
		}
		else if (LoadingView.currentScene == SceneType.Battle)
		{
			if (showPauseWindow != null)
			{
				showPauseWindow();
			}
		}
		else
		{
			HomeUIController.Back();
		}
	}

	private void Awake()
	{
		DontDestroyOnLoad(gameObject);
	}

	private void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			OnBackKey();
		}
	}
}
