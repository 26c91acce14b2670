/*
 * Shows the end-of-battle result window and pays out its rewards. A caller invokes FinishBattle
 * when the battle ends. It reports progress counters, computes the hit rate and sends the finish
 * request. Before sending, it runs InitialData, which works out the task, combo and hit-rate coin
 * amounts and credits coins (and diamonds on a won combo mission), and then ShowUIAnimation, which
 * starts the ShowReward coroutine. ShowReward slides the rows in and runs one CountText counter
 * per row, waiting on the shared showTextEndCount until all three finish. It then reveals the
 * total and ends in ShowTutorial, which re-enables the buttons. Awake only wires the two buttons
 * and the static labels, so it needs no battle data.
 */
using System.Collections;
using com.lantevan.mission;
using UnityEngine;

public class GameFinishView : BaseMonoBehaviour
{
    /// <summary>
    /// Divisor in the combo reward, ceil(maxCombo * 0.2 * missionReward / 200); with a mission
    /// reward of 1000, each combo step is worth exactly one coin.
    /// </summary>
    private const int ComboCoefficient = 200;

    public LevelUpUI levelUpUI;
    public GameObject winParticle;
    public GameObject winParticleSmall;
    public GameObject mainWrapper;
    public TextureRegion[] titleTexs = new TextureRegion[2];
    public TextureRegion[] taskTexs = new TextureRegion[2];
    public TouchableObject nextButton;
    public TouchableObject homeButton;
    public GameObject nextPress;
    public GameObject homePress;
    public GameObject windowBg;

    public NativeTextSprite taskCoins;
    /// <summary>
    /// _taskCoinsValue, _comboCoinsValue and _hitRateCoinsValue hold the final amounts set in
    /// InitialData; their labels start at 0 and CountText animates them up to these values.
    /// </summary>
    private int _taskCoinsValue;
    public NativeTextSprite comboCoins;
    private int _comboCoinsValue;

    public NativeTextSprite comboCount;
    public NativeTextSprite hitRate;
    public NativeTextSprite hitRateCoins;
    private int _hitRateCoinsValue;
    public NativeTextSprite totalCoins;

    public Sprite titleIcon;
    public Sprite taskIcon;

    public GameObject hitRateWrapper;
    public GameObject comboWrapper;
    public GameObject taskWrapper;

    public GameObject coinsWrapper;
    public NativeTextSprite diamondsReward;

    private bool _isWin = true;
    /// <summary>
    /// Starting value only; InitialData replaces it with the current level's reward before any
    /// payout reads it.
    /// </summary>
    private int _missionReward = 1000;
    private int _hitRate;
    private int _maxCombo;

    private void Awake()
    {
        transform.localScale = ConstantData.cameraScale;
        touchableObject.SetDownEvent(() => true);
        // Both buttons load the Home scene and differ only in which UIViewState they store in
        // HomeUIController.homeState first: Mission for next, Home for home.
        nextButton.SetClickEvent(() =>
        {
            SoundManager.GetInstance().Play("button");
            HomeUIController.homeState = UIViewState.Mission;
            LoadingView.LoadLevelAsync(SceneType.Home);
        });
        homeButton.SetClickEvent(() =>
        {
            SoundManager.GetInstance().Play("button");
            HomeUIController.homeState = UIViewState.Home;
            LoadingView.LoadLevelAsync(SceneType.Home);
        });
        // Pressed look: the down handlers show the press overlay and drop the Icon and Text
        // children to 0.6 alpha, and the up handlers hide it and restore full alpha; each button
        // must have children named exactly Icon and Text.
        homeButton.SetDownEvent(obj =>
        {
            homePress.SetActive(true);
            ColorChange.ChangeSpriteAlpha(homeButton.transform.Find("Icon").GetComponent<RectMesh>(), 0.6f);
            ColorChange.ChangeTextAlpha(homeButton.transform.Find("Text").GetComponent<TextMeshWrapper>(), 0.6f);
        });
        homeButton.SetUpEvent(obj =>
        {
            homePress.SetActive(false);
            ColorChange.ChangeSpriteAlpha(homeButton.transform.Find("Icon").GetComponent<RectMesh>(), 1f);
            ColorChange.ChangeTextAlpha(homeButton.transform.Find("Text").GetComponent<TextMeshWrapper>(), 1f);
        });
        nextButton.SetDownEvent(obj =>
        {
            nextPress.SetActive(true);
            ColorChange.ChangeSpriteAlpha(nextButton.transform.Find("Icon").GetComponent<RectMesh>(), 0.6f);
            ColorChange.ChangeTextAlpha(nextButton.transform.Find("Text").GetComponent<TextMeshWrapper>(), 0.6f);
        });
        nextButton.SetUpEvent(obj =>
        {
            nextPress.SetActive(false);
            ColorChange.ChangeSpriteAlpha(nextButton.transform.Find("Icon").GetComponent<RectMesh>(), 1f);
            ColorChange.ChangeTextAlpha(nextButton.transform.Find("Text").GetComponent<TextMeshWrapper>(), 1f);
        });
        homeButton.transform.Find("Text").GetComponent<NativeTextSprite>().text = StaticData.textSettings.HOME_BUTTON;
        nextButton.transform.Find("Text").GetComponent<NativeTextSprite>().text = StaticData.textSettings.NEXT_BUTTON;

        hitRateWrapper.transform.Find("Text").GetComponent<NativeTextSprite>().text = StaticData.textSettings.HIT_RATE;
        taskWrapper.transform.Find("Text").GetComponent<NativeTextSprite>().text = StaticData.textSettings.TASK_REWARD;
        comboWrapper.transform.Find("Text").GetComponent<NativeTextSprite>().text = StaticData.textSettings.COMBO_REWARD;
    }

