/*
 * Spawns zombies and sets up their per-type behaviour. A shared instance, created through Instance
 * and dropped by OnDestroy, builds each zombie with ZombieFactory, adds it to
 * ZombieSystemManager's zombieList, places it on the map grid and attaches behaviour components
 * chosen by a switch on its type. Spawning by spot ends with an appear sound limited to one per
 * second. The AddAstarComponentTo family pairs an AStarComponent with a path-changing component by
 * routing that component's path-update delegate into ChangeEndNode. ZombieAttack installs each
 * zombie's delegateAttackAnimation, which receives whether the attack faces front and chooses the
 * animation sequences and facing.
 */
using UnityEngine;
using System;
using System.Linq;

public class ZombieAppear
{
    ZombieType _lastType = ZombieType.Bat_1019;

    bool _dogAppear = false;
    bool _batAppear = false;
    /// <summary>
    /// Time.time at which the last appear sound played. It is static, so OnDestroy and a fresh
    /// instance do not reset it, and the one-second gap in PlayAppearSound spans every instance.
    /// </summary>
    static float _appearTime = 0f;


    private ZombieAppear()
    {

    }

    static ZombieAppear _instance = null; 

    /// <summary>
    /// Created on the first read and reused afterwards. The constructor is private, so this getter
    /// is the only way to get an instance, and after OnDestroy the next read builds a new one.
    /// </summary>
    public static ZombieAppear Instance
    {
        get
        {
            if (_instance == null)
            {
                if (_instance == null)
                {
                    _instance = new ZombieAppear();
                }
            }
            return _instance;
        }
    }
    /// <summary>
    /// Only clears the shared reference. The object itself and the static _appearTime are left as
    /// they are, so code already holding the old instance can still use it.
    /// </summary>
    public void OnDestroy()
    {
        _instance = null;
    }

    /// <summary>
    /// Places a zombie at the world position of its spot's grid cell. The cell is first stepped one
    /// place according to the spawn direction: down adds a row, right removes a column, left adds a
    /// column, and any other direction leaves the cell as it is.
    /// </summary>
    public void SetPosition(Zombie zombie, ZombieSpotInfo spot)
    {
        int row = spot.rowNum;
        int column = spot.colNum;
        switch (spot.zombieDirection)
        {
            case ZombieDirection.DirectionDown:
                row++;
                break;
            case ZombieDirection.DirectionRight:
                column--;
                break;
            case ZombieDirection.DirectionLeft:
                column++;
                break;
        }

        // Example: rowNum 3 with DirectionDown uses row 4, so y = size.y * 4 - 240 + offSetY.
        float y = MapData.size.y * row - 240 + spot.offSetY;

        // The size.x / 2 * sizeX term shifts the zombie right by half a cell for each unit of
        // sizeX. With sizeX 2 it adds one full cell width on top of the column position.
        float x = MapData.size.x * column - 427 + MapData.size.x / 2 * zombie.sizeX + spot.offSetX;
        if (zombie.property.type == ZombieType.Beauty_1011)
        {

        }

        // z is taken from y less half the rectangle height, divided by 10, so a zombie whose base
        // is lower on screen gets a smaller z than one higher up.
        zombie.gameObject.transform.position = new Vector3(x, y, (y - zombie.rectangle.y / 2)/10);
    }

