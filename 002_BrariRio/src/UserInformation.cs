/*
 * Holds the player's profile as static state: coins, diamonds, level, war points, guns, production
 * devices and achievements. Coins, diamonds, level and war points are stored in an encoded form
 * and decoded on every read. initialUserData fills the state from the server's UserInfo, or
 * GetDefaultUserData fills it when none arrives, and then initialTime catches up refill and
 * production for the time spent offline. Coin and diamond changes raise their events and call
 * NetworkCenter.SaveData, and war point changes raise their event. The other methods read or
 * change the guns, devices and achievements that the UI screens show.
 */
using UnityEngine;
using System.Collections.Generic;
using com.lantevan.device;
using com.lantevan.gun;
using com.lantevan.userinfo;
using com.lantevan.title;
using com.lantevan.shop;

public class UserInformation
{
    /// <summary>
    /// Upper bound for war points; the warPoint setter clamps every assignment to 0..fullWP.
    /// </summary>
    public const int fullWP = 10;

    /// <summary>
    /// Kept encoded as 3*i+7, so 1000 coins sit here as 3007; read through the properties, never
    /// directly.
    /// </summary>
    private static int _coins = SetFunction(1000);
    private static int _diamonds = SetFunction(0);
    private static int _level = SetFunction(1);
    private static int _warPoint = SetFunction(10);
    public static string nickName;
    public static int defaultImageIndex;
    public static bool hasBinded;
    public static string imageURL;

    public static int userID = 0;
    private static int _shareTimes = 3;
    public static bool startPackerAvailable = true;
    public static int mainGunId = 101101;
    public static int secondaryGunId = 0;

    public static bool hasGetBonus = true;
    public static int giftCount = 0;
    public static int logonDay = 1;

    public static int payPoint = 0;
    public static long lastLoginDay = 0;

    public static int experience = 0;
    public static int currLevelExp = 0;
    /// <summary>
    /// Both come from the level table row for the current level; expPercent multiplies by 1.0f to
    /// avoid integer division, so 50 of 200 gives 0.25.
    /// </summary>
    public static int life { get { return PlayerLevelData.GetUserLevelData(level).life; } }
    public static float expPercent { get { return currLevelExp * 1.0f / PlayerLevelData.GetUserLevelData(level).exp; } }

    /// <summary>
    /// Seconds left until the next war point; initialTime treats ADD_WP_SECONDS minus this as time
    /// already served toward it.
    /// </summary>
    public static float wpRefreshTime = 0;

    public static bool receiveNotification = false;

    /// <summary>
    /// Device keys are device ids 1 to 5, matching the DevicesType values; gun keys are gun ids.
    /// </summary>
    public static Dictionary<int, DeviceInformation> deviceList = new Dictionary<int, DeviceInformation>();
    public static Dictionary<int, GunInformation> gunList = new Dictionary<int, GunInformation>();
    public static Dictionary<int, AchievementInfo> achievementList = new Dictionary<int, AchievementInfo>();

    /// <summary>
    /// Inverse of SetFunction: 3007 becomes (3007-7)/3 = 1000.
    /// </summary>
    private static int GetFunction(int i)
    {
        return (i - 7) / 3;
    }

    private static int SetFunction(int i)
    {
        return 3 * i + 7;
    }

    /// <summary>
    /// Each assignment writes the value to PlayerPrefs under "ShareTimes" and saves at once.
    /// </summary>
    public static int shareTimes
    {
        get { return _shareTimes; }
        set
        {
            _shareTimes = value;
            PlayerPrefs.SetInt("ShareTimes", shareTimes);
            PlayerPrefs.Save();
        }
    }
    public static int level 
    { 
        get { return GetFunction(_level); } 
        set { _level = SetFunction(value); } 
    }
    /// <summary>
    /// Setting 14 stores and reports 10, and setting -2 stores 0. Unlike coins and diamonds, this
    /// setter does not call NetworkCenter.SaveData.
    /// </summary>
    public static int warPoint
    {
        get { return GetFunction(_warPoint); }
        set
        {
            if (value > UserInformation.fullWP)
            {
                value = UserInformation.fullWP;
            }
            else if(value < 0)
            {
                value = 0;
            }
            _warPoint = SetFunction(value);
            if (delegateOnWarPointChange != null)
                delegateOnWarPointChange(GetFunction(_warPoint));
        }
    }
    /// <summary>
    /// Each assignment, including += from AddResource, raises delegateOnCoinsChange with the
    /// decoded value and then calls NetworkCenter.SaveData(false).
    /// </summary>
    public static int coins
    {
        get { return GetFunction(_coins); }
        set
        {
            _coins = SetFunction(value);
            if (delegateOnCoinsChange != null)
                delegateOnCoinsChange(GetFunction(_coins));
            NetworkCenter.SaveData(false);
        }
    }
    public static int diamond
    {
        get { return GetFunction(_diamonds); }
        set
        {
            _diamonds = SetFunction(value);
            if (delegateOnDiamondsChange != null)
                delegateOnDiamondsChange(GetFunction(_diamonds));
            NetworkCenter.SaveData(false);
        }
    }


