/*
 * Daily login bonus window that is created on demand from a prefab. It lays out seven RewardItem
 * slots covering either days 1 to 7 or days 8 to 14 of UserInformation.logonDay. Show slides the
 * slots and the girl figure in and starts ShowReward when today's bonus is unclaimed. ShowReward
 * animates today's slot and grants either a gun or a resource, then marks the bonus taken. Hide
 * runs the optional callback once and then clears it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using com.lantevan.shop;

public class LogonRewardView : MonoBehaviour
{

    public GameObject prefabRewards;
    public UIContainer listWrapper;
    public TouchableObject button;
    public GameObject girl;

    List<RewardItem> _rewardsList;
    /// <summary>
    /// Singleton reference. Awake sets it when the prefab is instantiated, and OnDestroy clears it
    /// so GetInstance builds a new one.
    /// </summary>
    static LogonRewardView _instance;

    private System.Action _delegateOnHide;

    /// <summary>
    /// Instantiating the prefab runs Awake, which builds the reward slots, and then the window is
    /// deactivated until Show is called.
    /// </summary>
    public static LogonRewardView GetInstance()
    {
        if (_instance == null)
        {
            _instance = Instantiate(PrefabAssetManager.Load("Local/CommonUI/LogonRewardWindow", typeof(GameObject)) as GameObject).GetComponent<LogonRewardView>() as LogonRewardView;
            _instance.gameObject.SetActive(false);
        }
        return _instance;
    }

    void Awake()
    {
        _instance = this;
        _rewardsList = new List<RewardItem>();
        InitialRewards();
        gameObject.transform.position = new Vector3(0, 0, -200f);
        transform.Find("Tips_1").GetComponent<NativeTextSprite>().text = StaticData.textSettings.LOGON_TIPS_1;
        transform.Find("Tips_2").GetComponent<NativeTextSprite>().text = StaticData.textSettings.LOGON_TIPS_2;
    }

    /// <summary>
    /// Layout: slots 0 to 3 form the top row at x -250, 0, 250, 500 and y 150; slots 4 and 5 sit
    /// below at y -50; slot 6 sits alone at x 380.
    /// </summary>
    void InitialRewards()
    {
        float rewardWindowYPos = 150f;
        for (int i = 0; i < 7; i++)
        {
            var rewardClone = Instantiate(prefabRewards) as GameObject;
            rewardClone.transform.parent = listWrapper.transform;
            if (i < 4)
            {
                rewardClone.transform.localPosition = new Vector3(-250 + 250 * (i), rewardWindowYPos, 10);
            }
            else if (i < 6)
            {
                rewardClone.transform.localPosition = new Vector3(-250 + 250 * (i - 4), rewardWindowYPos - 200, 10);
            }
            else
            {
                rewardClone.transform.localPosition = new Vector3(380, rewardWindowYPos - 200, 10);
            }
            listWrapper.AddItem(rewardClone);
            var t = rewardClone.GetComponent<RewardItem>();
            _rewardsList.Add(t);
            int logonDay = 0;
            // After day 7 the slots show days 8 to 14. For example, at logonDay 10, slots 0 and 1
            // (days 8 and 9) are claimed, slot 2 is today and the rest are still ahead.
            if (UserInformation.logonDay > 7)
            {
                logonDay = i + 8;
            }
            else
            {
                logonDay = i + 1;
            }
            t.Initial(LoginBonusData.logonBonus[logonDay], i + 1);
            if (logonDay < UserInformation.logonDay)
            {
                t.SetState(true);
            }
            else if (logonDay == UserInformation.logonDay)
            {
                t.SetState(true, true);
            }
            else
            {
                t.SetState(false);
            }

        }
    }

    /// <summary>
    /// Back navigation is turned off for the whole sequence and turned back on at the end, so the
    /// reward cannot be interrupted mid-grant.
    /// </summary>
    IEnumerator ShowReward()
    {
        GameGlobal.isBackEnable = false;
        yield return new WaitForSeconds(0.7f);
        if (!UserInformation.hasGetBonus)
        {
            // Days outside 1 to 14 have no bonus entry, so they are logged and reset to day 1
            // before indexing.
            if (UserInformation.logonDay <= 0 || UserInformation.logonDay > 14)
            {
                Debug.LogError("Login Day Wrong!" + UserInformation.logonDay);
                UserInformation.logonDay = 1;
            }
            // Modulo 7 maps the day to its slot; day 10 gives (10-1)%7 = 2, the third slot, the
            // same slot InitialRewards marked as today.
            yield return StartCoroutine(_rewardsList[(UserInformation.logonDay - 1) % 7].GetAnimation());

            LogonBonusDataUnit data = LoginBonusData.logonBonus[UserInformation.logonDay];
            // Days 2 and 7 grant a gun if the player lacks it; otherwise, and on every other day,
            // the bonus id is cast to a commodity and that amount is added.
            if (data.id == 2 && !UserInformation.HasGun(112201))
            {
                RewardWindowView.GetInstance().ShowGunReward(112201);
                UserInformation.AddGun(112201);
            }
            else if(data.id == 7 && !UserInformation.HasGun(122401))
            {
                RewardWindowView.GetInstance().ShowGunReward(122401);
                UserInformation.AddGun(122401);
            }
            else
            {
                RewardWindowView.GetInstance().ShowReward(data.bonusId, data.amount);
                UserInformation.AddResource((CommodityType)data.bonusId, data.amount);
            }

            SoundManager.GetInstance().Play("pay", 1);
            // Setting this flag makes later Show calls skip ShowReward for the rest of the day.
            UserInformation.hasGetBonus = true;
        }
        GameGlobal.isBackEnable = true;
    }


    public void Hide()
    {
        gameObject.SetActive(false);
        if (_delegateOnHide != null)
        {
            _delegateOnHide();
            // Cleared after the call so each Show's callback runs only once.
            _delegateOnHide = null;
        }
    }

    public void Show(System.Action delegateOnHide = null)
    {
        // Setting the home state first marks this window as the active home view before it becomes
        // visible.
        _delegateOnHide = delegateOnHide;
        HomeUIController.homeState = UIViewState.LogonReward;
        SoundManager.GetInstance().Play("button", 1f);
        gameObject.SetActive(true);

        for (int i = 0; i < listWrapper.Count; i++)
        {
            // Each slot and the girl figure are animated in from offsets to their laid-out
            // positions over half a second.
            iTween.MoveFrom(listWrapper[i], transform.position + new Vector3(1000, 0, 0), 0.5f);
        }
        iTween.MoveFrom(girl, girl.transform.position + new Vector3(-400f, 0, 0), 0.5f);

        if (UserInformation.hasGetBonus)
        {
            button.gameObject.SetActive(false);
        }
        else
        {
            button.gameObject.SetActive(false);
            StartCoroutine(ShowReward());
        }
    }

    IEnumerator ShowGirl()
    {
        yield return new WaitForSeconds(0.2f);
    }

    void OnDestroy()
    {
        _instance = null;
    }

}
