/*
 * Mission series codes 1 to 6, matching the global MissionSeriesType values, plus three
 * UpdateWPType kinds numbered 1 to 3.
 */
namespace com.lantevan.mission
{
    public enum MissionSeriesType
    {
        KeyMission = 1,
        BossMission = 2,
        ChallengeMission = 3,
        RewardMission = 4,
        EndlessMission = 5,
        ActivityMission = 6,
    }

    public enum UpdateWPType
    {
        FullWP = 1,
        UpdateWP = 2,
        AddWPFree = 3,
    }
}