    /// <summary>
    /// Subscribers get the decoded, already-clamped value; ResetDelegate drops every subscriber at
    /// once.
    /// </summary>
    public static event System.Action<int> delegateOnCoinsChange;
    public static event System.Action<int> delegateOnDiamondsChange;
    public static event System.Action<int> delegateOnWarPointChange;

    /// <summary>
    /// 从服务器获取用户的资料
    /// </summary>
    /// <param name='user'>
    /// User.
    /// </param>
    public static void initialUserData(UserInfo user)
    {
        // Clearing the test flag lets AddAchievement count progress from here on.
        GameGlobal.isTest = false;

        // Without server data the profile falls back to the fresh-player defaults.
        if (user == null)
        {
            Debug.LogError("User is null");
            GetDefaultUserData();
        }
        else
        {
            userID = user.UserId;
            nickName = user.NickName;
            // Falls back to the default text when the server has no nick name.
            if (string.IsNullOrEmpty(nickName))
                nickName = StaticData.textSettings.DEFAULT_NAME;

            //初始化游戏资源
            coins = user.ResourceData.Coins;
            // Like the coins line above, this goes through the setter, so it raises the change
            // event and calls NetworkCenter.SaveData.
            diamond = user.ResourceData.Diamonds;

            defaultImageIndex = user.DefaultImage;
            payPoint = user.PayPoint;

            level = user.Level;
            // A level of 0 is replaced by 1, so life and expPercent look up the level 1 row.
            if (level == 0)
            {
                Debug.LogError("User Level is 0!");
                level = 1;
            }

            experience = user.Exp;
            currLevelExp = user.CurrLevelGainedExp;

            // The setter clamps the server value into 0..fullWP before it is compared with fullWP
            // below.
            warPoint = user.WarPoint;
            imageURL = user.ImageUrl;

            hasGetBonus = user.HasReceived;

            logonDay = user.CurrentDay;

            mainGunId = user.MainWeaponId;
            secondaryGunId = user.SecondaryWeaponId;

            wpRefreshTime = user.WpRefreshTime;

            if(warPoint == UserInformation.fullWP)
            {
                wpRefreshTime = 0;
            }

            // While the bonus is unclaimed the share count goes back to 3; after that the count
            // kept in PlayerPrefs is restored, defaulting to 3.
            if (!hasGetBonus)
            {
                shareTimes = 3;
                PlayerPrefs.SetInt("ShareTimes", shareTimes);
                PlayerPrefs.Save();
            }
            else
            {
                shareTimes = PlayerPrefs.GetInt("ShareTimes", 3);
            }


            // With no gun table the method stops here, so devices, achievements, last login time,
            // offline catch-up and tutorial step keep their previous values.
            if (user.Guns == null)
            {
                return;
            }

            gunList = user.Guns;
            // An empty gun table gets the same starting gun 101101 that mainGunId defaults to.
            if (gunList.Count == 0)
            {
                AddGun(101101);
            }

            deviceList = user.Devices;
            // Fills in any missing device ids 1 to 5 with empty entries so later lookups by id
            // find them.
            for (int i = 1; i < 6; i++)
            {
                if (!deviceList.ContainsKey(i))
                {
                    DeviceInformation device = new DeviceInformation();
                    device.Id = i;
                    deviceList.Add(i, device);
                }
            }

            achievementList = user.AchievementList;

            lastLoginDay = user.LastLoginDay;

            // The server's achievement list is kept as sent unless it is null or empty, in which
            // case a fresh one is built.
            InitialAchievement();

            // Ticks are 100 ns, so dividing by 10,000,000 gives seconds: 36,000,000,000 ticks
            // elapsed gives 3600 s.
            initialTime((int)((System.DateTime.Now.Ticks - lastLoginDay) / 10000000));

            BackController.hasWindowOpen = false;

            TutorialsControler.InitialTutorialStep(user.Tutorial);
        }
    }