    /// <summary>
    /// 放僵尸
    /// </summary>
    /// <param name="spot">僵尸出生信息</param>
    /// <param name="zombieType">僵尸类型</param>
    /// <param name="ZombieID">僵尸唯一人ID</param>
    public Zombie AppearZombieBySpot(ZombieSpotInfo spot, ZombieType zombieType,string ZombieID)
    {
        // The zombie is created and added to zombieList before the type switch. A type with no
        // case below is still registered, but gets no position or components.
        Zombie zombie = ZombieFactory.instance.CreateZombie(zombieType, ZombieID);
        ZombieSystemManager.instance.zombieList.Add(zombie);
        // The order of SetPosition and the component attach differs from case to case. Cattle_1035
        // is the one listed type that is never passed to SetPosition here.
        switch (zombieType)
        {
		    case ZombieType.Normal_0_1001:
		    case ZombieType.Normal_1_1002:
		    case ZombieType.Normal_2_1003:
		    case ZombieType.Normal_3_1004:
            case ZombieType.HalfBody_1005:
            case ZombieType.Destructive_1009:
            case ZombieType.Witch_1012:
            case ZombieType.Dog_1021:
            case ZombieType.Orangutan_1038:
            case ZombieType.Halloween_pumpkin_1041:
            case ZombieType.NormalWithShield_1044:
            case ZombieType.NormalWithShield_1045:
            case ZombieType.NormalWithShield_1046:
            case ZombieType.Normal_1047:
            case ZombieType.JP_Normal_1001:
            case ZombieType.JP_Normal_1002:
            case ZombieType.JP_Normal_1003:
            case ZombieType.JP_Normal_1004:
            case ZombieType.JP_Normal_1005:
            case ZombieType.JP_Normal_1006:
            case ZombieType.JP_Normal_1007:
            case ZombieType.RU_Normal_1001:
            case ZombieType.RU_Normal_1002:
            case ZombieType.RU_Normal_1003:
            case ZombieType.RU_Normal_1004:
            case ZombieType.RU_Normal_1005:
            case ZombieType.ME_Normal_1001:
            case ZombieType.ME_Normal_1002:
            case ZombieType.ME_Normal_1003:
            case ZombieType.ME_Normal_1004:
            case ZombieType.ME_Normal_1005:
            case ZombieType.ME_Normal_1006:
                    SetPosition(zombie, spot);
                    NormalComponent.AttachTo(zombie, spot, true);
                    break;
            case ZombieType.Remote_1_1006:
            case ZombieType.Remote_2_1007:
            case ZombieType.Remote_3_1008:
            case ZombieType.JP_Remote_1_1010:
            case ZombieType.JP_Remote_2_1011:
            case ZombieType.Jp_Remote_3_1012:
            case ZombieType.RU_remote_1_1008:
            case ZombieType.RU_remote_2_1009:
                    // Remote types get offset 120 before placement and attach; SetPosition itself
                    // does not read offset.
                    zombie.offset = 120;
                    SetPosition(zombie, spot);
                    RemoteComponent.AttachedTo(zombie, spot);
                    break;

            case ZombieType.WithShielded_1010://带盾
                    WithShieldComponent.AttachedTo(zombie, spot);
                    SetPosition(zombie, spot);
                    break;
            case ZombieType.Beauty_1011://美女
                    SetPosition(zombie, spot);
                    AddBeautyComponentTo(zombie);
                    break;
            case ZombieType.SelfDestruct_1013:
            case ZombieType.Small_1015:
                    SetPosition(zombie, spot);
                    SelfDestructComponent.AttackTo(zombie, spot);
                    break;
            case ZombieType.Summon_1014:
                    SetPosition(zombie, spot);
                    SummonComponent.AttachedToZombie(zombie, spot);
                    break;
            case ZombieType.Metal_1016:
                    MetalComponent.AttachTo(zombie, spot);
                    SetPosition(zombie, spot);
                    break;
            case ZombieType.Fly_1017:
            case ZombieType.FlyHeavy_1018:
            case ZombieType.Bat_1019:
            case ZombieType.JP_Fly_small_1008:
            case ZombieType.JP_Fly_heavy_1009:
            case ZombieType.RU_Fly_small_1006:
            case ZombieType.RU_Fly_heavy_1007:
                    SetPosition(zombie, spot);
                    FlyComponent.AttachedTo(zombie, spot);
                    break;
            case ZombieType.Reward_unit_1020:
                    SetPosition(zombie, spot);
                    AddRewardComponentTo(zombie);
                    break;
            case ZombieType.CommonPeople_1024:
                    SetPosition(zombie, spot);
                    break;
            case ZombieType.AcidWater_1023:
                    AddAcitWaterComponentTo(zombie);
                    HeroSmoke.AttackSmokeTo(zombie);
                    SetPosition(zombie, spot);
                    break;
            case ZombieType.Crystal_1026:
                    SetPosition(zombie, spot);
                    CrystalComponent.AttachedTo(zombie, spot);
                    break;
            case ZombieType.Dodge_1025:
                    HeroSmoke.AttackSmokeTo(zombie);
                    SetPosition(zombie,spot);
                break;
            case ZombieType.Miner_1022:
                    // Miner zombies start out unattackable. AttackMiner makes them attackable
                    // while drilling out and clears the flag again once a Walk sequence plays.
                    zombie.speciality.canBeAttacked = false;
                    MinerComponent.AttachedToZombie(zombie, spot);
                    SetPosition(zombie, spot);
                    break;
            case ZombieType.Cowboy_1027:
                    CowboyComponent.AttachedTo(zombie, spot);
                    SetPosition(zombie,spot);
                    break;
            case ZombieType.Fossiloil_1028:
                    SetPosition(zombie,spot);
                    HeroSmoke.AttackSmokeTo(zombie);
                    AddFossilOilComponentTo(zombie);
                    break;
            case ZombieType.WineBottle_1029:
                    zombie.offset = 80;
                    SetPosition(zombie, spot);
                    WineBottleComponent.AttachTo(zombie,spot);
                    break;
            case ZombieType.Pirate_1030:
                    SetPosition(zombie, spot);
                    PirateComponent.AttachedTo(zombie, spot);
                    break;
            case ZombieType.SnowMonster_1031:
                    HeroSmoke.AttackSmokeTo(zombie);
                    AddSnowMonsterIceTo(zombie);
                    SetPosition(zombie,spot);
                break;
            case ZombieType.Gemini_1032:
                HeroSmoke.AttackSmokeTo(zombie);
                AddGeminiComponentTo(zombie);
                SetPosition(zombie, spot);
                break;
            case ZombieType.Bazooka_1033:
                SetPosition(zombie, spot);
                AddMissileComponentTo(zombie);
                HeroSmoke.AttackSmokeTo(zombie);
                break;
            case ZombieType.Matador_1034:
                HeroSmoke.AttackSmokeTo(zombie);
                SetPosition(zombie,spot);
                break;
            case ZombieType.Cattle_1035:
                AddCattleComponentTo(zombie);
                break;
            case ZombieType.SmallRebot_1036:
                HeroSmoke.AttackSmokeTo(zombie);
                SetPosition(zombie,spot);
                break;
            case ZombieType.Gemini_1037:
                zombie.offset = 80;
                AddGeminiComponentTo(zombie);
                SetPosition(zombie,spot);
                break;
            case ZombieType.Bat_1039:
                SetPosition(zombie, spot);
                BlackBatComponent.AttachedTo(zombie, spot);
                break;
            case ZombieType.Dragon_1040:
                SetPosition(zombie, spot);
                AddFlyComponenTo(zombie);
                AddDragonComponentTo(zombie);
                break;
            case ZombieType.Halloween_ghost_1042:
                SetPosition(zombie, spot);
                AddFlyComponenTo(zombie);
                AddHalloweenGhostTo(zombie);
                break;
            case ZombieType.Halloween_clown_1043:
                SetPosition(zombie, spot);
                HalloweenClownComponet.AttachedTo(zombie, spot);
                break;
        }

        // Every call reaches this line whatever the type, and PlayAppearSound decides whether
        // anything is heard.
        PlayAppearSound(zombieType);
        return zombie;
    }

