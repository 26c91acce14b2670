/*
 * Turret that aims at a zombie from its Obstacle's zombie list and fires on the Obstacle's cooling
 * time. It fires a missile prefab or a plain bullet. After each shot the head recoils briefly. The
 * target is kept across frames until it leaves that list.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[RequireComponent(typeof(Obstacle))]
public class Battery : BaseMonoBehaviour
{
	public BulletCreater bulletCreater;
	public GameObject headWrapper;//head
	
	float _lastFireTime;
	
	Obstacle _obs;
	
	Zombie beAttack;
	void Awake ()
	{
		_lastFireTime = Time.time;
		_obs = GetComponent<Obstacle>();
		if(headWrapper == null && transform.Find("Top/HeadWrapper/Head") != null)
		{
			headWrapper = transform.Find("Top/HeadWrapper").gameObject;
		}
	}


	
	/// <summary>
	/// Drops the stored target once it is no longer in the Obstacle's list, then picks a new one
	/// only when none is held.
	/// </summary>
	bool GetTargetZombie()
	{
		if(beAttack != null && !_obs.zombies.Contains(beAttack))
		{
			beAttack = null;
		}
		if(beAttack == null)			
		{
			beAttack=FindClosestZombie(_obs.zombies);
		}
		return beAttack != null;
	}
	
	
	/// <summary>
	/// No distance is compared: it returns the last zombie in list order whose speciality allows
	/// attack, or null.
	/// </summary>
	Zombie FindClosestZombie(List<Zombie> z)
	{
		Zombie result=null;
		if(z.Count==0)
		{
			return null;
		}
		for(int i=0;i<z.Count;i++)
		{
			if(z[i].speciality.canBeAttacked)
				result=z[i];

		}
		return result;
	}
	
	void Update()
	{
		if(GetTargetZombie())
		{
			// rotate
			bulletCreater.V = (Vector2)(beAttack.Center - Position);
			if(headWrapper != null)
			{
				headWrapper.transform.up = bulletCreater.V ;
			}
			
			// fire
			if(Time.time - _lastFireTime > _obs.coolingTime)
			{
				// if use missile
				if(bulletCreater.prefabBullet.GetComponent<Missile>() != null)
				{
					bulletCreater.CreateBullet().GetComponent<Missile>().Initial(beAttack.Position, _obs.damage);
				}
				// use common bullet
				else
				{
					if(audio != null && !SoundManager.closeSound)
					{
						audio.Play();
					}
					bulletCreater.CreateDeviceBullet(_obs.damage);
				}
				
				if(headWrapper != null)
				{
					StartCoroutine(MoveCorutine());
				}
				_lastFireTime = Time.time;
			}
		}
	}
	
	
	void OnMoveComplete()
	{
		headWrapper.transform.localPosition = new Vector3(0, 10, -1);
	}

	/// <summary>
	/// Recoil: two frames back 3 units each along the head's up, two frames forward, then the local
	/// position is reset to (0, 10, -1).
	/// </summary>
	IEnumerator MoveCorutine()
	{
		for(int i = 0; i < 2; i ++)
		{
			headWrapper.transform.position -= 3*(Vector3)headWrapper.transform.up;
			yield return 0;
		}
		for(int i = 0; i < 2; i ++)
		{
			headWrapper.transform.position += 3*(Vector3)headWrapper.transform.up;
			yield return 0;
		}
		OnMoveComplete();
	}
}
