/*
 * Each tracking method starts from a fresh segmentation dictionary holding the user id and adds
 * fields read from game state at call time, such as mission, level, gun or device ids. It then
 * sets Count to 1 and posts the same CountlyEvent instance to both trackers. IAPFinish also
 * forwards the purchase to AFController, AdxController and, through ApsalarBuy, Apsalar, using the
 * parallel price tables iap and iapSum. SendApsalarEvent re-sends an existing event's segmentation
 * to Apsalar without the user id.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Builds Countly events for player actions and posts each to both Countly and CountlyForZENRIBEX; every
/// public method returns first when IsChinaUser is true.
/// </summary>
public class DataAnalysis
{
    #region indexIAP
    /// <summary>
    /// Price strings indexed by the purchase index passed to IAPFinish. Its 17 entries must stay in
    /// the same order as iapSum. For example, index 13 yields "3.99" here and 3.99f there. Any
    /// index outside 0–16 throws before anything is sent.
    /// </summary>
    public static string[] iap = new string[] 
    {     
        "4.99","9.99",
        "19.99","29.99","49.99","99.99",
        "4.99","9.99",
        "19.99","29.99","49.99","99.99",
        "4.99",
        "3.99", 
        "19.99",
        "99.99", 
        "9.99"
    };
    /// <summary>
    /// Float twin of iap, used as the event Sum so purchase amounts can be added up. For example,
    /// index 5 gives a Sum of 99.99f.
    /// </summary>
    public static float[] iapSum = new float[] 
    {
        4.99f,
         9.99f,
        19.99f,
         29.99f,
        49.99f,
        99.99f,
        4.99f,
        9.99f,
        19.99f,
        29.99f,
        49.99f,
        99.99f,
        4.99f,
        3.99f,
        19.99f,
        99.99f,
        9.99f
    };
    #endregion
    // key-value that identifies user segmentation
    private static Dictionary<string, string> CreateUserSegment()
    {
        // A new dictionary on every call lets each caller add its own keys without touching other
        // events. Because "userID" is already present, adding that key again would throw
        // ArgumentException.
        Dictionary<string, string> segments = new Dictionary<string, string>();
        segments.Add("userID", GameGlobal.Guid);
        return segments;
    }
    public static void SendApsalarEvent(CountlyEvent evt)
    { 
        if (IsChinaUser)
            return;
        Dictionary<string, object> dic = new Dictionary<string, object>();
        // Copies the string values into an object-valued dictionary for Apsalar.SendEvent, so the
        // original event's segmentation is left unchanged.
        foreach (string key in evt.Segmentation.Keys)
        {
            dic.Add(key, evt.Segmentation[key]);
        }
        // Remove is a no-op if the key is absent, so events built without CreateUserSegment still
        // pass.
        dic.Remove("userID");
        // "buy_gems" events are dropped here after the copy is built, so they never reach Apsalar.
        if (evt.Key == "buy_gems")
            return;
        Apsalar.SendEvent(dic, evt.Key);
    }
    public static void ApsalarBuy(string index)
    {
        if (IsChinaUser)
            return;
        Dictionary<string, object> dic = new Dictionary<string, object>();
        // The key "UserId" and the value from UserInformation.userID differ from the "userID" /
        // GameGlobal.Guid pair that the Countly events carry.
        dic.Add("UserId", UserInformation.userID);
        // The event name is "Buy" plus the price string. Called from IAPFinish with index 0, it
        // becomes "Buy4.99".
        Apsalar.SendEvent(dic, "Buy" + index);
    } 
    #region Interface
    public static void ClickHelp(URLType helpType)
    {
        if (IsChinaUser)
            return;
        CountlyEvent evt = new CountlyEvent();
        evt.Key = "ClickHelp";

        Dictionary<string, string> segments = CreateUserSegment();
        segments.Add("HelpType", helpType.ToString());

        evt.Segmentation = segments;
        evt.Count = 1;
        Countly.Instance.PostEvent(evt);
        // The second argument is true for the help, pay, offerwall, mission, purchase, upgrade,
        // research, daily-task and download events. It is false for the achievement, IAP, rate,
        // tutorial, skill, device-use and package events.
        CountlyForZENRIBEX.Instance.PostEvent(evt,true);        
    }    
    public static void ClickPay(int index)
    {
        if (IsChinaUser)
            return;
        CountlyEvent evt = new CountlyEvent();
        evt.Key = "PayStart";

        Dictionary<string, string> segments = CreateUserSegment();
        // The raw int index is stored as its decimal string.
        segments.Add("PayStartType", index.ToString());

        evt.Segmentation = segments;
        evt.Count = 1;
        Countly.Instance.PostEvent(evt);
        CountlyForZENRIBEX.Instance.PostEvent(evt,true);
    }
    public static void PayFailed(string reason)
    {
        if (IsChinaUser)
            return;
        CountlyEvent evt = new CountlyEvent();
        evt.Key = "PayFailed";

        Dictionary<string, string> segments = CreateUserSegment();
        segments.Add("Reason", reason);

        evt.Segmentation = segments;
        evt.Count = 1;
        // Error-level logging puts every pay failure in the Unity console. Once LogCollector.init
        // has registered its callback, it is also written to the log file.
        Debug.LogError("payfailed:" + reason);
        Countly.Instance.PostEvent(evt);
        CountlyForZENRIBEX.Instance.PostEvent(evt,true);        
    }
    public static void ClaimAchievement(string achievement)
    {

        if (IsChinaUser)
            return;
        CountlyEvent evt = new CountlyEvent();
        evt.Key = "claim_achievement";

        Dictionary<string, string> segments = CreateUserSegment();
        segments.Add("achievement", achievement);

        evt.Segmentation = segments;
        evt.Count = 1;
        Countly.Instance.PostEvent(evt);
        CountlyForZENRIBEX.Instance.PostEvent(evt,false);        
    }
    public static void IAPFinish(int gemsIndex)
    {
        if (IsChinaUser)
            return;
        //针对客户化工具追踪定制
        AFController.SendEvent("IAP",iap[gemsIndex]);
        CountlyEvent evt = new CountlyEvent();
        evt.Key = "IAP";

        Dictionary<string, string> segments = CreateUserSegment();
        // Here "gems" holds the price string, not a gem count.
        segments.Add("gems", iap[gemsIndex]);

        evt.Segmentation = segments;
        evt.Count = 1;
        evt.Sum = iapSum[gemsIndex];
        // The markers between sends show in the console which step was last reached if a later
        // sender throws.
        Debug.LogError("Countly send");
        Countly.Instance.PostEvent(evt);
        Debug.LogError("AdxController send");
        AdxController.INSTANCE.recordEvent(iap[gemsIndex]);
        Debug.LogError("CountlyForZENRIBEX send");
        CountlyForZENRIBEX.Instance.PostEvent(evt,false);
        Debug.LogError("send ok");
        // ApsalarBuy repeats the IsChinaUser check, and its event name is built from the same
        // price string.
        ApsalarBuy(iap[gemsIndex]);
    }
    public static void ClickOfferwall(string  clickPlace)
    {

        if (IsChinaUser)
            return;
        CountlyEvent evt = new CountlyEvent();
        evt.Key = "ClickOfferwall";

        Dictionary<string, string> segments = CreateUserSegment();
        segments.Add("clickPlace", clickPlace);

        evt.Segmentation = segments;
        evt.Count = 1;
        Countly.Instance.PostEvent(evt);
        CountlyForZENRIBEX.Instance.PostEvent(evt,true);

    }

    public static void CompleteOfferwall(string result)
    {
        if (IsChinaUser)
            return;
        CountlyEvent evt = new CountlyEvent();
        evt.Key = "CompleteOfferwall";

        Dictionary<string, string> segments = CreateUserSegment();
        segments.Add("complete", result);

        evt.Segmentation = segments;
        evt.Count = 1;
        Countly.Instance.PostEvent(evt);
        CountlyForZENRIBEX.Instance.PostEvent(evt,true);
    }
    #endregion

    public static void BeginBattle()
    {
        if (IsChinaUser)
            return;
        CountlyEvent evt = new CountlyEvent();
        evt.Key = "mission";

        Dictionary<string, string> segments = CreateUserSegment();

        segments.Add("currMission", GameGlobal.currentTaskID.ToString());
        // currentSeries is logged as its ToString form, so an enum value gives its name.
        segments.Add("missionType", GameGlobal.currentSeries.ToString());
        segments.Add("MainGunId", UserInformation.mainGunId.ToString());
            segments.Add("SubGunId", UserInformation.secondaryGunId.ToString());
        
        evt.Segmentation = segments;
        evt.Count = 1;

        // Unlike most methods, CountlyForZENRIBEX is posted before Countly here; nothing here relies on
        // that order.
        CountlyForZENRIBEX.Instance.PostEvent(evt,true);
        Countly.Instance.PostEvent(evt);
    }
    public static void FinishBattle(bool isWin)
    {
        if (IsChinaUser)
            return;
        CountlyEvent evt = new CountlyEvent();
        evt.Key = "finish mission";

        Dictionary<string, string> segments = CreateUserSegment();

        segments.Add("currMission", GameGlobal.currentTaskID.ToString());
        segments.Add("UnlockMission", MissionData.GetUnlockedKeyID().ToString());       
        // bool.ToString gives "True" or "False".
        segments.Add("Win", isWin.ToString());
        evt.Segmentation = segments;
        evt.Count = 1;
        Countly.Instance.PostEvent(evt);
        CountlyForZENRIBEX.Instance.PostEvent(evt,true);
    } 
    public static void BuyGun(int gunID, int cost,string costType)
    {
        if (IsChinaUser)
            return;
        CountlyEvent evt = new CountlyEvent();
        evt.Key = "buy_weapon";

        Dictionary<string, string> segments = CreateUserSegment();               
        segments.Add("gunID", gunID.ToString());        
        // The cost type arrives as a caller-chosen string, not as the CostType enum used in
        // CommonUIControler.
        segments.Add("costType", costType);
        segments.Add("unlockID", MissionData.GetUnlockedKeyID().ToString());
        segments.Add("cost", cost.ToString());

        evt.Segmentation = segments;
        evt.Count = 1;
        Countly.Instance.PostEvent(evt);
        CountlyForZENRIBEX.Instance.PostEvent(evt,true);
    }   
    public static void BuyWp()
    {
        if (IsChinaUser)
            return;
        CountlyEvent evt = new CountlyEvent();
        evt.Key = "buy_warPoint";

        Dictionary<string, string> segments = CreateUserSegment();
        segments.Add("userLevel", UserInformation.level.ToString());
        segments.Add("currMission", GameGlobal.currentTaskID.ToString());
        // Here "gems" is the player's current diamond balance when the purchase is made.
        segments.Add("gems", UserInformation.diamond.ToString());
        evt.Segmentation = segments;
        evt.Count = 1;
        Countly.Instance.PostEvent(evt);
        CountlyForZENRIBEX.Instance.PostEvent(evt,true);
    }
    public static void BuyRevive()
    {
        if (IsChinaUser)
            return;
        CountlyEvent evt = new CountlyEvent();
        evt.Key = "buy_revival";

        Dictionary<string, string> segments = CreateUserSegment();
        segments.Add("userLevel", UserInformation.level.ToString());
        segments.Add("currMission", GameGlobal.currentTaskID.ToString());
        segments.Add("gems", UserInformation.diamond.ToString());
        evt.Segmentation = segments;
        evt.Count = 1;
        Countly.Instance.PostEvent(evt);
        CountlyForZENRIBEX.Instance.PostEvent(evt,true);
    }
    public static void RateClick(string op)
    {
        if (IsChinaUser)
            return;
        // These lines sit after the IsChinaUser check, so the liked flag is saved only when
        // tracking runs.
        PlayerPrefControler.haveLiked = 1;
        PlayerPrefControler.SavePrefs();
        CountlyEvent evt = new CountlyEvent();
        evt.Key = "rate_click";

        Dictionary<string, string> segments = CreateUserSegment();
        segments.Add("currMission", GameGlobal.currentTaskID.ToString());
        segments.Add("type", op);
        evt.Segmentation = segments;
        evt.Count = 1;
        Countly.Instance.PostEvent(evt);
        CountlyForZENRIBEX.Instance.PostEvent(evt,false);
    }
    public static void TutorialClick()
    {
        if (IsChinaUser)
            return;
        CountlyEvent evt = new CountlyEvent();
        evt.Key = "Tutorial_Step";

        Dictionary<string, string> segments = CreateUserSegment();
        // Both tutorial steps are read at call time, so the event reports the step current when
        // the click is handled.
        segments.Add("BigStep", TutorialsControler.GetCurrentStep().ToString());
        segments.Add("SmallStep", TutorialsControler.GetSmallStep().ToString());

        evt.Segmentation = segments;
        evt.Count = 1;
        Countly.Instance.PostEvent(evt);
        CountlyForZENRIBEX.Instance.PostEvent(evt,false);
    }
    public static void UpgradeGun(string gunID, string gunLevel, string pro)
    {
        if (IsChinaUser)
            return;
        CountlyEvent evt = new CountlyEvent();
        evt.Key = "upgrade_weapon";       
        Dictionary<string, string> segments = CreateUserSegment();
        segments.Add("userLevel", UserInformation.level.ToString());
        segments.Add("gunID", gunID);
        segments.Add("gunLevel", gunLevel);
        segments.Add("gunProperty", pro);
        
        evt.Segmentation = segments;
        evt.Count = 1;
        // As in BeginBattle, CountlyForZENRIBEX is posted before Countly.
        CountlyForZENRIBEX.Instance.PostEvent(evt,true);
        Countly.Instance.PostEvent(evt);
    }   
    public static void UpgradeDevice(int deviceId, int level)
    {
        if (IsChinaUser)
            return;
        CountlyEvent evt = new CountlyEvent();
        evt.Key = "upgrade_device";
        Dictionary<string, string> segments = CreateUserSegment();
        segments.Add("passedMission", MissionData.GetUnlockedKeyID().ToString());
        segments.Add("deviceID", deviceId.ToString());
        segments.Add("level", level.ToString());
        
        evt.Segmentation = segments;
        evt.Count = 1;
        Countly.Instance.PostEvent(evt);
        CountlyForZENRIBEX.Instance.PostEvent(evt,true);
    }
    public static void SpeedDevice(int deviceId,int cost)
    {
        if (IsChinaUser)
            return;
        CountlyEvent evt = new CountlyEvent();
        evt.Key = "speed_devices";

        Dictionary<string, string> segments = CreateUserSegment();
        segments.Add("userLevel", UserInformation.level.ToString());
        segments.Add("deviceID", deviceId.ToString());
        segments.Add("cost", (cost).ToString());
     
        evt.Segmentation = segments;
        evt.Count = 1;
        Countly.Instance.PostEvent(evt);
        CountlyForZENRIBEX.Instance.PostEvent(evt,true);
    }
    public static void FinishDailyTask(int taskID)
    {
        if (IsChinaUser)
            return;
        CountlyEvent evt = new CountlyEvent();
        evt.Key = "dailytask";

        Dictionary<string, string> segments = CreateUserSegment();
        segments.Add("TaskID", taskID.ToString()); 
        evt.Segmentation = segments;
        evt.Count = 1;

        Countly.Instance.PostEvent(evt);
        CountlyForZENRIBEX.Instance.PostEvent(evt,true);
    }
    public static void ResearchDevice(int deviceID)
    {
        if (IsChinaUser)
            return;
        CountlyEvent evt = new CountlyEvent();
        evt.Key = "research_devices";

        Dictionary<string, string> segments = CreateUserSegment();
        segments.Add("deviceID", deviceID.ToString());
        segments.Add("userLevel", UserInformation.level.ToString());
        evt.Segmentation = segments;
        evt.Count = 1;
        Countly.Instance.PostEvent(evt);
        CountlyForZENRIBEX.Instance.PostEvent(evt,true);
    }
    public static void CheckDownLoad(string country, string op)
    {
        if (IsChinaUser)
            return;CountlyEvent evt = new CountlyEvent();
        evt.Key = "check_download";

        Dictionary<string, string> segments = CreateUserSegment();
        segments.Add("downloadPlace", country);
        segments.Add("startOrFinish", op);
        evt.Segmentation = segments;
        evt.Count = 1;
        Countly.Instance.PostEvent(evt);
        CountlyForZENRIBEX.Instance.PostEvent(evt,true);

    }
    public static void UseSkill()
    {
        if (IsChinaUser)
            return;
        // Skill and device-use events are also skipped while GameGlobal.isTest is set.
        if (GameGlobal.isTest)
            return;
        CountlyEvent evt = new CountlyEvent();
        evt.Key = "use_skill";

        Dictionary<string, string> segments = CreateUserSegment();
        segments.Add("currMission", GameGlobal.currentTaskID.ToString());

        evt.Segmentation = segments;
        evt.Count = 1;
        Countly.Instance.PostEvent(evt);
        CountlyForZENRIBEX.Instance.PostEvent(evt,false);
    }
    public static void UseDevice(string deviceID)
    {
        if (IsChinaUser)
            return;
        if (GameGlobal.isTest)
            return;
        CountlyEvent evt = new CountlyEvent();
        evt.Key = "use_device";

        Dictionary<string, string> segments = CreateUserSegment();
        segments.Add("deviceID", deviceID);

        evt.Segmentation = segments;
        evt.Count = 1;
        Countly.Instance.PostEvent(evt);
        CountlyForZENRIBEX.Instance.PostEvent(evt,false);
    }

    public static void ClickPakageBuy()
    {
        if (IsChinaUser)
            return;
        CountlyEvent evt = new CountlyEvent();
        evt.Key = "ClickBuyPakage";

        // The package events carry only the user id segment.
        Dictionary<string, string> segments = CreateUserSegment();

        evt.Segmentation = segments;
        evt.Count = 1;
        Countly.Instance.PostEvent(evt);
        CountlyForZENRIBEX.Instance.PostEvent(evt,false);
    }
    public static void BuyPakageSuccess()
    {

        if (IsChinaUser)
            return;
        CountlyEvent evt = new CountlyEvent();
        evt.Key = "iap_pakage";

        Dictionary<string, string> segments = CreateUserSegment();

        evt.Segmentation = segments;
        evt.Count = 1;
        Countly.Instance.PostEvent(evt);
        CountlyForZENRIBEX.Instance.PostEvent(evt,false);
    }

	/// <summary>
	/// The getter returns the constant true, so every method guarded by it exits at its first check
	/// and sends nothing.
	/// </summary>
	public static bool IsChinaUser{

		get{return true;}
	}
}