    /// <summary>
    /// Reads GameGlobal's kill, bullet and miss counters and ComboViewer.maxComboCnt, so it must be
    /// called after they are final; it also locks the top bar back button, which stays locked until
    /// ShowTutorial unlocks it.
    /// </summary>
    public void FinishBattle(bool isWin)
    {
        NoticeAndActivityData.UpdateDailyTaskKill();
        NoticeAndActivityData.UpdateDeviceCost();
        if (isWin)
        {
            NoticeAndActivityData.UpdateTaskByIndex(3);
        }
        SoundManager.GetInstance().StopLoop();
        TopBarView.instance.settingController.backButton.isTouchAble = false;
        HomeUIController.SetBackVisiable(true);
        _isWin = isWin;
        // Index 0 picks the win textures and 1 the lose ones, so titleTexs and taskTexs need at
        // least two entries each.
        int index = _isWin ? 0 : 1;
        taskIcon.SetImageRegion(taskTexs[index]);
        titleIcon.SetImageRegion(titleTexs[index]);

        _maxCombo = ComboViewer.maxComboCnt;

        // Zero bullets would divide by zero, so the rate is forced to 0; otherwise it is the
        // truncated percentage of shots that hit, e.g. 40 bullets with 10 misses gives 100 - 25 =
        // 75.
        if (GameGlobal.bulletAmount == 0)
        {
            _hitRate = 0;
        }
        else
        {
            _hitRate = (int)(100.0f - 100.0f * GameGlobal.missAmount / GameGlobal.bulletAmount);
        }
        FinishRequestData data = new FinishRequestData();

        data.ZombieKills = GameGlobal.killZombieAmount;
        data.ComboCount = _maxCombo;
        data.DeviceCostList = new System.Collections.Generic.Dictionary<int, int>();
        data.GainSpecialResource = 0;
        data.HitRate = (byte)_hitRate;
        data.UltraSkillCount = 0;
        // Checksum is the sum of the four counters modulo 256, using the byte-cast hit rate: 120
        // kills, combo 30, hit rate 75 and 0 ultra skills give 225; 300 kills with the same rest
        // give 405 % 256 = 149.
        data.CheckSum = (byte)((data.ZombieKills + data.ComboCount + data.HitRate + data.UltraSkillCount) % 256);
        // InitialData must run before ShowUIAnimation because ShowReward animates the values it
        // computes; the request goes out last, after coins are already credited locally.
        InitialData();
        ShowUIAnimation();
        NetworkCenter.RequestWinBattle(GameGlobal.currentTaskID, _isWin, data);
    }