    /// <summary>
    /// Plays one of the appear clips at volume 0.8 unless another clip played less than a second
    /// ago; type is not used.
    /// </summary>
    void PlayAppearSound(ZombieType type)
    {
        float soundVolume = 0.8f;

        // The gap is measured from the last sound that played, since a skipped call does not touch
        // _appearTime. For example, spawns at 10.0, 10.6 and 11.0 seconds play, skip and play,
        // because 11.0 - 10.0 is not below 1.0.
        if (Time.time - _appearTime < 1.0f)
        {
            return;
        }
        _appearTime = Time.time;

        // Random.Range with int bounds excludes the upper one, so the clip name ends in 1 to 5.
        SoundManager.GetInstance().Play("zombie_appear_" + UnityEngine.Random.Range(1, 6), soundVolume);
    }

    /// <summary>
    /// 放僵尸
    /// </summary>
    /// <param name="position">放的位置</param>
    /// <param name="zombieType">僵尸类型</param>
    public void AppearZombieByPosition(Vector3 position, ZombieType zombieType,int index = 1)
    {
        // XYToIJ's x is treated as the row and y as the column, as the spot built below shows.
        Vector2 node = MapData.XYToIJ(new Vector2(position.x, position.y));
        // Rows from 19 up and columns from 31 up spawn nothing. Negative values are clamped to 0
        // first so that the cells lookup never gets a negative index.
        if (node.x >= 19 || node.y >= 31)
        {
            return;
        }
        if (node.x < 0)
        {
            node.x = 0;
        }
        if (node.y < 0)
        {
            node.y = 0;
        }
        // An unwalkable cell spawns nothing, and no zombie is created in that case.
        if (!AStar.isWalkNode(ZombieSystemManager.instance.map.cells[(int)node.x, (int)node.y]))
        {
            return;
        }
        if (node.x < 0)
        {
            node.x = 0;
        }
        // A walkable row from 15 to 18 passes the checks above but is pulled back to 14 for the
        // spot; for example, node (17, 5) becomes spot row 14, column 5.
        if (node.x >= 15)
        {
            node.x = 14;
        }
        if (node.y < 0)
        {
            node.y = 0;
        }
        if (node.y > 31)
        {
            node.y = 30;
        }



        // The spot only feeds the attach calls below. The zombie is placed at the given position
        // directly rather than through SetPosition, so spot offsets and direction do not move it.
        ZombieSpotInfo spot = new ZombieSpotInfo();
        spot.rowNum = (int)node.x;
        spot.colNum = (int)node.y;
        spot.zombieDirection = ZombieDirection.DirectionDown;

        // The ID is the type's integer value followed by index as text; a value of 1005 with index
        // 3 gives "10053".
        Zombie zombie = ZombieFactory.instance.CreateZombie(zombieType, ((int)zombieType).ToString() +string.Empty + index);
        zombie.transform.position = position;
        ZombieSystemManager.instance.zombieList.Add(zombie);

        // Only three types get behaviour here. Any other type is created, registered and
        // positioned but given no component.
        switch (zombieType)
        {
            case ZombieType.HalfBody_1005:
                NormalComponent.AttachTo(zombie, spot, true);
                break;
            case ZombieType.Small_1015:
                SelfDestructComponent.AttackTo(zombie, spot);
                break;
            // The witch first plays Idle, and each time a sequence named Idle ends, A* is attached
            // at the spot's row and column with start direction 1. Assigning delegateSequenceEnd
            // replaces any end handler set before.
            case ZombieType.Witch_1012:
                zombie.GetComponent<SpriteAnimation>().Play("Idle", SpriteAnimation.PlayMode.kForward);
                zombie.GetComponent<SpriteAnimation>().delegateSequenceEnd = delegate(string name)
                {
                    if (name == "Idle")
                    {
                        AddAstarComponentTo(zombie, (int)node.x, (int)node.y, 1);
                    }
                };
                break;
        }

    }



