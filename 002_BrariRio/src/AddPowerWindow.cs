/*
 * Popup for refilling war points. One button requests a video, one spends diamonds to fill war
 * points to 10, and one closes the popup. The popup is a single object kept across scene loads and
 * is created from a prefab on first request. It slides in from above over a fading mask. Child
 * controls are looked up by name on first use and cached. While active, it shows the time left
 * until the next war-point refresh, and the static isActive flag tells other code whether it is
 * open.
 */
using System.Collections;
using System.Collections.Generic;
using com.lantevan.mission;
using UnityEngine;
using com.lantevan.shop;

public class AddPowerWindow : MonoBehaviour
{
	private TouchableObject _showVideo;
	private TouchableObject _addByDiamon;
	private TouchableObject _close;
	private Mask _mask;
	private int _currWp;
	private NativeTextSprite _content;
	private NativeTextSprite _title;
	public NativeTextSprite refreshTimeText;
	public NativeTextSprite refreshTime;
	private static AddPowerWindow _instance = null;
	private bool _needAddTaskValue = false;
	public static bool isActive = false;

	/// <summary>
	/// Lazy lookup of the child named Content; the other control properties below follow the same
	/// pattern.
	/// </summary>
	private NativeTextSprite content
	{
		get
		{
			if (_content == null)
			{
				_content = transform.Find ("Content").GetComponent<NativeTextSprite>();
			}
			return _content;
		}
	}

	private void Awake()
	{
		if (_title == null)
		{
			_title = transform.Find ("Title").GetComponent<NativeTextSprite>();
		}
		_title.text = StaticData.textSettings.TITLE_ADD_WP;
		refreshTimeText.text = StaticData.textSettings.REFRESH_TIME;
		content.text = StaticData.textSettings.ADD_WARPOINT_TEXT;
		AnimationForCoroutine.GetPlusStringByTotal(content, 800);
		close.transform.Find ("Text").GetComponent<NativeTextSprite> ().text = StaticData.textSettings.BUTTON_CANCEL;
		showVideo.transform.Find ("Text").GetComponent<NativeTextSprite> ().text = StaticData.textSettings.ADD_BY_VIDEO;
		addByDiamon.transform.Find ("Text").GetComponent<NativeTextSprite> ().text = StaticData.textSettings.REFILL;

		// The first instance becomes the shared one; a later copy's game object is destroyed.
		if (_instance == null)
		{
			_instance = this;
		}
		else
		{
			Destroy(gameObject);
		}
		
		DontDestroyOnLoad(gameObject);

		Init();
	}

	private void Start()
	{

	}

	public static AddPowerWindow GetInstance()
	{
		if(_instance == null)
		{
			GameObject temp = GameObject.Instantiate(PrefabAssetManager.Load("Local/CommonUI/AddPowerWindow",typeof(GameObject),false)) as GameObject ;
			_instance = temp.GetComponent<AddPowerWindow> () ;
			// Starts above the screen at y = 720; Show moves it down.
			_instance.gameObject.transform.position = new Vector3 (0, 720, -200);
		}
		return _instance ;
	}
	
	private void Destroy()
	{
	}

	private TouchableObject showVideo
	{
		get
		{
			if (_showVideo == null)
			{
				_showVideo = transform.Find ("ShowVideo").GetComponent<TouchableObject>();
			}
			return _showVideo;
		}
	}

	private TouchableObject addByDiamon
	{
		get
		{
			if (_addByDiamon == null)
			{
				_addByDiamon = transform.Find ("AddByDiamond").GetComponent<TouchableObject>();
			}
			return _addByDiamon;
		}
	}

	private TouchableObject close
	{
		get
		{
			if (_close == null)
			{
				_close = transform.Find ("Close").GetComponent<TouchableObject>();
			}
			return _close;
		}
	}

	public Mask mask
	{
		get
		{
			if (_mask == null)
			{
				_mask = transform.Find ("Mask").GetComponent<Mask>() ;
			}
			return _mask;
		}
	}

