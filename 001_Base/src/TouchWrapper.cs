/*
 * Holds one finger's touch positions in world space for the handlers, and through static members
 * caches the world position of each active touch for the frame. Screen points are converted
 * through the camera of the Camera2D singleton and stored by touch index. The cache is rebuilt
 * only when marked dirty, so every caller of Update in one frame shares one conversion until
 * TouchManager calls SetDirty.
 */
using System.Collections.Generic;
using UnityEngine;

public class TouchWrapper
{
    private Vector2 _downPosition;
    private Vector2 _lastPosition;
    private Vector2 _position;

    /// <summary>
    /// Keyed by index in Input.touches rather than by finger id, so an entry can refer to a
    /// different finger once touches are added or removed.
    /// </summary>
    private static Dictionary<int, Vector2> hitPointCache = new Dictionary<int, Vector2>();
    private static bool _isDirty = true;

    public Vector2 downPosition
    {
        get { return _downPosition; }
        set { _downPosition = value; }
    }

    public Vector2 lastPosition
    {
        get { return _lastPosition; }
        set { _lastPosition = value; }
    }

    /// <summary>
    /// Example: lastPosition (1, 2) and position (4, 6) give a delta of (3, 4).
    /// </summary>
    public Vector2 deltaPosition
    {
        get { return position - _lastPosition; }
    }

    public Vector2 position
    {
        get { return _position; }
        set { _position = value; }
    }

    public static void Update()
    {
        if (TouchWrapper._isDirty)
        {
            for (int i = 0; i < Input.touchCount; i++)
            {
                Vector3 positionTemp = Input.touches[i].position;
                positionTemp.z = 0;
                Vector3 hitPoint = SingletonMonoBehaviour<Camera2D>.instance.camera.ScreenToWorldPoint(positionTemp);
                if (!TouchWrapper.hitPointCache.ContainsKey(i))
                {
                    TouchWrapper.hitPointCache.Add(i, new Vector2(hitPoint.x, hitPoint.y));
                }
                else
                {
                    TouchWrapper.hitPointCache[i] = new Vector2(hitPoint.x, hitPoint.y);
                }
            }
            TouchWrapper._isDirty = false;
        }
    }

    public static Vector2 GetTouchPositionByIndex(int index)
    {
        // A missing entry is converted and added on demand, without waiting for the next dirty
        // refresh.
        if (!TouchWrapper.hitPointCache.ContainsKey(index))
        {
            Vector3 position = Input.touches[index].position;
            Vector3 hitPoint = SingletonMonoBehaviour<Camera2D>.instance.camera.ScreenToWorldPoint(position);
            TouchWrapper.hitPointCache.Add(index, new Vector2(hitPoint.x, hitPoint.y));
        }
       
        return TouchWrapper.hitPointCache[index];
    }

    public static void SetDirty()
    {
        TouchWrapper._isDirty = true;
    }

    public static int touchCount
    {
        get { return Input.touchCount; }
    }

    /// <summary>
    /// Counts touches still in progress, skipping those in the Ended or Canceled phase.
    /// </summary>
    public static int currentTouchCount
    {
        get
        {
            int count = 0;
            for (int i = 0; i < Input.touches.Length; i++)
            {
                if (Input.touches[i].phase != TouchPhase.Canceled && Input.touches[i].phase != TouchPhase.Ended)
                {
                    count++;
                }
            }
            return count;
        }
    }

    public static void Quit()
    {
        TouchWrapper._isDirty = true;
        TouchWrapper.hitPointCache.Clear();
        Debug.Log("quit");
    }
}