    /// <summary>
    /// Catches up war point refill and device production for passSeconds: the time spent offline
    /// at login, then each second TimeController counts while the game runs.
    /// </summary>
    public static void initialTime(int passSeconds)
    {
        //刷新战斗力
        if (warPoint < UserInformation.fullWP)
        {
            // Adds the seconds already served toward the next point; with ADD_WP_SECONDS 300,
            // wpRefreshTime 100 and 500 s passed this is 500 + 200 = 700.
            float averageWPTime = passSeconds + (TimeController.ADD_WP_SECONDS - wpRefreshTime);
            // 700 / 300 adds 2 points; the setter clamps the sum at fullWP.
            warPoint += (int)averageWPTime / TimeController.ADD_WP_SECONDS;

            // With the bar full the timer is set to one whole interval.
            if (warPoint == UserInformation.fullWP)
            {
                wpRefreshTime = TimeController.ADD_WP_SECONDS;
            }
            else
            {
                // Otherwise the remainder carries over: 700 % 300 = 100 served, so 300 - 100 = 200
                // s remain.
                wpRefreshTime = TimeController.ADD_WP_SECONDS - (int)averageWPTime % TimeController.ADD_WP_SECONDS;
            }
        }

        // Devices are numbered 1 to 5, hence i + 1 for both the key and the DevicesType.
        for (int i = 0; i < 5; i++)
        {
            if (deviceList.ContainsKey(i + 1))
            {
                DeviceInformation device = deviceList[i + 1];
                if (device.LeftTime > 0)
                {
                    DeviceBaseData deviceData = DeviceDataSettings.GetDeviceData((DevicesType)(i + 1));
                    float produceTime = deviceData.produceTime;
                    // Production still runs past the offline time, so this device is marked as the
                    // one in progress and only finished units are added.
                    if (device.LeftTime > passSeconds)
                    {
                        HomeUIController.madeDevice = i + 1;
                        //剩余制造时间
                        device.LeftTime -= passSeconds;

                        // A unit is finished each time the time left passes a multiple of
                        // produceTime: 250 s left, 20 s passed and produceTime 120 finish one.
                        device.Amount += Mathf.CeilToInt((device.LeftTime + passSeconds) / produceTime) - Mathf.CeilToInt(device.LeftTime / produceTime);

                        HomeUIController.UpdateDeviceAmount((DevicesType)(i + 1));
                    }
                    else
                    {
                        // All pending time has elapsed: each started unit is finished, e.g. 250 s
                        // left at produceTime 120 gives ceil(2.08) = 3, then the count is capped
                        // at the level's Max_Amount.
                        device.Amount += (int)(Mathf.CeilToInt(device.LeftTime / produceTime));
                        device.LeftTime = 0;
                        HomeUIController.madeDevice = 0;
                        // Max_Amount is looked up by the device's level, so device.Level indexes
                        // the property table.
                        int max_amount = (int)deviceData.proData[DeviceProperty.Max_Amount][(int)device.Level];
                        if (device.Amount > max_amount)
                        {
                            device.Amount = max_amount;
                        }
                    }
                }
            }

        }
    }

    /// <summary>
    /// Resets guns and devices and starts the player with 1000 coins, gun 101101, five level-0
    /// devices 1 to 5, full war points, tutorial step 1 and a random nick name.
    /// </summary>
    public static void GetDefaultUserData()
    {
        Debug.LogError("new user");
        deviceList.Clear();
        gunList.Clear();

        coins = 1000;
        diamond = 0; 
        AddGun(101101);
        for (int i = 1; i < 6; i++)
		{
            DeviceInformation device = new DeviceInformation();
            device.Amount = 0;
            device.Level = 0;
            device.Id = i;
            deviceList.Add(i, device);
        }

        TutorialsControler.InitialTutorialStep(1);

        warPoint = UserInformation.fullWP;
        mainGunId = 101101;
        secondaryGunId = 0;

        // Stored in ticks, so the next initialUserData measures the offline time from this moment.
        lastLoginDay = System.DateTime.Now.Ticks;
        
        hasGetBonus = false;
        nickName = NameSettingData.GetRandomName();

        logonDay = 1;

        // Cleared so InitialAchievement below builds the full list again.
        achievementList.Clear();

        InitialAchievement();
        DailyTaskData.GetNewTask();
    }

