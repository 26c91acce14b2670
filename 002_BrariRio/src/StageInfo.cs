/*
 * Mission detail panel. Refresh reads the current region, series and level data into the title,
 * description, cost, reward and progress labels. Awake hides the download button when the asset
 * version is 1, wires its click to the download window and sets the fixed texts. It also builds
 * ten progress bars, which only combo missions show. When the region is still locked, Refresh
 * shows the lock UI instead of the main UI, and it fills the labels either way.
 */
using UnityEngine;

public class StageInfo : MonoBehaviour
{
    public GameObject mainUI;

    public GameObject lockUI;

    public Transform progressWrapper;

    public NativeTextSprite unlockNumber;
    public NativeTextSprite unlockBossTips;
    public NativeTextSprite oilCount;
    public NativeTextSprite title;
    public NativeTextSprite description;
    public NativeTextSprite targetText;
    public NativeTextSprite rewardCoinsText;
    public NativeTextSprite rewardDiamondText;
    public GameObject rewardText;
    public TouchableObject downLoadButton;
    public NativeTextSprite unlockCondition;

    public GameObject proPrefab;
    public GameObject proBottomPrefab;

    private static System.Action atd;

    /// <summary>
    /// One fill bar per combo step, created in CreateProgress and toggled in Refresh.
    /// </summary>
    GameObject[] _bars = new GameObject[10];

    void Awake()
    {
        if (PlayerPrefControler.assetVersion == 1)
        {
            downLoadButton.gameObject.SetActive(false);
        }
        downLoadButton.SetClickEvent(() =>
        {
            SoundManager.GetInstance().Play("button", 1.0f);
            DownloadWindow.GetInstance().Show();
        });
        CreateProgress();

        unlockCondition.text = StaticData.textSettings.UNLOCK_REGION_TEXT;


        AnimationForCoroutine.GetPlusStringByTotal(unlockCondition, 500);

        rewardText.GetComponent<NativeTextSprite>().text = StaticData.textSettings.REWARD_TEXT;
        unlockBossTips.text = StaticData.textSettings.UNLOCK_BOSS_TEXT;
        AnimationForCoroutine.GetPlusStringByTotal(unlockBossTips, 500);


        downLoadButton.transform.Find("Text").GetComponent<NativeTextSprite>().text = StaticData.textSettings.DOWNLOAD_TEXT;
    }

    /// <summary>
    /// Each bar sits on its own bottom piece, 23 units apart (x 0 to 207), with the fill one unit
    /// in front at z -1. The group starts hidden.
    /// </summary>
    void CreateProgress()
    {
        for (int i = 0; i < 10; i++)
        {
            GameObject progressBottom = Instantiate(proBottomPrefab) as GameObject;
            progressBottom.transform.parent = progressWrapper;
            progressBottom.transform.localScale = Vector3.one;
            progressBottom.transform.localPosition = new Vector3(23 * i, 0, 0);
            GameObject progress = Instantiate(proPrefab) as GameObject;
            progress.transform.parent = progressBottom.transform;
            progress.transform.localScale = Vector3.one;
            progress.transform.localPosition = new Vector3(0, 0, -1);
            _bars[i] = progress;
        }

        progressWrapper.gameObject.SetActive(false);
    }

    public void Refresh()
    {
        // A region beyond the highest unlocked one shows the lock UI; only unlocked regions run
        // the power check.
        if (MissionData.unlockRegion < GameGlobal.currentRegion)
        {
            lockUI.SetActive(true);
            mainUI.SetActive(false);
        }
        else
        {
            lockUI.SetActive(false);
            mainUI.SetActive(true);
            this.GetComponent<PowerTipsUI>().CheckPower(GameGlobal.currentTaskID);
        }

        oilCount.text = string.Empty + GamingLevelData.currentLevelData.wpCost;

        rewardCoinsText.text = string.Empty + GamingLevelData.currentLevelData.reward;

        // Series values start at 1, so they are shifted down by one to index the text arrays.
        title.text = StaticData.textSettings.TASK_NAME_ARRAY[(int)GameGlobal.currentSeries - 1];
        // These resets stop the text and red tint from an earlier series staying on when this one
        // sets nothing.
        unlockNumber.text = string.Empty;
        unlockNumber.textMesh.Color = Color.white;
        if (GameGlobal.currentSeries == MissionSeriesType.Combo_Mission)
        {
            rewardDiamondText.gameObject.SetActive(true);
            rewardText.SetActive(false);
            // Combo regions start at 10 in this table, so region 12 reads reward entry 2.
            rewardDiamondText.text = MissionData.COMBO_MISSION_REWARD[GameGlobal.currentRegion - 10] + string.Empty;
        }
        else
        {
            rewardDiamondText.gameObject.SetActive(false);
            rewardText.SetActive(true);
        }
        description.text = StaticData.textSettings.MISSION_DESCRIPTION[(int)GameGlobal.currentSeries - 1];

        progressWrapper.gameObject.SetActive(false);

        switch (GameGlobal.currentSeries)
        {
            case MissionSeriesType.Key_Mission:
                unlockNumber.text = GameGlobal.currentTaskIndex + "/" + 20;
                break;
            case MissionSeriesType.Boss_Mission:
                unlockNumber.text = string.Empty;
                break;
            case MissionSeriesType.Reward_Mission:
                unlockNumber.text = StaticData.textSettings.TODAY + PlayerPrefControler.raidMissionCount + "/5";
                if (PlayerPrefControler.raidMissionCount <= 0)
                {
                    // A count of zero or less turns the counter red.
                    unlockNumber.textMesh.Color = new Color(227f / 255, 68f / 255, 56f / 255, 1f);
                }
                break;
            case MissionSeriesType.Combo_Mission:
                progressWrapper.gameObject.SetActive(true);
                // The task index is one past the number completed; at index 4, the counter reads
                // 3/10 and bars 0 to 2 are lit.
                unlockNumber.text = (GameGlobal.currentTaskIndex - 1) + "/" + 10;
                targetText.text = StaticData.textSettings.TARGET_TEXT + ": " + GamingLevelData.currentLevelData.needCombo;
                for (int i = 0; i < 10; i++)
                {
                    _bars[i].SetActive(i < GameGlobal.currentTaskIndex - 1);
                }
                break;
        }

        AnimationForCoroutine.GetPlusStringByTotal(description, 500);
    }
}
