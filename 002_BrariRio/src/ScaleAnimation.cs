/*
 * Breathes an object's scale while enabled. After startTime, each cycle snaps to fromScale and
 * tweens to toScale over time/2, and a second tween delayed by time/2 brings it back. A cycle
 * waits time + delayTime, so the defaults give 1.5 s up, 1.5 s down, then delayTime at rest.
 */
using System.Collections;
using UnityEngine;

public class ScaleAnimation : MonoBehaviour
{
    public float startTime;
    public float delayTime;
    public float fromScale = 1.0f;
    public float toScale = 1.1f;
    public float time = 3f;

    private void OnEnable()
    {
        StartCoroutine(ScaleSelf());
    }

    private IEnumerator ScaleSelf()
    {
        yield return new WaitForSeconds(startTime);
        while (true)
        {
            this.transform.localScale = new Vector3(fromScale, fromScale, 1);
            iTween.ScaleTo(this.gameObject, iTween.Hash("scale", new Vector3(toScale, toScale, 1), "time", time / 2, "easetype", iTween.EaseType.linear));
            iTween.ScaleTo(this.gameObject, iTween.Hash("scale", new Vector3(fromScale, fromScale, 1), "delay", time / 2, "time", time / 2, "easetype", iTween.EaseType.linear));
            yield return new WaitForSeconds(time + delayTime);
        }
    }
}
