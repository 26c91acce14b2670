/*
 * Tilts the dart upward with an x of -1 or 0, because integer Random.Range excludes 1, then spins
 * it 560 degrees a second.
 */
using UnityEngine;

public class Dart : MonoBehaviour {
	private float _angle;
	void Awake() {
		transform.up = new Vector3(Random.Range(-1, 1), 2, 0);
		_angle = 0;
	}
	void Update () {
		_angle += 40;
		if (_angle >= 360)
			_angle -= 360;
		transform.Rotate(new Vector3(0, 0, Time.deltaTime * 560));
	}
}
