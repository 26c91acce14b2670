using UnityEngine;

/// <summary>
/// Shakes the battle background (the object tagged "ground", which carries the map and the
/// devices) around its resting place.
/// </summary>
public class BackgroundController : MonoBehaviour {
	private static BackgroundController _instance;

	private Vector3 _restPosition;
	private float _amount;
	private float _endTime;

	public static void Shake() {
		StartShake(8f, 0.3f);
	}

	public static void ShakeSmall() {
		StartShake(3f, 0.15f);
	}

	private static void StartShake(float amount, float time) {
		if (_instance == null) {
			GameObject ground = GameObject.FindGameObjectWithTag("ground");
			if (ground == null) {
				return;
			}
			_instance = ground.AddComponent<BackgroundController>();
		}
		_instance._amount = amount;
		_instance._endTime = Time.time + time;
		_instance.enabled = true;
	}

	void Awake() {
		_restPosition = transform.position;
	}

	void Update() {
		if (Time.time < _endTime) {
			transform.position = _restPosition + new Vector3(Random.Range(-_amount, _amount), Random.Range(-_amount, _amount), 0);
		} else {
			transform.position = _restPosition;
			enabled = false;
		}
	}
}