    private void InitialData()
    {
        _missionReward = GamingLevelData.currentLevelData.reward;

        if (_isWin)
        {
            if (GameGlobal.currentSeries == MissionSeriesType.Combo_Mission)
            {
                UserInformation.AddAchievement(AchievementType.FinishComboMission, 1);
            }
        }

        GamingUIControler.FinishGame();

        //Hit Rate part
        hitRate.text = _hitRate + "%";
        // Coin labels are set to 0 here and counted up later by CountText.
        hitRateCoins.text = 0 + string.Empty;
        int baseValue = _missionReward;

        // Boss missions base the hit-rate bonus on a fixed 500 instead of the level reward.
        if (GameGlobal.currentSeries == MissionSeriesType.Boss_Mission)
        {
            baseValue = 500;
        }
        // Tier from GetHitRateReward over 5, times 5%, times the base: hit rate 75 is tier 2, so
        // 2/5 * 0.05 * 1000 = 20 coins; tier 5 gives 50 on a 1000 base, or 25 on a boss mission.
        _hitRateCoinsValue = (int)((GetHitRateReward(_hitRate) / 5.0f) * 0.05f * baseValue);

        //Combo part
        comboCount.text = _maxCombo + string.Empty;
        comboCoins.text = 0 + string.Empty;
        // Rounded up, so any combo above zero earns at least one coin: combo 7 with reward 300
        // gives 7 * 0.2 * 300 / 200 = 2.1, paid as 3. Unlike the hit-rate bonus, this always uses
        // the level reward, boss or not.
        _comboCoinsValue = (int)Mathf.Ceil((_maxCombo * 0.2f * _missionReward) / ComboCoefficient);

        //Task part
        taskCoins.text = 0 + string.Empty;
        // A win pays the full mission reward as task coins and fills the diamond label from
        // COMBO_MISSION_REWARD at index currentRegion - 10; a loss shows 0 and pays no task coins.
        if (_isWin)
        {
            diamondsReward.text = MissionData.COMBO_MISSION_REWARD[GameGlobal.currentRegion - 10] + string.Empty;
            _taskCoinsValue = _missionReward;
        }
        else
        {
            diamondsReward.text = "0";
            _taskCoinsValue = 0;
        }


        // Diamonds are credited and shown only for combo missions, and only on a win, by parsing
        // back the label text just set; the coins group sits at x -160 while the diamond label is
        // visible and at 0 otherwise.
        if (GameGlobal.currentSeries == MissionSeriesType.Combo_Mission)
        {
            if (_isWin)
            {
                UserInformation.diamond += int.Parse(diamondsReward.text);
            }

            diamondsReward.gameObject.SetActive(true);
            coinsWrapper.transform.localPosition = new Vector3(-160, -111, -1);
        }
        else
        {
            diamondsReward.gameObject.SetActive(false);
            coinsWrapper.transform.localPosition = new Vector3(0, -111, -1);
        }

        // Coins reach the player here, before any animation plays, and a loss still earns the
        // combo and hit-rate coins.
        int totalValue = _taskCoinsValue + _hitRateCoinsValue + _comboCoinsValue;
        totalCoins.text = totalValue.ToString();
        UserInformation.coins += totalValue;
    }

    private void ShowUIAnimation()
    {
        gameObject.SetActive(true);
        // Alpha starts at 0 so the mask's FadeInAnimation in ShowReward begins from transparent.
        gameObject.GetComponent<Mask>().ResetAlpha(0);

        if (_isWin)
        {
            SoundManager.GetInstance().Play("success");

            // On a key mission whose task index is a multiple of 5, including 0, needRated is set
            // to 1.
            if (GameGlobal.currentTaskIndex % 5 == 0 &&
                GameGlobal.currentSeries == MissionSeriesType.Key_Mission)
            {
                PlayerPrefControler.needRated = 1;
            }

            MissionData.AddUnlockedAfterFinish();
        }
        else
        {
            SoundManager.GetInstance().Play("hero_dead");
            SoundManager.GetInstance().Play("fail");

        }
        StartCoroutine(ShowReward());
    }

