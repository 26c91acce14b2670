/*
 * A turret that raises its top, sweeps a laser beam round and hurts the zombies the beam passes
 * over. Update starts LaserRotateCor once every coolingTime seconds. The coroutine lifts top by 15
 * units, points the beam straight up and turns it 720 degrees a second, hurting zombies from the
 * Obstacle's list as it goes, then lowers top and hides the beam.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[RequireComponent(typeof(Obstacle))]
public class BattetyLaser : BaseMonoBehaviour {
	public GameObject laser;
	public GameObject top;

	private Obstacle _obs;
	private float _angle;
	private List<Zombie> _zombies;
	private bool _isBegin;
	private float _t;
	// Use this for initialization
	void Awake () {
		_isBegin = false;
		_zombies = new List<Zombie>();
		_obs = GetComponent<Obstacle>();
		// The beam scale is attackRegion * 2 / 180, so an attackRegion of 90 gives 1.0 and 45
		// gives 0.5.
		float scale = _obs.attackRegion * 2.0f / 180.0f;
		laser.transform.localScale = new Vector3(scale, scale, 1.0f);
	}

	// Use this for initialization
	void Start () { 
		_zombies = _obs.zombies;
	}
	
	void OnMoveComplete() {
		laser.SetActive(true);
	}

	IEnumerator LaserRotateCor() {
		iTween.MoveBy(top, iTween.Hash("amount", new Vector3(0, 15, 0), "time", 0.5f, "easetype", iTween.EaseType.linear));
		yield return new WaitForSeconds(0.5f);
		_angle = 90f;
		laser.transform.up = new Vector3(Mathf.Cos(_angle * Mathf.Deg2Rad), Mathf.Sin(_angle * Mathf.Deg2Rad), 0.0f);
		laser.SetActive(true);
		// With effect 1 the beam turns from 90 to 450 degrees, one full circle, which takes half a
		// second.
		while (_angle < 90.0f + 360f * _obs.effect) {
			yield return 0;
			_angle += 720f * Time.deltaTime;
			laser.transform.up = new Vector3(Mathf.Cos(_angle * Mathf.Deg2Rad), Mathf.Sin(_angle * Mathf.Deg2Rad), 0.0f);
			for (int i = 0; i < _zombies.Count; i++) {
				if (CheckZombieBeHurt(_zombies[i].Center - Position, new Vector2(-1.0f * laser.transform.up.x, -1.0f * laser.transform.up.y), 720f * Time.deltaTime))
				{
					_zombies[i].Hurt(_obs.damage, BeAttackType.Hurl, HurtSource.Gun);
				}
			}
		}
		iTween.MoveBy(top, iTween.Hash("amount", new Vector3(0, -15, 0), "time", 0.5f, "easetype", iTween.EaseType.linear));
		laser.SetActive(false);

	}
	// Update is called once per frame
	void Update () {
		if (Time.time - _t > _obs.coolingTime) {
			_t = Time.time;
			StartCoroutine(LaserRotateCor());
		}
		if (top.transform.localPosition.y > 35) {
			top.transform.localPosition = new Vector3(top.transform.localPosition.x, 20, top.transform.localPosition.z);
		}
		else if (top.transform.localPosition.y < 15) {
			top.transform.localPosition = new Vector3(top.transform.localPosition.x, 15, top.transform.localPosition.z);
		}
	}

	/// <summary>
	/// True when p1 is less than angle degrees from p2 and p1.x*p2.y - p1.y*p2.x is positive, which
	/// limits hits to one side of p2.
	/// </summary>
	bool CheckZombieBeHurt(Vector2 p1, Vector2 p2, float angle) {
		if (Vector2.Angle(p1, p2) < angle) {
			if (Vector3.Cross(p1, p2).z > 0)
				return true;
		}
		return false;
	}
}
