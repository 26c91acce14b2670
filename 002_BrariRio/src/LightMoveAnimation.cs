/*
 * Sweeps a light across its object. Move slides it by (deltaX, deltaY) over circleTime, and the
 * completion message MoveSecond snaps it back to the start. When flashTime is above 1, MoveCycle
 * then repeats the slide flashTime - 1 more times, each ending in ResetPosition. In loop mode a
 * pass lasts circleTime * flashTime and is followed by delayTime; with the defaults that is 0.2 *
 * 2 = 0.4 s of sweeping, then 1 s of rest.
 */
using System.Collections;
using UnityEngine;

public class LightMoveAnimation : MonoBehaviour
{
    public float deltaY;
    private Vector3 _beginPos;
    public bool isLoop = true;
    public float circleTime = 0.2f;
    public float delayTime = 1f;
    public float deltaX = 200f;
    public int flashTime = 2;

    private void Start()
    {
        // The start point is stored here, and it is first read only when the first slide completes
        // and ResetPosition runs.
        _beginPos = this.transform.localPosition;
    }

    private void OnEnable()
    {
        StartCoroutine(PlayMove());
    }

    private IEnumerator PlayMove()
    {
        if (isLoop)
        {
            while (true)
            {
                yield return StartCoroutine(Move());
                yield return new WaitForSeconds(delayTime);
            }
        }
        else
        {
            StartCoroutine(Move());
        }
    }

    private IEnumerator Move()
    {
        iTween.MoveBy(this.gameObject, iTween.Hash("x", deltaX, "y", deltaY, "time", circleTime,
                                                    "easetype", iTween.EaseType.linear, "oncomplete", "MoveSecond"));

        yield return new WaitForSeconds(circleTime * flashTime);
    }

    private void MoveSecond()
    {
        if (flashTime <= 1)
        {
            ResetPosition();
            return;
        }

        StartCoroutine(MoveCycle());
    }

    private IEnumerator MoveCycle()
    {
        ResetPosition();
        for (int i = 0; i < flashTime - 1; i++)
        {
            iTween.MoveBy(this.gameObject, iTween.Hash("x", deltaX, "y", deltaY, "time", circleTime,
                                                       "easetype", iTween.EaseType.linear, "oncomplete", "ResetPosition"));
            yield return new WaitForSeconds(circleTime);
        }
    }

    private void ResetPosition()
    {
        this.transform.localPosition = _beginPos;
    }
}
