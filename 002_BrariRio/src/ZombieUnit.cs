using UnityEngine;
using System.Collections.Generic;

public enum ZombieType //ZombieType
{
    /// <summary>
    /// The numeric values are used as IDs and in spawn IDs, so existing values must not change;
    /// regional kinds use the 1600040+ range.
    /// </summary>
    Normal_0_1001 = 1001,
    Normal_1_1002 = 1002,
    Normal_2_1003 = 1003,
    Normal_3_1004 = 1004,
    HalfBody_1005 = 1005,
    Remote_1_1006 = 1006,
    Remote_2_1007 = 1007,
    Remote_3_1008 = 1008,
    WithShielded_1010 = 1010,//带盾墙
    Beauty_1011 = 1011,//美女僵尸
    Metal_1016 = 1016,
    Fly_1017 = 1017,
    FlyHeavy_1018 = 1018,
    Bat_1019 = 1019,
    Reward_unit_1020 = 1020,//有奖励的僵尸
    Dog_1021 = 1021,
    Miner_1022 = 1022,
    AcidWater_1023 = 1023,
    CommonPeople_1024 = 1024,//路人
    Dodge_1025 = 1025,//透明僵尸
    Crystal_1026 = 1026,//水晶球僵尸

    SelfDestruct_1013 = 1013,//自爆僵尸
    Witch_1012 = 1012,//女巫僵尸
    Destructive_1009 = 1009,//破坏僵尸
    Summon_1014 = 1014,//召唤僵尸
    Small_1015 = 1015,//小鬼
    Cowboy_1027 = 1027,//牛仔
    Fossiloil_1028 = 1028,//油气
    WineBottle_1029 = 1029,//酒瓶
    Pirate_1030 = 1030,//海盗
    SnowMonster_1031 = 1031,//雪莱
    Gemini_1032 = 1032,//双子
    Bazooka_1033 = 1033,//火箭小鬼
    Matador_1034 = 1034,//斗牛士
    Cattle_1035 = 1035,//牛
    SmallRebot_1036 = 1036,//小机器人
    Gemini_1037 = 1037,//双子小BOSS
    Orangutan_1038 = 1038,//猩猩
    Bat_1039 = 1039,//蝙蝠僵尸
    Dragon_1040 = 1040,//龙
    Halloween_pumpkin_1041 = 1041,//南瓜炸弹
    Halloween_ghost_1042 = 1042,//鬼
    Halloween_clown_1043 = 1043,//小丑

    //日本
    JP_Normal_1001 = 1600040,//日本普通
    JP_Normal_1002=1600041,
    JP_Normal_1003=1600042,
    JP_Normal_1004=1600043,
    JP_Normal_1005=1600044,
    JP_Normal_1006=1600045,
    JP_Normal_1007=1600046,
    JP_Remote_1_1010=1600047,//日本投掷1型
    JP_Remote_2_1011=1600048,//日本投掷2型
    Jp_Remote_3_1012=1600049,//日本投掷3型
    JP_Orangutan_1013=1600050,//日本猩猩
    JP_Fly_heavy_1009=1600051,//日本重装蝙蝠
    JP_Fly_small_1008=1600052,//日本蝙蝠

    
    //俄罗斯
    RU_Normal_1001 = 1600055,//俄罗斯普通
    RU_Normal_1002 = 1600056,
    RU_Normal_1003 = 1600057,
    RU_Normal_1004 = 1600058,
	RU_Normal_1005 = 1600059,

	//中东
	ME_Normal_1001 = 1600060,
	ME_Normal_1002 = 1600061,
	ME_Normal_1003 = 1600062,
	ME_Normal_1004 = 1600063,
	ME_Normal_1005 = 1600064,
	ME_Normal_1006 = 1600065,
    RU_remote_1_1008 = 1600066,//俄罗斯投掷一型
    RU_remote_2_1009 = 1600067,//俄罗斯投掷二型
    RU_Fly_small_1006 = 1600068,//俄罗斯蝙蝠
    RU_Fly_heavy_1007 = 1600069,//俄罗斯重装蝙蝠
    RU_Orangutan_1005 = 1600070,//俄罗斯猩猩

    NormalWithShield_1044=1600071,

    NormalWithShield_1045=1600072,

    NormalWithShield_1046=1600073,

    Normal_1047=1600074
}

public enum ZombieArmor //ZombieArmorType
{
    Normal,
    Heavy
}


