/*
 * Issues three iTween moves on its own object in one call: a linear slide to x 550, a linear move
 * to (550, 0, -120), and an ease-out move to (308, 0, -120) that starts after one second.
 */
using UnityEngine;

public class AnimationItweenTest : MonoBehaviour
{

    void Start()
    {

    }

    private void Test()
    {
        iTween.MoveTo(this.gameObject, iTween.Hash("x", 550, "easetype", iTween.EaseType.linear, "time", 0.2f,
            "oncomplete", "OnHideEnd"));

        iTween.MoveTo(this.gameObject, iTween.Hash("position", new Vector3(550, 0, -120), "time", 0.2f,
                                                   "easetype", iTween.EaseType.linear));

        iTween.MoveTo(this.gameObject, iTween.Hash("position", new Vector3(308, 0, -120), "delay", 1, "time", 0.2f,
                                                   "easetype", iTween.EaseType.easeOutCirc, "oncomplete", "EndOfShow"));
    }
}