	/// <summary>
	/// Listed types return false and so get no SearchObstacleComponent from AddAstarComponentTo;
	/// every other type returns true.
	/// </summary>
	bool isNeedSearchObstacle(ZombieType type)
	{
		switch (type)
		{
			case ZombieType.Reward_unit_1020:
			case ZombieType.AcidWater_1023:
			case ZombieType.CommonPeople_1024:
			case ZombieType.Cowboy_1027:
			case ZombieType.WineBottle_1029:
			case ZombieType.Pirate_1030:
			case ZombieType.Remote_1_1006:
			case ZombieType.Remote_2_1007:
			case ZombieType.Remote_3_1008:
			case ZombieType.JP_Remote_1_1010:
			case ZombieType.JP_Remote_2_1011:
			case ZombieType.Jp_Remote_3_1012:
			case ZombieType.RU_remote_1_1008:
			case ZombieType.RU_remote_2_1009:
			case ZombieType.Dragon_1040:
				return false;
			default:
				return true;
		}
	}
    /// <summary>
    /// 添加A*的组件
    /// </summary>
    public void AddAstarComponentTo(Zombie zombie, int startRow, int startColumn, int startDirection)
    {
	    // The A* follower is attached first because the components below are wired to its methods.
	    AStarComponent aStarComponent = AStarComponent.AttachToZombie(zombie, startRow, startColumn, startDirection);

	    if (isNeedSearchObstacle(zombie.property.type))
	    {
		    SearchObstacleComponent sOC = SearchObstacleComponent.AttachedTo(zombie);

		    // Each path update from the searcher moves the A* end node to node[0], node[1], so the
		    // array must hold at least two entries. currentNode hands the searcher the follower's
		    // GetCurrentNode so it can read where the zombie is.
		    sOC.DelegateUpdatePath += delegate(int[] node)
		    {
			    aStarComponent.ChangeEndNode(node[0], node[1]);
		    };
		    sOC.currentNode = aStarComponent.GetCurrentNode;
	    }

	    // Dodge is wired both ways: it reads direction and last-node arrival from the follower,
	    // and the follower takes its changeSequence from the dodge component.
	    if (zombie.property.type == ZombieType.Dodge_1025)
	    {
		    DodgeComponent dodgeC = DodgeComponent.AttachedTo(zombie);
		    dodgeC.directionDown = aStarComponent.IsDirectionDown;
		    dodgeC.onInvisibleControl = aStarComponent.IsArriveLastNode;
		    aStarComponent.changeSequence = dodgeC.changeSequence;
	    }
	    if (zombie.property.type == ZombieType.Cowboy_1027)
	    {
	    }
	    if (zombie.property.type.ToString().Contains("Normal"))
	    {
	    }
    }

