/*
 * Gives a zombie a death that bursts into summons. Init attaches a NormalComponent, and InitDead
 * installs the dead-animation delegate. When that delegate fires, the zombie returns to the
 * factory, a pooled explosion plays, and GenerageSummons creates up to _summonCount summon
 * objects. Each one flies from this zombie to a free grid cell nearby and spawns a zombie there.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using GAF.Core;

public class SummonComponent : MonoBehaviour {
	private Zombie _zombie;
	/// <summary>
	/// Upper limit on summons per death; InitGrids stops adding positions once summonList holds
	/// this many.
	/// </summary>
	private int _summonCount =3;
	private List<Vector3> summonList;
	private int[,] _grids;
	private ZombieDead _zombieDead;
	#region GROWUP
	public static SummonComponent AttachedToZombie (Zombie zombie, ZombieSpotInfo info) {
				SummonComponent ret= zombie.gameObject.AddComponent<SummonComponent>();
				zombie.delegateOnActiveFlase += () => {
						Destroy(ret);
				};
				ret.Init(zombie,info);
				return ret;
    }


    void OnDestroy()
    {
    }

	public event Action delegateEndOfSummonAction;

	private void Init (Zombie zombie, ZombieSpotInfo info) {
		
				NormalComponent.AttachTo(zombie,info,true);
        
		InitDead();
	}

	/// <summary>
	/// Scans the 5 by 5 block of cells centred on the zombie, with row offset m outer and column
	/// offset n inner, and keeps in-bounds cells (i from 0 to 14, j from 0 to 30) whose map value
	/// is 0. A zombie at (0, 0) can use only offsets 0 to 2, so it takes (0, 0), (0, 1) and (0, 2)
	/// if all three are free.
	/// </summary>
	private void InitGrids(){
		summonList = new List<Vector3> ();
        Vector2 point = MapData.XYToIJ(zombie.Position);
        int i = (int)point.x;
        int j = (int)point.y;
        for (int m = -2; m < 3; m++)
        {
            for (int n = -2; n < 3; n++)
            {
                if ((i + m) >= 0 && (i + m) < 15 && (j + n) >= 0 && (j + n) < 31 && ZombieSystemManager.instance.map.cells[i + m, j + n] == 0)
                {
                    // The break leaves only the inner loop, but this check runs before every add,
                    // so the list never grows past _summonCount.
                    if (summonList.Count >= _summonCount)
                    {
                        break;
                    }
                    Vector2 vec = MapData.IJToXY(i + m,j + n);
                    summonList.Add(new Vector3(vec.x,vec.y,zombie.transform.position.z));

                }
            }
        } 
	}

	private Zombie zombie{
		get{
			if (_zombie == null) {
				_zombie = GetComponent<Zombie>();
			}
			return _zombie;
		}
	}

    private ZombieDead zombieDead
    {
        get
        {
            if (_zombieDead == null)
            {
                _zombieDead = GetComponent<ZombieDead>();
            }
            return _zombieDead;
        }
    }

	/// <summary>
	/// 初始化死亡
	/// </summary>
	private void InitDead()
    {
		zombieDead.delegateSetDeadAnimation = new Action<Zombie,BeAttackType>(
            (Zombie ze, BeAttackType type) => {
                ZombieFactory.instance.DestroyZombie(ze.property.type, ze);
				GameObject dead = ZombieFactory.instance.poolZombieSelfExplosion.GetFreeElement();
				// This explosion starts at frame 1 and goes back to the pool when its clip
				// finishes once.
				dead.GetComponent<ZEOGAFCreator>().clip.gotoAndPlay(1);
				dead.transform.position = zombie.transform.position + new Vector3(0,0,-1);
                dead.GetComponent<ZEOGAFCreator>().clip.delegateOnceEnd = (name) =>
					{
						ZombieFactory.instance.poolZombieSelfExplosion.FreeElement(dead);
                    };
                GenerageSummons();
            }
        );
    }
    /// <summary>
    /// 生成召唤物
    /// </summary>
    public void GenerageSummons()
    {
        InitGrids();
        for (int i = 0; i < summonList.Count; i++)
        {
            GameObject summonGO = ZombieFactory.instance.CreateSummonAction();
			// Each summon starts at this zombie's position shifted by -10 on z, and
			// SummonUnit.Init then moves it to its target cell.
			summonGO.transform.position = this.transform.position +
				new Vector3(0, 0, -10);
            summonGO.GetComponent<SummonUnit>().Init(summonList[i]);
        }
    }
    #endregion
}
