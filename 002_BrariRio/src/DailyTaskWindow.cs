/*
 * Shows the daily task window, a lazily created singleton that builds one item per entry in the
 * shared daily task list. The items are refreshed when the window is shown or when the home
 * controller raises its refresh delegate. Each item reads its task state by index from
 * NoticeAndActivityData.dailyTaskList, looks up the task definition, and switches between a go
 * button, a claim button and a claimed mark according to progress. Claiming writes HasClaimed back
 * into the shared list, grants the reward scaled by the unlocked region, and reports the task as
 * finished.
 */
using UnityEngine;
using System.Collections.Generic;
using com.lantevan.logon;
using com.lantevan.shop;

public class DailyTaskItem : MonoBehaviour
{
    public TouchableObject getButton;
    public GameObject claimed;
    public TouchableObject claim;

    public Sprite rewardImage;
    public Sprite rewardIcon;
    public TextureRegion[] icons = new TextureRegion[2];
    public NativeTextSprite rewardAmount;
    public NativeTextSprite title;
    public NativeTextSprite describe;
    public Sprite currentProgress;
    public NativeTextSprite currValue;

    /// <summary>
    /// Position of this task in the shared list; the claim handler writes back through it.
    /// </summary>
    private int _taskIndex;
    private int _taskId;
    private int _currentValue;
    private bool _hasClaimed;
    private DailyTaskUnit _unit;

    private void Awake()
    {
        // The handlers read _unit and _taskIndex at click time, so they act on whatever Init last
        // set.
        claim.SetClickEvent(() =>
            {
                SoundManager.GetInstance().Play("button", 1.0f);
                NoticeAndActivityData.dailyTaskList[_taskIndex].HasClaimed = true;
                // The reward doubles for each region unlocked above 10: RewardAmount 50 gives 200
                // with unlockRegion 12 and 25 with unlockRegion 9. The int cast drops any
                // fraction.
                var num = (int) (_unit.RewardAmount * Mathf.Pow(2.0f, MissionData.unlockRegion - 10)); //膨胀系数
                UserInformation.AddResource((CommodityType)_unit.RewardId, num);
                claimed.SetActive(true);
                claim.gameObject.SetActive(false);
                RewardWindowView.GetInstance().ShowReward(_unit.RewardId, num, null);
                DataAnalysis.FinishDailyTask(_taskId);
            });

        getButton.SetClickEvent(() =>
            {
                SoundManager.GetInstance().Play("button", 1.0f);
                switch (_unit.Type)
                {
                    case TaskType.CostValue:
                    case TaskType.Kill:
                    case TaskType.CompleteMission:
                        HomeUIController.ShowMissionUI();
                        break;
                    case TaskType.Offerwall:
                        // Range(0, 2) yields 0 or 1, so the offerwall flag is true about half the
                        // time.
                        int random = UnityEngine.Random.Range(0, 2);
                        FreeGems.ShowOffWall("TaskButton", random == 1);
                        break;
                    case TaskType.WatchVideo:
                        VideoControl.ShowVideo();
                        break;
                }
            });
    }

    public void Init(int index)
    {
        var id = NoticeAndActivityData.dailyTaskList[index].TaskID;

        _unit = DailyTaskData.GetDailyTaskData(id);
        _taskId = id;

        // Type values start at 1, so type 1 reads the first name entry.
        title.text = StaticData.textSettings.DAILYTASK_NAME[(int) _unit.Type - 1];

        _hasClaimed = NoticeAndActivityData.dailyTaskList[index].HasClaimed;
        _currentValue = NoticeAndActivityData.dailyTaskList[index].CurrentValue;

        _taskIndex = index;

        getButton.transform.Find("Text").GetComponent<NativeTextSprite>().text = StaticData.textSettings.BUTTON_GO;
        var getText = claim.transform.Find("Text").GetComponent<NativeTextSprite>();
        getText.text = StaticData.textSettings.TEXT_CLAIM;
        claimed.transform.Find("Text").GetComponent<NativeTextSprite>().text = StaticData.textSettings.GOT_BUTTON;
        describe.text = NoticeAndActivityData.GetTaskDesById(_unit); //描述

        AnimationForCoroutine.GetPlusStringByTotal(describe, 450f); //描述出场动画
        SetProgress(_currentValue, _unit.TargetValue, _hasClaimed);
        // Shows the same scaled amount as the claim handler, but as a float without the int cast.
        rewardAmount.text = string.Empty + _unit.RewardAmount*Mathf.Pow(2.0f, MissionData.unlockRegion - 10); //奖励金额膨胀
        // Reward id 9001 takes the coin images and colour; every other id takes the diamond ones.
        if (_unit.RewardId == 9001)
        {
            rewardIcon.SetImageRegion(icons[0]);
            rewardImage.SetImageRegion(CommonTextureManager.GetCoinImage(2));
            rewardAmount.GetComponent<TextMeshWrapper>().Color = new Color(0.827451f, 0.7215686f, 0.3803922f);
        }
        else
        {
            rewardIcon.SetImageRegion(icons[1]);
            rewardImage.SetImageRegion(CommonTextureManager.GetDiamondImage(2));
            rewardAmount.GetComponent<TextMeshWrapper>().Color = new Color(0.5647059f, 0.6078432f, 0.9176471f);
        }
    }

