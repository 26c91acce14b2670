/*
 * Spins the two child sight images, named "0" and "1", in opposite directions about z. Each turns
 * by one degree per frame, so the speed depends on the frame rate.
 */
using UnityEngine;

public class BossSightAni : MonoBehaviour {
    private GameObject _sight0;
    private GameObject _sight1;

    private GameObject sight0 {
        get {
            if (_sight0 == null) {
                _sight0 = transform.Find("0").gameObject;
            }
            return _sight0;
        }
    }

    private GameObject sight1 {
        get {
            if (_sight1 == null) {
                _sight1 = transform.Find("1").gameObject;
            }
            return _sight1;
        }
    }

    void Update() {
        sight0.transform.Rotate(new Vector3(0f, 0f, 1f));
        sight1.transform.Rotate(new Vector3(0f, 0f, -1f));
    }
}
