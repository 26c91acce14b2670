using UnityEngine;
using System.Collections;

/// <summary>
/// Weapon screen: main and secondary gun lists, the chosen gun with its buy and equip buttons, and
/// its upgrade rows. The chosen gun comes from HomeUIController.SelectGun.
/// </summary>
public class WeaponUIControl : MonoBehaviour
{
	/// <summary>Which list was last shown, so returning to the screen opens it again.</summary>
	public static bool isMainShow = true;

	public GunListControl gunList;
	public WeaponChooseControl chooseControl;
	public UpdateItemsControl updateItems;
	public WeaponUpgradeAnimationView upgradeAnimation;
	public Sprite gunImage;
	public NativeTextSprite gunName;
	public TouchableObject buyCoinsButton;
	public TouchableObject buyDiamondsButton;
	public NativeTextSprite coinsPrice;
	public NativeTextSprite diamondsPrice;
	public TouchableObject equipButton;
	public GameObject equippedTag;

	private GunType _gun;

	/// <summary>
	/// Called from UIGolobalView.Awake, while the screen may still be hidden.
	/// </summary>
	public void Init()
	{
		gunList.delegateClickGunItem = HomeUIController.SelectGun;
		gunList.InitGunList();
		chooseControl.delegateWeaponChoose = ShowList;
		buyCoinsButton.SetClickEvent((TouchWrapper obj) =>
		{
			Buy(GunCostType.Coins);
		});
		buyDiamondsButton.SetClickEvent((TouchWrapper obj) =>
		{
			Buy(GunCostType.Diamonds);
		});
		equipButton.SetClickEvent((TouchWrapper obj) =>
		{
			HomeUIController.EquipGun(_gun);
		});
		HomeUIController.delegateSelectGun += SelectGun;
		HomeUIController.delegateOnRefreshGunInfo += RefreshGun;
		HomeUIController.delegateUpgradeGun += OnUpgradeGun;
	}

	void OnDestroy()
	{
		HomeUIController.delegateSelectGun -= SelectGun;
		HomeUIController.delegateOnRefreshGunInfo -= RefreshGun;
		HomeUIController.delegateUpgradeGun -= OnUpgradeGun;
	}

	public void Show(bool showMain)
	{
		gameObject.SetActive(true);
		SoundManager.GetInstance().Play("list_in");
		StartCoroutine(AnimationForCoroutine.RectMeshFadeIn(transform, 0.5f, 0, 1));
		chooseControl.SetShowState(showMain);
		StartCoroutine(ShowTutorial());
	}

	public void Hide()
	{
		gameObject.SetActive(false);
	}

	/// <summary>
	/// Opens one list and chooses the gun equipped in that slot.
	/// </summary>
	private void ShowList(bool isMain)
	{
		isMainShow = isMain;
		gunList.ShowGunList(isMain);
		gunList.ShowWeaponAnimation(isMain);
		int id = isMain ? UserInformation.mainGunId : UserInformation.secondaryGunId;
		// No secondary gun yet: the first one of the list is shown.
		if (id == 0)
		{
			id = (int)GunType.Vulcan;
		}
		HomeUIController.SelectGun((GunType)id);
	}

	private void SelectGun(GunType id)
	{
		_gun = id;
		HomeUIController.RefreshGunInfo(id);
	}

	private void RefreshGun(GunType id)
	{
		if (id != _gun)
		{
			return;
		}
		GunBaseData data = GunDataSettings.GetGunData((int)id);
		gunImage.SetImageRegion(GunDataSettings.GetGunBigImageByID((int)id));
		gunName.text = GunDataSettings.GetGunName(id);
		bool owned = UserInformation.HasGun((int)id);
		bool equipped = UserInformation.mainGunId == (int)id || UserInformation.secondaryGunId == (int)id;
		buyCoinsButton.gameObject.SetActive(!owned && data.costType != GunCostType.Diamonds);
		buyDiamondsButton.gameObject.SetActive(!owned && data.costType != GunCostType.Coins);
		coinsPrice.text = data.priceCoins.ToString();
		diamondsPrice.text = data.priceDiamonds.ToString();
		equipButton.gameObject.SetActive(owned && !equipped);
		equippedTag.SetActive(equipped);
	}

	private void Buy(GunCostType costType)
	{
		// Tutorial step 2 asks for this purchase; step 3 starts back on the mission map.
		if (HomeUIController.BuyGun(_gun, costType) && TutorialsControler.GetCurrentStep() == 2)
		{
			TutorialsControler.NextStep();
			TutorialsControler.ShowSmallTutorial(3, 0, PersonType.COMMANDER, backButton);
		}
	}

	private void OnUpgradeGun(GunProperty pro)
	{
		StartCoroutine(upgradeAnimation.Play());
		TutorialsControler.ShowSmallTutorial(4, 5, PersonType.COMMANDER, backButton);
	}

	/// <summary>
	/// Waits for the slide-in so the hints land on settled buttons. Step 4 comes here from the
	/// mission's power check with the stat to upgrade already selected.
	/// </summary>
	private IEnumerator ShowTutorial()
	{
		yield return new WaitForSeconds(0.5f);
		TouchableObject buy = buyCoinsButton.gameObject.activeSelf ? buyCoinsButton : buyDiamondsButton;
		TutorialsControler.ShowSmallTutorial(2, 3, PersonType.COMMANDER, buy.rectangle);
		UpdateItem row = updateItems.items.Find(item => item.isSelected) ?? updateItems.items[0];
		TutorialsControler.ShowSmallTutorial(4, 3, PersonType.COMMANDER, row.upgradeButtonCoins.rectangle);
	}

	private Rectangle backButton
	{
		get
		{
			return TopBarView.instance.settingController.backButton.rectangle;
		}
	}
}
