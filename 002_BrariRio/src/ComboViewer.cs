/*
 * Tracks kill combos and drives the combo display and the skill energy bar. ShowCombo counts a
 * hit, adds energy by combo tier and animates the counter. Update drains a 2-second window since
 * the last hit and starts the end animation once the window runs out or a combo mission's target
 * is reached. One instance is built from a prefab on the first GetInstance; OnDestroy clears it
 * along with the static best combo. EnergyConsume drains the bar and sets the static skill flag,
 * which blocks new hits until the drain ends.
 */
using System.Collections;
using UnityEngine;

public class ComboViewer : MonoBehaviour
{
    /// <summary>
    /// Combos shorter than this end without the reward banner.
    /// </summary>
    private const int comboBeginCount = 3;
    public GameObject[] killTextures;
    public GameObject[] killShadowTextures;
    public GameObject[] killBlackShadowTextures;

    public NativeTextSprite currComboText;

    public GameObject comboBottom;
    public NumberCreater comboNumberShadow;
    public NumberCreater comboNumber;
    public NumberCreater comboNumberOutline;
    public NumberCreater comboTotal;

    public GameObject comboReward;
    public GameObject comboRewardWhite;
    public GameObject comboUI;


    public Sprite comboBar;
    public GameObject comboBarBottom;

    public RectMesh energyBar;
    public RectMesh energyBarNext;
    public ParticleSystem comboCompleteParticle;

    public ParticleSystem comboAddParticle;

    public GameObject fullBarLight;

    private int _comboCount = 0;

    /// <summary>
    /// Energy gained per hit, indexed by _comboLevel 0 to 4.
    /// </summary>
    private float[] energyAdd = { 2f, 2.3f, 3f, 4f, 5f };
    /// <summary>
    /// Combo thresholds for levels 1 to 4. Example: combo 12 is at least 10 but below 30, so it is
    /// level 2 and adds 3 energy per hit.
    /// </summary>
    private int[] levelAmount = { 3, 10, 30, 50 };

    private float _lastComboTime = 0;
    private float _timeLeft = 1.5f;

    public const float comboDeltaTime = 2;
    private float _lastPlayTime = 0;
    private int _targetCombo = 0;

    /// <summary>
    /// Best combo this session, raised in CaculateCombo and ComboEndAnimation and reset to 0 only
    /// in OnDestroy.
    /// </summary>
    public static int maxComboCnt = 0;

    /// <summary>
    /// True while EnergyConsumeCor runs; ShowCombo ignores hits then, so no energy is added during
    /// a drain.
    /// </summary>
    public static bool duringSkillTime = false;

    private static ComboViewer _instance;

    /// <summary>
    /// Lazy singleton: when no instance exists it loads and instantiates the ComboEffect prefab,
    /// whose Awake also registers it.
    /// </summary>
    public static ComboViewer GetInstance()
    {
        if (_instance == null)
        {
            _instance = ((GameObject)Instantiate(PrefabAssetManager.Load("Local/Prefabs/Gaming/ComboEffect", typeof(GameObject)) as GameObject))
            .GetComponent<ComboViewer>();
        }
        return _instance;
    }

    void Awake()
    {
        transform.localScale = ConstantData.cameraScale;
        _instance = this;
        transform.position = new Vector3(0, 0, -90);
        // Both bars start with zero width, and the viewer stays hidden until the first ShowCombo.
        energyBar.Part = new Rect(0, 0, 0, 1);
        energyBarNext.Part = new Rect(0, 0, 0, 1);
        gameObject.SetActive(false);

        // Subscribed here and removed in OnDestroy, so the static event does not keep calling a
        // destroyed viewer.
        GamingUIControler.delegateOnFinishGame += HideEnergy;
        duringSkillTime = false;
    }

    // Use this for initialization
    void Start()
    {
        comboNumber.gameObject.SetActive(false);
        comboNumberOutline.gameObject.SetActive(false);
        comboNumberShadow.gameObject.SetActive(false);

        // The combo-mission target is read once, at Start.
        _targetCombo = GamingLevelData.currentLevelData.needCombo;

        _lastComboTime = Time.time;

        if (_needHideEnergy)
        {
            HideEnergy();
        }
        else
        {
            energyBar.gameObject.SetActive(true);
            energyBarNext.gameObject.SetActive(true);
        }
    }

