/*
 * Runs the first-start sign-in flow across three child pages: choose a logon type, enter a name,
 * then choose a hero type. Each Show* method activates one page, records it in _logonWindow for
 * the back button and toggles the back button and girl image. chooseLogon's delegates set
 * _logonType and move to the name page. Starting the game performs the chosen logon and ends in
 * Hide, whose slide-out triggers CheckAssetsVersion. That coroutine may download assets, then
 * loads the battle or home scene and destroys this window.
 */
using System.Collections;
using com.lantevan.userinfo;
using UnityEngine;

public class ImeLoginWindow : MonoBehaviour
{
	private RegistView _registView;
	private Mask _mask;
	public string scene;

	private GameObject _girl;

	private GameObject girl
	{
		get
		{
			if (_girl == null)
			{
				_girl = transform.Find("Girl").gameObject;
			}
			return _girl;
		}
	}

	private ChooseLogon _chooseLogon;

	private ChooseLogon chooseLogon
	{
		get
		{
			if (_chooseLogon == null)
			{
				_chooseLogon =  transform.Find("ChooseLogon").GetComponent<ChooseLogon>();
			}
			return _chooseLogon;
		}
	}

	private BaseButton _back;

	private BaseButton back
	{
		get
		{
			if (_back == null)
			{
				_back = transform.Find("Back").GetComponent<BaseButton>();
			}
			return _back;
		}
	}

	private PutNamePage _inputName;

	private PutNamePage inputName
	{
		get
		{
			if (_inputName == null)
			{
				_inputName = transform.Find("InputName").GetComponent<PutNamePage>();
			}
			return _inputName;
		}
	}

	private ChooseHeroType _chooseHeroType;

	private ChooseHeroType chooseHeroType
	{
		get
		{
			if (_chooseHeroType == null)
			{
				_chooseHeroType = transform.Find("ChooseHeroType").GetComponent<ChooseHeroType>();
			}
			return _chooseHeroType;
		}
	}

	private LogonType _logonType;
	private LogonWindow _logonWindow;

	private void Awake()
	{
		// A Mask must be on this GameObject, because EndOfShow and Hide use it.
		this._mask = base.GetComponent<Mask>();
		this._registView = base.GetComponent<RegistView>();

		chooseLogon.gameObject.SetActive(true);
		inputName.gameObject.SetActive(false);
		chooseHeroType.gameObject.SetActive(false);

		// The bind-cancel and connection-cancel/fail events all drop back to guest sign-in and
		// re-enable the start button. OnDestroy unsubscribes them.
		NetworkCenter.delegateBindAccountCancel += LogonOnGuest;
		PlusPlugin.onConnectionCanceled += LogonOnGuest;
		PlusPlugin.onConnectionFailed += LogonOnGuest;

		chooseLogon.delegateFBLogon = () =>
		{
			_logonType = LogonType.facebook;
			ShowInputName();
		};

		chooseLogon.delegateGooglePlus = () =>
		{
			_logonType = LogonType.google;
			ShowInputName();
		};

		chooseLogon.delegateGuest = () =>
		{
			_logonType = LogonType.guset;
			ShowInputName();
		};

		chooseLogon.delegateAmazon = () => {
			_logonType = LogonType.amazon;
			ShowInputName();
		};

		inputName.delegateNext = () => { ShowChooseHeroType(); };

		back.delegateUpEvent = () =>
		{
			// Back steps one page toward the start. The back button is hidden on the logon choice
			// page, so that page needs no case.
			switch (_logonWindow)
			{
				case LogonWindow.chooseHeroType:
					ShowInputName();
					break;
				case LogonWindow.inputName:
					ShowChooseLogon();
					break;
			}
		};

		chooseHeroType.delegateStartGame = () =>
		{
			 switch(_logonType)
			 {
				case LogonType.guset:
					// The guest path is a chain of callbacks, each step starting from the previous
					// one: log in, set the registered name and image on the server, then load game
					// data. After that it stores the name and image locally, sends them, prepares
					// zombie types and hides the window.
					NetworkCenter.Login ( new System.Action ( () => {
						// Once this is set, Update disables the start button every frame, so Start
						// cannot be tapped again after login.
						_loginSuccess = true;
						NetworkCenter.UpdateName ( GameGlobal.registerName, GameGlobal.registerImageIndex, new System.Action ( () => {
							NetworkCenter.InitialGameData ( new System.Action ( () => {
								                            
								InfoUserInfoUpdate info = new InfoUserInfoUpdate ();
						
								info.NickName = GameGlobal.registerName;
								info.DefaultImage = ( byte ) GameGlobal.registerImageIndex;
								                            
								UserInformation.defaultImageIndex = ( byte ) GameGlobal.registerImageIndex;
								UserInformation.nickName = GameGlobal.registerName;
								NetworkCenter.UpdateUserInfo ( info );
								ZombieData.InitZombieTypesInLevel ();
								Hide();
						
							}), false );
						}));
					}), true, false, true );
					break;
				case LogonType.facebook:
					break;
				case LogonType.google:
					 GooglePlusManager.Logon(new System.Action( () => {
							LogonSuccess();
	            		}));
					break;
				case LogonType.amazon:
					AmazonLogonControl.Logon(new System.Action(() => {
						LogonSuccess();
						// The Amazon flag is set after LogonSuccess has already run, including its
						// Hide call.
						NetWorkData.amazonLogin = 1;
					}));
					break;
			 }
		};
		
		// Deactivating first means Show always starts from a hidden window before sliding in.
		this.gameObject.SetActive(false);
		
		Show ();
	}

