using System.Collections.Generic;
using com.lantevan.logon;
using com.lantevan.shop;

/// <summary>
/// The player's daily tasks and gifts, the battle counters the tasks grow by, the running
/// activity's bonuses and the help page addresses.
/// </summary>
public class NoticeAndActivityData
{
    public static List<DailyTask> dailyTaskList = new List<DailyTask>();
    public static List<GiftItem> giftList = new List<GiftItem>();

    // Counted during a battle, added to the tasks when it ends and cleared by ResetTaskData.
    public static int killZombieTotalAmount;
    /// <summary>
    /// Kills indexed by BeAttackType.
    /// </summary>
    public static int[] killZombieAmountByGun = new int[4];
    public static int putDeviceAmount;

    // Activity bonuses; 1 while no activity runs.
    public static float wpCostPercent = 1f;
    public static float damageAddPercent = 1f;
    public static float coinsRatePercent = 1f;
    public static float materialRatePercent = 1f;

    // A help page is baseUrl + "/" + language folder + page; the notices page has no folder.
    public static string baseUrl = "http://server.example:57777/help";
    public static string noticesUrl = "/notices.html";
    public static string helpUrl = "/help.html";
    public static string deviceUrl = "/device.html";
    public static string missionUrl = "/mission.html";
    public static string shopUrl = "/shop.html";
    public static string weaponUrl = "/weapon.html";
    public static string gachaUrl = "/gacha.html";
    public static string titleUrl = "/title.html";

    // Target of a CostValue task: what is spent.
    private const int COST_WAR_POINTS = 1;
    private const int COST_DEVICES = 2;

    /// <summary>
    /// Takes the server's count for a task.
    /// </summary>
    public static void RefreshTaskByID(short TaskID, int CurrValue)
    {
        foreach (var task in dailyTaskList)
        {
            if (task.TaskID == TaskID)
            {
                task.CurrentValue = CurrValue;
            }
        }
    }

    public static void RefreshTaskByAddOne(TaskType type)
    {
        AddProgress(unit => unit.Type == type, 1);
    }

    /// <summary>
    /// index is a TaskType value: 3 counts a won mission.
    /// </summary>
    public static void UpdateTaskByIndex(int index)
    {
        RefreshTaskByAddOne((TaskType)index);
    }

    /// <summary>
    /// A kill task with gun type 0 counts every kill, otherwise the kills of that BeAttackType.
    /// </summary>
    public static void UpdateDailyTaskKill()
    {
        AddProgress(unit => unit.Type == TaskType.Kill && unit.GunType == 0, killZombieTotalAmount);
        for (var i = 1; i < killZombieAmountByGun.Length; i++)
        {
            AddProgress(unit => unit.Type == TaskType.Kill && unit.GunType == i, killZombieAmountByGun[i]);
        }
    }

    public static void UpdateDeviceCost()
    {
        AddProgress(unit => unit.Type == TaskType.CostValue && unit.Target == COST_DEVICES, putDeviceAmount);
    }

    public static void UpdateWpCost(int cost)
    {
        AddProgress(unit => unit.Type == TaskType.CostValue && unit.Target == COST_WAR_POINTS, cost);
    }

    public static void ResetTaskData()
    {
        killZombieTotalAmount = 0;
        killZombieAmountByGun = new int[4];
        putDeviceAmount = 0;
    }

    /// <summary>
    /// True when a task has reached its target and is not claimed yet.
    /// </summary>
    public static bool CheckTaskFinished()
    {
        foreach (var task in dailyTaskList)
        {
            if (!task.HasClaimed && task.CurrentValue >= DailyTaskData.GetDailyTaskData(task.TaskID).TargetValue)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// DAILYTASK_DES_ARRAY holds, in order: any kill, war points spent, devices placed, then the
    /// remaining task types by value, then kills by BeAttackType from 1; {0} is the target value.
    /// </summary>
    public static string GetTaskDesById(DailyTaskUnit unit)
    {
        var index = (int)unit.Type;
        if (unit.Type == TaskType.Kill)
        {
            index = unit.GunType == 0 ? 0 : 5 + unit.GunType;
        }
        else if (unit.Type == TaskType.CostValue)
        {
            index = unit.Target;
        }
        return string.Format(StaticData.textSettings.DAILYTASK_DES_ARRAY[index], unit.TargetValue);
    }

    /// <summary>
    /// Adds amount to every unclaimed task whose row matches and reports each step to the server,
    /// whose answer comes back through RefreshTaskByID.
    /// </summary>
    private static void AddProgress(System.Predicate<DailyTaskUnit> matches, int amount)
    {
        if (amount == 0)
        {
            return;
        }
        foreach (var task in dailyTaskList)
        {
            if (!task.HasClaimed && matches(DailyTaskData.GetDailyTaskData(task.TaskID)))
            {
                task.CurrentValue += amount;
                NetworkCenter.SubmitDailyTask(task.TaskID, amount);
            }
        }
    }
}
