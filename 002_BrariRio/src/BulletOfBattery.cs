/*
 * A battery's projectile that flies along its own up axis and checks for zombie hits every frame.
 * Update calls MakeDamage, which copies ZombieSystemManager's zombie list, applies the hit rule
 * for bulletType, then moves the bullet forward by speed * deltaTime. IsDestory then deactivates
 * the bullet once it leaves the field. SetDamage sets the damage and the point that the line check
 * measures from.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class BulletOfBattery : BaseMonoBehaviour {
	public enum BatteryType {
		Normal,
		Laser,
		Sputter,
		Antidote,
		Snipe,
		Shurike,
		Spore,
		Missile,
		Helicopter
	};
	public BatteryType bulletType;
	public float speed;
	public GameObject explosionAnimation;

	private float _radius = 100;
	private float damage = 1;
	private List<Zombie> _zombieList;
	private Vector2 _point;
	// Use this for initialization
	void Awake () {
		_zombieList = new List<Zombie>();
	}

	public void SetDamage(float v, Vector2 point) {
		damage = v;
		_point = point;
	}

	public void MakeDamage() {
		// The manager's zombies are copied into a list this bullet owns before any of them are
		// hurt.
		_zombieList.Clear();
		foreach (var z in ZombieSystemManager.instance.zombieList) {
			_zombieList.Add(z);
		}
		switch (bulletType)
		{
		case BatteryType.Normal:
		case BatteryType.Snipe:
			for (int i = 0; i < _zombieList.Count; i++) {
				// Only the first zombie that is crossed is hurt, using rectangle.x as its width.
				if (CheckCollision(_zombieList[i].Center, _zombieList[i].rectangle.x)) {
					_zombieList[i].Hurt(damage, BeAttackType.Normal, HurtSource.Others);
					gameObject.SetActive(false);
					break;
				}
			}
			break;
		// Area damage to every zombie within the radius, 100 units as a Missile's splash, then the
		// bullet is spent.
		case BatteryType.Missile:
			for (int i = 0; i < _zombieList.Count; i++) {
				if (Vector2.Distance(Position, _zombieList[i].Center) < _radius) {
					_zombieList[i].Hurt(damage, BeAttackType.Normal, HurtSource.Others);
				}
			}
			gameObject.SetActive(false);
			break;
		case BatteryType.Sputter:
			for (int i = 0; i < _zombieList.Count; i++) {
				if (Vector2.Distance(Position, _zombieList[i].Center) < _radius) {
					_zombieList[i].Hurt(damage, BeAttackType.Normal, HurtSource.Others);
				}
			}
			gameObject.SetActive(false);
			break;
		case BatteryType.Shurike:
			for (int i = 0; i < _zombieList.Count; i++) {
				// Shurike uses a width 60 units wider and stays active after a hit, so it keeps
				// flying.
				if (CheckCollision(_zombieList[i].Center, _zombieList[i].rectangle.x + 60)) {
					GameObject g = (GameObject) Instantiate(explosionAnimation, _zombieList[i].transform.position, transform.rotation);
					_zombieList[i].Hurt(damage, BeAttackType.Normal, HurtSource.Others);
					break;
				}
			}
			break;
		// Damage is spread over five seconds by the coroutine, which runs on the zombie so that it
		// outlives the bullet.
		case BatteryType.Antidote:
			for (int i = 0; i < _zombieList.Count; i++) {
				if (Vector2.Distance(Position, _zombieList[i].Center) < 50) {
					_zombieList[i].StartCoroutine(AntidoteDamage(_zombieList[i]));
					gameObject.SetActive(false);
					break;
				}
			}
			break;
		case BatteryType.Helicopter:
			for (int i = 0; i < _zombieList.Count; i++) {
				if (Vector2.Distance(Position, _zombieList[i].Center) < 50) {
					_zombieList[i].Hurt(damage, BeAttackType.Hurl, HurtSource.Others);
					gameObject.SetActive(false);
					break;
				}
			}
			break;
		case BatteryType.Spore:
			for (int i = 0; i < _zombieList.Count; i++) {
				if (Vector2.Distance(Position, _zombieList[i].Position) < 50) {
					gameObject.SetActive(false);
					break;
				}
			}
			break;
		default:
			break;
		}

		// The bullet moves after the checks, so CheckCollision looks at the span it covered in
		// this frame.
		transform.Translate(new Vector3(0, speed * Time.deltaTime, 0));
	}
	/// <summary>
	/// 计算点到直线的距离
	/// </summary>
	float GetDistanceToLine(Vector2 p) {
		// Distance from p to the line through _point along transform.up, because up has unit
		// length: with up (0,1), _point (0,0) and p (30,50) the result is 30.
		return Mathf.Abs(transform.up.y * p.x - transform.up.x * p.y + _point.y * transform.up.x - _point.x * transform.up.y) / 1;
	}
	bool CheckCollision(Vector2 p, float w) {
		Vector2 pre = Position - Time.deltaTime * speed * (Vector2) transform.up;
		if (GetDistanceToLine(p) < w / 2)
		{
			// A product of 0 or less means p.y - w/4 lies between the previous and current
			// heights, e.g. pre.y 90, Position.y 110, p.y 100, w 40 gives 0 * -20 = 0, a hit.
			if ((p.y - pre.y - w/4) * (p.y - Position.y - w/4) <= 0) {
				return true;
			}
			else if ((p.y - pre.y + w/4) * (p.y - Position.y + w/4) <= 0) {
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Five ticks of damage/5, one second apart, the first straight away, so damage 10 gives 2 a
	/// tick over about four seconds.
	/// </summary>
	IEnumerator AntidoteDamage(Zombie z) {
		for (int i = 0; i < 5; i++)
		{
			z.Hurt(damage / 5, BeAttackType.Normal, HurtSource.Others);
			yield return new WaitForSeconds(1f);
		}
	}

	public bool IsDestory() {
		// The field runs from -427 to 427 in x and spans 240 * MapData.scale either way in y.
		if (Position.x > 427 || Position.y > 240 * MapData.scale || Position.x < -427 || Position.y < -240 * MapData.scale)
			return true;
		else
			return false;
	}
	// Update is called once per frame
	void Update () {
		MakeDamage();
		if (IsDestory()) {
			gameObject.SetActive(false);
		}
	}
}