    /// <summary>
    /// Builds one zero-progress entry per row of AchievementData, keyed 1 to Count; a list that
    /// already has entries is left untouched.
    /// </summary>
    private static void InitialAchievement()
    {
        if (achievementList == null || achievementList.Count == 0)
        {
            achievementList = new Dictionary<int, AchievementInfo>();
            for (int i = 0; i < AchievementData.achievementData.Count; i++)
            {
                AchievementInfo achievement = new AchievementInfo();
                achievement.Id = i + 1;
                achievement.StarLevel = 0;
                achievement.CurrValue = 0;
                achievement.HasClaimed = false;
                achievementList.Add(i + 1, achievement);
            }
        }
    }

    /// <summary>
    /// Adds progress for one achievement, refreshes its card, and shows the banner when the current
    /// star's target is hit. The type's number is the achievement id, and an id missing from the
    /// list throws KeyNotFoundException.
    /// </summary>
    public static void AddAchievement(AchievementType type, int amount)
    {
        if (GameGlobal.isTest)
        {
            return;
        }

        achievementList[(int)type].CurrValue += amount;
        AchievementDataUnit achievementData = AchievementData.GetAchievementData((int)type);
        int currLevel = achievementList[(int)type].StarLevel;
        HomeUIController.RefreshAchievement(type);
        // Three stars is the top, so a full achievement still counts progress but never shows the
        // banner.
        if (currLevel >= 3)
        {
            return;
        }
        // Only an exact match with the current star's target shows the banner; an amount that
        // skips past the target does not.
        if (achievementList[(int)type].CurrValue == achievementData.targetValue[currLevel])
        {
            AchievementBarView.GetInstance().Show(type);
        }
    }