    /// <summary>
    /// Staged reveal: fade in, title effect, mask fade, window and buttons sliding in, then the
    /// task, combo and hit-rate rows, each sliding for 0.25 s before its counter starts, so the
    /// counters overlap. The tweens pass ignoretimescale, but WaitForSeconds uses scaled time, so
    /// this coroutine only advances while Time.timeScale is above zero.
    /// </summary>
    private IEnumerator ShowReward()
    {
        StartCoroutine(AnimationForCoroutine.RectMeshFadeIn(mainWrapper.transform, 0.5f, 0.1f));
        if (_isWin)
        {
            StartCoroutine(AnimationForCoroutine.StarFlashIn(titleIcon.gameObject, 4, 0.5f));
            yield return new WaitForSeconds(0.5f);
            SoundManager.GetInstance().Play("mission_complete");
            winParticle.SetActive(true);
            yield return new WaitForSeconds(1f);
        }
        else
        {
            StartCoroutine(AnimationForCoroutine.RectMeshFadeIn(titleIcon.transform, 0.5f, 0));
        }

        gameObject.GetComponent<Mask>().FadeInAnimation(0.5f, 0, 0.7f);
        yield return new WaitForSeconds(0.5f);
        windowBg.SetActive(true);
        homeButton.gameObject.SetActive(true);
        nextButton.gameObject.SetActive(true);
        iTween.MoveFrom(windowBg, iTween.Hash("y", 300, "time", 0.5f, "ignoretimescale", true));
        // Buttons are visible but untouchable during the reveal; ShowTutorial, or the loss branch
        // below, turns them back on.
        homeButton.isTouchAble = false;
        nextButton.isTouchAble = false;

        TopBarView.instance.Show(true);
        iTween.MoveFrom(homeButton.gameObject,
            iTween.Hash("y", -300, "time", 0.5f, "ignoretimescale", true));
        iTween.MoveFrom(nextButton.gameObject,
            iTween.Hash("y", -300, "time", 0.5f, "ignoretimescale", true));
        yield return new WaitForSeconds(0.5f);

        //Show the task part
        taskWrapper.SetActive(true);
        iTween.MoveFrom(taskWrapper, iTween.Hash("x", 300, "time", 0.25f, "ignoretimescale", true));
        yield return new WaitForSeconds(0.25f);
        StartCoroutine(CountText(taskCoins, _taskCoinsValue));

        //Show the combo part
        comboWrapper.SetActive(true);
        iTween.MoveFrom(comboWrapper, iTween.Hash("x", 300, "time", 0.25f, "ignoretimescale", true));
        yield return new WaitForSeconds(0.25f);
        StartCoroutine(CountText(comboCoins, _comboCoinsValue));

        //Show the hit rate part
        hitRateWrapper.SetActive(true);
        iTween.MoveFrom(hitRateWrapper, iTween.Hash("x", 300, "time", 0.25f, "ignoretimescale", true));
        yield return new WaitForSeconds(0.25f);
        StartCoroutine(CountText(hitRateCoins, _hitRateCoinsValue));

        //Show the total part
        while (showTextEndCount != 3)
        {
            yield return true;
        }

        coinsWrapper.SetActive(true);

        if (_isWin)
        {
            iTween.ScaleFrom(coinsWrapper,
                iTween.Hash("scale", new Vector3(3, 3, 3), "easetype", iTween.EaseType.linear, "time", 0.1f,
                    "ignoretimescale", true));
            yield return new WaitForSeconds(0.1f);


            // The small particle is moved under the coins group, at local x 160 on combo missions
            // and at the group origin otherwise.
            winParticleSmall.transform.parent = coinsWrapper.transform;
            if (GameGlobal.currentSeries == MissionSeriesType.Combo_Mission)
            {
                winParticleSmall.transform.localPosition = new Vector3(160, 0, 0);
            }
            else
            {
                winParticleSmall.transform.localPosition = Vector3.zero;
            }
            winParticleSmall.SetActive(true);
            SoundManager.GetInstance().Play("level_up");

            // ShowExpAddAnimation returns whether a level-up happens. If it does, its callback
            // plays the level-up animation with the reward from the level data at
            // UserInformation.level - 1, then calls ShowTutorial. If not, ShowTutorial runs right
            // away. Either way the buttons stay locked until ShowTutorial runs.
            bool levelUp = TopBarView.instance.ShowExpAddAnimation(
                () => {
                    var userLevelData = PlayerLevelData.GetUserLevelData(UserInformation.level - 1);
                    int expAmount = userLevelData.reward;
                    StartCoroutine(levelUpUI.LevelUpAnimation(
                          expAmount, () => { ShowTutorial();
                    }));
                });
            if (!levelUp)
            {
                ShowTutorial();    
            }
        }
        else
        {
            StartCoroutine(AnimationForCoroutine.RectMeshFadeIn(coinsWrapper.transform, 0.5f, 0));
            ShowTutorial();
            homeButton.isTouchAble = true;
            nextButton.isTouchAble = true;
        }
    }

