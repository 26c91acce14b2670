/*
 * Switches between a normal and a pushed child object on touch-down and touch-up, starting in the
 * normal state. It needs a TouchableObject on the same object, because no attribute requires one.
 */
using UnityEngine;

public class GoldButton: MonoBehaviour
{
    
    public GameObject normal;
    
    public GameObject push;
    
    private TouchableObject _touch;
    
    private void Awake()
    {
        normal.SetActive(true);
        push.SetActive(false);
        _touch = GetComponent<TouchableObject>();
        _touch.SetDownEvent((TouchWrapper arg) =>
        {
            push.SetActive(true);
            normal.SetActive(false);
        });
        _touch.SetUpEvent((TouchWrapper obj) =>
        {
            push.SetActive(false);
            normal.SetActive(true);
        });
    }
}
