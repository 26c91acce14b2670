/*
 * Lazily creates one service-information window from a prefab and shows it with a fading mask.
 * Once the show tween finishes, it registers its Hide with BackController so the back action
 * closes it. The static isActive flag is true from Show until Hide.
 */
using UnityEngine;

public class ServiceInfoWindow : MonoBehaviour {
	
	public NativeTextSprite text;
	private Mask _mask;
	public static bool isActive;
	
	private static ServiceInfoWindow _instance = null;
	
	public static ServiceInfoWindow GetInstance()
	{
		if (_instance == null)
		{
			// The first call loads and instantiates the prefab, caches its component and keeps it
			// inactive until Show; later calls reuse the cached instance.
			_instance = ((GameObject)Instantiate(PrefabAssetManager.Load("Local/CommonUI/SettingWindow", typeof(GameObject)) as GameObject)).GetComponent<ServiceInfoWindow>();
			_instance.gameObject.SetActive(false);
		}
		return _instance;
	}
	
	private void Awake()
	{
		text.text = StaticData.textSettings.SERVICE_TEXT;
	}
	
	public void Show()
	{
		isActive = true;
		gameObject.gameObject.SetActive(true);
		SoundManager.GetInstance().Play("button", 1.0f);
		
		gameObject.SetActive(true);
		if(_mask == null)
		{
			_mask = transform.Find("Mask").GetComponent<Mask>();
		}
		_mask.gameObject.SetActive(true);
		_mask.FadeInAnimation(0.5f,0,0.7f);
		// The panel is already placed at y 0, so the tween to y 0 does not move it visibly but
		// still fires EndOfShow when it completes.
		transform.position = new Vector3(0,0,-410);
		iTween.MoveTo(gameObject, iTween.Hash("y", 0, "easetype", iTween.EaseType.easeOutBack, "time", 0.4f, "oncomplete", "EndOfShow"));
	}
	
	private void EndOfShow()
	{
		BackController.SetBackEvent(Hide);
	}
	
	public void Hide()
	{
		isActive = false;
		SoundManager.GetInstance().Play("back", 1.0f);
		// Closes at once, with no slide-out tween; _mask is set by an earlier Show.
		_mask.ResetAlpha(0);
		gameObject.SetActive(false);
	}
}
