/*
 * Keeps an ordered list of GameObjects. Adding an item broadcasts EnableClipBoundsAndSetTo with
 * the Rectangle's lossy bounds to the item and its descendants, and removing one broadcasts
 * DisableClipBounds. After each change an event is raised, which lets listeners such as
 * UIClipForContainer react to added and removed items.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Container contains a list of gameObjects.
/// Container support push,pop, enque, deque functions.   
/// </summary>
[AddComponentMenu("2D/UI/Container")]
[RequireComponent(typeof(Rectangle))]
[RequireComponent(typeof(TouchableObject))]
public class UIContainer : BaseMonoBehaviour {

    public event System.Action<GameObject> delegateOnChildAdded;
    public event System.Action<GameObject> delegateOnChildRemoved;

    #region Controller API

    [HideInInspector][SerializeField]
    private List<GameObject> _items = new List<GameObject>();

    /// <summary>
    /// Updates the childrens touch clip bounds.
    /// This function is used for optimization. 
    /// </summary>
    public void UpdateChildrensTouchClipBounds()
    {
        // This sends the current bounds to every item again, for example after the container has
        // moved or been resized.
        foreach (GameObject obj in _items)
        {
            obj.BroadcastMessage("EnableClipBoundsAndSetTo", rectangle.LossyBounds, SendMessageOptions.DontRequireReceiver);
        }
    }

    public void AddItem(GameObject item)
    {
        _items.Add(item);
        item.BroadcastMessage("EnableClipBoundsAndSetTo", rectangle.LossyBounds, SendMessageOptions.DontRequireReceiver);

        if (delegateOnChildAdded != null)
        {
            delegateOnChildAdded(item);
        }
    }

    public void AddItem(GameObject item, int index)
    {
        // Insert accepts an index from 0 to Count inclusive.
        _items.Insert(index, item);
        item.BroadcastMessage("EnableClipBoundsAndSetTo", rectangle.LossyBounds, SendMessageOptions.DontRequireReceiver);

        if (delegateOnChildAdded != null)
        {
            delegateOnChildAdded(item);
        }
    }

    public void RemoveItem(GameObject item)
    {
        _items.Remove(item);
        item.BroadcastMessage("DisableClipBounds", SendMessageOptions.DontRequireReceiver);

        if (delegateOnChildRemoved != null)
        {
            delegateOnChildRemoved(item);
        }
    }

    public virtual void RemoveItem(int idx)
    {
        RemoveItem(_items[idx]);
    }

    /// <summary>
    /// The entry is swapped in place, and the removed event is raised before the added event.
    /// </summary>
    public void ReplaceItem(GameObject item, int index)
    {
        GameObject replacedItem = _items[index];
        _items[index] = item;

        if (delegateOnChildRemoved != null)
        {
            delegateOnChildRemoved(replacedItem);
        }

        if (delegateOnChildAdded != null)
        {
            delegateOnChildAdded(item);
        }
    }

    public void RemoveAll()
    {
        // Each pass removes index 0 through the virtual RemoveItem(int) and raises the removed
        // event. The list shrinks by one each time, so the loop ends.
        while (Count > 0)
        {
            RemoveItem(0);
        }
    }

    public GameObject this[int index]
    {
        get { 
            // An empty list, or an index past the end, returns the container's own GameObject
            // instead of throwing.
            if (_items.Count == 0)
            {
                return gameObject;
            }
            if (index >= _items.Count)
            {
                Debug.LogWarning("List Count = 0.");
                return gameObject;
            }
            return _items[index]; 
        }
    }

    public int Count
    {
        get { return _items.Count; }
    }
    #endregion
}
