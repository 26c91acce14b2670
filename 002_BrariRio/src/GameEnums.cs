/*
 * Shared enums for camps, cells, devices, guns, missions, scenes, UI and zombies, plus two static
 * classes whose constants are typed from CampType and Zombie. Several enums add alias members
 * equal to an earlier member's value; aliases compare equal and cannot both be case labels in one
 * switch. Where numbering starts above 0, a default-initialised field holds no named member.
 */
using System;

public enum BeAttackType
{
    Normal = 0,
    Flame = 1,
    Hurl = 2,
    Laser = 3,
}

public enum CampType
{
    friend = 0,
    Neutral = 1,
    Enemy = 2,
    /// <summary>
    /// Hero equals friend, 0, so a check against either name matches the same value.
    /// </summary>
    Hero = friend,
}

public enum CellStatus
{
    Empty = 0,
    Friend = 1,
    Neutral = 2,
    Enemy = 3,
    Building = 4,
    Trap = 5,
    /// <summary>
    /// Using equals Friend, 1, so a cell marked Using cannot be told apart from a Friend cell.
    /// </summary>
    Using = Friend,
}

public enum DefenceType
{
    light = 0,
    middle = 1,
    heavy = 2,
}

public enum DeviceProperty
{
    Hit_Points = 0,
    Damage = 1,
    Fire_Rate = 2,
    Effect = 3,
    Max_Amount = 4,
    /// <summary>
    /// Max_HP is another name for Hit_Points, value 0.
    /// </summary>
    Max_HP = Hit_Points,
}

/// <summary>
/// Numbering starts at 1, None is 20, and two further members sit at 201 and 203. Ztrap (5) and
/// ZTrap (10) differ only in case and are distinct values.
/// </summary>
public enum DevicesType
{
    Rampart = 1,
    Cannon = 2,
    Inferno = 3,
    Scorpion = 4,
    Ztrap = 5,
    Mine = 6,
    DartTower = 7,
    SloMo = 8,
    Decoy = 9,
    ZTrap = 10,
    Sniper = 11,
    FireTrap = 12,
    Missiles = 13,
    PsyBeacon = 14,
    HAARP = 15,
    EMPT = 16,
    CommCentre = 17,
    Fan = 18,
    Tank = 19,
    None = 20,
    IceObstacle = 201,
    MetalChip = 203,
    // DevicePropertyInfo's names for devices 2 to 5 (the device screens show devices 1 to 5).
    Tripwires = Cannon,
    Ward = Inferno,
    Turret = Scorpion,
    /// <summary>
    /// MachineGunner equals Ztrap, 5, not ZTrap, 10.
    /// </summary>
    MachineGunner = Ztrap,
}

public enum GAFAssetType
{
    Zombie = 0,
    ZombieOther = 1,
    Boss = 2,
}

/// <summary>
/// Values start at 1000, so default(GiftType), 0, names no member.
/// </summary>
public enum GiftType
{
    Normal = 1000,
    Small = 1001,
    Unnormal = 1002,
    blue = 1003,
}

public enum GoodsType
{
    Package = 0,
    Coins = 1,
    Diamonds = 2,
    Entrance = 3,
}

/// <summary>
/// Starts at 1; GunFamily in com.lantevan.gun gives the same kinds one lower, e.g. Flame_Gun 2
/// against flameGun 1.
/// </summary>
public enum GunCategory
{
    Machine_Gun = 1,
    Flame_Gun = 2,
    Ground_Gun = 3,
    Laser_Gun = 4,
}

/// <summary>
/// Both, 2, is its own value and not Coins | Diamonds, since this is not a Flags enum.
/// </summary>
public enum GunCostType
{
    Coins = 0,
    Diamonds = 1,
    Both = 2,
}

public enum GunPosition
{
    Main = 1,
    Second = 2,
}

/// <summary>
/// Category, 5, has no counterpart in GunPropertyName, which stops at Range = 4.
/// </summary>
public enum GunProperty
{
    Damage = 0,
    Fire_Rate = 1,
    Reload = 2,
    ClipSize = 3,
    Range = 4,
    Category = 5,
}

/// <summary>
/// Values are fixed six-digit codes, not 0-based indexes, so casting a list position to GunType
/// does not land on a member.
/// </summary>
public enum GunType
{
    Betrayer = 101101,
    AK47 = 101102,
    Vulcan = 102201,
    FN_SCAR = 111101,
    Nemesis = 111102,
    Vortex = 112201,
    EVSCRTR = 112202,
    Marauder = 112401,
    M16 = 121101,
    Wyvern = 121102,
    Pulsar = 122401,
    Severance = 131101,
    Avenger = 131102,
    Hellfire = 132201,
    DragonX = 132202,
    Cyclops = 132401,
    Eagle = 141101,
    Salvation = 141102,
    Hydra = 142401,
}

