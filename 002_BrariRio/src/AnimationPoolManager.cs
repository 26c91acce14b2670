using Lantevan.Base;
using UnityEngine;

/// <summary>
/// Keeps the reward pop-ups (GiftGetAnimation) for reuse; each one frees itself when it has played.
/// </summary>
public class AnimationPoolManager : MonoBehaviour
{
	private static AnimationPoolManager _instance;

	private Pool<GameObject> _pool;

	public static AnimationPoolManager GetInstance()
	{
		if (_instance == null)
		{
			_instance = new GameObject("AnimationPoolManager").AddComponent<AnimationPoolManager>();
		}
		return _instance;
	}

	public Pool<GameObject> pool
	{
		get
		{
			if (_pool == null)
			{
				_pool = new Pool<GameObject>(() =>
				{
					GameObject obj = (GameObject)Instantiate(PrefabAssetManager.Load("Local/CommonUI/GiftGetAnimation", typeof(GameObject), false));
					obj.transform.parent = transform;
					return obj;
				});
				_pool.WhenFree = (GameObject obj) =>
				{
					obj.SetActive(false);
				};
			}
			return _pool;
		}
	}

	/// <summary>
	/// Runs on this object, because a freed pop-up is inactive and cannot start its own coroutine.
	/// </summary>
	public void CreateReward(TextureRegion region, string des, Vector2 pos)
	{
		GiftGetAnimation reward = pool.GetFreeElement().GetComponent<GiftGetAnimation>();
		StartCoroutine(reward.Show(region, des, pos));
	}
}
