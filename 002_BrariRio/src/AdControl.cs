using UnityEngine;

public class AdControl : MonoBehaviour
{
	#region data

	private const float bannerPercent = 50f;
#if UNITY_ANDROID
	private const float ApplovinPercent = 0.3f;
	private const float CharBoostPercent = 0.5f;
#elif UNITY_IOS
	private const float ApplovinPercent = 0.3f;
	private const float CharBoostPercent = 0.5f;
#endif

		private const float SLIDE_WIDTH = 547f;
		private const float SLIDE_HIGHT = 108f;

		#endregion
		

		private GameAdShow _featureAd;
		private FTSlideAd _slide;
		private Mask _mask;

		private bool _isShowSlideAd;
		
		private int _hadShowFtNoti;

		#region property

		private static AdControl _instance;
		public static AdControl instance{
			get{
				return _instance;
			}
		}

		GameAdShow FeatureAd {
			get {
				if (_featureAd == null) {
					_featureAd = transform.Find ("FeatureAd").GetComponent<GameAdShow> ();
				}
				return _featureAd;
			}
		}

		FTSlideAd slideAd {
			get { 
				if (_slide == null) {
					_slide = transform.Find ("SlideAd").GetComponent<FTSlideAd> ();
				}
				return _slide;
			}
		}

		int hadShowFtNoti {
			get {
				_hadShowFtNoti = PlayerPrefs.GetInt ("FTNOTI", 0);
				return _hadShowFtNoti;
			}
			set {
				_hadShowFtNoti = value;
				PlayerPrefs.SetInt ("FTNOTI", _hadShowFtNoti);
			}
		}

		Mask mask{
			get { 
				if (_mask == null) {
					_mask=transform.Find("Mask").GetComponent<Mask>();
				}
				return _mask;
			}
		}
	#endregion

	void Awake ()
	{
			if(_instance!=null){
				Destroy(gameObject);
				return;
			}


			_instance = this;
			DontDestroyOnLoad (gameObject);


			mask.gameObject.SetActive(false);
			Camera2D cam = SingletonMonoBehaviour<Camera2D>.instance;
			FeatureAd.scale = 0.8f;
			mask.touchableObject.SetClickEvent (wrapper => {
				if(!(wrapper.downPosition.x <960/2&&wrapper.downPosition.x>=-960/2&&
					wrapper.downPosition.y<560/2&&wrapper.downPosition.y>=-560/2)){
					FeatureAd.Hide();
					HideMask ();
				}
				});
			FeatureAd.transform.position = new Vector3 (1280/2, 720/2, 0);

			slideAd.scale = 0.6f*Screen.width/cam.width;
			slideAd.transform.position = new Vector3 ((Screen.width * 0.8f -  SLIDE_WIDTH * slideAd.scale) / slideAd.scale,
						                                    (Screen.height -  SLIDE_HIGHT * slideAd.scale) / slideAd.scale,
						                                    0);
			FeatureAd.delegateOnClose += HideMask;
			FeatureAd.delegateOnDownload += HideMask;
	}

	void HideMask ()
	{
		mask.gameObject.SetActive (false);
		StarterPackControl.Show (false);
	}

	void Start ()
	{
	}

	#region public method

	public void ShowSliderAd ()
	{
	}

	public void HideSliderAd ()
	{
	}

	public void ShowBigAd ()
	{
	}
	#endregion
	}
