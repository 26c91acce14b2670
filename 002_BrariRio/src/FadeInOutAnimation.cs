/*
 * Pulses an object's mesh alpha forever while enabled: after delayTime it fades from the 'from'
 * alpha (default 1) to the 'to' alpha (default 0) over loopTime, waits pauseTime, fades back, and
 * waits again only when pauseWhenLight is set. Each enable restarts the cycle from the delay.
 */
using System.Collections;
using UnityEngine;

public class FadeInOutAnimation : MonoBehaviour
{
    public float pauseTime;
    public float delayTime;
    public float to = 0f;
    public float loopTime = 1.0f;
    public bool pauseWhenLight = true;

    public float from = 1f;

    private void OnEnable()
    {
        StartCoroutine(LightFade());
    }

    IEnumerator LightFade()
    {
        yield return new WaitForSeconds(delayTime);

        while (true)
        {
            yield return StartCoroutine(AnimationForCoroutine.RectMeshFadeOut(transform, loopTime, from, to));
            yield return new WaitForSeconds(pauseTime);
            yield return StartCoroutine(AnimationForCoroutine.RectMeshFadeIn(transform, loopTime, to, from));
            if (pauseWhenLight)
            {
                yield return new WaitForSeconds(pauseTime);
            }
        }
    }
}