    void HideEnergy()
    {
        energyBar.gameObject.SetActive(false);
        energyBarNext.gameObject.SetActive(false);
    }

    public void EnergyConsume(float t)
    {
        fullBarLight.SetActive(false);
        StartCoroutine(EnergyConsumeCor(t));
    }

    /// <summary>
    /// Drains the bar from full to empty over t seconds in 0.1 s steps. With t = 3, UpdateEnergy
    /// receives 1, 0.967 and so on, down to about 0.033, over 30 steps.
    /// </summary>
    private IEnumerator EnergyConsumeCor(float t)
    {
        duringSkillTime = true;
        energyBarNext.gameObject.SetActive(false);
        float leftTime = t;
        while (leftTime > 0)
        {
            UpdateEnergy(leftTime / t);
            yield return new WaitForSeconds(0.1f);
            leftTime -= 0.1f;
        }

        duringSkillTime = false;

        energyBarNext.gameObject.SetActive(true);
    }   

    /// <summary>
    /// Draws energyBar at percent minus the last hit's share and energyBarNext at the full percent,
    /// then AddEnergy grows energyBar to meet it. Example: percent 0.5 with share 0.03 starts at
    /// 0.47 and grows to 0.5. A percent below the share drops the share, so the width cannot go
    /// negative.
    /// </summary>
    private void UpdateEnergy(float percent)
    {
        if (percent < _currentAddPercent)
        {
            _currentAddPercent = 0;
        }
        energyBar.Part = new Rect(0, 0, percent - _currentAddPercent, 1);
        energyBarNext.Part = new Rect(0, 0, percent, 1);

        StartCoroutine(AddEnergy(percent - _currentAddPercent, _currentAddPercent));

        // Only a bar at exactly 1 is painted white.
        if (percent == 1)
        {
            energyBar.ApplyGradient(Color.white, Color.white);
        }
        else if (!duringSkillTime)
        {
            energyBarNext.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Grows the width from percent to percent + delta in 50 steps of 0.01 s, then sets the exact
    /// end width to absorb rounding. A delta of 0 skips the loop.
    /// </summary>
    private IEnumerator AddEnergy(float percent, float delta)
    {
        float dx = 0;
        while (delta > dx)
        {
            dx += delta / 50;
            yield return new WaitForSeconds(0.01f);
            energyBar.Part = new Rect(0, 0, percent + dx, 1);
        }

        energyBar.Part = new Rect(0, 0, percent + delta, 1);
    }

    bool _needHideEnergy
    {
        get
        {
            // Energy is hidden before tutorial step 4 and throughout combo missions.
            return TutorialsControler.GetCurrentStep() < 4 || GameGlobal.currentSeries == MissionSeriesType.Combo_Mission;
        }
    }

    /// <summary>
    /// Counts one hit: raises the best combo if needed, restarts the window, updates the mission
    /// counter, picks the tier and energy for the new count, and refreshes the energy bar when it
    /// is shown.
    /// </summary>
    private void CaculateCombo(GunCategory type)
    {
        _timeLeft = 1.5f;
        _comboCount++;

        if (_comboCount >= maxComboCnt)
        {
            maxComboCnt = _comboCount;
        }
        currComboText.text = "" + _comboCount;
        _lastComboTime = Time.time;


        CaculateCurrCombo(_comboCount);


        float energyAdd = GetEnergyAddRate(_comboCount);
        if (!_needHideEnergy)
        {
            if (!duringSkillTime)
            {
                // No energy is added while a skill drain is running.
                SkillsControler.energyAmount += energyAdd;
            }
            {
                UpdateEnergy(((float)SkillsControler.energyAmount) / (float)SkillsControler.FullEnergy);
            }
        }
    }

    /// <summary>
    /// Below 3 hits the bar is hidden. From 3 the bar shows and the counter animates, and from 10
    /// the number backing also fades in.
    /// </summary>
    private void PlayComboAnimation()
    {

        if (_comboCount >= levelAmount[0])
        {
            comboBar.gameObject.SetActive(true);
            comboBarBottom.SetActive(true);
            if (_comboCount >= levelAmount[1])
            {
                StartCoroutine(AnimationForCoroutine.RectMeshFadeIn(comboBottom.transform, 0, 1, 0));
            }

            StartCoroutine(ShowAnimation());
        }
        else
        {
            comboBar.gameObject.SetActive(false);
            comboBarBottom.SetActive(false);
        }
    }

    /// <summary>
    /// Only in combo missions: after one second, moves the total counter to a fixed position (144,
    /// 215), bursts the completion particles and hides the counter.
    /// </summary>
    private IEnumerator ShowComboFinish()
    {
        Log.Warn("Show finish");
        if (GameGlobal.currentSeries == MissionSeriesType.Combo_Mission)
        {
            yield return new WaitForSeconds(1);
            comboTotal.gameObject.SetActive(true);
            comboTotal.transform.parent = transform;
            iTween.MoveTo(comboTotal.gameObject, iTween.Hash("x", 144, "y", 215, "z", -300, "time", 0.5f, "easetype", iTween.EaseType.easeInCirc));
            iTween.ScaleTo(comboTotal.gameObject, iTween.Hash("scale", new Vector3(0.7f, 0.7f, 1), "time", 0.5f));
            yield return new WaitForSeconds(0.5f);
            comboCompleteParticle.gameObject.SetActive(true);
            comboCompleteParticle.Play();
            comboTotal.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Resets the tier colours and records the best combo. In a combo mission still short of its
    /// target, the mission counter counts back to 0. Combos of at least 3 then play the reward
    /// banner if it isn't already showing; shorter combos just clear the count.
    /// </summary>
    private IEnumerator ComboEndAnimation()
    {
        _comboLevel = 0;
        SetNumberColor();

        if (_comboCount >= maxComboCnt)
        {
            maxComboCnt = _comboCount;
        }
        if (GameGlobal.currentSeries == MissionSeriesType.Combo_Mission)
        {
            if (maxComboCnt < _targetCombo)
            {
                CaculateCurrCombo(0);
            }
        }


        if (_comboCount >= comboBeginCount)
        {
            // The banner's active state keeps a second end animation from replaying it while one
            // is still showing.
            if (!comboReward.activeSelf)
            {
                comboReward.gameObject.SetActive(true);

                StartCoroutine(AnimationForCoroutine.RectMeshFadeOut(comboBottom.transform, 0.2f, 1, 0));
                StartCoroutine(AnimationForCoroutine.RectMeshFadeOut(comboNumber.transform, 0.2f, 1, 0));
                StartCoroutine(AnimationForCoroutine.RectMeshFadeOut(comboNumberOutline.transform, 0.2f, 1, 0));
                StartCoroutine(AnimationForCoroutine.RectMeshFadeOut(comboNumberShadow.transform, 0.2f, 1, 0));
                comboBar.gameObject.SetActive(false);
                comboBarBottom.SetActive(false);

                SoundManager.GetInstance().Play("combo_end", 1f);
                // The banner slides in from x = -700 to 0, holds for 0.5 s, then exits to 700.
                comboReward.transform.localPosition = new Vector3(-700, 50, 0);

                comboTotal.ShowValue(_comboCount);
                _comboCount = 0;
                iTween.MoveTo(comboReward, iTween.Hash("x", 0, "time", 0.1f, "easetype", iTween.EaseType.easeOutBack));
                yield return new WaitForSeconds(0.1f);
                StartCoroutine(AnimationForCoroutine.RectMeshFadeOut(comboRewardWhite.transform, 0.05f, 1, 0));
                BackgroundController.ShakeSmall();
                // 闪动
                yield return new WaitForSeconds(0.5f);
                // If the game has ended meanwhile, the banner stays on screen.
                if (GameFlag.isGameOver == false)
                {
                    iTween.MoveTo(comboReward, iTween.Hash("x", 700, "time", 0.3f, "easetype", iTween.EaseType.easeOutBack));
                    SoundManager.GetInstance().Play("move_1", 1f);
                    StartCoroutine(AnimationForCoroutine.RectMeshFadeIn(comboRewardWhite.transform, 0.05f, 0, 1));
                }

                // Shows the finish effect once the best combo has reached the level's target.
                if (maxComboCnt >= _targetCombo)
                {
                    StartCoroutine(ShowComboFinish());
                }
                

                yield return new WaitForSeconds(1.2f);
                if (GameFlag.isGameOver == false)
                {
                    comboReward.SetActive(false);
                }
                // The count was already cleared before the first yield; a newer combo may be running now.
                yield break;
                
            }

        }

        _comboCount = 0;
    }

    /// <summary>
    /// Lights the kill labels below the current tier (level 2 shows the first two), refreshes the
    /// three number layers, flashes them white and pops them with a short scale bounce. After 0.2 s
    /// it applies the tier colours.
    /// </summary>
    private IEnumerator ShowAnimation()
    {
        for (int i = 0; i < 4; i++)
        {
            killTextures[i].SetActive(i < _comboLevel);
            killShadowTextures[i].SetActive(i < _comboLevel);
            killBlackShadowTextures[i].SetActive(i < _comboLevel);
        }

        comboNumber.ShowValue(_comboCount);
        comboNumberOutline.ShowValue(_comboCount);
        comboNumberShadow.ShowValue(_comboCount);
        comboNumber.SetColor(Color.white, Color.white);
        comboNumberOutline.SetColor(Color.white, Color.white);
        comboBar.meshWrapper.isColorGradual = false;
        comboBar.meshWrapper.Color = Color.white;

        StartCoroutine(AnimationForCoroutine.JumpScale(comboNumber.gameObject, 1, 1.1f, 0.1f));
        StartCoroutine(AnimationForCoroutine.JumpScale(comboBottom, 1, 1.1f, 0.1f));
        StartCoroutine(AnimationForCoroutine.JumpScale(comboNumberOutline.gameObject, 1, 1.1f, 0.1f));
        StartCoroutine(AnimationForCoroutine.JumpScale(comboNumberShadow.gameObject, 1, 1.2f, 0.1f));
        comboAddParticle.gameObject.SetActive(true);
        comboAddParticle.Emit(2);

        _lastPlayTime = Time.time;

        yield return new WaitForSeconds(0.2f);

        SetNumberColor();

        yield return 0;
    }

    /// <summary>
    /// Entry point for each hit. Hits are ignored during a skill drain. Activates the viewer
    /// because Awake hides it.
    /// </summary>
    public void ShowCombo(GunCategory type)
    {
        if (duringSkillTime)
        {
            return;
        }
        gameObject.SetActive(true);
        CaculateCombo(type);
        PlayComboAnimation();
    }

    void Update()
    {
        // The remaining window is clamped at 0. The combo bar shows it as a fraction of 2 s, so
        // 0.5 s after a hit the bar is 75% full.
        _timeLeft = comboDeltaTime - (Time.time - _lastComboTime);

        if (_timeLeft < 0)
        {
            _timeLeft = 0;
        }

        comboBar.meshWrapper.Part = new Rect(0, 0, _timeLeft / comboDeltaTime, 1);
        // Ends the combo when the 2 s window has passed, or as soon as a combo mission's target
        // count is reached.
        if (Time.time - _lastComboTime > comboDeltaTime || comboMissionComplete())
        {
            StartCoroutine(ComboEndAnimation());
        }
    }

    private bool comboMissionComplete() 
    {
        return GameGlobal.currentSeries == MissionSeriesType.Combo_Mission && _comboCount >= _targetCombo;
    }

    private int _comboLevel;

    /// <summary>
    /// Picks a two-colour gradient and an outline colour by tier; tiers 0 and 1 share one palette
    /// and anything past 4 falls back to white. The gradient is applied to the number, to the combo
    /// bar reversed, and to the energy bar, which stays white once full.
    /// </summary>
    void SetNumberColor()
    {
        Color[] colors;
        Color outlineColor;

        switch (_comboLevel)
        {
            case 0:
            case 1:
                colors = new Color[] { new Color(245.0f / 255, 230.0f / 255, 24.0f / 255, 1),
                                       new Color(177.0f / 255, 242.0f / 255, 36.0f / 255, 1) };
                outlineColor = new Color(23.0f / 255, 115.0f / 255, 30.0f / 255, 0.75f);
                break;
            case 2:
                colors = new Color[] { new Color(224.0f / 255, 220.0f / 255, 0, 1),
                                       new Color(255.0f / 255, 128.0f / 255, 0, 1) };
                outlineColor = new Color(142.0f / 255, 50.0f / 255, 9.0f / 255, 0.75f);
                break;
            case 3:
                colors = new Color[] { new Color(245.0f / 255, 139.0f / 255, 2.0f / 255, 1),
                                       new Color(206.0f / 255, 37.0f / 255, 26.0f / 255, 1) };
                outlineColor = new Color(216.0f / 255, 51.0f / 255, 24.0f / 255, 0.75f);
                break;
            case 4:
                colors = new Color[] { new Color(207.0f / 255, 28.0f / 255, 16.0f / 255, 1),
                                       new Color(114.0f / 255, 7.0f / 255, 0, 1) };
                outlineColor = new Color(1f, 1f, 1f, 0.75f);
                break;
            default:
                colors = new Color[] { new Color(1f, 1f, 1, 1),
                                       new Color(1f, 1f, 1, 1) };
                outlineColor = new Color(1f, 0, 0, 0);
                break;
        }

        comboBar.meshWrapper.gradientDirection = GradientDirection.Horizontal;
        comboBar.meshWrapper.isColorGradual = true;

        comboNumber.SetColor(colors[0], colors[1]);
        comboNumberOutline.SetColor(outlineColor);
        comboNumberShadow.SetColor(new Color(0, 0, 0, 0.6f));

        float percent = ((float)SkillsControler.energyAmount) / (float)SkillsControler.FullEnergy;
        energyBar.gradientDirection = GradientDirection.Horizontal;
        energyBar.isColorGradual = true;

        if (percent >= 1)
        {
            energyBar.ApplyGradient(Color.white, Color.white);
        }
        else
        {
            
            energyBar.ApplyGradient(colors[0], colors[1]);
        }

        comboBar.meshWrapper.ApplyGradient(colors[1], colors[0]);

    }

    private float _currentAddPercent = 0;

    /// <summary>
    /// Sets _comboLevel from the thresholds, stores this hit's energy as a share of FullEnergy for
    /// the bar animation, and returns the energy to add.
    /// </summary>
    private float GetEnergyAddRate(int combo) 
    {

        if (combo < levelAmount[0])
        {
            _comboLevel = 0;
        }
        else if (combo < levelAmount[1])
        {
            _comboLevel = 1;
        }
        else if (combo < levelAmount[2])
        {
            _comboLevel = 2;
        }
        else if (combo < levelAmount[3])
        {
            _comboLevel = 3;
        }
        else
        {
            _comboLevel = 4;
        }

        // Example: at level 2 with a FullEnergy of 100 the share is 3 / 100 = 0.03.
        _currentAddPercent = energyAdd[_comboLevel] / (float)SkillsControler.FullEnergy;
        return energyAdd[_comboLevel];
    }

    /// <summary>
    /// Last value shown on the mission counter; once it reaches needCombo the counter stops
    /// changing.
    /// </summary>
    private int _lastCombo = 0;

    /// <summary>
    /// Updates the mission counter. A count of 0 counts down from the last shown value over 0.5 s;
    /// any other count is shown with a quick 1.2x pulse. Reaching needCombo turns the text green
    /// and freezes later updates.
    /// </summary>
    void CaculateCurrCombo(int count) 
    {
        int needCombo = GamingLevelData.currentLevelData.needCombo;
        if (_lastCombo >= needCombo)
        {
            return;
        }

        if (count == 0)
        {
            StartCoroutine(AnimationForCoroutine.RoutineValueAnimation(_lastCombo, 0, 0.5f, delegate(float current)
            {
                currComboText.text = ((int)current) + "";
            }));

        }
        else
        {
            currComboText.text = count + "";
            iTween.ScaleTo(currComboText.gameObject, iTween.Hash("scale", 1.2f, "time", 0.1f));
            iTween.ScaleTo(currComboText.gameObject, iTween.Hash("scale", 1f, "delay", 0.1f, "time", 0.1f));
        }

        if (count >= needCombo)
        {
            currComboText.textMesh.Color = Color.green;
        }

        _lastCombo = count;
    }

    /// <summary>
    /// Clears the static state so a later viewer starts with a best combo of 0 and GetInstance
    /// builds a fresh one.
    /// </summary>
    void OnDestroy()
    {
        GamingUIControler.delegateOnFinishGame -= HideEnergy;

        maxComboCnt = 0;
        _instance = null;
    }
}
