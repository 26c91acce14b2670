/*
 * A download prompt created from a prefab on first use and kept hidden until shown. Show opens the
 * main panel with an elastic scale-in. OK switches to the progress panel and starts a coroutine
 * that waits for the asset download, hides the window and loads the home scene. The cancel buttons
 * only hide the window, and SetProgress updates the bar and its label.
 */
using UnityEngine;
using System.Collections;
using System;

public class DownloadWindow : MonoBehaviour 
{
	public TouchableObject okButton;
	
	public TouchableObject cancelButton;
	
	public TouchableObject cancelDownloadBt;
	
	public Sprite image;
	
	public NativeTextSprite title;
	
	public NativeTextSprite description;
	
	public GameObject mainUI;
	
	public GameObject downloadingUI;
	
	public GameObject downloadingBar;
	
	public NativeTextSprite downloadingProgress;
	
	public ZEOGAFCreator bossIcon;
	
	private static DownloadWindow _instance;
	
	public static DownloadWindow GetInstance()
	{
		if(_instance == null)
		{
			_instance = (Instantiate(PrefabAssetManager.Load("Local/CommonUI/DownloadWindow", typeof(GameObject))) as GameObject).GetComponent<DownloadWindow>();
			// Hidden right away so that the first Show call decides when it appears.
			_instance.Hide();
		}
		return _instance;
	}
	
	private void Awake()
	{
		title.text = StaticData.textSettings.DOWNLOADING_TEXT;
		description.text = StaticData.textSettings.DOWNLOAD_DES.Replace("XXX", "16.1");
		AnimationForCoroutine.GetPlusStringByTotal(description, 1100);
		okButton.transform.Find("Text").GetComponent<NativeTextSprite>().text = StaticData.textSettings.BUTTON_OK;
		cancelButton.transform.Find("Text").GetComponent<NativeTextSprite>().text = StaticData.textSettings.BUTTON_CANCEL;
		cancelDownloadBt.transform.Find("Text").GetComponent<NativeTextSprite>().text = StaticData.textSettings.BUTTON_CANCEL;
		okButton.SetClickEvent(() => {
			SoundManager.GetInstance().Play("button", 1.0f);
			ShowDownloading();
		});
		cancelButton.SetClickEvent(() => {
			SoundManager.GetInstance().Play("button", 1.0f);
			Hide();
		});
		cancelDownloadBt.SetClickEvent(() => {
		    StopCoroutine("DownloadingCoroutine");
			SoundManager.GetInstance().Play("button", 1.0f);
			Hide();
		});
		bossIcon.clip.setSequence("click", true);
		bossIcon.clip.transform.localScale = Vector3.one;
	}

	public void Show(bool force = false)
	{
		// A forced show hides both cancel buttons and centres OK, which leaves no way to decline.
		// Otherwise OK sits at x 136 beside cancel.
		if(force)
		{
			cancelButton.gameObject.SetActive(false);
			cancelDownloadBt.gameObject.SetActive(false);
			okButton.transform.localPosition = new Vector3(0, -199, -1);
		}
		else
		{
			cancelButton.gameObject.SetActive(true);
			cancelDownloadBt.gameObject.SetActive(true);
			okButton.transform.localPosition = new Vector3(136, -199, -1);
		}
		
		gameObject.SetActive(true);
		downloadingUI.SetActive(false);
		mainUI.SetActive(true);
		transform.position = new Vector3(0, 0, -320);
		transform.localScale = new Vector3(0.5f, 0.5f, 1.0f);
		// ignoretimescale keeps the scale-in running while the game is paused.
		iTween.ScaleTo(gameObject, iTween.Hash("scale", new Vector3(1, 1, 1), "time", 0.4f,"easetype", iTween.EaseType.easeOutElastic, "ignoretimescale", true));
	}
	
	public void SetProgress(float v, string text)
	{
		// v scales the bar's width: 0 hides it, 0.5 shows half and 1 shows its full prefab width.
		downloadingBar.transform.localScale = new Vector3(v, 1.0f, 1.0f);
		downloadingProgress.text = text;
	}
	
	public void Hide()
	{
		gameObject.SetActive(false);
	}
	
	private void ShowDownloading()
	{
		downloadingUI.SetActive(true);
		mainUI.SetActive(false);
		
		StopCoroutine(DownloadingCoroutine());
		// Stops the coroutines run through MainThreadRunner before the download starts.
		MainThreadRunner.StopAllCoro();
		StartCoroutine(DownloadingCoroutine());
	}
	
	private IEnumerator DownloadingCoroutine()
	{
		SetProgress(0, string.Empty);
		yield return AssetDownLoadControl.LoadRussiaAssets();
		Hide();
		// The home UI state is set to Mission before the home scene loads.
		HomeUIController.homeState = UIViewState.Mission;
		LoadingView.LoadLevelAsync(SceneType.Home);
	}
}
