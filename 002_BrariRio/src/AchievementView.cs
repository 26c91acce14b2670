/*
 * Drives the achievement screen. A window builds one item per entry in the user's achievement
 * list. Each item shows a title, a description, a progress bar, the reward and up to three stars
 * for its tier. Claiming pays the current tier's reward, marks the claim, reloads the item from
 * user data and plays a star and reward animation. Items also reload when the home UI's
 * achievement delegate fires for their id, and they drop that subscription when destroyed.
 */
using com.lantevan.title;
using com.lantevan.shop;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AchievementItem : MonoBehaviour
{
    public Sprite rewardIcon;
    public NativeTextSprite rewardAmount;
    public TextureRegion[] icons;
    public List<GameObject> stars;
    public TouchableObject claim;
    public GameObject claimed;
    public NativeTextSprite title;
    public NativeTextSprite description;
    public GameObject currentProgress;
    public NativeTextSprite progressAmount;

    /// <summary>
    /// Static data for the shown achievement; the tier arrays targetValue, rewardId and
    /// rewardAmount are indexed by star level.
    /// </summary>
    private AchievementDataUnit _data;
    /// <summary>
    /// Star level from user data, capped at 3 in Init; below 3 it is also the index of the tier
    /// being worked on.
    /// </summary>
    private int _level;

    void Awake()
    {
        claim.SetClickEvent(() =>
                            {
                                SoundManager.GetInstance().Play("button", 1f);
                                // The reward is read at _level before Init below reloads the item,
                                // so it pays the tier that was just finished.
                                UserInformation.AddResource((CommodityType) (_data.rewardId[_level]), _data.rewardAmount[_level]);
                                UserInformation.ClaimAchievement((AchievementType) (_data.id));
                                Init(UserInformation.achievementList[_data.id]);
                                DataAnalysis.ClaimAchievement(((AchievementType) _data.id).ToString());
                                StartCoroutine(ShowGetAnimation());
                            });

        HomeUIController.delegateRefreshAchievement += Refresh;
    }

    /// <summary>
    /// Runs after the click handler has re-run Init, so the star and the reward window use _level -
    /// 1, one below the level now held.
    /// </summary>
    private IEnumerator ShowGetAnimation()
    {
        StartCoroutine(AnimationForCoroutine.StarFlashIn(stars[_level - 1], 4, 0.3f));
        yield return new WaitForSeconds(0.3f);
        RewardWindowView.GetInstance().ShowReward(_data.rewardId[_level - 1], _data.rewardAmount[_level - 1],
                                                  null);
        yield return new WaitForSeconds(0.1f);
        stars[_level - 1].transform.localPosition = new Vector3(0,0,-1f);
    }

    public void Init(AchievementInfo info)
    {
        int achievementId = info.Id;
        int current = info.CurrValue;
        bool hadGet = info.HasClaimed;

        _data = AchievementData.GetAchievementData(achievementId);
        // Id 1 maps to index 0 of the name and description arrays.
        title.text = StaticData.textSettings.ACHEIVEMENT_NAME[achievementId - 1];
        description.text = StaticData.textSettings.ACHEIVEMENT_DESCRIPTION[achievementId - 1];
		AnimationForCoroutine.GetPlusStringByTotal(description, 450f);

        _level = info.StarLevel;

        // Three or more stars means every tier is done: a full bar, progress against the last
        // target (index 2), no reward label, the claimed mark and all stars.
        if (_level >= 3)
        {
            _level = 3;
            SetProgress(1);
            SetProgressAmount(current, _data.targetValue[2]);
            rewardAmount.gameObject.SetActive (false);

            SetStatus(true, true);
            SetStars(3);

            return;
        }

        // Target of the tier in progress; for example, level 1 with targetValue[1] = 50 and
        // current 20 gives a bar at 0.4 and the text 20/50.
        int total = _data.targetValue[_level];

        SetProgress(current*1.0f/total);
        SetProgressAmount(current, total);
        rewardAmount.text = _data.rewardAmount[_level].ToString();

        // Coin rewards use the first icon and a warm text colour; any other reward id uses the
        // second icon and a blue-violet colour.
        if(_data.rewardId[_level] == (int)CommodityType.Coin)
        {
            rewardIcon.SetImageRegion(icons[0]);
            rewardAmount.GetComponent<TextMeshWrapper>().Color = new Color(1.0f, 206.0f/255.0f, 128.0f/255.0f, 1f);
        }
        else
        {
            rewardIcon.SetImageRegion(icons[1]);
            rewardAmount.GetComponent<TextMeshWrapper>().Color = new Color(144.0f/255.0f, 155.0f/255.0f, 234.0f/255.0f, 1f);
        }

        // The claim button shows only when this tier's target is met and the tier is not yet
        // claimed.
        SetStatus(current >= total, hadGet);
        SetStars(_level);
    }

    void SetProgress(float percent)
    {
        currentProgress.GetComponent<RectMesh>().Part = new Rect(0, 0, percent, 1);
    }

    void Refresh(AchievementType type)
    {
        // The delegate fires for any achievement, so only the matching item reloads.
        if ((int) type == _data.id)
        {
            Init(UserInformation.achievementList[_data.id]);
        }
    }

    void SetProgressAmount(int current, int total)
    {
        // Display only: progress above the target reads as total/total.
        if (current>total)
        {
            current = total; ;
        }

        progressAmount.text = current + "/" + total;
    }

    void SetStatus(bool hadFinish, bool hadGet)
    {
        if (!hadFinish)
        {
            claim.gameObject.SetActive(false);
            claimed.SetActive(false);

            return;
        }

        //已完成

        if (!hadGet)
        {
            claim.gameObject.SetActive(true);
            claimed.SetActive(false);
        }
        else
        {
            claim.gameObject.SetActive(false);
            claimed.SetActive(true);
        }
    }

    public void SetStars(int hadFinishLevel)
    {
        // Values outside 0–3 leave the stars as they were.
        switch (hadFinishLevel)
        {
            case 0:
                stars[0].SetActive(false);
                stars[1].SetActive(false);
                stars[2].SetActive(false);
                break;
            case 1:
                stars[0].SetActive(true);
                stars[1].SetActive(false);
                stars[2].SetActive(false);
                break;
            case 2:
                stars[0].SetActive(true);
                stars[1].SetActive(true);
                stars[2].SetActive(false);
                break;
            case 3:
                stars[0].SetActive(true);
                stars[1].SetActive(true);
                stars[2].SetActive(true);
                break;
        }
    }

    void OnDestroy()
    {
        // Removes the handler added in Awake so the static delegate no longer calls this destroyed
        // item.
        HomeUIController.delegateRefreshAchievement -= Refresh;
    }
}