    /// <summary>
    /// Same pairing as AddAstarComponentTo, but the obstacle searcher is always attached and there
    /// are no type checks.
    /// </summary>
    public void AddWithShieldComponentTo(Zombie zombie, int startRow, int startColumn, int startDirection)
    {
        AStarComponent aStarComponent = AStarComponent.AttachToZombie(zombie, startRow, startColumn, startDirection);
        SearchObstacleComponent sOC = SearchObstacleComponent.AttachedTo(zombie);
        sOC.DelegateUpdatePath += delegate(int[] node)
        {
            aStarComponent.ChangeEndNode(node[0], node[1]);
        };
        sOC.currentNode = aStarComponent.GetCurrentNode;
    }




    /// <summary>
    /// Path updates from the robot component retarget the follower. Unlike the obstacle searcher,
    /// it is not given the current node.
    /// </summary>
    public void AddRebotComponentTo(Zombie zombie, int startRow, int startColumn, int startDirection)
    {
        AStarComponent aStarComponent = AStarComponent.AttachToZombie(zombie, startRow, startColumn, startDirection);

        RebotComponent reboC = RebotComponent.AttachedTo(zombie);
        reboC.DelegateUpdatePath += delegate(int[] node)
        {
            aStarComponent.ChangeEndNode(node[0], node[1]);
        };
    }


    /// <summary>
    /// Matador path updates retarget the follower, and OnChangePath lets the matador ask the
    /// follower's CanChangePath. Init runs only after both delegates are set.
    /// </summary>
    public void AddMatadorComponentTo(Zombie zombie, int startRow, int startColumn, int startDirection)
    {
        AStarComponent aStarComponent = AStarComponent.AttachToZombie(zombie, startRow, startColumn, startDirection);
        MatadorComponent matadorC = MatadorComponent.AttachedTo(zombie);
         matadorC.DelegateUpdatePath += delegate(int[] node)
        {
            aStarComponent.ChangeEndNode(node[0], node[1]);
        };
         matadorC.OnChangePath = aStarComponent.CanChangePath;
        matadorC.Init();
    }

    public void AddFlyComponenTo(Zombie zombie)
    {

    }

    public void AddSummonComponentTo(Zombie zombie)
    {
    }

    public void AddBeautyComponentTo(Zombie zombie)
    {
        BeautyComponent _beautyC = BeautyComponent.AttachedToZombie(zombie);
    }

    public void AddMetalComponentTo(Zombie zombie)
    {
    }

    public void AddSnowMonsterIceTo(Zombie zombie)
    {
    }

    public void AddRemoteTo(Zombie zombie, int startRow, int startColumn, int startDirection)
    {
    }

    public void AddAcitWaterComponentTo(Zombie zombie)
    {
        AcidComponent.AttachedToZombie(zombie);
    }

    public void AddMinerComponentTo(Zombie zombie)
    {
    }

    public void AddFossilOilComponentTo(Zombie zombie)
    {
        FossilOilComponent.AttachToZombie(zombie);
    }

    public void AddMissileComponentTo(Zombie zombie)
    {
        MissileComponent.AttachToZombie(zombie);
    }

    public void AddPirateComponentTo(Zombie zombie)
    {
    }

    /// <summary>
    /// Used by both Gemini_1032 and Gemini_1037 in AppearZombieBySpot.
    /// </summary>
    public void AddGeminiComponentTo(Zombie zombie)
    {
        GeminiComponent gemC = GeminiComponent.AttachedTo(zombie);
    }

    /// <summary>
    /// This is all the setup Cattle_1035 gets when spawned by spot.
    /// </summary>
    public void AddCattleComponentTo(Zombie zombie)
    {
        CattleComponent cattleC = CattleComponent.CattleComponentTo(zombie);
    }

