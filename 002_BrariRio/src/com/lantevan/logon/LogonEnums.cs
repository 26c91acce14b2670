/*
 * Codes for activity bonuses, account binding and task kinds; BindType starts at 0, with Facebook
 * as 0 where LogonType uses 1, and the other two enums start at 1.
 */
namespace com.lantevan.logon
{
    public enum ActivityType
    {
        DoubleAttack = 1,
        DoubleExp = 2,
        DoubleCoins = 3,
    }

    public enum BindType
    {
        Facebook = 0,
        GooglePlus = 1,
        Amazon = 2,
    }

    public enum TaskType
    {
        Kill = 1,
        CostValue = 2,
        CompleteMission = 3,
        Offerwall = 4,
        WatchVideo = 5,
    }
}
