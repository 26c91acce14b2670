/*
 * Configuration data for one zombie kind. The asset holds type, armor, table index, identity,
 * stats and lists of skills and drop entries, and two small serializable classes describe the list
 * entries. Each public property reads and writes a private [SerializeField] field, so Unity stores
 * the fields while code works through the properties.
 */
using UnityEngine;
using System.Collections.Generic;




[System.Serializable]
public class ZombieSkill
{
    /// <summary>
    /// Unity serializes the private backing fields, not the properties, so renaming a
    /// [SerializeField] field drops the value stored in existing assets.
    /// </summary>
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

    /// <summary>
    /// Stored as given; nothing here limits it to a range.
    /// </summary>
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


public class ZombieUnit : ScriptableObject
{
    /// <summary>
    /// Initializers here and below, such as 1 for the index, 100 for life, 1.0 for initial speed
    /// and 0.5 for animation frequency, only seed new assets. Saved assets keep their serialized
    /// values.
    /// </summary>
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

    /// <summary>
    /// This name hides the name inherited from ScriptableObject and reads and writes _name. Code
    /// holding the asset as a UnityEngine.Object still sees the asset's own name.
    /// </summary>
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
