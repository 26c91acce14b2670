/*
 * Holds the shared state of a placed device and runs it: stats loaded per level, zombie tracking,
 * damage, healing and destruction. initialData fills stats from the device table by type and
 * level. Each frame in play mode FindZombie updates the tracked zombies list and calls the enter
 * and leave delegates, which companion components set to add behaviour. GetHurt lowers life,
 * redraws the blood bar and the fire and smoke, then calls IsDestroy. IsDestroy tears the device
 * down exactly once. The strengthen tactic halves the cooldown and heals for a fixed time. In the
 * editor, OnDestroy frees the grid cells the device used.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[RequireComponent(typeof(TouchableObject))]//TouchableObject  这个组件确保绑定在当前对象的其他组件一起工作
[ExecuteInEditMode]


public class Obstacle : BaseMonoBehaviour
{
    public int sizeI = 2;         //表示设施摆放的横向
    public int sizeJ = 2;         //表示设施摆放的竖式
    public DevicesType deviceType;

    [HideInInspector]
    public DeviceBaseData obstacleData;
    [HideInInspector]
    public float life = 100;          //设施的生命值
    [HideInInspector]
    public GameObject recoverAnimation;//回血动画
    [HideInInspector]
    public GameObject strengthenAnimation;//战术:增强设施
    [HideInInspector]
    public ZombieEvilMapEditor mapEditor;  //地图编辑器，用来删除的时候从地图上删除
    [HideInInspector]
    public CampType type;                    //区分是敌人设施还是英雄设施
    [HideInInspector]
    public Vector2 bottomOffset;             //位置偏差
    [HideInInspector]
    public float damage;                     //攻击力
    [HideInInspector]
    public float attackRegion;                //攻击区域
    [HideInInspector]
    public float attractiveRadius;              //吸引半径
    [HideInInspector]
    public float coolingTime;                  //冷却时间
    [HideInInspector]
    public float effect;                        //效果
    [HideInInspector]
    public int maxAmount;                     //战术值上限
    /// <summary>
    /// The list is created in Awake. In play mode FindZombie adds or removes zombies and calls the
    /// enter and leave delegates.
    /// </summary>
    [System.NonSerialized]
    public List<Zombie> zombies;       //找到的僵尸     
    [System.NonSerialized]
    public int i;                        //表示设施摆放的横向
    [System.NonSerialized]
    public int j;                        //表示设施摆放的竖式
    [System.NonSerialized]
    public ObstacleWraper wrapper;         //更新包装  
    /// <summary>
    /// The value stays 0 until initialData or SetLife sets it. GetHurt then adopts the current life
    /// as the maximum.
    /// </summary>
    private float _maxLife;//设施最大的生命值
    private GameObject bloodBar;//设施的血量
    private GameObject beAttackAnimation;//被攻击的动画               
    private SpriteAnimation _a;//被攻击的动画Sprite          
    private bool _isDestroyed;        //是否已被摧毁    
    private bool _buffOn;                 //buff是否开启   
    private float _lastAttackTime;        //上次攻击时间  

    public System.Action<Zombie> delegateOnZombieEnter;//僵尸进入设施的判定范围的事件 
    public System.Action<Zombie> delegateOnZombieLeave;//僵尸离开设施的判定范围的事件 
    public System.Action delegateOnDestroy;            //设施被毁的事件

    private int _level;       //设施的等级
    private bool _isRepaire;  //是否在修理


    //读取/存储道具数量
    [HideInInspector]
    public int currAmount
    {
        // The amount is stored in UserInformation under the device type's integer value, so every
        // device of the same type shares it.
        get { return UserInformation.GetDeviceAmount((int)deviceType); }
        set { UserInformation.SetDeviceAmount((int)deviceType, value); }
    }

    //从表format加载客观属性
    public void initialData(int id)
    {
        // When id is 0, the existing deviceType is kept, and so is _level, which is 0 unless set
        // earlier.
        if (id != 0)
        {
            deviceType = (DevicesType)id;
            _level = UserInformation.GetDeviceLevel((DevicesType)id);
        }

        obstacleData = DeviceDataSettings.GetDeviceData(deviceType);
        // With no table data, the device is treated as an enemy with i and j at 2. The method
        // returns before any stat is read, so life keeps its earlier value.
        if(obstacleData==null)
        {
            Debug.LogError(id + "enermy" + _level);
            type = CampType.Enemy;
            i = 2;
            j = 2;
            return;
        }
        attackRegion = obstacleData.attackRegion;
        attractiveRadius = (int)obstacleData.attractionRadius;
        type = obstacleData.campType;
        bottomOffset = obstacleData.bottomOffset;
        // proData is indexed first by property and then by level. Every stat is taken at the
        // current _level.
        _maxLife = obstacleData.proData[DeviceProperty.Hit_Points][_level];
        damage = obstacleData.proData[DeviceProperty.Damage][_level];

        // Fire rate becomes seconds per shot, so a rate of 2 gives coolingTime 0.5. A zero rate
        // leaves coolingTime as it was.
        if (obstacleData.proData[DeviceProperty.Fire_Rate][_level] != 0)
        {
            coolingTime = 1 / obstacleData.proData[DeviceProperty.Fire_Rate][_level];
        }
        effect = obstacleData.proData[DeviceProperty.Effect][_level];
        maxAmount = (int)obstacleData.proData[DeviceProperty.Max_Amount][_level];

        //从保存的数据中读取数量
        currAmount = UserInformation.GetDeviceAmount((int)deviceType);
        life = _maxLife;

        // In test mode the amount is forced to 2 and written back to storage through the setter.
        if (GameGlobal.isTest)
        {
            currAmount = 2;
        }

    }
    void Awake()
    {
        //只能通过data来查找，此时反射数据还可能没有传进来
        obstacleData = DeviceDataSettings.GetDeviceData(deviceType);
        ////给touchableObject绑定事件   这个是触发按下事件条件，有下事件
        touchableObject.SetDownEvent(delegate()
        {
            return true;
        });

        //触屏区域默认为mesh
        Rectangle rect = GetComponent<Rectangle>();
        // A rectangle with zero width gets an 80 by 80 touch area.
        if (rect.Size.x == 0)
            rect.Size = new Vector2(80, 80);

        zombies = new List<Zombie>();

        // Type is read as it stands during Awake. If initialData changes type later, the click
        // handler is neither added nor removed.
        if (type != CampType.Enemy)
        {
            //英雄设施的点击事件是脱离地图编辑器并出现安营扎寨界面
            touchableObject.SetClickEvent(delegate()
            {
                wrapper.deviceExist = true;
                MapData.instance.DestoryObstacle(this);
                wrapper.obstacleCreater.obstacle = this;
                wrapper.Position = Position;
                wrapper.gameObject.SetActive(true);
                wrapper.initial(obstacleData.image, sizeJ, Position);
                wrapper.obstacleCreater.devices.Hide(); 
                gameObject.SetActive(false);
            });
        }
    }
    void Start()
    {
        // A child carrying the name Unity gives instantiated copies is reused. Otherwise a new bar
        // is created 28 units per sizeI above the device.
        Transform child = transform.FindChild("DeviceBlood(Clone)");
        if (child == null)
        {
            GameObject bloodBarObj = PrefabAssetManager.Load("Local/Prefabs/DeviceBlood", typeof(GameObject), false) as GameObject;
            bloodBar = (GameObject)Instantiate(bloodBarObj, transform.position + new Vector3(0, 28 * this.sizeI, -5), transform.rotation);
            bloodBar.transform.parent = transform;
        }
        else
        {
            bloodBar = (GameObject)child.gameObject;
        }
        bloodBar.SetActive(false);
        // Bar width follows sizeJ, so a sizeJ of 2 gives x scale 0.8.
        bloodBar.transform.localScale = new Vector3(this.sizeJ / 2.5f, 1, 1);
    }

    //用于boss战的缩放
    public void SetLife(float v)
    {
        // Both values are set so the bar reads full after rescaling.
        _maxLife = v;
        life = v;
    }


    //战术：增强设施
    public IEnumerator StrengthenCorutine()
    {
        // Only hero devices are affected. For any other camp the coroutine ends at once.
        if (this.obstacleData.campType == CampType.Hero)
        {
            if (strengthenAnimation == null)
            {
                // The strengthen effect is created once and reused, placed 1 unit further along z
                // than the device.
                GameObject strengthenAnimationObj = PrefabAssetManager.Load("Local/Prefabs/SkillOfDevice", typeof(GameObject), false) as GameObject;    
                //与设施重叠
                strengthenAnimation = (GameObject)Instantiate(strengthenAnimationObj, transform.position + new Vector3(0, 0, 1), transform.rotation);
            }
            //效果持续阶段
            _buffOn = true;
            // Halving coolingTime doubles the fire rate. Dividing by 0.5 after the buff period
            // restores the old value.
            coolingTime = coolingTime * 0.5f;
            strengthenAnimation.SetActive(true);
            StartCoroutine(RecoverCor());
            // The buff lasts the sum of two tactic table entries, which is the same total
            // RecoverCor heals over.
            yield return new WaitForSeconds(ConstantData.titleInitiativeData[2, 0] + ConstantData.titleInitiativeData[2, 1]);
            strengthenAnimation.SetActive(false);
            _buffOn = false;
            coolingTime = coolingTime / 0.5f;
        }

    }

    //战术:恢复生命值
    private IEnumerator RecoverCor()
    {
        // Every 0.1 s the device heals 1% of its maximum life while it is damaged. A 5 s total
        // gives 50 steps, or up to 50% of maximum life.
        float total = ConstantData.titleInitiativeData[2, 0] + ConstantData.titleInitiativeData[2, 1];
        while (total > 0)
        {
            if (life < _maxLife)
            {
                _isRepaire = true;
                bloodBar.gameObject.SetActive(true);
                life += _maxLife * 0.01f;
                Sprite lifeValue = bloodBar.GetComponent<Sprite>();
                // The bar's visible width is life over maximum life, so 30 of 100 shows 0.3 of the
                // bar.
                lifeValue.meshWrapper.Part = new Rect(0, 0, life / _maxLife, 1);
                if (life >= _maxLife)
                {
                    life = _maxLife;
                    bloodBar.gameObject.SetActive(false);
                }
            }
            yield return new WaitForSeconds(0.1F);
            total -= 0.1f;
        }
        _isRepaire = false;
    }

    //被动：设施被动回血
    private IEnumerator RecoverLifeCorutine()
    {
        // The heal effect is created once and parented to the device. The loop heals a fixed
        // amount every 3 s while damaged and checks again every frame once life is full.
        if (recoverAnimation == null)
        {
            GameObject recoverAnimationObj = PrefabAssetManager.Load("Local/Prefabs/SkillRepair", typeof(GameObject), false) as GameObject;
            recoverAnimation = (GameObject)Instantiate(recoverAnimationObj, transform.position + new Vector3(0, 0, -3), transform.rotation);
            recoverAnimation.transform.parent = this.transform;
        }
        while (true)
        {
            if (life < _maxLife)
            {
                _isRepaire = true;
                recoverAnimation.SetActive(true);
                life += ConstantData.titlePassiveData[2, 0] + ConstantData.titlePassiveData[2, 1];
                bloodBar.gameObject.SetActive(true);
                Sprite lifeValue = bloodBar.GetComponent<Sprite>();
                lifeValue.meshWrapper.Part = new Rect(0, 0, life / _maxLife, 1);
                if (life >= _maxLife)
                {
                    life = _maxLife;
                    bloodBar.gameObject.SetActive(false);
                }
                yield return new WaitForSeconds(3);
            }
            else
            {
                recoverAnimation.SetActive(false);
                yield return 0;
            }
        }
    }


    //搜索攻击范围内的敌人
    public bool FindZombie()
    {
        // Only the first membership change in the global list is applied per call, because the
        // loop breaks right after one add or one remove. Three zombies stepping in together
        // therefore take three frames to be tracked. The enter delegate runs before the add, and
        // the leave delegate before the removal.
        List<Zombie> zList = ZombieSystemManager.instance.zombieList;
        for (int i = 0; i < zList.Count; i++)
        {
            //找到满足范围的僵尸
            if (Vector2.Distance(transform.position, zList[i].transform.position) <= attackRegion)
            {
                //把该僵尸加到集合里面
                if (!zombies.Contains(zList[i]))
                {
                    if (delegateOnZombieEnter != null)
                    {
                        delegateOnZombieEnter(zList[i]);
                    }
                    zombies.Add(zList[i]);
                    break;
                }
            }

            //范围之外
            else
            {

                //如果判定的僵尸集合之中存在当前僵尸，从里面将其删除
                if (zombies.Contains(zList[i]))
                {
                    if (delegateOnZombieLeave != null)
                    {
                        delegateOnZombieLeave(zList[i]);
                    }
                    zombies.Remove(zList[i]);
                    break;
                }
            }
        }
        // After the range pass, zombies whose GameObject is inactive are dropped without calling
        // the leave delegate.
        for (int i = 0; i < zombies.Count; i++)
        {
            Zombie z = zombies[i];
            if (!z.gameObject.activeSelf)
            {
                zombies.Remove(z);
            }
        }
        //两个方法将僵尸集合中的值更新   
        if (zombies.Count == 0)
        {
            return false;
        }
        else
        {
            //判断剩下的判定集合的僵尸数量是否为0
            return true;
        }
    }

    //以参数r为半径，检查攻击范围内所有的僵尸，然后集中到集合中
    public List<Zombie> FindZombies(int r)
    {
        // This builds a fresh list and leaves the tracked list and the delegates alone. Zombies
        // exactly at radius r are included.
        List<Zombie> list = new List<Zombie>();
        for (int i = 0; i < ZombieSystemManager.instance.zombieList.Count; i++)
        {

            if (Vector2.Distance(transform.position, ZombieSystemManager.instance.zombieList[i].transform.position) <= r)
            {
                list.Add(ZombieSystemManager.instance.zombieList[i]);
            }
        }
        return list;
    }

    /// <summary>
    /// The point is snapped to its grid cell first, then offset. Depth comes from the snapped y,
    /// less half the rectangle's height when there is one, divided by 10.
    /// </summary>
    public void SetExactlyPosition(Vector2 p, float offsetX = 0, float offsetY = 0)
    {
        p = GetExactlyPosition(p);

        if (rectangle != null)
        {
            // For example, y 100 with height 80 gives z = (100 - 40) / 10 = 6, so depth follows
            // screen height.
            transform.position = new Vector3(p.x + offsetX, p.y + offsetY, (p.y - rectangle.Size.y / 2) / 10);
        }
        else
        {
            transform.position = new Vector3(p.x + offsetX, p.y + offsetY, p.y / 10);
        }

    }

    /// <summary>
    /// The round trip through cell indices snaps any point to its cell's position. An odd sizeI
    /// adds 16 in y and an odd sizeJ adds 14 in x, centring the device on its cells.
    /// </summary>
    private Vector2 GetExactlyPosition(Vector2 p)
    {
        p = MapData.XYToIJ(p);
        p = MapData.IJToXY((int)p.x, (int)p.y);
        if (sizeI % 2 == 1)
        {
            p += new Vector2(0, 16);
        }
        if (sizeJ % 2 == 1)
        {
            p += new Vector2(14, 0);
        }
        return p;
    }

    //判定设施是否已被摧毁
    public bool IsDestroy()
    {
        // _isDestroyed lets the teardown run once: sound and explosion, the leave delegate for
        // each tracked zombie, the destroy delegate, map removal, deactivation and destruction
        // after 2 s. The result is still true on every later call while life is 0 or below.
        if (!_isDestroyed && life <= 0)
        {
            SoundManager.GetInstance().Play("ruin", 1f);
            _isDestroyed = true;
            //创建爆炸
            ExplosionPoolManager.instance.CreateExplosion(transform.position, 70f, false);
            //将僵尸从僵尸集合中移除           
            for (int i = 0; i < zombies.Count; i++)
            {
                if (delegateOnZombieLeave != null)
                {
                    delegateOnZombieLeave(zombies[i]);
                }
            }
            if (delegateOnDestroy != null)
            {
                delegateOnDestroy();
            }
            //在地图上删除占地   将点击区域从区域集合中删除
            MapData.instance.DestoryObstacle(this);
            gameObject.SetActive(false);
            this.enabled = false;
            this.StopAllCoroutines();
            Destroy(this.gameObject, 2.0f);
        }
        if (life <= 0)
            return true;
        return false;
    }

    //接受伤害
    public void GetHurt(float v)
    {
        // The whole damage update runs under a lock on this GameObject.
        lock (gameObject)
        {
            //设施血量扣除伤害值
            _lastAttackTime = Time.time;
            // A hit sound plays on roughly 10% of hits.
            if (Random.Range(0f, 1f) < 0.1)
            {
                SoundManager.GetInstance().Play("hit_building", 1f);
            }
            life = life - v;
            //绘制血量条动画
            if (beAttackAnimation == null)
            {
                GameObject asset = PrefabAssetManager.Load("Local/Prefabs/DeviceBeAttackedAnimation", typeof(GameObject), false) as GameObject;
                beAttackAnimation = (GameObject)Instantiate(asset, transform.position, transform.rotation);
                beAttackAnimation.transform.parent = transform;
            }
            //能够被攻击
            if (gameObject.activeSelf)
            {
                bloodBar.gameObject.SetActive(true);
                StartCoroutine(AnimationForCoroutine.RectMeshFadeIn(bloodBar.transform, 0, 0, 1));
            }
            RectMesh barOfLife = bloodBar.GetComponent<RectMesh>();
            //如果最大血量为0   最大血量 = 当前血量  
            if (_maxLife == 0)
            {
                _maxLife = life;
            }
            barOfLife.Part = new Rect(0, 0, life / _maxLife, 1);
            if (!beAttackAnimation.activeSelf)
            {
                beAttackAnimation.SetActive(true);
            }
            DeviceFireView deviceFire = beAttackAnimation.GetComponent<DeviceFireView>();
            // Fire and smoke are shown only for non-enemy devices. Fire turns on below 70% life
            // and off at or above it, and smoke turns on below 50% but is not turned off here.
            if (this.type != CampType.Enemy)
            {
                if (life < _maxLife * 0.7)
                {
                    deviceFire.fire1.SetActive(true);
                    deviceFire.fire2.SetActive(true);
                }
                else
                {
                    deviceFire.fire1.SetActive(false);
                    deviceFire.fire2.SetActive(false);
                }
                if (life < _maxLife / 2)
                {
                    deviceFire.smoke.gameObject.SetActive(true);
                }

                //根据生命值来改变火和烟的大小。
                deviceFire.fire1.particleSystem.startSize = 50 + 100 * (_maxLife - life) / _maxLife;
                deviceFire.fire2.particleSystem.startSize = 50 + 100 * (_maxLife - life) / _maxLife;
                deviceFire.smoke.startSize = 100 + 100 * (_maxLife - life) / _maxLife;
            }
            // The check runs after the bar is redrawn, so a lethal hit shows an empty bar and then
            // tears the device down.
            IsDestroy();
        }
    }

    void Update()
    {
        //调用 查找攻击范围内的僵尸方法
        if (Application.isPlaying)
        {
            FindZombie();
        }

        //血量条调出
        if (Time.time - _lastAttackTime > 1 && bloodBar.gameObject.activeSelf && !_isRepaire)
        {
            StartCoroutine(AnimationForCoroutine.RectMeshFadeOut(bloodBar.transform, 1, 1, 0));
        }
    }

    //清除选中的区域
    [ExecuteInEditMode]
    private void OnDestroy()
    {
        // This runs only in the editor, for devices placed through the map editor. It removes the
        // device from the editor's list and sets to 0 the sizeI by sizeJ cells centred on its
        // bottom point.
        if (!Application.isPlaying && mapEditor != null)
        {
            mapEditor.obstacleList.Remove(this);
            Vector2 p = MapData.XYToIJ(Position + bottomOffset);
            for (int j = 0; j < sizeJ; j++)
            {
                for (int i = 0; i < sizeI; i++)
                {
                    if (p.x > -427 && p.y > -240 && p.y < 240)
                    {
                        // Cells run from half the size below the base cell. With sizeI 2, columns
                        // p.x - 1 and p.x are cleared.
                        mapEditor.cells[(int)p.x + i - sizeI / 2][(int)p.y + j - sizeJ / 2] = 0;
                    }
                }
            }
        }
    }
}