	/// <summary>
	/// Copies the registered name and image index into UserInformation, prepares zombie types and
	/// hides the window; the Google and Amazon paths call it.
	/// </summary>
	private void LogonSuccess()
	{
		// update UserInfo
		
		InfoUserInfoUpdate info = new InfoUserInfoUpdate ();
		
		info.NickName = GameGlobal.registerName;
		info.DefaultImage = ( byte ) GameGlobal.registerImageIndex;
					                            
		UserInformation.defaultImageIndex = ( byte ) GameGlobal.registerImageIndex;
		UserInformation.nickName = GameGlobal.registerName;
		
		ZombieData.InitZombieTypesInLevel ();
		Hide();
	}

	private void ShowInputName()
	{
		back.gameObject.SetActive ( true );
		_logonWindow = LogonWindow.inputName;
		
		chooseLogon.gameObject.SetActive(false);
		inputName.gameObject.SetActive(true);
		chooseHeroType.gameObject.SetActive(false);
		girl.SetActive ( true );
	}

	private void ShowChooseLogon()
	{
		back.gameObject.SetActive ( false );
		_logonWindow = LogonWindow.chooseLogon;
		
		chooseLogon.gameObject.SetActive(true);
		inputName.gameObject.SetActive(false);
		chooseHeroType.gameObject.SetActive(false);
		girl.SetActive ( true );
	}

	private void ShowChooseHeroType()
	{
		back.gameObject.SetActive ( true );
		_logonWindow = LogonWindow.chooseHeroType;
		
		chooseLogon.gameObject.SetActive(false);
		inputName.gameObject.SetActive(false);
		chooseHeroType.gameObject.SetActive(true);
		girl.SetActive ( false );
	}

	/// <summary>
	/// 检查资源包是否为新包，如果是,更新资源包（下载），如果不是，显示游戏
	/// </summary>
	private IEnumerator CheckAssetsVersion()
	{
		
		// At key ID 102101 or above, the coroutine waits for LoadRussiaAssets before loading a
		// scene; below that it only yields one frame.
		if(MissionData.GetUnlockedKeyID() >= 102101)
		{
			yield return AssetDownLoadControl.LoadRussiaAssets();
		}
		else
		{
			yield return true;
		}

		// Cleared here so a later download callback can no longer restart this coroutine once a
		// scene load has begun.
		DynamicResources.downloadCallBack = null;

		// Tutorial step 0 or 1 goes straight to a battle; later steps go to the home scene.
		if ( TutorialsControler.GetCurrentStep() <= 1 )
		{
			LoadingView.LoadLevelAsync(SceneType.Battle);
		}
		else
		{
			LoadingView.LoadLevelAsync(SceneType.Home);
		}

		Destroy(gameObject);
	}

	private void LogonOnGuest()
	{
		chooseHeroType.SetStartGameButtonTouch(true);
		_logonType = LogonType.guset;
	}

	private void OnDestroy()
	{
		NetworkCenter.delegateBindAccountCancel -= LogonOnGuest;
		PlusPlugin.onConnectionCanceled -= LogonOnGuest;
		PlusPlugin.onConnectionFailed -= LogonOnGuest;
	}
	
	public void Show ()
	{
		this.gameObject.SetActive(true);
		// The window starts at y 625 and moves down 600 to y 25; Hide moves it a further 600 down.
		this.transform.position = new Vector3(0,625,-100);
		iTween.MoveBy ( this.gameObject, iTween.Hash ( "y" , -600, "easetype", iTween.EaseType.easeOutBack, "time" , .4f, "oncomplete", "EndOfShow" ) );
	}

	private void EndOfShow ()
	{
		this._mask.FadeInAnimation (0.5f, 0, 0.7f);
	}

	public void Hide ()
	{
		this._mask.ResetAlpha (0);
		iTween.MoveBy ( this.gameObject, iTween.Hash ( "y" , -600, "easetype", iTween.EaseType.easeInBack, "time" , .4f, "oncomplete", "EndOfHide" ) );
	}

	private void EndOfHide ()
	{
        HandleCheckVersion();
	}

    private void HandleCheckVersion()
    {
		// The check is started and stopped by name, because StopCoroutine with a string only stops
		// coroutines started with that string. A download callback therefore restarts the check
		// from its beginning.
		DynamicResources.downloadCallBack = () =>
        {
            MainThreadRunner.StopAllCoro();
            StopCoroutine("CheckAssetsVersion");
            StartCoroutine("CheckAssetsVersion");
        };
        StartCoroutine( "CheckAssetsVersion" );
    }

	private bool _loginSuccess;

	void Update()
	{
		if(_loginSuccess)
		{
			chooseHeroType.SetStartGameButtonTouch ( false );
		}
		else
		{
			chooseHeroType.SetStartGameButtonTouch ( true );
		}
	}
}
