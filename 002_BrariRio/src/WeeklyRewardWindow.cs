/*
 * Shows seven daily login rewards and grants today's one. GetInstance builds a hidden window from
 * a prefab on first use; Awake lays out the seven items and marks the days reached, and Show
 * activates the window, slides the items in and runs ShowReward, which pays the bonus once while
 * back is disabled. Hide deactivates it and fires the one-shot callback passed to Show.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class WeeklyRewardWindow : MonoBehaviour
{
    public GameObject prefabRewards;
    public UIContainer listWrapper;

    private List<RewardItem> _rewardsList;
    static private WeeklyRewardWindow _instance;
    private System.Action _delegateOnHide;

    static public WeeklyRewardWindow GetInstance()
    {
        if (_instance == null)
        {
            _instance =
                ((GameObject) GameObject.Instantiate(
                    PrefabAssetManager.Load("Local/CommonUI/WeeklyRewardWindow", typeof (GameObject), false)))
                    .GetComponent<WeeklyRewardWindow>();
            _instance.gameObject.SetActive(false);
        }

        return _instance;
    }

    void Awake()
    {
        // Also set here so a window created any other way becomes the instance; OnDestroy clears
        // it so that GetInstance builds a new one.
        _instance = this;
        _rewardsList = new List<RewardItem>();
        InitialRewards();
        		gameObject.transform.position =  new Vector3(0,0,-200f);
    }

    void InitialRewards()
    {
        for (int i = 0; i < 7; i++)
        {
            var item = Instantiate(prefabRewards) as GameObject;
            item.transform.parent = listWrapper.transform;

            // Layout: items 0 to 2 sit in the top row at x -300, 0, 300 with a wider background,
            // and items 3 to 6 in the bottom row at x -450, -150, 150, 450.
            if (i < 3)
            {
                item.transform.Find("Bg").transform.localScale = new Vector3(1.3f, 1f, 1f);
                item.transform.localPosition = new Vector3(-300 + 300 * (i % 3), 100f, 10);
            }
            else
            {
                item.transform.localPosition = new Vector3(-450 + 300 * (i - 3), -100, 10);
            }

            listWrapper.AddItem(item);
            var reward = item.GetComponent<RewardItem>();
            _rewardsList.Add(reward);

            var dayNum = i + 1;
            reward.Initial(LoginBonusData.logonBonus[dayNum], i + 1);

            if (i < UserInformation.logonDay)
            {
                reward.SetState(true, false);
            }

            // Example: with logonDay 3, items 0 and 1 get (true, false) and item 2 is overwritten
            // with (true, true); with logonDay 8 or more all seven get (true, false).
            if (i == UserInformation.logonDay - 1)
            {
                reward.SetState(true, true);
            }
        }
    }

    IEnumerator ShowReward()
    {
        GameGlobal.isBackEnable = false;
        yield return new WaitForSeconds(0.7f);

        if (!UserInformation.hasGetBonus)
        {
            // A day outside the bonus table (1-14) falls back to day 1; days 8-14 reuse the seven
            // slots, as LogonRewardView does.
            if (UserInformation.logonDay <= 0 || UserInformation.logonDay > 14)
            {
                Debug.LogError("Login Day Wrong!" + UserInformation.logonDay);
                UserInformation.logonDay = 1;
            }

            // For example, day 9 plays item 1's animation, but the bonus below is read for key 9.
            yield return StartCoroutine(_rewardsList[(UserInformation.logonDay - 1) % _rewardsList.Count].GetAnimation());
            var data = LoginBonusData.logonBonus[UserInformation.logonDay];
            RewardWindowView.GetInstance().ShowReward(data.bonusId, data.amount, null);
            UserInformation.AddResource((com.lantevan.shop.CommodityType) data.bonusId, data.amount);
            SoundManager.GetInstance().Play("pay", 1);
           // Setting the flag after paying keeps a second Show from granting the same day again.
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
            // Cleared after the call so a later Hide does not fire it again.
            _delegateOnHide = null;
        }
    }

    public void Show(System.Action delegateOnHide = null)
    {
        _delegateOnHide = delegateOnHide;
        HomeUIController.homeState = UIViewState.LogonReward;
		SoundManager.GetInstance().Play("button", 1f);
        // Activated before StartCoroutine, since Unity cannot start coroutines on an inactive
        // object.
        gameObject.SetActive(true);
        StartCoroutine(ShowReward());
        for (int i = 0; i < listWrapper.Count; i++)
        {
            iTween.MoveFrom(listWrapper[i], transform.position + new Vector3(0, -1000, 0),
                0.5f);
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