	public void AddRewardComponentTo(Zombie zombie)
	{
		RewardComponent rewardC = RewardComponent.AddRewardComponentTo(zombie);
	}

    public void AddCrystalComponentTo(Zombie zombie)
    {
    }

    public void AddBlackBatComponentTo(Zombie zombie)
    {
    }

    public void AddDragonComponentTo(Zombie zombie)
    {
        DragonComponent dragon = DragonComponent.AttachTo(zombie);
    }
    public void AddHalloweenGhostTo(Zombie zombie)
    {
        HalloweenGlostComponet ghost = HalloweenGlostComponet.AttachedTo(zombie);
    }

    public void AddHalloweenClownTo(Zombie zombie)
    {

    }

    /// <summary>
    /// Installs the attack behaviour for the zombie's type. Types not listed, including
    /// Remote_1_1006, Remote_2_1007 and the regional normal and remote types, fall to AttackNormal.
    /// delegateAttackAnimation is assigned rather than added to, so calling this again replaces the
    /// earlier handler.
    /// </summary>
    public void ZombieAttack(Zombie zombie)
    {
        switch (zombie.property.type)
        {
            case ZombieType.Normal_0_1001:
            case ZombieType.Normal_1_1002:
            case ZombieType.Normal_2_1003:
            case ZombieType.Normal_3_1004:
                AttackNormal(zombie);
                break;
            case ZombieType.Remote_3_1008:
                AttackRemoteSuper(zombie);
                break;
            case ZombieType.Bat_1019:
            case ZombieType.AcidWater_1023:
            case ZombieType.SelfDestruct_1013:
            case ZombieType.Small_1015:
                AttackExplode(zombie);
                break;
            case ZombieType.WineBottle_1029:
                AttackWineBottle(zombie);
                break;
            case ZombieType.SmallRebot_1036:
                AttackReboot(zombie);
                break;
            case ZombieType.Miner_1022:
                AttackMiner(zombie);
                break;
            default :
                AttackNormal(zombie);
                break;
        }
    }

    /// <summary>
    /// Both components are fetched once here and captured by the delegate. The delegate picks the
    /// front or side attack sequence and sets localScaleChange to false when the zombie is left of
    /// its reference x, and to true otherwise.
    /// </summary>
    void AttackNormal(Zombie zombie)
    {
        SpriteAnimation spriteAnimation = zombie.GetComponent<SpriteAnimation>();
        ZombieAttack zombieAttack = zombie.GetComponent<ZombieAttack>();

        zombie.delegateAttackAnimation = delegate(bool attackFront)
        {
            if (attackFront)
            {
                spriteAnimation.Play("Attack_front", SpriteAnimation.PlayMode.kForward);
                if (zombie.Position.x < 0)
                {
                    zombie.localScaleChange = false;
                }
                else
                {
                    zombie.localScaleChange = true;
                }
            }
            else
            {
                spriteAnimation.Play("Attack_side", SpriteAnimation.PlayMode.kForward);
                // A side attack on an obstacle compares with the obstacle's x, and any other
                // attack compares with x = 0. For example, a zombie at x 50 hitting an obstacle at
                // x 80 gets false, while the same zombie with no obstacle gets true.
                if (zombieAttack.isAttackObstacle && zombieAttack.targetObstacle != null)
                {
                    if (zombie.Position.x < zombieAttack.targetObstacle.Position.x)
                    {
                        zombie.localScaleChange = false;
                    }
                    else
                    {
                        zombie.localScaleChange = true;
                    }
                }
                else if (zombie.Position.x < 0)
                {
                    zombie.localScaleChange = false;
                }
                else
                {
                    zombie.localScaleChange = true;
                }
            }
        };
    }

    /// <summary>
    /// Turns off continuous attack and calls Attack directly from the delegate, with no attack
    /// sequence played; ZombieAttack is looked up on each call.
    /// </summary>
    void AttackExplode(Zombie zombie)
    {
        SpriteAnimation animation = zombie.GetComponent<SpriteAnimation>();

        zombie.speciality.continuousAttack = false;
        zombie.delegateAttackAnimation = delegate(bool attackFront)
        {
            zombie.GetComponent<ZombieAttack>().Attack();
        };
    }

