/*
 * A persistent overlay shown during network requests. Show sets isActive, hides the loading text,
 * records the start time and activates the overlay at z -440, though in test mode it stays hidden.
 * The static Hide clears the flags and returns early if no instance exists.
 */
using UnityEngine;

public class NetWorkMask : MonoBehaviour {
	public GameObject loadingText;
	private static NetWorkMask _instance;
	
	private static float _beginTime;
	private static bool _connecting;
	public static bool isActive = false;

	public static int timeOutCount = 40;
	
	private static string _msg = string.Empty;
	
	void Awake () {
		_instance = this;
		DontDestroyOnLoad (gameObject);
	}
	
	public static NetWorkMask GetInstance () {
		if (!_instance) {
			_instance = (Instantiate (PrefabAssetManager.Load ("Local/CommonUI/NetWorkMask", typeof(GameObject))) as GameObject).GetComponent<NetWorkMask> ();
		}
		return _instance;
	}

	public void Show () {
		isActive = true;
		ShowLoading (false);
		if (GameGlobal.isTest) {
			GetInstance ().gameObject.SetActive (false);
			return;
		}
		_connecting = true;
		_beginTime = Time.time;
		GetInstance ().gameObject.SetActive (true);
		GetInstance ().gameObject.transform.position = new Vector3 (0, 0, -440);
		// Cancels any pending Invoke calls on this component.
		CancelInvoke ();
	}
	
	public void ShowLoading (bool isVisible) {
		loadingText.SetActive (isVisible);
	}

	public static void Hide () {
		isActive = false;
		// isActive and _beginTime are updated even when no instance exists.
		_beginTime = Time.time;
		if (_instance == null) {
			return;
		}
		GetInstance ().gameObject.SetActive (false);
		_connecting = false;
	}
}
