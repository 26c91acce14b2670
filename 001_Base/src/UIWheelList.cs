/*
 * Stores the sibling UIContainer at Awake and does nothing else.
 */
using UnityEngine;

[RequireComponent(typeof(UIContainer))]
public class UIWheelList : BaseMonoBehaviour{

    private UIContainer _container;

    void Awake()
    {
        _container = GetComponent<UIContainer>();
    }
}
