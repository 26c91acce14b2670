/*
 * Drives a battle screen from preparation to result. Awake hooks static delegates for pause, start
 * and revive; OnDestroy removes them and resets global game data. Start shows the prepare panel,
 * and for boss missions it requests the start after 0.1 s; StartGame then brings in the hero and
 * the fight panel. Update watches global flags: a win or a failure calls FinishGame, and a life
 * loss opens a paid revive prompt with time stopped. Once _isGameOver is set, the next frame
 * pauses the music and disables the gun.
 */
using UnityEngine;

public class GamingUIManager : MonoBehaviour
{
    public TouchableObject testButton;
    public Hero hero;
    public GameFinishView gameFinishUI;
    public GameObject fightUI;
    public GameObject prepareUI;
    public GameObject comboUI;
    public NativeTextSprite comboTarget;

    /// <summary>
    /// Set by FinishGame. _stoped makes the shutdown in Update run once per game over, and Revive
    /// clears both flags.
    /// </summary>
    bool _isGameOver = false;
    public static int saveAmount;
    public static int timeLeft;
    public static int protectAmount;

    private PauseMenuView _pauseWindow;
    private bool _stoped;
    /// <summary>
    /// Keeps the revive prompt from reopening every frame while it is showing.
    /// </summary>
    private bool _reviveShow = false;

    // Use this for initialization
    void Awake()
    {
        TouchManager.SetMultiTouch(true);
        _pauseWindow = GetComponent<PauseMenuView>();
        BackController.showPauseWindow += ShowPause;

        _isGameOver = false;
        // The test button is shown only when GameGlobal.isTest is set, and it ends the game as a
        // win.
        testButton.SetClickEvent(() => { FinishGame(true); GameFlag.gameWin = true; });
       
        GameGlobal.ResetGamingData();
        GamingUIControler.delegateAfterRevive += Revive;
        GamingUIControler.delegateOnStartGame += StartGame;

        TopBarView.instance.transform.position = new Vector3(0, 230, -300);

      
    }

    void Start()
    {
        if (GameGlobal.isTest)
        {
            testButton.gameObject.SetActive(true);
        }

        prepareUI.SetActive(true);
        prepareUI.transform.localScale = ConstantData.cameraScale;

        // CheckStartGame starts only boss missions by itself.
        Invoke("CheckStartGame", 0.1f);

        ShowTutorial();

    }

    void StartGame()
    {
        ComboViewer.GetInstance().gameObject.SetActive(true);

        if (GameGlobal.currentSeries == MissionSeriesType.Combo_Mission)
        {
            comboUI.SetActive(true);
            comboTarget.text = "连击目标：      /" + GamingLevelData.currentLevelData.needCombo;
        }
        else
        {
            comboUI.SetActive(false);
        }
        GameFlag.hasStart = true;

        hero.gameObject.SetActive(true);
        // The hero starts at y -350 and eases up by 128 over 0.7 s, ending at -222.
        hero.transform.localPosition = new Vector3(0, -350, -210);
        iTween.MoveBy(hero.gameObject, iTween.Hash("y", 128, "easetype", iTween.EaseType.easeOutCubic, "time", 0.7f));
        fightUI.SetActive(true);
        fightUI.transform.localScale = ConstantData.cameraScale;
        prepareUI.SetActive(false);

        foreach (Obstacle item in MapData.instance.obstacles)
        {
            // Obstacles stop taking touches once the fight begins.
            item.touchableObject.isTouchAble = false;
        }
       
        Debug.Log("Start game" + GameGlobal.currentTaskID);
    }

    void CheckStartGame()
    {
        if (GameGlobal.currentSeries == MissionSeriesType.Boss_Mission)
        {
            GamingUIControler.StartGame();
        }
    }

    void ShowTutorial()
    {

    }

    public void Revive()
    {
        _reviveShow = false;
        TipsWordsView.GetInstance().Show(StaticData.textSettings.REVIVE_OK_TEXT, TipsColor.White);
        _isGameOver = false;
        _stoped = false;
        TouchManager.SetMultiTouch(true);

        hero.currentGun.gameObject.SetActive(true);

        MusicManager.GetInstance().audio.Play();

        hero.Revive();
    }

    // Update is called once per frame
    void Update()
    {
        // Nothing is checked until the zombie system reports that it is creating zombies.
        if (!ZombieSystemManager.instance.isZombieCreateing)
        {
            return;
        }

        if (_isGameOver && !_stoped)
        {
            _stoped = true;
            MusicManager.GetInstance().audio.Pause();
            hero.currentGun.StopFire();
            hero.currentGun.gameObject.SetActive(false);
            GuideMask.GetInstance().Hide();
            TouchManager.SetMultiTouch(false);
            return;
        }

        if (GameFlag.gameWin && !_isGameOver)
        {
            FinishGame(true);
        }
        if (GameFlag.gameOverByLife && !_isGameOver && !_reviveShow)
        {
            _reviveShow = true;
            SoundManager.GetInstance().Pause();
            // A time scale of 0 freezes play while the prompt is open; reviveFailed sets it back
            // to 1.
            Time.timeScale = 0.0f;
            ConfirmWindow.GetInstance().ShowOptionalWindow(StaticData.textSettings.REVIVE_TEXT, StaticData.textSettings.TIPS_TITLE, (() =>
            {
                // Buying calls IAPHelper.Pay with 7 and a callback that runs reviveFailed;
                // cancelling runs reviveFailed directly.
                IAPHelper.Pay(7,  () =>
                    {
                        reviveFailed();
                    });
           
            }), () =>
            {
                reviveFailed();


            });
            ConfirmWindow.GetInstance().SetOkButtonText(StaticData.textSettings.BUTTON_BUY);
        }

        if (GameGlobal.currentSeries == MissionSeriesType.Combo_Mission && !_isGameOver)
        {
            // A combo mission fails when the best combo is below the level's target once
            // GameFlag.GameOverByNum returns true.
            if (ComboViewer.maxComboCnt < GamingLevelData.currentLevelData.needCombo && GameFlag.GameOverByNum())
            {
                GameFlag.gameFailed = true;
                FinishGame(false);
            }
        }
    }

    public void reviveFailed()
    {
        SoundManager.GetInstance().Resume();
        Time.timeScale = 1;
        GameFlag.gameFailed = true;
        FinishGame(false);
        _reviveShow = false;
    }

    void FinishGame(bool isWin)
    {
        DataAnalysis.FinishBattle(isWin);
        SoundManager.GetInstance().StopLoop();
        fightUI.SetActive(false);
        // Setting this lets the next Update run the shutdown branch.
        _isGameOver = true;
        gameFinishUI.FinishBattle(isWin);

        // Progress is saved through NetworkCenter at the end of every battle, win or lose.
        NetworkCenter.SaveData(true);
    }

    void ShowPause()
    {
        _pauseWindow.ShowPause();
    }

    void OnDestroy()
    {
        // These delegates are static, so they are removed here to stop them calling this destroyed
        // manager.
        BackController.showPauseWindow -= ShowPause;
        TouchManager.SetMultiTouch(false);
        NoticeAndActivityData.ResetTaskData();
        GameGlobal.SetTimeScale(true);
        GamingUIControler.delegateAfterRevive -= Revive;
        MapData.instance = null;
        GamingUIControler.delegateOnStartGame -= StartGame;
        GameGlobal.mapEditor = null;
        GameGlobal.ResetGamingData();
    }


}