public enum HurtSource
{
    Gun = 0,
    Others = 1,
}

public enum LogonType
{
    guset = 0,
    facebook = 1,
    google = 2,
    amazon = 3,
}

public enum LogonWindow
{
    chooseLogon = 0,
    inputName = 1,
    chooseHeroType = 2,
}

/// <summary>
/// Same values 1 to 6 as com.lantevan.mission.MissionSeriesType, where 3 is named ChallengeMission;
/// the two are separate types and need a cast to convert.
/// </summary>
public enum MissionSeriesType
{
    Key_Mission = 1,
    Boss_Mission = 2,
    Combo_Mission = 3,
    Reward_Mission = 4,
    EndlessMission = 5,
    ActivityMission = 6,
}

public enum NeedCheckType
{
    Ok = 0,
    Buy = 1,
    Upgrade = 2,
    Equip = 3,
}

/// <summary>
/// Compared with Obstacle.type: fault obstacles (the player's own) take no flame or laser damage,
/// and bullets fly over road ones (the neutral ground trap).
/// </summary>
public static class ObstacleType
{
    /// <summary>
    /// fault equals CampType.friend, 0, and so also equals CampType.Hero.
    /// </summary>
    public const CampType fault = CampType.friend;
    /// <summary>
    /// road equals CampType.Neutral, 1.
    /// </summary>
    public const CampType road = CampType.Neutral;
}

public enum PageState
{
    Home = 0,
    Mission = 1,
}

public enum PersonType
{
    COMMANDER = 0,
    SCIENTIST = 1,
    SHOPGIRL = 2,
    SERGEANT = 3,
    CASINOGIRL = 4,
}

public enum ResourceType
{
    USA = 1,
    Russia = 2,
    Halloween = 3,
}

public enum SceneType
{
    BootStrap = 0,
    Home = 1,
    Battle = 2,
}

public enum SceneUI
{
    HomeUI = 0,
    BattleUI = 1,
}

public enum ShaderName
{
    UnlitTransparentVertexColor = 0,
    GreyScale = 1,
    TransColorZGreater = 2,
    GreyZGreater = 3,
    ColorAddZGreater = 4,
    UnlitTransparentVertexColorAdd = 5,
    ClipMaskAlpha = 6,
}

public enum SpriteFitType
{
    CenterFit = 0,
    MinEdgeFit = 1,
    MaxEdgeFit = 2,
}

public enum TextureType
{
    TextureMap = 0,
    UICommon = 1,
    TextureGun = 2,
    TextureDevice = 3,
    TextureZombie = 4,
}

public enum TipsColor
{
    White = 0,
    Red = 1,
    Golden = 2,
}

public enum TutorialsType
{
    TextOnly = 1,
    ButtonClick = 2,
}

public enum UIViewState
{
    Home = 0,
    Mission = 1,
    Weapon = 2,
    Device = 3,
    LogonReward = 4,
    Achievement = 5,
    DailyTask = 6,
    Email = 7,
    Shop = 8,
    ShopSecond = 9,
}

public enum URLType
{
    NoticeUrl = 0,
    HelpUrl = 1,
    WeaponUrl = 2,
    GachaUrl = 3,
    ShopUrl = 4,
    DeviceUrl = 5,
    MissionUrl = 6,
    TitleUrl = 7,
}

/// <summary>
/// None is 4, not 0, so a default-initialised WeatherType is FogSand.
/// </summary>
public enum WeatherType
{
    FogSand = 0,
    FogWhite = 1,
    Rain = 2,
    Snow = 3,
    None = 4,
}

public enum ZombieAction
{
    Play = 0,
    Stop = 1,
    Resume = 2,
    Pause = 3,
}

public enum ZombieArmor
{
    Normal = 1,
    Light = 2,
    Heavy = 3,
    Edfice = 4,
}

public enum ZombieDirection
{
    DirectionNa = 0,
    DirectionDown = 1,
    DirectionLeft = 2,
    DirectionRight = 3,
}

public enum ZombieGiftType
{
    box = 0,
    gold = 1,
    Soul = 2,
}

public enum ZombieIndex
{
    index1 = 1,
    index2 = 2,
    index3 = 3,
    index4 = 4,
}

public enum ZombieRegion
{
    Normal = 101,
    Japan = 102,
    Russia = 103,
    MiddleEast = 104,
}