    /// <summary>
    /// Final step of the reveal for both outcomes: may open the starter pack, re-enables the back,
    /// home and next buttons, then requests the tutorial hints anchored on the buttons.
    /// </summary>
    private void ShowTutorial()
    {
        // Starter pack opens on key missions when the unlocked key ID is 100104 after a win or
        // 100103 after a loss. Otherwise, from tutorial step 6 on, a loss opens it with a 1-in-3
        // chance, since Random.Range with int bounds returns 0, 1 or 2.
        if ((MissionData.GetUnlockedKeyID() == 100104 && _isWin) ||
            (MissionData.GetUnlockedKeyID() == 100103 && !_isWin))
        {
            if (GameGlobal.currentSeries == MissionSeriesType.Key_Mission)
            {
                TopBarView.instance.starterPackButton.SetActive(true);
                StarterPackControl.Show();
            }

        }
        else if (TutorialsControler.GetCurrentStep() >= 6 && !_isWin && Random.Range(0, 3) == 0)
        {
            StarterPackControl.Show();
        }

        TopBarView.instance.settingController.backButton.isTouchAble = true;
        homeButton.isTouchAble = true;
        nextButton.isTouchAble = true;

        TutorialsControler.ShowSmallTutorial(1, 2, PersonType.COMMANDER, nextButton.rectangle, () =>
        {
            TutorialsControler.NextStep();
        });
        TutorialsControler.ShowSmallTutorial(5, 3, PersonType.COMMANDER, nextButton.rectangle,
            () =>
            {
                TutorialsControler.NextStep();
            });

        // The home-button hint is requested only for task 100106, and its callback is empty, so it
        // does not advance the tutorial step.
        if (GameGlobal.currentTaskID == 100106)
        {
            TutorialsControler.ShowSmallTutorial(6, 0, PersonType.COMMANDER, homeButton.rectangle, () =>
            {
            });
        }
        if (GameGlobal.currentSeries == MissionSeriesType.Reward_Mission)
        {
            TutorialsControler.ShowSmallTutorial(3, 3, PersonType.COMMANDER, nextButton.rectangle,
            () =>
            {
                TutorialsControler.NextStep();
            });
        }
    }

    private void OnDestroy()
    {
    }

    /// <summary>
    /// Completion counter for the three CountText runs; ShowReward waits for it to reach 3.
    /// </summary>
    private int showTextEndCount = 0;

    /// <summary>
    /// Counts up in 50 steps of targetValue / 50 (integer division) with 0.01 s waits, then writes
    /// the exact target. For 120 it steps by 2 to 100, then jumps to 120; any target below 50 shows
    /// 0 until the final set.
    /// </summary>
    private IEnumerator CountText(NativeTextSprite textSprite, int targetValue)
    {
        int count = 0;
        int value = 0;
        SoundManager.GetInstance().PlayLoop("number_change");
        while (count < 50)
        {

            count++;

            value += targetValue / 50;
            if (value >= targetValue)
            {
                value = targetValue;
            }
            textSprite.text = value + string.Empty;

            yield return new WaitForSeconds(0.01f);
        }

        SoundManager.GetInstance().StopLoop();
        textSprite.text = targetValue + string.Empty;
        showTextEndCount++;
    }

    /// <summary>
    /// Tiers: below 50 is 1, 50 to 79 is 2, 80 to 89 is 3, 90 to 94 is 4, 95 and above is 5.
    /// </summary>
    private float GetHitRateReward(float rate)
    {
        if (rate < 50)
        {
            return 1;
        }
        else if (rate < 80)
        {
            return 2;
        }
        else if (rate < 90)
        {
            return 3;
        }
        else if (rate < 95)
        {
            return 4;
        }
        else
        {
            return 5;
        }
    }
}
