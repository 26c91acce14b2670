/*
 * Builds one region page of the mission map. Initial sets the region's background and then either
 * locks the page or shows which of the four mission icons are open and which are finished. The
 * page also listens to the static mission-selected event: it enlarges the chosen icon and, on the
 * current region's page only, moves the selection animation onto it. Icons are indexed by series
 * number minus one.
 */
using UnityEngine;
using com.lantevan.mission;

public class MissionPointManager : MonoBehaviour
{
    public TextureRegion[] maps;

    public GameObject selectedAnimation;

    //order by Mission Type
    public MissionIcon[] missions;

    public Sprite map;

    public GameObject keyZombieImage;

    public GameObject lockBg;

    /// <summary>
    /// Thresholds compared against the region's series 1 UnlockIndex; an icon appears only once
    /// that index is strictly greater.
    /// </summary>
    int ComboUnlockIndex = 3;
    int RewardUnlockIndex = 1;
    int BossUnlockIndex = 15;

    private int _regionIndex;

    private void Awake()
    {
        MissionUIControler.delegateOnMissionSelected +=
            new System.Action<MissionSeriesType>(SelectMission);
        SelectMission(GameGlobal.currentSeries);
    }

    public void Initial(int region)
    {
        _regionIndex = region;

        // Regions are numbered from 10, so region 12 uses maps[2].
        map.SetImageRegion(maps[region - MissionData.COMBO_MISSION_COUNT]);
        missions[0].GetComponent<KeyMissionIconView>().SetRegion(region);

        // Regions above unlockRegion show the lock background and hide every icon.
        if (MissionData.unlockRegion >= _regionIndex)
        {
            lockBg.SetActive(false);

            foreach (var mission in missions)
            {
                mission.touchableObject.isTouchAble = true;
            }

            CheckMissionState();
        }
        else
        {
            lockBg.SetActive(true);
            foreach (var mission in missions)
            {
                mission.gameObject.SetActive(false);
            }
        }
    }

    void CheckMissionOpen()
    {

        // E.g. index 16 shows all three extra icons; index 4 shows missions[2] and missions[3] but
        // not missions[1]; index 1 shows none of them.
        var index = MissionData.GetUnlockedKeyIDByRegion(_regionIndex) % 100;

        if (index <= BossUnlockIndex)
        {
            missions[1].gameObject.SetActive(false);
        }
        else
        {
            missions[1].gameObject.SetActive(true);
        }

        if (index <= ComboUnlockIndex)
        {
            missions[2].gameObject.SetActive(false);
        }
        else
        {
            missions[2].gameObject.SetActive(true);
        }

        if (index <= RewardUnlockIndex)
        {
            missions[3].gameObject.SetActive(false);
        }
        else
        {
            missions[3].gameObject.SetActive(true);
        }
    }

    void CheckMissionState()
    {

        CheckMissionOpen();

        // Needs at least four icons. A finished series gets its finish mark and loses touch input,
        // and its icon sprite, if any, turns grey.
        for (int i = 0; i < 4; i++)
        {
            int temp = i;
            if (MissionData.CheckMissionFinished(_regionIndex, temp + 1))
            {
                missions[temp].finishIcon.SetActive(true);
                missions[temp].touchableObject.isTouchAble = false;
                if (missions[temp].icon != null)
                {
                    ShaderAssetManager.ChangeSpriteShader(missions[temp].icon,
                        ShaderName.GreyScale);
                }
            }
        }
    }

    void SelectMission(MissionSeriesType type)
    {
        for (int i = 0; i < 4; i++)
        {
            missions[i].transform.localScale = Vector3.one;
        }

        // Relies on series numbers 1 to 4 matching icon positions 0 to 3.
        missions[(int)type - 1].transform.localScale = new Vector3(1.1f, 1.1f, 1);

        if (type == MissionSeriesType.Key_Mission)
        {
            missions[0].GetComponent<KeyMissionIconView>().SetState(true);
        }
        else
        {
            missions[0].GetComponent<KeyMissionIconView>().SetState(false);
            keyZombieImage.transform.localScale = Vector3.one;
        }

        if (_regionIndex == GameGlobal.currentRegion)
        {
            // Only the page of the currently selected region carries the selection animation,
            // which is reparented under the chosen icon.
            selectedAnimation.transform.parent = missions[(int)type - 1].transform;
            selectedAnimation.transform.localPosition = new Vector3(0, 0, -0.5f);
            selectedAnimation.transform.localScale = Vector3.one;
        }
    }

    void OnDestroy()
    {
        MissionUIControler.delegateOnMissionSelected -=
            new System.Action<MissionSeriesType>(SelectMission);
    }

}