    private void SetProgress(int currentNum, int targetNum, bool hasGot)
    {
        // Progress beyond the target is clamped, so 12 of 10 shows as 10/10 with a full bar.
        if(currentNum > targetNum) currentNum = targetNum;

        currValue.text = string.Empty + currentNum + "/" + targetNum;
        // The bar's width is the completed fraction: 7 of 10 draws 0.7 of the sprite.
        currentProgress.meshWrapper.Part = new Rect(0, 0, currentNum * 1.0f / targetNum, 1);

        // An unfinished task shows only the go button. A finished task shows the claim button, or
        // the claimed mark once it has been claimed.
        if (currentNum < targetNum)
        {
            claimed.SetActive(false);
            claim.gameObject.SetActive(false);
            getButton.gameObject.SetActive(true);
        }
        else
        {
            if (hasGot)
            {
                claimed.SetActive(true);
                claim.gameObject.SetActive(false);
            }
            else
            {
                claimed.SetActive(false);
                claim.gameObject.SetActive(true);
            }

            getButton.gameObject.SetActive(false);
        }
    }
}

public class DailyTaskWindow : MonoBehaviour
{
    private static DailyTaskWindow _instance;
    public GameObject dailyTaskItemPrefab;

    private UILandscapeList _taskList;
    public NativeTextSprite title;

    private UILandscapeList taskList
    {
        get
        {
            if (_taskList == null)
            {
                _taskList = transform.Find("TaskList").GetComponent<UILandscapeList>();
            }
            return _taskList;
        }
    }

    private readonly List<DailyTaskItem> _items = new List<DailyTaskItem>();
    private int DAILYTASK_COUNT = 5;
    private System.Action _callBack;

    public static DailyTaskWindow GetInstance()
    {
        if (_instance == null)
        {
            // Loads and instantiates the window prefab, hides it, then builds the task items.
            _instance = ((GameObject)Instantiate(PrefabAssetManager.Load("Local/CommonUI/DailyTaskWindow", typeof(GameObject), false))).GetComponent<DailyTaskWindow>();
            _instance.gameObject.SetActive(false);
            _instance.Initial();
        }
        return _instance;
    }

    private void Awake()
    {
        _instance = this;
        title.text = StaticData.textSettings.TITLE_TASK;
        // Lets the home controller refresh every item without holding a reference to this window.
        HomeUIController.delegateRefreshDailyTask += RefreshTasks;
    }

    private void Initial()
    {
        Utils.SetPosition(gameObject, Vector2.zero);
        _items.Clear();
        // The item count is fixed by the list length at build time; later refreshes reuse these
        // items by index.
        for (var i = 0; i < NoticeAndActivityData.dailyTaskList.Count; i++)
        {
            var obj = ((GameObject)Instantiate(dailyTaskItemPrefab)).GetComponent<DailyTaskItem>();
            obj.transform.parent = taskList.container.transform;
            // Items are laid out 205 units apart starting at x = -212, giving -212, -7 and 198 for
            // three tasks.
            obj.transform.localPosition = new Vector3(-212 + 205*i, 0, 5);
            taskList.container.AddItem(obj.gameObject);
            obj.Init(i);
            _items.Add(obj);
        }
    }

    public void Show(System.Action onHideEvent = null)
    {
        HomeUIController.homeState = UIViewState.DailyTask;
        SoundManager.GetInstance().Play("list_in", 1.0f);
        gameObject.SetActive(true);
        transform.position = new Vector3(0, 0, -200);
        StartCoroutine(AnimationForCoroutine.RectMeshFadeIn(transform, 0.5f, 0, 1));
        // Re-reads the shared list so that progress made while the window was hidden is displayed.
        RefreshTasks();
        for (int i = 0; i < taskList.container.Count; i++)
        {
            // Each item slides in from 1500 units to the right over half a second.
            iTween.MoveFrom(taskList.container[i], transform.position + new Vector3(1500, 0, 0), 0.5f);
        }
        _callBack = onHideEvent;
    }

    private void RefreshTasks()
    {
        // Returns early until Initial has created the items.
        if (_items.Count == 0) return;
        for (int i = 0; i < NoticeAndActivityData.dailyTaskList.Count; i++)
        {
            _items[i].Init(i);
        }
    }

    public void Hide()
    {
        gameObject.SetActive(false);
        // The callback from Show runs once and is then cleared, so a second Hide does not repeat
        // it.
        if (_callBack != null)
        {
            _callBack();
            _callBack = null;
        }
    }

    private void OnDestroy()
    {
        // Unsubscribing and clearing _instance lets the next GetInstance build a fresh window.
        HomeUIController.delegateRefreshDailyTask -= RefreshTasks;
        _instance = null;
    }
}