    /// <summary>
    /// Remote_3_1008 attack: the main sprite holds while the Saving child plays, then the
    /// Attack_light child and Attack_front play, and the end of Attack_front starts the next
    /// charge. The zombie needs children named Saving and Attack_light that carry a
    /// SpriteAnimation; otherwise Find returns null and the GetComponent call throws.
    /// </summary>
    void AttackRemoteSuper(Zombie zombie)
    {
        SpriteAnimation spriteAnimation = zombie.GetComponent<SpriteAnimation>();
        SpriteAnimation savting = zombie.transform.Find("Saving").GetComponent<SpriteAnimation>();
        SpriteAnimation attackLight = zombie.transform.Find("Attack_light").GetComponent<SpriteAnimation>();

        // Both effect children start hidden until the first attack.
        attackLight.gameObject.SetActive(false);
        savting.gameObject.SetActive(false);
        // Each attack reassigns all three end handlers, so they replace rather than add up across
        // attacks. The first call shows the Saving child but does not call its Play.
        zombie.delegateAttackAnimation = delegate(bool attackFront)
        {
            spriteAnimation.Play("Walk_front", SpriteAnimation.PlayMode.kForward);
            spriteAnimation.Stop();
            savting.gameObject.SetActive(true);

            // When Attack_front ends, the charge restarts, so a running attack loops between
            // charge and shot.
            spriteAnimation.delegateSequenceEnd = delegate(string obj)
            {
                if (obj == "Attack_front")
                {
                    spriteAnimation.Play("Walk_front", SpriteAnimation.PlayMode.kForward);
                    spriteAnimation.Stop();
                    savting.gameObject.SetActive(true);
                    savting.Play();
                }
            };

            // When the charge ends, this resumes the main sprite, swaps the Saving child for the
            // light effect and plays Attack_front.
            savting.delegateSequenceEnd = delegate(string savename)
            {
                spriteAnimation.Resume();
                
                savting.gameObject.SetActive(false);
                attackLight.gameObject.SetActive(true);
                attackLight.Play();
                spriteAnimation.Play("Attack_front", SpriteAnimation.PlayMode.kForward);

            };

            // The light effect only hides itself when its sequence ends.
            attackLight.delegateSequenceEnd = delegate(string name)
            {
                attackLight.gameObject.SetActive(false);
            };


            if (zombie.Position.x < 0)
            {
                zombie.localScaleChange = false;
            }
            else
            {
                zombie.localScaleChange = true;
            }
        };
    }
    /// <summary>
    /// WineBottle attack: plays the front or side attack sequence and, at frame 3, throws a
    /// rotating bottle that deals damage and breaks when its rotation ends.
    /// </summary>
    void AttackWineBottle(Zombie zombie)
    {
        SpriteAnimation spriteAnimation = zombie.GetComponent<SpriteAnimation>();
        // Local to this call, so each zombie set up here has its own flag, shared by all of that
        // zombie's attacks.
        bool middleHandlerAdded = false;
        zombie.delegateAttackAnimation = delegate(bool attackFront)
        {
            string endSequenceName;
            string middleSequenceName;
            if (attackFront)
            {
                endSequenceName = "Attack_front";
                middleSequenceName = "zombie_wine_bottle_attack_front_3";
            }
            else
            {
                endSequenceName = "Attack_side";
                middleSequenceName = "zombie_wine_bottle_attack_side_3";
                spriteAnimation.Play("Attack_side", SpriteAnimation.PlayMode.kForward);
                if (zombie.Position.x < 0)
                {
                    zombie.localScaleChange = false;
                }
                else
                {
                    zombie.localScaleChange = true;
                }
            }
            spriteAnimation.Play(endSequenceName, SpriteAnimation.PlayMode.kForward);


            ZombieAttack zombieAttack = zombie.GetComponent<ZombieAttack>();

            // The frame-3 handler is added on the first attack only and serves every later attack.
            if (!middleHandlerAdded)
            {
            middleHandlerAdded = true;
            spriteAnimation.delegateSequenceMiddle += delegate(int index)
            {

                // Fires on frame index 3 of any sequence whose name contains Attack, front or side
                // alike.
                if (spriteAnimation.currentSequenceName.Contains("Attack") && index == 3)
                {

                    GameObject rotate = ZombieFactory.instance.CreateWineBottleRotate();
                    // When the rotation finishes, ZombieAttack.Attack applies the damage and a
                    // broken bottle replaces the rotating one at its spot, with z lowered by 10.
                    // Once the broken animation ends, the broken bottle is destroyed and the
                    // zombie's animation is played again.
                    rotate.GetComponent<WineBottleRotate>().delegateEndOfWineBottleRotate = delegate()
                    {
                        zombieAttack.Attack();
                        GameObject broken = ZombieFactory.instance.CreateWineBottleBroken();
                        broken.transform.position = new Vector3(rotate.transform.position.x, rotate.transform.position.y, rotate.transform.position.z - 10);
                        ZombieFactory.instance.DestroyWineBottleRotate(rotate);

                        broken.GetComponent<SpriteAnimation>().delegateSequenceEnd = delegate(string brokenName)
                        {
                            ZombieFactory.instance.DestroyWineBottleBroken(broken);
                            spriteAnimation.Play();
                        };
                    };

                    // The rotating bottle starts at the zombie's x and y, with z lowered by 100.
                    rotate.transform.position = new Vector3(spriteAnimation.transform.position.x, spriteAnimation.transform.position.y, spriteAnimation.transform.position.z - 100);
                    if (zombieAttack.isAttackObstacle && zombieAttack.targetObstacle != null)
                    {
                        rotate.GetComponent<WineBottleRotate>().Init(zombie.property.damage.value, zombieAttack.targetObstacle.transform.position);
                    }
                    else
                    {
                        // Without an obstacle target, the bottle is aimed at a random x from -30
                        // to 29 at y -220 and z -160; the int overload excludes 30.
                        rotate.GetComponent<WineBottleRotate>().Init(zombie.property.damage.value, new Vector3(UnityEngine.Random.Range(-30, 30), -220, -160));
                    }
                }


            };
            }

            // Any sequence end stops the zombie's animation, so it holds until the broken bottle's
            // end handler calls Play.
            spriteAnimation.delegateSequenceEnd = delegate(string name)
            {
                spriteAnimation.Stop();
            };
        };
    }

