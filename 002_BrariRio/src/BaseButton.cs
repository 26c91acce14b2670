/*
 * Makes a Sprite with a TouchableObject act as a push button. With a press region, touch down and
 * up swap the sprite image. Without one, down shrinks it to 80% of its Awake scale, greys it and
 * may nudge it down, and up springs it back with an elastic tween. Both paths then toggle an
 * optional Bottom child and call the down or up delegate.
 */
using UnityEngine;

[RequireComponent(typeof(Sprite), typeof(TouchableObject))]
public class BaseButton: BaseMonoBehaviour
{
  
    public TextureRegion normal;
    public TextureRegion press;

    public bool canPenetrate=false;
    public bool needPressBottom=false;
    GameObject _bottom;
    Vector3 _originalScale;

    /// <summary>
    /// When set, only the normal/press image swap is skipped; the scale path and the delegates
    /// still run.
    /// </summary>
    bool _ignoreTouchEvent = false;

    public bool ignoreDownUpEvent
    {

        set { _ignoreTouchEvent = value; }
    }

    public System.Action delegateDownEvent;
    public System.Action delegateUpEvent;

    public void Awake()
    {
        _originalScale = transform.localScale;
        // A child named Bottom must exist when needPressBottom is set.
        if (needPressBottom)
            _bottom = transform.Find("Bottom").gameObject;
      
        touchableObject.SetDownEvent(
            w =>
            {
 
                if (press != null)
                {
                    if(!_ignoreTouchEvent)
                        sprite.SetImageRegion(press);
                }
                else
                {
                    // Stops the release bounce and shrinks from the Awake scale, so scales do not pile up.
                    iTween.Stop(gameObject);
                    transform.localScale = new Vector3(_originalScale.x * 0.8f, _originalScale.y * 0.8f, 1);
                    // Down moves by -2 and up by +2 under the same flag, so a press and release
                    // leave the position unchanged while the flag holds.
                    if (GameGlobal.isBackEnable)
                        gameObject.transform.position += new Vector3(0, -2f, 0);
                    sprite.meshWrapper.Color = new Color(0.9f, 0.9f, 0.9f, 1);
                }
                if (needPressBottom)
                    _bottom.SetActive(true);
                if (delegateDownEvent != null)
                    delegateDownEvent();
                // Reports !canPenetrate back to TouchableObject as the result of the down handler.
                return !canPenetrate;
            }
            );
        touchableObject.SetUpEvent(
            w =>
            {
                
                if (press != null)
                {
                    if(!_ignoreTouchEvent)
                        sprite.SetImageRegion(normal);
                }
                else
                {
                    // Springs back to the Awake scale, so a press and release always end at that size.
                    iTween.ScaleTo(gameObject, iTween.Hash("scale", _originalScale, "time", 1f, "easetype", iTween.EaseType.easeOutElastic));

                    sprite.meshWrapper.Color = new Color(1, 1, 1, 1);
                    if (GameGlobal.isBackEnable)
                        gameObject.transform.position += new Vector3(0, 2f, 0);
                }
                if (needPressBottom)
                    _bottom.SetActive(false);
                if (delegateUpEvent != null)
                    delegateUpEvent();
            }
            );
    }



    public void SetImage(bool isDown)
    {
        if (press != null)
        {
            if (isDown)
                sprite.SetImageRegion(press);
            else
                sprite.SetImageRegion(normal);
        }
    }

    /// <summary>
    /// Resets the scale and stops tweens, so a button disabled mid-press or mid-bounce comes back
    /// at its Awake size.
    /// </summary>
    void OnDisable()
    {
        transform.localScale = _originalScale;
        iTween.Stop(gameObject);
    }
}
