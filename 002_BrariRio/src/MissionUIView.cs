/*
 * Runs the mission selection screen. It builds five region map pages and region bar cells and
 * keeps the region label and name in step with the slide list. It gates the start button on the
 * raid count, the asset download and the static checkType that PowerTipsUI.CheckPower sets, before
 * a battle begins. When shown it registers tutorial prompts, and on the check-power event it
 * leaves for the weapon screen with the gun the current level needs.
 */
using com.lantevan.mission;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MissionUIView : MonoBehaviour
{
    /// <summary>
    /// Set by PowerTipsUI.CheckPower; any value other than Ok makes the start button open the
    /// confirm window instead of starting the battle.
    /// </summary>
    public static NeedCheckType checkType = NeedCheckType.Ok;
    public TouchableObject goButton;

    public GameObject bossTips;

    public SlideList mapSlideList;
    public GameObject mapListWrapper;
    public GameObject mapPrefab;

    public StageInfo info;

    public GameObject regionBarWrapper;
    public GameObject regionBar;
    public GameObject selectedRegionBar;

    public NativeTextSprite regionName;
    public NativeTextSprite selectedRegionText;

    public CheckPowerWindow confirmWindow;

    List<MissionPointManager> _maps = new List<MissionPointManager>();
    List<GameObject> _regionCells = new List<GameObject>();


    private void Awake()
    {
        
        // Paired with the removal in OnDestroy, since the event is static.
        MissionUIControler.delegateOnCheckPower += GoToCheckPower;
        goButton.SetClickEvent(
            delegate()
                {
                    // Reward missions need a raid attempt left; without one, only a tip is shown.
                    if (GameGlobal.currentSeries == MissionSeriesType.Reward_Mission && PlayerPrefControler.raidMissionCount <= 0)
                    {
                        ConfirmWindow.GetInstance().ShowConfirmWindow(StaticData.textSettings.RAID_MISSION_TIPS);
                        return;
                    }
                    // A boss mission with assetVersion 0 opens the download window instead of
                    // starting.
                    if (GameGlobal.currentSeries == MissionSeriesType.Boss_Mission &&
                        PlayerPrefControler.assetVersion == 0)
                    {
                        DownloadWindow.GetInstance().Show(false);
                    }
                    else if (GameGlobal.currentSeries == MissionSeriesType.Combo_Mission && !CheckGunRegionOK())
                    {
                        return;
                    }
                    else if (checkType != NeedCheckType.Ok)
                    {
                        // A failed power check opens the confirm window rather than starting the
                        // fight.
                        confirmWindow.Show();
                    }
                    else
                    {
                        SoundManager.GetInstance().Play("mission_start");
                        GameGlobal.BeginNewBattle();
                    }
                });
        InitialMaps();

        goButton.transform.FindChild("Text").GetComponent<NativeTextSprite>().text = StaticData.textSettings.START_TEXT;
    }

    private bool CheckGunRegionOK()
    {
        return true;
    }

    private int GetGunInCurrentRegion(bool isMain)
    {
        foreach (var gunId in UserInformation.gunList.Keys)
        {
            if (gunId / 10000 == GameGlobal.currentRegion)
            {
                if (gunId % 10000 / 1000 == 1 && isMain)
                {
                    return gunId;
                }
                if (gunId % 10000 / 1000 == 2 && isMain == false)
                {
                    return gunId;
                }
            }
        }

        if (isMain)
        {
            return GameGlobal.currentRegion * 10000 + 1101;
        }
        else
        {
            switch (GameGlobal.currentRegion)
            {
                case 10:
                    return 102201;
                case 11:
                    return 112201;
                case 12:
                    return 112202;
                case 13:
                    return 132201;
                case 14:
                    return 132202;
                default:
                    return 102201;
            }
        }
    }

    IEnumerator ShowTutorial()
    {
        // Registers the prompts, then yields one frame.
        ShowRewardTutorial();
        yield return 0;
    }

    void ShowRewardTutorial()
    {
        // Step 1 is moved to 2 so that the reward prompt sequence can begin.
        if (TutorialsControler.GetCurrentStep() == 1)
        {
            TutorialsControler.SetStep(2);
        }
        // Registers small prompts for steps 2 to 5 on the first page (region 10). Steps 2 and 4
        // point at a mission icon and then, through their callbacks, at the first power icon;
        // steps 3 and 5 point at the start button.
        TutorialsControler.ShowSmallTutorial(2, 0,
            PersonType.COMMANDER,
            _maps[0].missions[3].rectangle,
            delegate
                {
                    TutorialsControler.ShowSmallTutorial(2, 1,
                        PersonType.COMMANDER,
                        info.GetComponent<PowerTipsUI>().powerIcons[0].rectangle,
                        null);
                });

        TutorialsControler.ShowSmallTutorial(3, 1,
            PersonType.COMMANDER, goButton.rectangle);

        TutorialsControler.ShowSmallTutorial(4, 0,
            PersonType.COMMANDER,
            _maps[0].missions[0].rectangle,
            delegate
                {
                    TutorialsControler.ShowSmallTutorial(4, 1,
                        PersonType.COMMANDER,
                        info.GetComponent<PowerTipsUI>().powerIcons[0].rectangle);
                });

        TutorialsControler.ShowSmallTutorial(5, 0,
            PersonType.COMMANDER,
            goButton.rectangle);
    }

    private void InitialMaps()
    {
        for (var i = 0; i < MissionData.REGION_AMOUNT; i++)
        {
            // Page i shows region i + 10 and sits 930 units to the right of the previous page,
            // e.g. region 12 at x = 1860.
            GameObject map = Instantiate(mapPrefab) as GameObject;
            map.transform.parent = mapListWrapper.transform;

            map.transform.localPosition = new Vector3(930 * i, 0, -5);

            _maps.Add(map.GetComponent<MissionPointManager>());
            map.GetComponent<MissionPointManager>().Initial(i + 10);

            GameObject regionCell = Instantiate(regionBar) as GameObject;
            regionCell.transform.parent = regionBarWrapper.transform;
            // Cells sit 60 units apart, from x = -150 for region 10 to x = 90 for region 14.
            regionCell.transform.localPosition =
                new Vector3(60 * (i - 2.5f), 0f, 0f);

            _regionCells.Add(regionCell);
        }
        // The slide list opens on the page of the current region.
        mapSlideList.Initial(MissionData.REGION_AMOUNT, GameGlobal.currentRegion - 10);

        mapSlideList.delegateOnChange = (index) =>
                                            {
                                                // The task ID uses the new page's region (index +
                                                // 10) and the current series; the lines after this
                                                // read GameGlobal.currentRegion.
                                                GameGlobal.currentTaskID =
                        MissionData.GetMissionID((byte) (index + 10),
                                                 (byte) GameGlobal.currentSeries);

                                                selectedRegionBar.transform.position =
                        _regionCells[GameGlobal.currentRegion - 10].transform.position + new Vector3(0, 0, -0.1f);

                                                // Displays a 1-based number, e.g. region 10 as 1.
                                                selectedRegionText.text =
                                                    StaticData.textSettings.REGION + " " + (GameGlobal.currentRegion - 9);

                                                regionName.text =
                                                    MissionData.GetRegionName(GameGlobal.currentRegion);

                                                // The last two digits of the unlocked key ID are
                                                // its index; under 4 the key series is forced.
                                                if (MissionData.GetUnlockedKeyIDByRegion(
                                                    GameGlobal.currentRegion)%100 < 4) // No currentMission
                                                {
                                                    MissionUIControler.SelectMissionBySeries (
                                                       MissionSeriesType.Key_Mission);
                                                }
                                                else
                                                {
                                                    MissionUIControler.SelectMissionBySeries (
                                                       GameGlobal.currentSeries);
                                                }
                                            };
        // Applies the same bar, label and name update as the page change handler, for the starting
        // region.
        selectedRegionBar.transform.position =
                        _regionCells[GameGlobal.currentRegion - 10].transform.position + new Vector3(0, 0, -0.1f);

        selectedRegionText.text = StaticData.textSettings.REGION + " " + (GameGlobal.currentRegion - 9);

        regionName.text =
            MissionData.GetRegionName(GameGlobal.currentRegion);
    }

    public void Show()
    {
        // The object is activated before StartCoroutine, which Unity does not run on an inactive
        // object; reselecting the current series refreshes the icons.
        gameObject.SetActive(true);

        MissionUIControler.SelectMissionBySeries(GameGlobal.currentSeries);
        StartCoroutine(ShowTutorial());
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    public void SelectMission(MissionSeriesType series)
    {
        // Resets the start button to its normal shader and shows it, then hides it again behind
        // the boss tip while series 1 of the current region is unfinished.
        info.Refresh();

        ShaderAssetManager.ChangeSpriteShader(goButton.sprite,
          ShaderName.UnlitTransparentVertexColor);

        goButton.gameObject.SetActive(true);
        bossTips.SetActive(false);

        if (series == MissionSeriesType.Boss_Mission
            && !MissionData.CheckMissionFinished(GameGlobal.currentRegion, 1))
        {
            bossTips.SetActive(true);
            goButton.gameObject.SetActive(false);
        }
    }

    void GoToCheckPower()
    {
        // Reads the gun type the current level needs; the weapon screen opens on the side given by
        // that gun's position and selects the gun.
        LevelBaseData cur_level = GamingLevelData.currentLevelData;
        int neededGunId = cur_level.gunType;

        GunBaseData neededGunData = GunDataSettings.GetGunData(neededGunId);

        GunListControl.needListAnimation = false;

        HomeUIController.HideMissionUI();
        HomeUIController.ShowWeaponUI(neededGunData.position == 1);
        HomeUIController.SelectGun((GunType) neededGunId);
        // The upgrade item is offered only for an owned gun; needUpgradePro is then reset to -1 so
        // that a later visit does not reuse it.
        if (UserInformation.gunList.ContainsKey(neededGunId))
        {
            HomeUIController.ShowWeaponUpgradeItem(PowerTipsUI.needUpgradePro);
        }
        PowerTipsUI.needUpgradePro = -1;
    }

    void OnDestroy()
    {
        MissionUIControler.delegateOnCheckPower -= GoToCheckPower;
    }

}