[System.Serializable]
public class ZombieSkill
{
    [SerializeField]
    private int _skillID;

    /// <summary>
    /// 僵尸技能ID
    /// </summary>
    public int skillID
    {
        get { return _skillID; }
        set { _skillID = value; }
    }

    [SerializeField]
    private int _triggerCondition;
    /// <summary>
    /// 触发技能条件
    /// </summary>
    public int triggerCondition
    {
        get { return _triggerCondition; }
        set { _triggerCondition = value; }
    }

    [SerializeField]
    private int _triggerEffect;
    /// <summary>
    /// 触发技能效果
    /// </summary>
    public int triggerEffect
    {
        get { return _triggerEffect; }
        set { _triggerEffect = value; }
    }
}

[System.Serializable]
public class ZombieDropItem
{
    [SerializeField]
    private int _id;
    /// <summary>
    /// 僵尸被击杀豆子块数量
    /// </summary>
    public int id
    {
        get { return _id; }
        set { _id = value; }
    }

    [SerializeField]
    private float _probability;
    /// <summary>
    /// 僵尸掉落豆子概率
    /// </summary>
    public float probability
    {
        get { return _probability; }
        set { _probability = value; }
    }
}


/// <summary>
/// Asset that holds a unit's base stats, skills and drops; these values are serialised, so renaming
/// a backing field loses saved data.
/// </summary>
public class ZombieUnit : ScriptableObject
{
    [SerializeField]
    private ZombieType _zombieType = ZombieType.Normal_0_1001;
    /// <summary>
    ///僵尸类型：1001-僵尸A  1002-僵尸B
    /// </summary>
    public ZombieType zombieType
    {
        get { return _zombieType; }
        set { _zombieType = value; }
    }

    [SerializeField]
    private ZombieArmor _zombieArmor = ZombieArmor.Normal;
    /// <summary>
    /// 僵尸护甲类型
    /// </summary>
    public ZombieArmor zombieArmor
    {
        get { return _zombieArmor; }
        set { _zombieArmor = value; }
    }

    [SerializeField]
    private int _zombieIndex = 1;
    /// <summary>
    /// 僵尸在属性配置表中的索引
    /// </summary>
    public int zombieIndex
    {
        get { return _zombieIndex; }
        set { _zombieIndex = value; }
    }

    [SerializeField]
    private string _id;
    /// <summary>
    /// ID
    /// </summary>
    public string id
    {
        get { return _id; }
        set { _id = value; }
    }

    [SerializeField]
    private string _name;
    /// <summary>
    /// 名称
    /// </summary>
    public string name
    {
        get { return _name; }
        set { _name = value; }
    }

    /// <summary>
    /// Defaults apply only to newly created assets; existing assets keep their serialised values.
    /// </summary>
    [SerializeField]
    private float _life = 100;
    /// <summary>
    /// 生命值
    /// </summary>
    public float life
    {
        get { return _life; }
        set { _life = value; }
    }

    [SerializeField]
    private float _damage;
    /// <summary>
    /// 攻击力
    /// </summary>
    public float damage
    {
        get { return _damage; }
        set { _damage = value; }
    }

    [SerializeField]
    private float _initSpeed = 1.0f;
    /// <summary>
    /// 初始速度
    /// </summary>
    public float initSpeed
    {
        get { return _initSpeed; }
        set { _initSpeed = value; }
    }

    [SerializeField]
    private float _speed;
    /// <summary>
    /// 修正速度 例如被斯佩尔影响而发生减速，就是修正后的移动速度
    /// </summary>
    public float speed
    {
        get { return _speed; }
        set { _speed = value; }
    }

    [SerializeField]
    private float _animationFrequency = 0.5f;
    /// <summary>
    /// 动画播放频率
    /// </summary>
    public float animationFrequency
    {
        get { return _animationFrequency; }
        set { _animationFrequency = value; }
    }

    [SerializeField]
    private List<ZombieSkill> _zombieSkills;
    /// <summary>
    /// 僵尸技能列表
    /// </summary>
    public List<ZombieSkill> zombieSkills
    {
        get { return _zombieSkills; }
        set { _zombieSkills = value; }
    }

    [SerializeField]
    private List<ZombieDropItem> _zombieDropList;//僵尸掉落道具
    /// <summary>
    /// 僵尸掉落道具列表
    /// </summary>
    public List<ZombieDropItem> zombieDropList
    {
        get { return _zombieDropList; }
        set { _zombieDropList = value; }
    }
}
