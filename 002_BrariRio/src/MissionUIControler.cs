/*
 * Static hub between the mission screen parts: SelectMissionBySeries sets GameGlobal.currentTaskID
 * and broadcasts the chosen series, while CheckPower and StartFight only raise their events for
 * whoever subscribed.
 */
using UnityEngine;
using com.lantevan.mission;

public class MissionUIControler
{
    //change from mission ui
    public static event System.Action<MissionSeriesType> delegateOnMissionSelected;
    public static event System.Action delegateOnStartFight;
    public static event System.Action delegateOnCheckPower;

    public static void SelectMissionBySeries(MissionSeriesType series)
    {
        //change the current series
        if (TutorialsControler.GetCurrentStep() == 3)
        {
            // During tutorial step 3 the reward mission's ID is always used, though the requested
            // series is still broadcast.
            GameGlobal.currentTaskID =
                MissionData.GetMissionID(GameGlobal.currentRegion,
                    (byte) MissionSeriesType.Reward_Mission);
        }
        else
        {
            GameGlobal.currentTaskID =
                MissionData.GetMissionID(GameGlobal.currentRegion,
                    (byte) series);
            // Selecting a finished series that is already current switches to the reward mission;
            // that reward GetMissionID call may advance the reward rotation.
            if (NeedChangeMission(series))
            {
                series = MissionSeriesType.Reward_Mission;
                GameGlobal.currentTaskID =
                    MissionData.GetMissionID(GameGlobal.currentRegion, (byte) MissionSeriesType.Reward_Mission);
            }
        }
        if (delegateOnMissionSelected != null)
        {
            delegateOnMissionSelected(series);
        }
    }

    public static void CheckPower()
    {
        if (delegateOnCheckPower != null)
        {
            delegateOnCheckPower();
        }
    }

    public static void StartFight()
    {
        if (delegateOnStartFight != null)
        {
            delegateOnStartFight();
        }
    }

    /// <summary>
    /// True only when the series is finished in the current region and is also
    /// GameGlobal.currentSeries.
    /// </summary>
    private static bool NeedChangeMission(MissionSeriesType series)
    {
        return MissionData.CheckMissionFinished(GameGlobal.currentRegion,
                             (byte) series)
               && GameGlobal.currentSeries == series;
    }
}
