/*
 * As soon as the object wakes, it bobs 10 units up and back forever, each leg taking time seconds
 * with linear easing.
 */
using UnityEngine;

public class TutorialArrow : MonoBehaviour {
    public float time = 0.5f;

    void Awake() {
        iTween.MoveBy(gameObject, iTween.Hash("y", 10, "easeType", iTween.EaseType.linear,
            "loopType", "pingPong", "time", time));
    }
}