/// <summary>
/// Values of Zombie.zombieStatus: walking to the wall, attacking at the front, dead.
/// </summary>
public static class ZombieStatus
{
    /// <summary>
    /// Each constant takes its value from a Zombie constant at compile time, so changing
    /// Zombie.NORMAL, ATTACK or DEAD changes these after a recompile.
    /// </summary>
    public const int walking = Zombie.NORMAL;
    public const int forward = Zombie.ATTACK;
    public const int done = Zombie.DEAD;
    /// <summary>
    /// done and die are the same value, Zombie.DEAD, so either name matches a dead zombie.
    /// </summary>
    public const int die = Zombie.DEAD;
}

public enum ZombieTarget
{
    Null = 0,
    Hero = 1,
    Obstacle = 2,
}

/// <summary>
/// Seven-digit values whose last four digits repeat the member name's suffix, e.g. Dog_1021 is
/// 1011021; Gemini and Bat each appear twice with different suffixes.
/// </summary>
public enum ZombieType
{
    Normal_0_1001 = 1011001,
    Normal_1_1002 = 1011002,
    Normal_2_1003 = 1011003,
    Normal_3_1004 = 1011004,
    HalfBody_1005 = 1011005,
    Remote_1_1006 = 1011006,
    Remote_2_1007 = 1011007,
    Remote_3_1008 = 1011008,
    Destructive_1009 = 1011009,
    WithShielded_1010 = 1011010,
    Beauty_1011 = 1011011,
    Witch_1012 = 1011012,
    SelfDestruct_1013 = 1011013,
    Summon_1014 = 1011014,
    Small_1015 = 1011015,
    Metal_1016 = 1011016,
    Fly_1017 = 1011017,
    FlyHeavy_1018 = 1011018,
    Bat_1019 = 1011019,
    Reward_unit_1020 = 1011020,
    Dog_1021 = 1011021,
    Miner_1022 = 1011022,
    AcidWater_1023 = 1011023,
    CommonPeople_1024 = 1011024,
    Dodge_1025 = 1011025,
    Crystal_1026 = 1011026,
    Cowboy_1027 = 1011027,
    Fossiloil_1028 = 1011028,
    WineBottle_1029 = 1011029,
    Pirate_1030 = 1011030,
    SnowMonster_1031 = 1011031,
    Gemini_1032 = 1011032,
    Bazooka_1033 = 1011033,
    Matador_1034 = 1011034,
    Cattle_1035 = 1011035,
    SmallRebot_1036 = 1011036,
    Gemini_1037 = 1011037,
    Orangutan_1038 = 1011038,
    Bat_1039 = 1011039,
    Dragon_1040 = 1011040,
    Halloween_pumpkin_1041 = 1011041,
    Halloween_ghost_1042 = 1011042,
    Halloween_clown_1043 = 1011043,
    NormalWithShield_1044 = 1011044,
    NormalWithShield_1045 = 1011045,
    NormalWithShield_1046 = 1011046,
    Normal_1047 = 1011047,
    JP_Normal_1001 = 1021001,
    JP_Normal_1002 = 1021002,
    JP_Normal_1003 = 1021003,
    JP_Normal_1004 = 1021004,
    JP_Normal_1005 = 1021005,
    JP_Normal_1006 = 1021006,
    JP_Normal_1007 = 1021007,
    JP_Fly_small_1008 = 1021008,
    JP_Fly_heavy_1009 = 1021009,
    JP_Remote_1_1010 = 1021010,
    JP_Remote_2_1011 = 1021011,
    Jp_Remote_3_1012 = 1021012,
    RU_Normal_1001 = 1031001,
    RU_Normal_1002 = 1031002,
    RU_Normal_1003 = 1031003,
    RU_Normal_1004 = 1031004,
    RU_Normal_1005 = 1031005,
    RU_Fly_small_1006 = 1031006,
    RU_Fly_heavy_1007 = 1031007,
    RU_remote_1_1008 = 1031008,
    RU_remote_2_1009 = 1031009,
    ME_Normal_1001 = 1041001,
    ME_Normal_1002 = 1041002,
    ME_Normal_1003 = 1041003,
    ME_Normal_1004 = 1041004,
    ME_Normal_1005 = 1041005,
    ME_Normal_1006 = 1041006,
}

/// <summary>
/// Bare four-digit values without the 102 prefix that ZombieType uses for JP members, e.g.
/// JP_Normal_1001 is 1001 here but 1021001 there, so the two enums cannot be cast into each other
/// directly.
/// </summary>
public enum ZombieTypeJapan
{
    JP_Normal_1001 = 1001,
    JP_Normal_1002 = 1002,
    JP_Normal_1003 = 1003,
    JP_Normal_1004 = 1004,
    JP_Normal_1005 = 1005,
    JP_Noraml_1006 = 1006,
    JP_Fly_small_1007 = 1007,
    JP_Fly_heavy_1008 = 1008,
    JP_Remote_1_1009 = 1009,
    JP_Remote_2_1010 = 1010,
    Jp_Remote_3_1011 = 1011,
}