	private void Init()
	{
		showVideo.SetClickEvent (() =>
			                         {
			                         SoundManager.GetInstance().Play ("button", 1);
			                         VideoControl.ShowVideo();
			                         });

		addByDiamon.SetClickEvent (() =>
			{
				// Already full at 10: a confirm message is shown, the popup closes when it is
				// confirmed, and no diamonds are spent.
				if (UserInformation.warPoint == 10)
				{
					ConfirmWindow.GetInstance().ShowConfirmWindow(StaticData.textSettings.TIPS_WP_FULL,() =>
					{
						Hide();
					});
					return;
				}

				// Once the diamond check passes: fill to 10, take the fixed gem price, reset the
				// refresh countdown, then report the full refill through NetworkCenter.
				if (CommonUIControler.CheckDiamonds(ConstantData.fullWPNeedGems))
				{
					DataAnalysis.BuyWp();
					
					UserInformation.warPoint = 10;
                    SoundManager.GetInstance().Play("warPoint_full", 1);
					UserInformation.diamond -= ConstantData.fullWPNeedGems;
					UserInformation.wpRefreshTime = TimeController.ADD_WP_SECONDS;
					NetworkCenter.UpdateWP (UpdateWPType.FullWP);
					Hide ();					
				}
				else
				{
					Hide();
				}
			});

		

		//关闭,继续
		close.SetClickEvent(() =>
		{
				Hide();
		});
	}

	private void AddPowerByVungle()
	{
		Log.Normal ("add vungle:  " +_needAddTaskValue);
	}

	private void AddPowerByAdcolony(bool showdown)
	{
		Log.Normal ("add power by Adcolony");
		Log.Normal ("add adcolony:  " +_needAddTaskValue);		
	}

	public void Show()
	{
		isActive = true;
		_currWp = UserInformation.warPoint;

		SoundManager.GetInstance().Play("list_in", 1);
		gameObject.SetActive(true);

		mask.gameObject.SetActive(true);
		mask.FadeInAnimation(0.5f,0f, 0.7f);

		// Enters from y = 720 and eases down to y = 20 with a slight overshoot over 0.4 s,
		// ignoring time scale so it still moves while the game is paused.
		transform.position = new Vector3(0,720,-370);
		iTween.MoveTo(gameObject, iTween.Hash("y",20,"easetype", iTween.EaseType.easeOutBack, "time", 0.4f, "ignoretimescale", true));

		// In battle the window takes the camera scale; elsewhere it uses unit scale.
		if (LoadingView.currentScene == SceneType.Battle)
		{
			gameObject.transform.localScale = ConstantData.cameraScale;
		}
		else
		{
			gameObject.transform.localScale = new Vector3(1, 1, 1);
		}
	}

	public void Hide()
	{
		SoundManager.GetInstance().Play("back", 1);
		isActive = false;
		mask.FadeOutAnimation(0.5f);
		// iTween calls EndOfHide by name when the slide ends, so renaming that method stops the
		// mask from being hidden.
		iTween.MoveTo(gameObject, iTween.Hash("y",720, "easetype", iTween.EaseType.easeInBack, "time", 0.4f, "oncomplete", "EndOfHide", "ignoretimescale", true));
	}

	private void EndOfHide()
	{
		mask.gameObject.SetActive(false);
	}

	/// <summary>
	/// Polls every second and enables the video button only when either ad provider reports a video
	/// ready.
	/// </summary>
	private IEnumerator CheckVedioAvailable()
	{
		while (true)
		{
			if (VunglePlugin.isVideoAvailable () || ADCAdManager.VedioIsAvailable ())
			{
				showVideo.isTouchAble = true;
			}
			else
			{
				showVideo.isTouchAble = false;
			}

			yield return new WaitForSeconds(1);
		}
	}

	private void Update()
	{
		// The refresh countdown is redrawn each frame from the user's remaining seconds, truncated
		// to whole seconds.
		refreshTime.text = TimeController.GetTimeTextBySeconds((int)UserInformation.wpRefreshTime, false);
	}
}
