/*
 * Runs the opening animation of a boss stage map once the game starts. Awake subscribes init to
 * GamingUIControler.delegateOnStartGame, and OnDestroy removes it again. init shakes the
 * "UpWrapper/Up" and "Down" children for five seconds. It then starts UpMove, which lifts the
 * wrapper in small steps. Child objects are found by path on first use and then cached.
 */
using UnityEngine;
using System.Collections;

public class Boss0MapControl : MonoBehaviour {
    private GameObject _upWrapper;
    private GameObject _up;
    private GameObject _down;
    private float _count;
    /// <summary>
    /// Looked up lazily, so the first read needs a child at "UpWrapper/Up"; otherwise Find returns
    /// null and .gameObject throws.
    /// </summary>
    private GameObject up {
        get {
            if (_up == null) {
                _up = transform.Find("UpWrapper/Up").gameObject;
            } 
            return _up;
        }
    }
    private GameObject upWrapper {
        get {
            if (_upWrapper == null) {
                _upWrapper = transform.Find("UpWrapper").gameObject;
            }
            return _upWrapper;
        }
    }
    private GameObject down {
        get {
            if (_down == null) {
                _down = transform.Find("Down").gameObject;
            }
            return _down;
        }
    }

    void Awake() {
        GamingUIControler.delegateOnStartGame += init;
    }

    void OnDestroy() {
        GamingUIControler.delegateOnStartGame -= init;
    }

	void init () {
        UpAction();
        DownAction();
        StartCoroutine("UpMove");
	}

    /// <summary>
    /// Shakes with an amplitude of 3 on x and y for 5 seconds, in local space. DownAction uses the
    /// same values without "islocal".
    /// </summary>
    private void UpAction() {
        iTween.ShakePosition(up, iTween.Hash("x", 3, "y", 3, "time", 5, "islocal", true));
    }

    private void DownAction() {
        iTween.ShakePosition(down, iTween.Hash("x", 3, "y", 3, "time", 5));
    }

    /// <summary>
    /// Raises the wrapper 3 units every 0.1 s until its world y reaches 110. For example, starting
    /// at y = 80 takes 10 steps, about one second.
    /// </summary>
    private IEnumerator UpMove() {
        while (upWrapper.transform.position.y < 110f) {
            upWrapper.transform.Translate(0f, 3f, 0f);
            yield return new WaitForSeconds(0.1f);
        }
        yield return new WaitForSeconds(1f);
    }

	void Update () {
        if (up.transform.position.y < 110f) {
        }
	}
}
