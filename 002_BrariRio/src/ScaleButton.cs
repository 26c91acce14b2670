/*
 * Makes a touchable object squash on press and spring back on release, calling optional down and
 * up delegates after each change. The rest scale is captured once in Awake and restored, with
 * tweens stopped, when the object is disabled, so it reappears at full size.
 */
using System;
using UnityEngine;

[RequireComponent(typeof(TouchableObject))]
public class ScaleButton : BaseMonoBehaviour
{
    public System.Action delegateDownEvent;
    public System.Action delegateUpEvent;
    private Vector3 _originalScale;

    public void Awake()
    {
        _originalScale = this.transform.localScale;
        this.touchableObject.SetDownEvent(w =>
        {
            iTween.Stop(this.gameObject);
            // Stopping tweens first keeps an unfinished spring-back from overriding the press; (1,
            // 1, 1) becomes (0.8, 0.8, 1), with z always set to 1.
            this.transform.localScale = new Vector3(_originalScale.x * 0.8f, _originalScale.y * 0.8f, 1);

            if (delegateDownEvent != null)
            {
                delegateDownEvent();
            }
            return true;
        });
        this.touchableObject.SetUpEvent(w =>
        {
            // Springs back to the Awake scale, so a press and release always end at that size.
            iTween.ScaleTo(this.gameObject, iTween.Hash("scale", _originalScale, "time", 1f, "easetype", iTween.EaseType.easeOutElastic));
            if (delegateUpEvent != null)
            {
                delegateUpEvent();
            }
        });
    }

    private void OnDisable()
    {
        this.transform.localScale = _originalScale;
        iTween.Stop(this.gameObject);
    }
}
