/*
 * Blink, run as a coroutine, waits startTime and then switches its object on for delay seconds and
 * off for 0.2 seconds in turn; Awake fixes delay at 0.4 whatever the inspector says.
 */
using System.Collections;
using UnityEngine;

public class MovieLightAnimation : MonoBehaviour
{
    public float startTime;
    public float delay;

    private float _t;

    private void Awake()
    {
        _t = Time.time;
        delay = 0.4f;
    }

    public IEnumerator Blink()
    {
        yield return new WaitForSeconds(startTime);
        while (true)
        {
            this.gameObject.SetActive(true);
            yield return new WaitForSeconds(delay);
            this.gameObject.SetActive(false);
            yield return new WaitForSeconds(0.2f);
        }
    }
}
