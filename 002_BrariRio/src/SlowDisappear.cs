/*
 * Fades the RectMesh on the same object. StartDisappearAction copies the public alpha into _alpha
 * and starts a coroutine. The coroutine applies _alpha, waits waitTime, then lowers it by 0.1
 * every deltaTime seconds and finally calls delegateEndOfDead.
 */
using UnityEngine;
using System.Collections;
using System;

public class SlowDisappear : MonoBehaviour
{
    private float _alpha;
    private RectMesh _rectMesh;
    public Action delegateEndOfDead;
    public float deltaTime = 0.1f;
    public float waitTime = 1;
    public float alpha = 1.0f;
    private bool _fromUpToDown = true;

    public RectMesh rectMesh
    {
        get
        {
            if (_rectMesh == null)
            {
                _rectMesh = GetComponent<RectMesh>();
            }
            return _rectMesh;
        }
    }

    IEnumerator DisappearAction()
    {
        rectMesh.Color = new Color(rectMesh.Color.r,rectMesh.Color.g,rectMesh.Color.b,_alpha);
        yield return new WaitForSeconds(waitTime);
        // Alpha is applied before each decrease, so the last value shown is the one just before
        // _alpha drops to zero or below.
        while (_alpha > 0)
        {
            rectMesh.Color = new Color(rectMesh.Color.r, rectMesh.Color.g, rectMesh.Color.b, _alpha);
            _alpha -= 0.1f;
            yield return new WaitForSeconds(deltaTime);
        }

        if (delegateEndOfDead != null)
        {
            delegateEndOfDead();
        }
    }

    public void StartDisappearAction(bool fromUpToDown)
    {
        _fromUpToDown = fromUpToDown;
        _alpha        = alpha;
        StartCoroutine("DisappearAction");
    }
}
