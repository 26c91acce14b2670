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
        // Stops any running spring-back before shrinking so that scales do not pile up; returning
        // true takes the touch.
        this.touchableObject.SetDownEvent(w =>
        {
            iTween.Stop(this.gameObject);
            this.transform.localScale = new Vector3(this.transform.localScale.x * 0.8f, this.transform.localScale.y * 0.8f, 1);

            if (delegateDownEvent != null)
            {
                delegateDownEvent();
            }
            return true;
        });
        this.touchableObject.SetUpEvent(w =>
        {
            // 0.8 * 1.25 = 1, so a press and release return to the scale held at press time.
            iTween.ScaleBy(this.gameObject, iTween.Hash("amount", new Vector3(1.25f, 1.25f, 1), "time", 1f, "easetype", iTween.EaseType.easeOutElastic));
            if (delegateUpEvent != null)
            {
                delegateUpEvent();
            }
        });
    }

    /// <summary>
    /// Resets the scale so a button disabled while pressed or tweening comes back at its Awake
    /// size.
    /// </summary>
    private void OnDisable()
    {
        this.transform.localScale = _originalScale;
        iTween.Stop(this.gameObject);
    }
}
