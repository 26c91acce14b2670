/*
 * Drops supplies and runs a light animation. While zombies are being created, every coolingTime
 * seconds the plane is sent across from x 450 to -450 over five seconds. When the plane is within
 * 10 units of this building's x, the supply is placed at the plane and moved onto the building,
 * then hidden after three seconds. _hasAppear and _isArrive hand the state from one Update branch
 * to the next, so each pass drops only once.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(Obstacle))]
public class ContactCenter : BaseMonoBehaviour {
	public GameObject airPlane;
	public GameObject supply;
	public GameObject head;

	public RectMesh lightBottom;
	public RectMesh lightUp;

	private bool _isArrive;
	private bool _hasAppear;

	private float _lastTime;
	private Obstacle _obs;
	private float _coolingTime = 0.1f;

	void Awake() {
		_isArrive = false;
		_lastTime = Time.time;
		_obs = GetComponent<Obstacle>();
		_coolingTime = _obs.coolingTime;
		lightBottom.Color = new Color(1,1,1,0);
		lightUp.Color = new Color(1,1,1,0);
		airPlane.transform.position = new Vector3(450, 220, 40);
		supply.transform.position = new Vector3(450, 220, 40);

		iTween.ValueTo(gameObject, iTween.Hash("from", 0, "to", 4, "time", 2f, "essetype", iTween.EaseType.easeInCubic, "looptype", iTween.LoopType.loop,
		                                       "onupdate", "OnLightAnimation"));
	}

	/// <summary>
	/// t loops from 0 to 4: bottom fades in, then up, both stay lit, then both fade out. The head
	/// goes from -10 degrees at t 0 to 10 at t 2 and back to -10 at t 4.
	/// </summary>
	void OnLightAnimation(float t) {
		if (t < 1) {
			lightBottom.Color = new Color(1, 1, 1, t);
		}
		else if (t < 2) {
			lightUp.Color = new Color(1, 1, 1, t - 1);
		}
		else if (t < 3) {
			lightBottom.Color = new Color(1, 1, 1, 1);
			lightUp.Color = new Color(1, 1, 1, 1);
		}
		else {
			lightBottom.Color = new Color(1, 1, 1, 4 - t);
			lightUp.Color = new Color(1, 1, 1, 4 - t);
		}
		if (t < 2) {
			head.transform.rotation = Quaternion.Euler(new Vector3(0, 0, 10 * t - 10));
		}
		else {
			head.transform.rotation = Quaternion.Euler(new Vector3(0, 0, 30 - 10 * t));
		}
	}

	public void TakeAction() {
		// Resetting to the right edge makes a new call restart the pass from the beginning.
		airPlane.transform.position = new Vector3(450, 220, 40);
		iTween.MoveTo(airPlane, iTween.Hash("position", new Vector3(-450, 220, 40), "time", 5f, 
		                                    "easetype", iTween.EaseType.linear));
	}

	IEnumerator SupplyAnimation() {
		iTween.MoveTo(supply, iTween.Hash("position", transform.position, "time", 2f, "easetype", iTween.EaseType.easeOutCubic));
		yield return new WaitForSeconds(3f);
		supply.SetActive(false);
	}

	void Update () {
		if (ZombieSystemManager.instance.isZombieCreateing && (Time.time - _lastTime > _coolingTime)) {
			_hasAppear = true;
			TakeAction();
			_lastTime = Time.time;
		}
		if (_hasAppear) {
			// Clearing _hasAppear on the first frame inside the 10-unit window stops repeat drops
			// while the plane is still inside it.
			if (Mathf.Abs(Position.x - airPlane.transform.position.x) < 10) {
				_isArrive = true;
				_hasAppear = false;
			}
		}
		if (_isArrive) {
			supply.SetActive(true);
			supply.transform.position = airPlane.transform.position;
			StartCoroutine(SupplyAnimation());
			_isArrive = false;
		}
	}
}
