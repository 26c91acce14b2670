/*
 * Drives one mission icon on a region map. A tap reports the icon's series to MissionUIControler,
 * and the shared delegateOnMissionSelected broadcast tells every icon which series is selected.
 * The selected icon plays its GAF animation and hides its shadow, while the others go back to
 * idle. It subscribes in Awake and unsubscribes in OnDestroy because the event is static.
 */
using UnityEngine;
using GAF.Core;

public class MissionIcon : BaseMonoBehaviour
{
    /// <summary>
    /// Null whenever no GAF creator is assigned, so every animation step below checks it first.
    /// </summary>
    private GAFMovieClip _gafClip
    {
        get
        {
            if (gaf != null)
                return gaf.clip;
            else
                return null;
        }
    }
    private Sprite _image;
    public Sprite image
    {
        get
        {
            if (_image == null)
            {
                _image = transform.Find("Image").GetComponent<Sprite>();
            }
            return _image;
        }
    }

    private GameObject _shadow;
    private bool _isGrey;
    public MissionSeriesType type;

    public Sprite icon;

    public ZEOGAFCreator gaf;
    public GameObject finishIcon;

    private void Awake()
    {
        MissionUIControler.delegateOnMissionSelected +=
            new System.Action<MissionSeriesType>(SelectMission);

        _shadow = transform.Find("Shadow").gameObject;
        // Pressing resets the icon to normal scale.
        touchableObject.SetDownEvent((TouchWrapper w) =>
        {
            gameObject.transform.localScale = Vector3.one;
            return true;
        });

        touchableObject.SetClickEvent(
            (TouchWrapper w) =>
            {
                SoundManager.GetInstance().Play("select_task");
                MissionUIControler.SelectMissionBySeries(type);
            }
            );
        if (_gafClip != null)
        {
            if (type == MissionSeriesType.Combo_Mission || type == MissionSeriesType.Reward_Mission)
            {
                // Combo and reward icons chain their animations: after one pass of "open" ends,
                // they switch to looping "click".
                _gafClip.delegateOneLoopEnd = (obj) =>
                {
                    if (obj == "open")
                    {
                        _gafClip.setSequence("click", true);
                    }
                };
            }
            _gafClip.settings.wrapMode = GAFWrapMode.Loop;
        }
    }

    private void SelectMission(MissionSeriesType missionType)
    {
        // The shadow stays on for every icon except the one whose type is selected.
        if (_shadow != null)
            _shadow.SetActive(missionType != type);
        if (_gafClip == null)
            return;
        if (missionType == type)
        {
            if (missionType == MissionSeriesType.Boss_Mission)
            {
                _gafClip.setSequence("click", true);
            }
            else if (missionType == MissionSeriesType.Reward_Mission)
            {
                // The reward icon opens only while raid attempts remain; a selected key icon
                // changes no animation.
                if (PlayerPrefControler.raidMissionCount > 0)
                {
                    _gafClip.setSequence("open", true);
                }
            }
            else if (missionType == MissionSeriesType.Combo_Mission)
            {
                _gafClip.setSequence("open", true);
            }
        }
        else
        {
            _gafClip.setSequence("idle", true);
        }
    }

    void OnDestroy()
    {
        MissionUIControler.delegateOnMissionSelected -=
            new System.Action<MissionSeriesType>(SelectMission);
    }
}
