/*
 * One upgrade slot for a single gun property. RefreshInfo reads the gun's data table and the
 * player's level for that property, fills in the coin and diamond costs, picks which cost panel to
 * show and starts the info panel's value animation. Four upgrade buttons forward the current gun
 * id and property to HomeUIController.UpgradeGun. When HomeUIController raises delegateUpgradeGun
 * for this same property, the upgrade animation plays. Tapping the slot passes the property index
 * to delegateClick so a parent can toggle selection, and SetSelect swings the button wrapper into
 * or out of view.
 */
using UnityEngine;
using System;
using System.Collections;

public class UpdateItem : MonoBehaviour 
{
	#region Delegate Properties

	public Action<int> delegateClick;

	#endregion  //Delegate Properties

	#region Public Properties

	public TextureRegion[] textures;

	public Sprite image;

	public GameObject lockBg;

	/// <summary>资源的来源（两个都有)</summary>
	public GameObject costByCoins;
	public GameObject costByDiamonds;
	public GameObject costByBoth;

	/// <summary>Button</summary>
	public TouchableObject upgradeCoinsBt;
	public TouchableObject upgradeDiamondsBt;
	public NativeTextSprite upgradeCoinsText;
	public NativeTextSprite upgradeDiamondText;

	public TouchableObject upgradeButtonCoins;
	public TouchableObject upgradeButtonDiamonds;

	/// <summary>升级花费的numText</summary>
	public NativeTextSprite upgradeCoinsCost;
	public NativeTextSprite upgradeDiamondsCost;

	#endregion  //Public Properties

	#region Private Properties
	
	private bool _isSelect = false;

	private int _id;

	private int _level;
	
	private GameObject _selected;

	private GameObject _upreateButtonWrapper;

	private TouchableObject _touchObj;

	private UpdateItemInfo _info;

	private NativeTextSprite _updateCost;

	#endregion  //Private Properties

	#region Unity Lifecycle


	void Awake()
	{
		// Each lambda reads _id and _pro at click time rather than capturing them here, so a later
		// Init or RefreshInfo changes which gun and property get upgraded.
		upgradeButtonCoins.SetClickEvent((TouchWrapper obj) => 
		{
			HomeUIController.UpgradeGun((GunType)_id, _pro, GunCostType.Coins);
		});
		
		upgradeButtonDiamonds.SetClickEvent((TouchWrapper obj) => 
		{
			HomeUIController.UpgradeGun((GunType)_id, _pro, GunCostType.Diamonds);
		});
		
		upgradeCoinsBt.SetClickEvent((TouchWrapper obj) => 
		{
			HomeUIController.UpgradeGun((GunType)_id, _pro, GunCostType.Coins);
		});
		
		upgradeDiamondsBt.SetClickEvent((TouchWrapper obj) => 
		{
			HomeUIController.UpgradeGun((GunType)_id, _pro, GunCostType.Diamonds);
		});
		
		touchObj.SetClickEvent((TouchWrapper obj) => 
		{
			SoundManager.GetInstance().Play("button", 1.0f);
			//如果等于5是不需要升级的
			if (_level < 5 && this.delegateClick != null)
			{
				// index is _pro cast to int, so the parent receives the property's enum value
				// rather than the slot's position.
				delegateClick((int)index);
			}
		});
		// The slot starts deselected, with the button wrapper tweened to 90 degrees on x.
		SetSelect(false);
		//升级
		HomeUIController.delegateUpgradeGun += UpgradeGunAnimation;
		HomeUIController.delegateOnRefreshGunInfo += OnSelectGun;
	}

	void OnDestroy()
	{
		HomeUIController.delegateUpgradeGun -= UpgradeGunAnimation;
		HomeUIController.delegateOnRefreshGunInfo -= OnSelectGun;
	}

	#endregion  //Unity Lifecycle

	#region Delegate Methods

	#endregion  //Delegate Methods
	
	#region Public Methods
	GunProperty _pro;
	public void Init(GunProperty pro)
	{
		_pro = pro;
		// Init only records the property and passes it to the info panel; costs and values are not
		// filled in until RefreshInfo runs.
		info.propertyName =  pro;
	}
	
	private void UpgradeGunAnimation(GunProperty pro)
	{	
		// Every slot receives the same upgrade event, so only the slot whose property matches
		// plays the animation.
		if (_pro == pro)
		{
			StartCoroutine(PlayUpgradeAnimation());
		}
	}

