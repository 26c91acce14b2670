/*
 * Routes home-screen UI actions through static events. Views subscribe to these events, and the
 * static methods raise them after changing shared player data such as coins, diamonds, gun and
 * device levels, and after informing NetworkCenter and DataAnalysis. Navigation works as a page
 * stack. Setting homeState hides the current page, pushes the old state, sets the mask and back
 * button, and picks the menu music. Back pops the stack and shows the restored page again. Device
 * production allows one device type at a time, which madeDevice tracks.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HomeUIController
{
    /// <summary>
    /// Each raise method checks for null first, because an event with no subscribers is null and
    /// invoking it would throw.
    /// </summary>
    public static event Action<bool> delegateShowMaskFade;
    public static event Action delegateShowMission;
    public static event Action delegateHideMission;
    public static event Action delegateShowHome;
    public static event Action delegateHideHome;
    public static event Action<bool> delegateShowWeapon;
    public static event Action<int> delegateShowUpgradeItem;
    public static event Action delegateHideWeapon;
    public static event Action delegateShowDevice;
    public static event Action delegateHideDevice;
    public static event Action<bool> delegateSetBackButton;

    public static event Action delegateRefreshDailyTask;
    public static event Action<AchievementType> delegateRefreshAchievement;
    public static event Action<GunType> delegateOnRefreshGunInfo;
    public static event Action<GunProperty> delegateUpgradeGun;
    public static event Action<GunType> delegateEquipGun;
    public static event Action<GunType> delegateSelectGun;
    public static event Action<DevicesType> delegateRefreshDevice;
    public static event Action<DevicesType> delegateUpgradeDevice;
    public static event Action<DevicesType> delegateProduceDevice;
    public static event Action<DevicesType> delegateCancelDevice;
    public static event Action<DevicesType> delegateSpeedDevice;
    public static event Action<DevicesType> delegateShowDeviceDetail;
    public static event Action<DevicesType> delegateUpdateDeviceAmount;

    public static event Action<Vector3> delegateFinishMadeDevice;


    private static UIViewState _lastPage = UIViewState.Home;

    /// <summary>
    /// The current page. Forward moves go through the homeState setter, while Back writes this
    /// field directly so that nothing is pushed.
    /// </summary>
    private static UIViewState _homeState = UIViewState.Home;
    public static UIViewState homeState
    {
        get { return _homeState; }
        set
        {
            // Setting the same state again does nothing: no push, no mask change and no music
            // change.
            if (_homeState == value)
                return;

            if (value == UIViewState.Home)
            {
                SetBackVisiable(false);
                if (_homeState != UIViewState.Home)
                {
                    MaskFadeInOut(false);
                }
            }
            else
            {
                // HideCurrentPage reads homeState, which still returns the old page here because
                // _homeState is assigned only near the end.
                HideCurrentPage();
                // The mask fades in only when leaving Home or Mission. A move between other pages,
                // such as Weapon to Device, leaves the mask as it is.
                if (_homeState == UIViewState.Home || _homeState == UIViewState.Mission)
                {
                    MaskFadeInOut(true);
                }
                SetBackVisiable(true);
            }

            if (value == UIViewState.Home)
            {
                _pageStack.Clear();
            }
            else
            {
                // Example: Home to Mission to Weapon pushes Home and then Mission, so Back from
                // Weapon returns to Mission and a second Back returns to Home.
                _pageStack.Push(_homeState);
            }
            _homeState = value;

			if(_homeState == UIViewState.Mission)
				MusicManager.GetInstance().PlayMusic("music_menu_2", 1);
			else
				MusicManager.GetInstance().PlayMusic("music_menu_1", 1);
        }
    }

    /// <summary>
    /// Id of the device type now in production, or 0 when none. ProduceDevice refuses any other
    /// type while it is set, and a cancel or speed-up resets it to 0.
    /// </summary>
    public static int madeDevice = 0;


    public static void MaskFadeInOut(bool isShow)
    {
        if (delegateShowMaskFade != null)
        {
            delegateShowMaskFade(isShow);
        }
    }

    public static void RefreshDailyTask()
    {
        if (delegateRefreshDailyTask != null)
        {
            delegateRefreshDailyTask();
        }
    }

    public static void RefreshAchievement(AchievementType type)
    {
        if (delegateRefreshAchievement != null)
        {
            delegateRefreshAchievement(type);
        }
    }

    #region Back Button
    public static void SetBackVisiable(bool isBack)
    {
        if (delegateSetBackButton != null)
        {
            delegateSetBackButton(isBack);
        }
    }
    #endregion

    #region Mission
    public static void ShowMissionUI()
    {
        // homeState changes only when a view has subscribed, so with no listener nothing happens
        // at all.
        if (delegateShowMission != null)
        {
            homeState = UIViewState.Mission;
            delegateShowMission();
        }
    }

    public static void HideMissionUI()
    {
        if (delegateHideMission != null)
        {
            delegateHideMission();
        }
		// Switches back to the first menu track even when no listener hides the mission view.
		MusicManager.GetInstance().PlayMusic("music_menu_1", 1);
    }
    #endregion

    #region Device
    public static void ShowDeviceUI()
    {
        if (delegateShowDevice != null)
        {
            homeState = UIViewState.Device;
            delegateShowDevice();
        }
    }

    public static void HideDeviceUI()
    {
        if (delegateHideDevice != null)
        {
            delegateHideDevice();
        }
    }

    public static void RefreshDeviceInfo(DevicesType id)
    {
        if (delegateRefreshDevice != null)
        {
            delegateRefreshDevice(id);
        }
    }

    public static void FinishDeviceAnimation(Vector3 pos)
    {
        if (delegateFinishMadeDevice != null)
        {
            delegateFinishMadeDevice(pos);
        }
    }

    public static void UpdateDeviceAmount(DevicesType id)
    {
        if (delegateUpdateDeviceAmount != null)
        {
            delegateUpdateDeviceAmount(id);
        }
    }

    /// <summary>
    /// The cost is read from upgradePowerPrice at the current level, so level 2 uses entry 2. Coins
    /// are taken and the level is raised locally before the server is told. The method returns
    /// false with no change when CheckCoins fails.
    /// </summary>
    public static bool UpgradeDevice(DevicesType id)
    {
        DeviceUIControl.currType = id;
        int lvl = UserInformation.GetDeviceLevel(id);
        int cost = DeviceDataSettings.GetDeviceData(id).upgradePowerPrice[lvl];
        if (CommonUIControler.CheckCoins(cost))
        {
            UserInformation.coins -= cost;
            UserInformation.deviceList[(int)id].Level++;
            RefreshDeviceInfo(id);
            if (delegateUpgradeDevice != null)
            {
                delegateUpgradeDevice(id);
            }

            NetworkCenter.UpgradeDevice((int)id);

            DataAnalysis.UpgradeDevice((int)id, lvl + 1);
            return true;
        }
        else
        {
            return false;
        }
    }

    public static void ProduceDevice(DevicesType id, int amount)
    {
        // When another type is in production, this shows a tip and returns before any sound or
        // charge. The same type may be produced again.
        if(madeDevice != (int)id && madeDevice != 0)
        {
            TipsWordsView.GetInstance().Show(StaticData.textSettings.DEVICE_MADE_TIPS, TipsColor.Red);
            return;
        }
        SoundManager.GetInstance().Play("button");
        // Total cost is the per-unit produce price at the device's level times amount, for example
        // 50 × 3 = 150 coins.
        int cost = DeviceDataSettings.GetDeviceData(id).GetProduceCoins(UserInformation.GetDeviceLevel(id)) * amount;
        if (CommonUIControler.CheckCoins(cost))
        {
            UserInformation.coins -= cost;
            if (delegateProduceDevice != null)
            {
                delegateProduceDevice(id);
            }

            SoundManager.GetInstance().Play("research");

            UserInformation.ProduceDevices(id);

            NetworkCenter.ProduceDevice((int)id);

            DataAnalysis.ResearchDevice((int)id);

            madeDevice = (int)id;
        }

        // Refreshes the view even when the coin check failed.
        RefreshDeviceInfo(id);
        DeviceUIControl.currType = id;
    }

    public static void CancelMadeDevice(DevicesType id, int amount)
    {
        SoundManager.GetInstance().Play("button");
        if (delegateCancelDevice != null)
        {
            delegateCancelDevice(id);
        }

        madeDevice = 0;
        // The refund uses the device's current level, computed the same way as the charge in
        // ProduceDevice.
        UserInformation.coins += DeviceDataSettings.GetDeviceData(id).GetProduceCoins(UserInformation.GetDeviceLevel(id)) * amount;
        UserInformation.CancelProduceDevices(id);
        RefreshDeviceInfo(id);

        NetworkCenter.CancelDevice((int)id);
    }

    /// <summary>
    /// The speed-up is paid in diamonds. On success it finishes production and clears madeDevice,
    /// so another type can then be produced.
    /// </summary>
    public static bool SpeedMadeDevice(DevicesType id, int cost)
    {
        SoundManager.GetInstance().Play("button");
        bool ret = false;
        if (CommonUIControler.CheckDiamonds(cost))
        {
            UserInformation.diamond -= cost;

            if (delegateSpeedDevice != null)
            {
                delegateSpeedDevice(id);
            }

            DataAnalysis.SpeedDevice((int)id, cost);
            UserInformation.SpeedProduceDevices(id);
            RefreshDeviceInfo(id);

            NetworkCenter.SpeedDevice((int)id);

            madeDevice = 0;

            SoundManager.GetInstance().Play("warPoint_full");
            ret = true;
        }
        else
        {
            ret = false;
        }
        DeviceUIControl.currType = id;

        return ret;
    }

    public static void ShowDeviceDetail(DevicesType id)
    {
        SoundManager.GetInstance().Play("button");
        if (delegateShowDeviceDetail != null)
        {
            delegateShowDeviceDetail(id);
        }
    }
    #endregion

    #region Weapon
    public static void ShowWeaponUI(bool showMain)
    {
        if (delegateShowWeapon != null)
        {
            homeState = UIViewState.Weapon;
            delegateShowWeapon(showMain);
        }
    }

    public static void ShowWeaponUpgradeItem(int pro)
    {
        // Returns without showing anything for -1, and shows the item for 3 when given 4.
        if (pro == -1)
            return;

        if (pro == 4)
            pro = 3;

        if (delegateShowUpgradeItem != null)
        {
            delegateShowUpgradeItem(pro);
        }
    }

    public static void HideWeaponUI()
    {
        if (delegateHideWeapon != null)
            delegateHideWeapon();
    }

    public static void RefreshGunInfo(GunType id)
    {
        if (delegateOnRefreshGunInfo != null)
        {
            delegateOnRefreshGunInfo(id);
        }
    }
    
    public static void SelectGun(GunType id)
    {
        if (delegateSelectGun != null)
            delegateSelectGun(id);
    }

    public static void UpgradeGun(GunType id, GunProperty pro, GunCostType costType)
    {
        SoundManager.GetInstance().Play("button");
        // The chosen property's current level indexes the cost tables. The coins branch and the
        // diamonds branch differ only in the table, the currency and the flag sent to
        // NetworkCenter. A failed currency check changes nothing.
        int currLevel = UserInformation.GetGunLevel((int)id)[(int)pro];
        int cost = GunDataSettings.GetGunData((int)id).upgradeCoinsCost[pro][currLevel];
        if (costType == GunCostType.Coins)
        {
            cost = GunDataSettings.GetGunData((int)id).upgradeCoinsCost[pro][currLevel];
            if (CommonUIControler.CheckCoins(cost))
            {
                UserInformation.coins -= cost;
                NetworkCenter.UpgradeGunLevel((int)id, (byte)pro, true);
                UserInformation.gunList[(int)id].ProLevel[(int)pro]++;

                UserInformation.AddAchievement(AchievementType.UpgradeWeapon, 1);
                RefreshGunInfo(id);
                DataAnalysis.UpgradeGun(id.ToString(), (currLevel + 1).ToString(), pro.ToString());

                if (delegateUpgradeGun != null)
                {
                    delegateUpgradeGun(pro);
                }
            }
        }
        else
        {
            cost = GunDataSettings.GetGunData((int)id).upgradeGemsCost[pro][currLevel];
            if (CommonUIControler.CheckDiamonds(cost))
            {
                UserInformation.diamond -= cost;

                NetworkCenter.UpgradeGunLevel((int)id, (byte)pro, false);
                UserInformation.gunList[(int)id].ProLevel[(int)pro]++;

                UserInformation.AddAchievement(AchievementType.UpgradeWeapon, 1);
                RefreshGunInfo(id);
                DataAnalysis.UpgradeGun(id.ToString(), (currLevel + 1).ToString(), pro.ToString());

                if (delegateUpgradeGun != null)
                {
                    delegateUpgradeGun(pro);
                }
            }
        }

    }

    public static bool BuyGun(GunType id, GunCostType costType)
    {
        SoundManager.GetInstance().Play("button");
        int cost;
        bool ret = false;
        // The hundreds digit of the id picks the slot. For id 1105, 1105 % 1000 = 105 and 105 /
        // 100 = 1, so the gun is primary; for id 1205 the result is 2, so it is secondary.
        bool isPrimary = (int)id % 1000 / 100 == 1;
        if (costType == GunCostType.Coins)
        {
            cost = GunDataSettings.GetGunData((int)id).priceCoins;
            if (CommonUIControler.CheckCoins(cost))
            {
                UserInformation.coins -= cost;
                NetworkCenter.BuyGun((int)id);

                UserInformation.AddGun((int)id);
                RefreshGunInfo(id);
                ret = true;

                DataAnalysis.BuyGun((int)id, cost, costType.ToString());
            }

        }
        else
        {
            cost = GunDataSettings.GetGunData((int)id).priceDiamonds;
            if (CommonUIControler.CheckDiamonds(cost))
            {
                UserInformation.diamond -= cost;
                NetworkCenter.BuyGun((int)id);

                UserInformation.AddGun((int)id);
                RefreshGunInfo(id);
                ret = true;

                DataAnalysis.BuyGun((int)id, cost, costType.ToString());
            }
        }
        if (ret)
        {
            SoundManager.GetInstance().Play("equip_mg");
            // After a purchase, the new gun is equipped only when its id is higher than the id now
            // equipped in its slot.
            if(isPrimary && UserInformation.mainGunId < (int)id)
                EquipGun(id);
            else if(!isPrimary && UserInformation.secondaryGunId < (int)id)
                EquipGun(id);
            // Saves once at the end, after any auto-equip, and only when the purchase succeeded.
            NetworkCenter.SaveData(false);
        }
        return ret;
    }

    public static void EquipGun(GunType id)
    {
        SoundManager.GetInstance().Play("button");
        bool isPrimary = (int)id % 1000 / 100 == 1;
        // The server is told first, then the local slot is updated and the views are refreshed.
        NetworkCenter.EquipeGun((int)id, isPrimary);
        if (isPrimary)
            UserInformation.mainGunId = (int)id;
        else
            UserInformation.secondaryGunId = (int)id;
        if (delegateEquipGun != null)
        {
            delegateEquipGun(id);
        }

        RefreshGunInfo(id);
    }

    #endregion
    public static void Back()
    {
        // Checks run in priority order. From battle, this loads Home and sets the state to
        // Mission. An open add-power window is closed first. On Home there is no page to go back
        // to.
        if (LoadingView.currentScene == SceneType.Battle)
        {
            LoadingView.LoadLevelAsync(SceneType.Home);
            homeState = UIViewState.Mission;
            return;
        }

        if (AddPowerWindow.isActive)
        {
            AddPowerWindow.GetInstance().Hide();
            return;
        }

        if (homeState == UIViewState.Home)
            return;

        HideCurrentPage();
        // The field is written directly so the restored page is not pushed again. The Stack holds
        // objects, hence the cast.
        _homeState = (UIViewState)_pageStack.Pop();

        if (_homeState == UIViewState.Mission)
            MusicManager.GetInstance().PlayMusic("music_menu_2", 1);
        else
            MusicManager.GetInstance().PlayMusic("music_menu_1", 1);

        if (_homeState == UIViewState.Home)
        {
            SetBackVisiable(false);
            MaskFadeInOut(false);
        }
        else
        {
            MaskFadeInOut(true);
            SetBackVisiable(true);
        }

        // _homeState already equals the restored page, so the homeState assignments inside
        // ShowWeaponUI, ShowDeviceUI and ShowMissionUI return early and push nothing.
        switch (_homeState)
        {
            case UIViewState.Weapon:
                ShowWeaponUI(WeaponUIControl.isMainShow);
                break;
            case UIViewState.Device:
                ShowDeviceUI();
                break;
            case UIViewState.Mission:
                ShowMissionUI();
                break;
            case UIViewState.Achievement:
                AchievementWindow.GetInstance().Show();
                break;
            case UIViewState.DailyTask:
                DailyTaskWindow.GetInstance().Show();
                break;
            case UIViewState.Email:
                GiftWindowView.GetInstance().Show();
                break;
            case UIViewState.LogonReward:
                LogonRewardView.GetInstance().Show();
                break;
            case UIViewState.Shop:
                ShopWindowView.GetInstance().Show(GoodsType.Entrance);
                break;
            case UIViewState.ShopSecond:
                ShopWindowView.GetInstance().Show(GoodsType.Entrance);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Holds previous UIViewState values. Every move to a page other than Home pushes onto it, and
    /// setting homeState to Home empties it.
    /// </summary>
    private static Stack _pageStack = new Stack();

    /// <summary>
    /// Calls the hide method for the current page's view. States without a case, such as Home, hide
    /// nothing.
    /// </summary>
    private static void HideCurrentPage()
    {
        switch (homeState)
        {
            case UIViewState.Weapon:
                HideWeaponUI();
                break;
            case UIViewState.Device:
                HideDeviceUI();
                break;
            case UIViewState.Mission:
                HideMissionUI();
                break;
            case UIViewState.Achievement:
                AchievementWindow.GetInstance().Hide();
                break;
            case UIViewState.DailyTask:
                DailyTaskWindow.GetInstance().Hide();
                break;
            case UIViewState.Email:
                GiftWindowView.GetInstance().Hide();
                break;
            case UIViewState.LogonReward:
                LogonRewardView.GetInstance().Hide();
                break;
			case UIViewState.Shop:
				ShopWindowView.GetInstance().Hide();
				break;
			case UIViewState.ShopSecond:
				ShopWindowView.GetInstance().Hide();
				break;
            default:
                break;
        }
    }
}
