/*
 * Reward popup kept as one instance across scenes. GetInstance creates it from a prefab on first
 * use; Awake registers it, sets texts, and wires the OK button to Hide. ShowReward and
 * ShowGunReward fill the window, set isActive and store a callback. Hide clears the flag, closes
 * the window and runs that callback once.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class RewardWindowView : MonoBehaviour
{
	public TextureRegion[] iconTextures = new TextureRegion[2];
	public Sprite icon;
	public NativeTextSprite titleText;
	public NativeTextSprite amountText;
	public GameObject bottomLight;
	public Sprite image;
	public TouchableObject okButton;
	
	public NativeTextSprite gunName;
	
	private static RewardWindowView _instance = null;
	
	private Mask _mask;
	
	private System.Action _eventOnOk;
	
	private int _angle;
	
	/// <summary>
	/// Static so other code can check whether a reward window is open; true from a Show call until
	/// Hide.
	/// </summary>
	public static bool isActive; 

	void Awake()
	{
		titleText.text = StaticData.textSettings.TITLE_REWARD_GOT;
		okButton.transform.Find("Text").GetComponent<NativeTextSprite>().text = StaticData.textSettings.BUTTON_OK;
		transform.position = new Vector3(0, 0, -415);
		_mask = transform.Find("Mask").GetComponent<Mask>();
		_mask.gameObject.SetActive(false);
		
		okButton.SetClickEvent(()=>{
			Hide();
		});
		
		_instance = this;
		// Keeps the window alive across scene loads, so the cached _instance stays valid.
		DontDestroyOnLoad(this.gameObject);
	}

	public  static RewardWindowView GetInstance(){
		if(_instance == null){
			GameObject windowObject = Instantiate(PrefabAssetManager.Load("Local/CommonUI/RewardWindow",typeof(GameObject),false))as GameObject;
			_instance = windowObject.GetComponent<RewardWindowView>();
		}
		return _instance;
	}
	
	public void ShowReward(int rewardID,int rewardAmount, System.Action callBack = null)
	{
		isActive = true;
		_eventOnOk = callBack;
		
		// rewardID is cast straight to a commodity type, and index 3 loads coins_4 or diamond_4
		// after the clamp-and-add-one in CommonTextureManager.
		var tempRegion = CommonTextureManager.GetGoodsImage((com.lantevan.shop.CommodityType)rewardID,3 );
		gameObject.SetActive(true);
		gunName.gameObject.SetActive(false);
		amountText.gameObject.SetActive(true);
		icon.gameObject.SetActive(true);
		image.SetImageRegion(tempRegion);
		image.transform.localScale = Vector3.one;
		_mask.FadeInAnimation(0.5f, 0, 0.7f);
		// animations
		gameObject.transform.localScale = new Vector3(0.8f,0.8f,1);
		// PlayAnimation runs up to its first yield inside this call and sets scale 0.5, so the 0.8
		// set just above never shows.
		StartCoroutine(PlayAnimation());
		// Coin uses the first icon; every other type uses the second.
		if((com.lantevan.shop.CommodityType)rewardID == com.lantevan.shop.CommodityType.Coin)
			icon.SetImageRegion(iconTextures[0]);
		else
			icon.SetImageRegion(iconTextures[1]);
		amountText.text = ""+ rewardAmount;			
	}
	
	public void ShowGunReward(int gunID, System.Action callBack = null)
	{
		isActive = true;
		_eventOnOk = callBack;
		
		gameObject.SetActive(true);
		gunName.gameObject.SetActive(true);
		amountText.gameObject.SetActive(false);
		icon.gameObject.SetActive(false);
		image.SetImageRegion(GunDataSettings.GetGunBigImageByID(gunID));
		
		image.transform.localScale = new Vector3(0.5f,0.5f,1);
		
		gunName.text = GunDataSettings.GetGunName((GunType)gunID);

		_mask.FadeInAnimation(0.5f, 0, 0.7f);
		// animations
		gameObject.transform.localScale = new Vector3(0.8f,0.8f,1);
		StartCoroutine(PlayAnimation());
	}
	
	/// <summary>
	/// The scale tween ignores time scale, while the waits here follow it; after the title flash it
	/// plays a sound and shows the particle light for 0.75 s.
	/// </summary>
	IEnumerator PlayAnimation()
	{
		transform.localScale = new Vector3(0.5f, 0.5f, 1);
		iTween.ScaleTo(gameObject, iTween.Hash("scale", new Vector3(1f, 1f, 1), "time", 0.5f, "easetype",
		                                       iTween.EaseType.easeOutElastic, "ignoretimescale", true));
		yield return new WaitForSeconds(0.5f);
		yield return StartCoroutine(AnimationForCoroutine.StarFlashIn(titleText.gameObject, 3, 0.3f));
		
		SoundManager.GetInstance().Play("level_up", 1);
		
		bottomLight.SetActive(true);
		bottomLight.particleSystem.Play();
		yield return new WaitForSeconds(0.75f);
		bottomLight.SetActive(false);
	}
	
	/// <summary>
	/// The callback is cleared before it runs so a second Hide does not run it again.
	/// </summary>
	public void Hide()
	{
		isActive = false;
		_mask.gameObject.SetActive(false);
		gameObject.SetActive(false);
		System.Action callBack = _eventOnOk;
		_eventOnOk = null;
		if(callBack != null)
		{
			callBack();
		}
	}
}
