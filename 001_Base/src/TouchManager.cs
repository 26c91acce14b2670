/*
 * Routes touch input to TouchableObject components registered per finger id, sending down, move,
 * up and click events. Each frame DispatchEvent drops destroyed registrants, refreshes the shared
 * positions in TouchWrapper and handles each touch by phase. Objects register themselves in their
 * own Update when a touch begins inside their bounds, so they get the down event only if that runs
 * before the dispatch. A down handler that returns true claims the touch, and an up or cancel ends
 * it and empties the finger's list.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public static class TouchManager
{
    private static bool _enableMoveEvent;
    private static bool _enableTouch;
    private static bool _enableMultiTouch;
   
    /// <summary>
    /// Holds, per finger id, the objects taking part in that finger's current touch; the list is
    /// emptied when the touch ends.
    /// </summary>
    private static Dictionary<int, List<TouchableObject>> _touchableMap;
    /// <summary>
    /// Holds one TouchWrapper per finger id, created on first registration and reused for every
    /// later touch with that id.
    /// </summary>
    private static Dictionary<int, TouchWrapper> _touchWrapperMap;

    /// <summary>
    /// _enableMultiTouch keeps its default false, so only the first touch is handled until
    /// SetMultiTouch(true).
    /// </summary>
    static TouchManager()
    {
        _enableMoveEvent = true;
        _enableTouch = true;
        _touchableMap = new Dictionary<int, List<TouchableObject>>();
        _touchWrapperMap = new Dictionary<int, TouchWrapper>();
    }

    public static void SetAllTouchAble(bool isTouchable)
    {
        _enableTouch = isTouchable;
    }

    public static void RemoveTouchObject()
    {
        foreach (List<TouchableObject> touchableObjects in _touchableMap.Values)
        {
            // Unity's overloaded null test is also true for destroyed components, so this drops
            // objects destroyed since they registered.
            touchableObjects.RemoveAll(v =>
                                           {
                                               if (v == null)
                                                   return true;
                                               return false;
                                           });
        }
    }

    public static void AddTouchableObject(int fingerID, TouchableObject o)
    {
        if (!_touchWrapperMap.ContainsKey(fingerID))
        {
            _touchWrapperMap.Add(fingerID, new TouchWrapper());
        }

        if (!_touchableMap.ContainsKey(fingerID))
        {
            _touchableMap.Add(fingerID, new List<TouchableObject>());
        }

        _touchableMap[fingerID].Add(o);
    }

    private static void DispatchDownEvent(int fingerId, Vector2 hitPoint)
    {
        if (!_touchableMap.ContainsKey(fingerId))
            return;
        List<TouchableObject> touchableObjects = _touchableMap[fingerId];
        // Orders by ascending z so the object with the smallest z gets the down event first and
        // can claim the touch.
        touchableObjects.Sort((x, y) =>
               {
                   float valueX = x.transform.position.z;
                   float valueY = y.transform.position.z;

                   if (valueX < valueY)
                       return -1;
                   if (valueX > valueY)
                       return 1;
                   return 0;
               });

        TouchWrapper w = _touchWrapperMap[fingerId];

        w.downPosition = hitPoint;
        w.lastPosition = hitPoint;
        w.position = hitPoint;

        bool breakFlag = true;
        if (_enableTouch)
        {
            for (int i = 0; i < touchableObjects.Count; i++)
            {
                TouchableObject item = touchableObjects[i];
                // Every object reached before a claim is marked pressed and bound to the finger,
                // including ones with no down handler, so they still receive up and click.
                item._isPressed = breakFlag;
                item._fingerID = fingerId;
                if (item._touchDownDelegate != null)
                {
                    if (item._touchDownDelegate.Invoke(w))
                    {
                        if (i < touchableObjects.Count - 1)
                        {
                            // Example: with five objects and a claim at index 1, indexes 2 to 4
                            // are removed, leaving only the first two for move and up.
                            touchableObjects.RemoveRange(i + 1, touchableObjects.Count - i - 1);
                        }
                        break;
                    }
                }
            }
        }
    }

    private static void DispatchMoveEvent(int fingerId, Vector2 hitPoint)
    {
        if (!_touchableMap.ContainsKey(fingerId))
            return;
        List<TouchableObject> touchableObjects = _touchableMap[fingerId];
        TouchWrapper w = _touchWrapperMap[fingerId];
        w.position = hitPoint;

        if (_enableTouch)
        {
            // Runs backwards so removing the current item does not shift the ones still to visit.
            for (int i = touchableObjects.Count - 1; i >= 0; i--)
            {
                TouchableObject item = touchableObjects[i];

                if (item._touchMovedDelegate != null && _enableMoveEvent)
                {
                    item._touchMovedDelegate.Invoke(w);
                }

                // Leaving the bounds ends the touch for that object early: it gets its up handler
                // but no click, since it is no longer in the list.
                if (item.isNotifyUpWhenMoveOutOfBounds)
                {
                    if (!item.touchBounds.Contains(hitPoint))
                    {
                        item.NotifyUp(w);
                        touchableObjects.Remove(item);
                    }
                }
            }
        }

        // Set after the handlers so deltaPosition inside a move handler is the change since the
        // previous event.
        w.lastPosition = hitPoint;
    }

    private static void DispatchUpEvent(int fingerId, Vector2 hitPoint, bool click)
    {
        if (!_touchableMap.ContainsKey(fingerId))
            return;
        List<TouchableObject> touchableObjects = _touchableMap[fingerId];
        TouchWrapper w = _touchWrapperMap[fingerId];

        w.position = hitPoint;
        if (_enableTouch)
        {
            for (int i = touchableObjects.Count - 1; i >= 0; i--)
            {
                TouchableObject item = touchableObjects[i];

                // Checked before NotifyUp clears the flag. Each pressed object gets its up handler
                // first and then, unless the touch was cancelled, its click handler.
                if (item.isPressed)
                {
                    item.NotifyUp(w);
                    if (click && item._touchClickDelegate != null)
                    {
                        item._touchClickDelegate.Invoke(w);
                    }
                }
            }
        }
        // Cleared even when touch is disabled, so no object stays registered for the finger after
        // it lifts.
        touchableObjects.Clear();
        w.lastPosition = hitPoint;
    }

    public static void DispatchEvent()
    {
        RemoveTouchObject();
        TouchWrapper.Update();
        for (int i = 0; i < Input.touchCount; i++)
        {
            Touch touch = Input.touches[i];
            
            switch (touch.phase)
            {
                case TouchPhase.Began:
                    DispatchDownEvent(touch.fingerId, TouchWrapper.GetTouchPositionByIndex(i));
                    break;
                case TouchPhase.Moved:
                    DispatchMoveEvent(touch.fingerId, TouchWrapper.GetTouchPositionByIndex(i));
                    break;
                case TouchPhase.Ended:
                    DispatchUpEvent(touch.fingerId, TouchWrapper.GetTouchPositionByIndex(i), true);
                    break;
                case TouchPhase.Canceled:
                    DispatchUpEvent(touch.fingerId, TouchWrapper.GetTouchPositionByIndex(i), false);
                    break;
            }

            // With multi-touch off, only the touch at index 0 is handled.
            if (!_enableMultiTouch)
            {
                break;
            }
        }
        // Marks the cached positions stale so the next TouchWrapper.Update recomputes them.
        TouchWrapper.SetDirty();
    }

    public static void SetMoveEventEnable(bool enableMove)
    {
        _enableMoveEvent = enableMove;
    }

    public static void SetMultiTouch(bool enableMul)
    {
        Input.multiTouchEnabled = enableMul;
        _enableMultiTouch = enableMul;
    }

    public static void Quit()
    {
        TouchWrapper.Quit();
        _touchableMap.Clear();
        _touchWrapperMap.Clear();
    }
}
