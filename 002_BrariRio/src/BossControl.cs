using UnityEngine;
using System.Collections;

/// <summary>
/// Lazily created singleton that spawns the boss and its health bar and passes hits, positions and
/// collisions on to Boss0.
/// </summary>
public class BossControl : MonoBehaviour 
{
	#region 进入退出战斗
	
	public static event System.Action delegateShowBoss;
	
	public static event System.Action delegateHideBoss;
	
	private static BossControl _instance;
	public static BossControl instance
	{
		get
		{
			// Accessing instance creates a new GameObject if none exists, including after
			// OnDestroy has cleared it.
			if (_instance == null)
			{
				GameObject temp = new GameObject("BossControl");
				_instance = temp.AddComponent<BossControl>();
			}
			return _instance;
		}
	}
	
	void OnDestroy()
	{
		_instance = null;
	}
	#endregion	
	
	#region BOSS 血量控制
	private int _index;
	private GameObject _boss0;
	private GameObject _boss1;
	private GameObject _boss2;
	private GameObject _bossBlood;
	
	private GameObject bossBlood
	{
		get
		{
			if (_bossBlood == null)
			{
				_bossBlood = Instantiate(PrefabAssetManager.Load("External/Boss0/BossBlood", typeof(GameObject), true)) as GameObject;
			}
			return _bossBlood;
		}
	}

	/// <summary>
	/// boss0 boss单位
	/// </summary>
	/// <value>
	/// The boss0.
	/// </value>
	private GameObject boss0
	{
		get
		{
			if (_boss0 == null)
			{	
				_boss0 = Instantiate(PrefabAssetManager.Load("External/Boss0/Boss0", typeof(GameObject), true)) as GameObject;
			}
			return _boss0;
		}
	}
	
	private GameObject boss1
	{
		get
		{
			if (_boss1 == null)
			{
				_boss1 = Instantiate(PrefabAssetManager.Load("External/Boss1/Boss1", typeof(GameObject), true)) as GameObject;
			}
			return _boss1;
		}
	}	
	
	
	private GameObject boss2
	{
		get
		{
			if (_boss2 == null)
			{
				_boss2 = Instantiate(PrefabAssetManager.Load("External/Boss2/Boss2", typeof(GameObject), true)) as GameObject;
			}
			return _boss2;
		}
	}	

	public GameObject GetBoss()
	{
		return boss0;
	}
	/// <summary>
	/// Boss the hurt.
	/// </summary>
	/// <param name='damage'>
	/// Damage.
	/// </param>
	/// <param name='type'>
	/// Type.
	/// </param>
	/// <param name='index'>
	/// Index.
	/// </param>
	public void BossHurt(float damage, BeAttackType type, int index)
	{
		// Damage is applied before the health bar reads the life percent, so the bar shows the
		// health after the hit.
		boss0.GetComponent<Boss0>().Hurt(damage, index);	
		bossBlood.GetComponent<BossBlood>().Show(boss0.GetComponent<Boss0>().GetLifePercent());
	}
	
	/// <summary>
	/// Gets the boss position count.
	/// </summary>
	/// <value>
	/// The boss position count.
	/// </value>
	public int BossPositionsCout
	{
		get
		{
            return boss0.GetComponent<Boss0>().bossPositionCount;
		}
	}
	
	/// <summary>
	/// 获取boss某一个点的旋转坐标
	/// </summary>
	/// <returns>
	/// The positions.
	/// </returns>
	/// <param name='i'>
	/// I.
	/// </param>
	public Vector3 BossPositions(int i = 0)
	{
		return boss0.GetComponent<Boss0>().TargetPostion(i);
	}
	
	/// <summary>
	/// 碰撞检测
	/// </summary>
	/// <returns>
	/// The collision.
	/// </returns>
	/// <param name='position'>
	/// Position.
	/// </param>
	public bool CheckCollision(Vector2 position)
	{
		return boss0.GetComponent<Boss0>().isCollision(position);
	}
	
	/// <summary>
	/// 隐藏boss
	/// </summary>
	public void HideBoss()
	{
		boss0.GetComponent<Boss0>().Hide();
	}

	private IEnumerator ShowBlood()
	{
        yield return new WaitForSeconds(2);
        // The bar starts at y = 290 and slides down 65 units to y = 225 two seconds after the boss
        // appears.
        bossBlood.transform.position = new Vector3(0, 290, -200);
        bossBlood.GetComponent<BossBlood>().Show(1);
        iTween.MoveBy(bossBlood, iTween.Hash("y", -65, "easetype", iTween.EaseType.easeOutCubic, "time", 0.7f));
	}
	
	/// <summary>
	/// boss血量
	/// boss出场
	/// boss单位出场
	/// </summary>
	/// <param name='isMissionZero'>
	/// Is mission zero.
	/// </param>
	/// <param name='index'>
	/// Index.
	/// </param>
	public void showBoss(bool isMissionZero, int index = 0)
	{
		_index = index;
		GamingUIControler.BossAppear();	
		boss0.GetComponent<Boss0>().Show();

        if (delegateShowBoss != null)
        {
            delegateShowBoss();
        }
        StartCoroutine("ShowBlood");
	}
	#endregion
}
