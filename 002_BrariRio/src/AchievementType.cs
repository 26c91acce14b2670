using UnityEngine;



/// <summary>
/// Values run 1 to 11 with no gaps and are used as stored ids, so add new entries at the end and
/// never reorder.
/// </summary>
public enum AchievementType
{
    /// <summary>
    /// 杀死僵尸
    /// </summary>
    KillZombie = 1,

    /// <summary>
    /// 通过火焰杀死
    /// </summary>
    KillZombieByFlame = 2,

    /// <summary>
    /// 杀死飞行物
    /// </summary>
    KillZombieFly = 3,

    /// <summary>
    /// 通过激光杀死
    /// </summary>
    KillZombieByLaser = 4,

    /// <summary>
    /// 升级枪支
    /// </summary>
    UpgradeWeapon = 5,

    /// <summary>
    /// 技能释放次数
    /// </summary>
    SkillCount = 6,

    /// <summary>
    /// 放置设备
    /// </summary>
    PutDevice = 7,

    /// <summary>
    /// 杀死僵尸狗
    /// </summary>
    KillZombieDog =8 ,

    /// <summary>
    /// 杀死牛仔僵尸
    /// </summary>
    KillZombieCowBoy = 9 ,

    /// <summary>
    /// 杀死海盗僵尸
    /// </summary>
    KillZombiePirate = 10,

    /// <summary>
    /// 完成连击任务
    /// </summary>
    FinishComboMission = 11,
}
