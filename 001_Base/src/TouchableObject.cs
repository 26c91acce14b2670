/*
 * Makes a GameObject with a Rectangle respond to touches. In its Update it registers with
 * TouchManager when a touch begins inside its bounds, and TouchManager then calls the handlers
 * stored here. Bounds come from the Rectangle, or from custom bounds placed relative to the
 * object's Position, and can be limited by a clip rectangle. The Set*Event methods wrap plain
 * actions into the handler signature, and a true result from a down handler tells TouchManager the
 * touch is claimed.
 */
using System;
using UnityEngine;

[AddComponentMenu("2D/TouchObject")]
[RequireComponent(typeof(Rectangle))]
public class TouchableObject : BaseMonoBehaviour
{
    public bool isCustomTouchBounds;
    public Rect customBounds;

    public bool isEnableClipBounds;
    public Rect clipBounds;

    /// <summary>
    /// Only gates new registrations in Update; a touch already in progress keeps receiving events.
    /// </summary>
    public bool isTouchAble = true;

    public bool isNotifyUpWhenMoveOutOfBounds = true;


    internal bool _isPressed;

    internal Func<TouchWrapper, bool> _touchDownDelegate = null;
    internal Func<TouchWrapper, bool> _touchMovedDelegate = null;
    internal Func<TouchWrapper, bool> _touchUpDelegate = null;
    internal Func<TouchWrapper, bool> _touchClickDelegate = null;
    /// <summary>
    /// -1 means no touch in progress; TouchManager sets the finger id on down and NotifyUp resets
    /// it.
    /// </summary>
    internal int _fingerID = -1;

    public Rect touchBounds
    {
        get
        {
            if (isCustomTouchBounds)
            {
                // Example: Position (10, 5) with customBounds (-1, -1, 2, 2) gives a rectangle at
                // (9, 4), 2 by 2.
                return new Rect(Position.x+customBounds.x,Position.y+customBounds.y, customBounds.width, customBounds.height);
            }
            return rectangle.LossyBounds;
        }
    }

    public bool Contains(Vector2 point)
    {
        // A point outside an enabled clip rectangle is rejected even if it is inside the touch
        // bounds.
        if(isEnableClipBounds && !clipBounds.Contains(point))
            return false;
        return touchBounds.Contains(point);
    }

    public void EnableClipBoundsAndSetTo(Rect clipBounds)
    {
        isEnableClipBounds = true;
        this.clipBounds = clipBounds;
    }

    public void DisableClipBounds()
    {
        isEnableClipBounds = false;
    }

    public void NotifyUp(TouchWrapper w)
    {
        // The pressed guard makes repeat calls do nothing, so the up handler runs at most once per
        // press.
        if (!_isPressed)
            return;
        _isPressed = false;
        if (_touchUpDelegate != null)
        {
            _touchUpDelegate.Invoke(w);
        }
        _fingerID = -1;
    }

    public bool isPressed
    {
        get
        {
            return _isPressed;
        }
    }

    /// <summary>
    /// Handlers built from an Action always return true, so a down handler set this way claims the
    /// touch and stops the objects behind it.
    /// </summary>
    public void SetDownEvent(Action action)
    {
        _touchDownDelegate = w =>
        {
            action.Invoke();
            return true;
        };
    }

    /// <summary>
    /// Here the caller's result decides, and returning false lets the down event go on to the next
    /// object.
    /// </summary>
    public void SetDownEvent(Func<bool> action)
    {
        _touchDownDelegate = w =>
        {
            return action.Invoke();
        };
    }

    public void SetDownEvent(Action<TouchWrapper> action)
    {
        _touchDownDelegate = w =>
        {
            action(w);
            return true;
        };
    }

    public void SetDownEvent(Func<TouchWrapper, bool> action)
    {
        _touchDownDelegate = w =>
        {
            return action(w);
        };
    }

    public void SetUpEvent(Action action)
    {
        _touchUpDelegate = w =>
        {
            action();
            return true;
        };
    }

    public void SetUpEvent(Action<TouchWrapper> action)
    {
        _touchUpDelegate = w =>
        {
            action(w);
            return true;
        };
    }

    public void SetClickEvent(Action action)
    {
        _touchClickDelegate = w =>
        {
            action();
            return true;
        };
    }

    public void SetClickEvent(Action<TouchWrapper> action)
    {
        _touchClickDelegate = w =>
        {
            action(w);
            return true;
        };
    }

    public void SetMoveEvent(Action action)
    {
        _touchMovedDelegate = w =>
        {
            action();
            return true;
        };
    }

    public void SetMoveEvent(Action<TouchWrapper> action)
    {
        _touchMovedDelegate = w =>
        {
            action(w);
            return true;
        };
    }

    private void Update()
    {
        if (isTouchAble)
        {
            TouchWrapper.Update();
            for (int i = 0; i < Input.touchCount; i++)
            {
                // Skipped while a touch is bound to this object, so a second finger cannot
                // register it again in the middle of a press.
                if (Input.touches[i].phase == TouchPhase.Began && _fingerID == -1)
                {
                    Vector2 point = TouchWrapper.GetTouchPositionByIndex(i);
                    if (Contains(point))
                    {
                        TouchManager.AddTouchableObject(Input.touches[i].fingerId, this);
                    }
                }
            }
        }
    }
}