	public void RefreshInfo(int id)
	{
		//读取数据表
		GunBaseData data = GunDataSettings.GetGunData(id);
		
		// data.position decides whether this slot shows ClipSize or Range: position 2 turns a
		// ClipSize slot into Range, and position 1 turns a Range slot into ClipSize.
		if (data.position == 2 && _pro == GunProperty.ClipSize)
		{
			Init(GunProperty.Range);
		}
		else if (data.position == 1 && _pro == GunProperty.Range)
		{
			Init(GunProperty.ClipSize);
		}
			
		int num = (int)_pro;
		_id = id;
		//当前的等级
		_level = UserInformation.GetGunLevel(id)[num];
		if (UserInformation.gunList.ContainsKey(id))
		{
			touchObj.isTouchAble = true;
			lockBg.SetActive(false);
		}
		else
		{
			//不需要点击
			touchObj.isTouchAble = false;
			//锁定场景--》面具
			lockBg.SetActive(true);
			// A locked gun gets its Mask drawn at half alpha and the slot cannot be tapped.
			lockBg.transform.FindChild("Mask").GetComponent<RectMesh>().Color = new Color(1f,1f,1f,0.5f);
			SetSelect(false);
		}
		
		// The value table must hold an entry for every level from 0 up to the level cap.
		float current = data.upgradePropertyValue[_pro][_level];
		
		float next;
		//已经等于5
		if (_level >= 5)
		{
			touchObj.isTouchAble = false;
			next = current;
			SetSelect(false);
		}
		else
		{
			
			upgradeCoinsCost.text = "" + data.upgradeCoinsCost[_pro][_level];
			upgradeDiamondsCost.text = "" + data.upgradeGemsCost[_pro][_level];

			upgradeCoinsText.text = "" + data.upgradeCoinsCost[_pro][_level];
			upgradeDiamondText.text = "" + data.upgradeGemsCost[_pro][_level];

			costByCoins.SetActive(false);
			costByDiamonds.SetActive(false);
			costByBoth.SetActive(false);

			// The cost panel is chosen from the formatted text. With coins "0" and gems "20", only
			// costByDiamonds shows; with gems "0", only costByCoins shows; when both costs are
			// nonzero, costByBoth shows. If both are "0", diamonds win.
			if(upgradeCoinsCost.text == "0")
			{
				costByDiamonds.SetActive(true);
			}
			else if(upgradeDiamondsCost.text == "0")
			{
				costByCoins.SetActive(true);
			}
			else
			{
				costByBoth.SetActive(true);
			}

			// Reading index _level + 1 is reached only while _level is below 5.
			next = data.upgradePropertyValue[_pro][_level + 1];
			// costByBoth is shifted by property: Category sits at x 88, properties ordered before
			// Range at 44, and the rest at 0.
			if(_pro == GunProperty.Category)
			{
				Utils.SetLocalPosition(costByBoth, new Vector2(88, 42));
			}
			else if(_pro < GunProperty.Range)
			{
				Utils.SetLocalPosition(costByBoth, new Vector2(44, 42));
			}
			else
			{
				Utils.SetLocalPosition(costByBoth, new Vector2(0, 42));
			}
		}
		
		// Unity cannot start a coroutine on an inactive object, so the value animation is skipped
		// while hidden.
		if (gameObject.activeInHierarchy)
		{
			StartCoroutine(info.RefreshInfo(current, next - current,_level));
		}
		
		if ((int)_pro == (int)GunProperty.Category)
		{
			// The texture index is category - 1, so categories are expected to start at 1.
			image.SetImageRegion(textures[(int)data.category - 1]);
		}
	}
	
	private void OnSelectGun(GunType type)
	{
		// _id is the gun from the last RefreshInfo, so a refresh for any other gun clears this
		// slot's selection.
		if ((int)type != _id)
		{
			SetSelect(false);
		}
	}
	
	public void SetSelect(bool isSelect)
	{
		_isSelect = isSelect;
		selected.SetActive(isSelect);
		info.addValue.gameObject.SetActive(isSelect);
		if (isSelect)
		{
			// Selecting tweens the wrapper face-on (x 0) over 0.2 s with back easing; deselecting
			// turns it edge-on (x 90) over 0.14 s.
			iTween.RotateTo(updateButtonWrapper, iTween.Hash("x", 0, "easetype", iTween.EaseType.easeInOutBack , "time", 0.2F));
		}
		else
		{
			iTween.RotateTo(updateButtonWrapper, iTween.Hash("x", 90, "easetype", iTween.EaseType.easeInOutSine , "time", 0.14F));
		}
	}
	
	#endregion  //Public Methods
	
	#region Coroutine Methods
	
	private IEnumerator PlayUpgradeAnimation()
	{
		SoundManager.GetInstance().Play("upgrade_button", 1.0f);
		StartCoroutine(info.ShowUpgradeAnimation(_level));
		// After an upgrade, the slot deselects so its buttons fold away.
		SetSelect(false);
		yield return new WaitForSeconds(0.6f);
	}

	private IEnumerator isVisibleSelect(bool isVisible,float time)
	{
		yield return new WaitForSeconds(time);
		upgradeButtonCoins.gameObject.SetActive(isVisible);
		upgradeButtonDiamonds.gameObject.SetActive(isVisible);
	}
	
	#endregion  //Coroutine Methods

	/// <summary>
	/// Child lookups by name are cached on first use.
	/// </summary>
	private GameObject selected
	{
		get
		{
			if(_selected == null)
			{
				_selected = transform.Find("Selected").gameObject;
			}
			return _selected;
		}
	}

	public bool isSelected
	{
		get
		{
			return _isSelect;
		}
	}
	
	private GameObject updateButtonWrapper
	{
		get
		{
			if(_upreateButtonWrapper == null)
			{
				_upreateButtonWrapper = transform.Find("UpdateButtonWrapper").gameObject;
			}
			return _upreateButtonWrapper;
		}
	}
	
	private UpdateItemInfo info
	{
		get
		{
			if(_info == null)
			{
				_info = transform.Find("Info").GetComponent<UpdateItemInfo>();
			}
			return _info;
		}
	}
	
	public TouchableObject touchObj
	{
		get
		{
			if(_touchObj == null)
			{
				_touchObj = transform.Find("TouchObj").GetComponent<TouchableObject>();
			}
			return _touchObj;
		}
	}

	/// <summary>
	/// index reads and writes the same _pro that Init sets.
	/// </summary>
	public GunProperty index
	{
		get
		{
			return _pro;
		}
		set
		{
			_pro = value;
		}
	}
}