    /// <summary>
    /// The small robot plays Attack_start, and the end of that sequence switches to Attack. The end
    /// handler is reassigned on every attack.
    /// </summary>
    void AttackReboot(Zombie zombie)
    {
        SpriteAnimation spriteAnimation = zombie.GetComponent<SpriteAnimation>();

        zombie.delegateAttackAnimation = delegate(bool attackFront)
        {
            spriteAnimation.Play("Attack_start", SpriteAnimation.PlayMode.kForward);
            spriteAnimation.delegateSequenceEnd = delegate(string name)
            {
                if (name == "Attack_start")
                {
                    spriteAnimation.Play("Attack", SpriteAnimation.PlayMode.kForward);
                }
            };
        };
    }
    /// <summary>
    /// Miner attack: the delegate plays a drill-out sequence and makes the zombie attackable. The
    /// end and update handlers below are set once, here, not on each attack.
    /// </summary>
    void AttackMiner(Zombie zombie)
    {
        SpriteAnimation spriteAnimation = zombie.GetComponent<SpriteAnimation>();

        zombie.delegateAttackAnimation = delegate(bool attackFront)
        {
              if (attackFront)
              {
                  spriteAnimation.Play("Drill_out_front",SpriteAnimation.PlayMode.kForward);
                  zombie.speciality.canBeAttacked = true;
              }
              else
              {
                spriteAnimation.Play("Drill_out_side", SpriteAnimation.PlayMode.kForward);
                zombie.speciality.canBeAttacked = true;
                if (zombie.Position.x < 0)
                {
                    zombie.localScaleChange = false;
                }
                else
                {
                    zombie.localScaleChange = true;
                }
              }

        };

        // Drill-out leads straight into the matching Attack_front or Attack_side sequence.
        spriteAnimation.delegateSequenceEnd = delegate(string name)
        {
            if (name == "Drill_out_front")
            {
                spriteAnimation.Play("Attack_front", SpriteAnimation.PlayMode.kForward);
            }
            if (name == "Drill_out_side")
            {
                spriteAnimation.Play("Attack_side", SpriteAnimation.PlayMode.kForward);
            }
        };

        // On each update, a Walk sequence clears canBeAttacked again, so the miner can be hit only
        // from drill-out until it walks. This assignment replaces any delegateUpdate set before.
        zombie.delegateUpdate = delegate()
        {
            if (spriteAnimation.currentSequenceName.Contains("Walk") && zombie.speciality.canBeAttacked)
            {
                zombie.speciality.canBeAttacked = false;
            }
        };
    }
}