    /// <summary>
    /// True when any achievement below three stars has reached or passed the target of its current
    /// star, used for the red-point marks.
    /// </summary>
    public static bool CheckHasFinishAchievement()
    {
        foreach (AchievementInfo achievement in achievementList.Values)
        {
            AchievementDataUnit achievementData = AchievementData.GetAchievementData(achievement.Id);
            if (achievement.StarLevel >= 3)
            {
                continue;
            }
            else if (achievement.CurrValue >= achievementData.targetValue[achievement.StarLevel])
            {
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// Both views are reached through static instances, so both must exist when this runs.
    /// </summary>
    public static void RefreshRedPoint()
    {
        GamerInfoUI.instance.CheckAchievement();
        TopBarView.instance.CheckAchievement();
    }

    /// <summary>
    /// Moves up one star and refreshes the achievement list's card, which would otherwise still
    /// offer the star the banner paid.
    /// </summary>
    public static void ClaimAchievement(AchievementType type)
    {
        achievementList[(int)type].StarLevel++;
        // The flag is cleared so the next star starts unclaimed.
        achievementList[(int)type].HasClaimed = false;
        HomeUIController.RefreshAchievement(type);
    }

    /// <summary>
    /// Returns 0 and logs an error for a device id not in the list.
    /// </summary>
    public static int GetDeviceLevel(DevicesType type)
    {
        int index = (int)type;
        if (deviceList.ContainsKey(index))
        {
            return deviceList[index].Level;
        }
        else
        {
            Debug.LogError("Cannot find device:" + type);
            return 0;
        }
    }

    /// <summary>
    /// Sets the device to level 5, creating an empty entry first if the id is missing.
    /// </summary>
    public static void FullDeviceLevel(DevicesType type)
    {
        int index = (int)type;
        if (!deviceList.ContainsKey(index))
        {
            deviceList.Add(index, new DeviceInformation());
        }
        deviceList[index].Level = 5;
    }

    /// <summary>
    /// A device whose unlockedLevel is below MissionData.GetUnlockedKeyID() counts as unlocked;
    /// otherwise it needs a level above 0.
    /// </summary>
    public static bool IsDeviceUnlock(int id)
    {
        if (DeviceDataSettings.GetDeviceData((DevicesType)id).unlockedLevel < MissionData.GetUnlockedKeyID())
        {
            return true;
        }
        else if (deviceList.ContainsKey(id))
        {
            return deviceList[id].Level > 0;
        }
        else
        {
            return false;
        }
    }
    /// <summary>
    /// Unknown ids report 0 units.
    /// </summary>
    public static int GetDeviceAmount(int id)
    {
        if (deviceList.ContainsKey(id))
        {
            return deviceList[id].Amount;
        }
        else
        {
            return 0;
        }
    }

    /// <summary>
    /// Creates an empty entry first if the id is missing.
    /// </summary>
    public static void SetDeviceAmount(int id ,int amount)
    {
        if (!deviceList.ContainsKey(id))
        {
            deviceList.Add(id, new DeviceInformation());
        }
        deviceList[id].Amount= amount;
    }

    /// <summary>
    /// Queues enough time to fill the device up to its level's Max_Amount: produceTime 120,
    /// Max_Amount 5 and 2 in stock add 360 s.
    /// </summary>
    public static void ProduceDevices(DevicesType type)
    {
        DeviceInformation deviceInformation = deviceList[(int)type];
        DeviceBaseData deviceData = DeviceDataSettings.GetDeviceData(type);

        deviceInformation.LeftTime += (int)(deviceData.produceTime * (deviceData.proData[DeviceProperty.Max_Amount][(int)deviceInformation.Level] - deviceInformation.Amount));
    }

    /// <summary>
    /// Turns all remaining time into units at once, rounding a started unit up: 250 s at
    /// produceTime 120 gives 3.
    /// </summary>
    public static void SpeedProduceDevices(DevicesType type)
    {
        DeviceInformation deviceInformation = deviceList[(int)type];
        DeviceBaseData deviceData = DeviceDataSettings.GetDeviceData(type);

        deviceInformation.Amount += (int)(Mathf.CeilToInt(deviceInformation.LeftTime / (deviceData.produceTime * 1.0f)));
        deviceInformation.LeftTime = 0;
    }

    /// <summary>
    /// Clears the remaining time without adding any unit.
    /// </summary>
    public static void CancelProduceDevices(DevicesType type)
    {
        DeviceInformation deviceInformation = deviceList[(int)type];
        DeviceBaseData deviceData = DeviceDataSettings.GetDeviceData(type);
        deviceInformation.LeftTime = 0;
    }

    /// <summary>
    /// Remaining production time in whole seconds, or 0 for an unknown id.
    /// </summary>
    public static int GetDeviceRefreshSeconds(int id)
    {
        if(deviceList.ContainsKey(id))
        {
            return (int)deviceList[id].LeftTime;
        }
        return 0;
    }

    /// <summary>
    /// Props are accepted without changing any value; any other unknown type is only logged.
    /// </summary>
    public static void AddResource(CommodityType type, int amount)
    {
        if (type == CommodityType.Coin)
        {
            coins += amount;
        }
        else if (type == CommodityType.Diamond)
        {
            diamond += amount;
        }
        else if (type ==  CommodityType.Props)
        {
        }
        else
        {
            Debug.LogError("cannot find id:" + type);
        }
    }

    public static bool HasGun(int gunId)
    {
        return gunList.ContainsKey(gunId);
    }

    /// <summary>
    /// A gun already owned is ignored; a new gun gets five property levels at 0.
    /// </summary>
    public static void AddGun(int gunId)
    {
        if (gunList.ContainsKey(gunId))
        {
            return;
        }
        GunInformation gun = new GunInformation();
        gun.GunId = gunId;
        gun.ProLevel = new List<byte>() { 0, 0, 0, 0, 0 };
        gunList.Add(gunId, gun);
    }

    /// <summary>
    /// Always returns five slots, all 0 for an unknown gun. A stored list longer than five throws,
    /// which is logged, and the slots filled so far are returned.
    /// </summary>
    public static int[] GetGunLevel(int id)
    {
        int[] id1 = new int[5];
        if (!gunList.ContainsKey(id))
        {
            return new int[5];
        }
        try
        {
            for (int i = 0; i < gunList[id].ProLevel.Count; i++)
            {
                id1[i] = gunList[id].ProLevel[i];
            }
        }
        catch (System.Exception e)
        {
            Debug.LogError(e);
        }
        return id1;
    }

    /// <summary>
    /// Each assignment runs its setter, so this raises both events and calls NetworkCenter.SaveData
    /// twice.
    /// </summary>
    public static void SetResource(UserStatus status)
    {
        coins = status.Coins;
        diamond = status.Diamonds;
    }

    /// <summary>
    /// Leaves all three change events without subscribers.
    /// </summary>
    public static void ResetDelegate()
    {
        Debug.Log("Reset TopBar");
        delegateOnCoinsChange = null;
        delegateOnDiamondsChange = null;
        delegateOnWarPointChange = null;
    }
}