public class AchievementWindow : MonoBehaviour
{
    private static AchievementWindow _instance;

    public GameObject achievementPrefab;
    public UILandscapeList achievementList;
    public NativeTextSprite titleText;

    private List<AchievementItem> _achievementItems;

    /// <summary>
    /// Creates the window from the prefab on first request; Awake also calls Init, and Init's
    /// empty-list check keeps items from being built twice.
    /// </summary>
    public static AchievementWindow GetInstance()
    {
        if (_instance == null)
        {
            _instance =
                (GameObject.Instantiate((GameObject) PrefabAssetManager.Load("Local/CommonUI/AchievementWindow", typeof(GameObject), false)) as GameObject).
                    GetComponent<AchievementWindow>();
            _instance.Init();
        }

        return _instance;
    }

    void Awake()
    {
        transform.position = new Vector3(0, 0, -230);
        Init();
        titleText.text = StaticData.textSettings.TITLE_ACHIEVEMENT;
    }

    void Init()
    {
        // Builds items only when none exist yet, so repeated Init calls add nothing.
        if (_achievementItems == null || _achievementItems.Count == 0)
        {
            _achievementItems = new List<AchievementItem>();

            int i = 0;

            foreach (AchievementInfo info in UserInformation.achievementList.Values)
            {
                AchievementItem item = ((GameObject) Instantiate(achievementPrefab)).GetComponent<AchievementItem>();
                item.transform.parent = achievementList.container.transform;
                // Items are laid out 290 apart from x = -450; for example, the third item (i = 2)
                // sits at x = 130.
                item.transform.localPosition = new Vector3(-450 + 290*i, 0, -1);

                achievementList.container.AddItem(item.gameObject);

                item.Init(info);

                _achievementItems.Add(item);
                i++;
            }
        }
    }

    public void Show()
    {
        if (HomeUIController.homeState == UIViewState.Achievement)
            return;

        HomeUIController.homeState = UIViewState.Achievement;
        // Outside the home scene, only the state is set and the home scene is loaded; the window
        // is not shown in this call.
        if (LoadingView.currentScene != SceneType.Home)
        {
            LoadingView.LoadLevelAsync(SceneType.Home, null);
            return;
        }

        SoundManager.GetInstance().Play("list_in", 1);

        gameObject.SetActive(true);
        StartCoroutine(AnimationForCoroutine.RectMeshFadeIn(transform, 0.5f, 0f, 1f));

        //向左或向右
        for (int i = 0; i < achievementList.container.Count; i++)
        {
            // Each item starts 1500 units to the right of the window and tweens back to its place
            // over 0.5 s.
            iTween.MoveFrom(achievementList.container[i], transform.position + new Vector3(1500, 0),0.5f);
        }
    }

    public void Hide()
    {
		// Red-point flags are recomputed as the window closes, after claims may have changed them.
		UserInformation.RefreshRedPoint ();
        SoundManager.GetInstance().Play("back", 1);
        gameObject.SetActive(false);
    }
}
