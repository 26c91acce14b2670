/*
 * Helicopter support strike: once started it flies a random three-point path for 9 s. Between 1 s
 * and 9 s it shoots at randomly chosen zombies. At 10 s it disables itself.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Helicopter : BaseMonoBehaviour
{
	public BulletCreater bulletCreater;
	public GameObject head;
	public GameObject firingAnimation;
	bool _beginAttack;
	float _damage;
	List<Zombie> zombieList;
	
	void Awake()
	{
		_beginAttack = false;
		firingAnimation.SetActive(false);
		zombieList = ZombieSystemManager.instance.zombieList;
		_lastFireTime = Time.time;
	}
	
	/// <summary>
	/// Must be run with StartCoroutine; the damage and cleared target set here are what Update uses
	/// while attacking.
	/// </summary>
	public IEnumerator CoroutineOnAppear(Vector2 pos, float damage)
	{
		_damage = damage;
		_beAttack = null;
		transform.position = new Vector3(pos.x, pos.y, -130);
		iTween.MoveTo(gameObject, iTween.Hash("path", GeneratePath(pos), "easetype", iTween.EaseType.linear,"time",9));
		yield return new WaitForSeconds(1f);
		_beginAttack = true;
		yield return new WaitForSeconds(8f);
		_beginAttack = false;
		yield return new WaitForSeconds(1f);
		gameObject.SetActive(false);
	}
	
	/// <summary>
	/// Keeps the same target until it leaves the zombie list; returns false only when there are no
	/// zombies.
	/// </summary>
	bool GetTargetZombie()
	{
		if(zombieList.Count == 0)
		{
			return false;
		}
		if(_beAttack == null || !zombieList.Contains(_beAttack))		{

			// A new target is picked at random from the list, not by distance.
			int number = Random.Range(0, zombieList.Count);
			_beAttack = zombieList[number];
		}
		return true;
	}
	
	Zombie _beAttack;
	
	/// <summary>
	/// Point one keeps the start x and point two mirrors it. The exit is at x 450 on the start
	/// side; a start x of 0 counts as the left, giving -450.
	/// </summary>
	UnityEngine.Vector3[] GeneratePath(Vector2 pos)
	{
		Vector3[] path = new Vector3[3];
		int flag = pos.x>0?1:-1;
		path[0] = new Vector3(pos.x, Random.Range(0, -100), -130);
		path[1] = new Vector3(-1f*pos.x, Random.Range(0, 100), -130);
		path[2] = new Vector3(flag*450, Random.Range(-100, 240), -130);
		return path;
	}
	
	void Update()
	{
		if(_beginAttack && GetTargetZombie())
		{
			firingAnimation.SetActive(true);

			bulletCreater.V = (Vector2)(_beAttack.Center - Position);
			head.transform.up=(Vector2)(_beAttack.Center - Position);

			// Strictly more than 0.25 s must pass between shots.
			if(Time.time - _lastFireTime > _coolingTime)
			{
				bulletCreater.CreateDeviceBullet(_damage);
				_lastFireTime = Time.time;
			}			
		}
		else
		{
			firingAnimation.SetActive(false);
		}

	}

	float _lastFireTime;
	float _coolingTime = 0.25f;
}
