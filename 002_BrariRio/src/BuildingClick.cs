/*
 * Gives a building press feedback through the TouchableObject on the same GameObject. Pressing
 * scales it to 1.05 in x and y, and releasing sets it back to 1.
 */
using UnityEngine;

public class BuildingClick : MonoBehaviour
{

    private TouchableObject _touchObj;

    /// <summary>
    /// Looks up the TouchableObject on first use and caches it, so Awake can call it twice with a
    /// single GetComponent.
    /// </summary>
    private TouchableObject touchObj
    {
        get {
            if (_touchObj == null)
            {
                _touchObj = GetComponent<TouchableObject>();
            }
            return _touchObj;
        }
    }

    private float _startPosition;

    void Awake()
    {
        touchObj.SetDownEvent(arg =>
        {
            gameObject.transform.localScale = new Vector3(1.05f, 1.05f, 1f);
            return false;
        });

        touchObj.SetUpEvent(arg =>
        { gameObject.transform.localScale = new Vector3(1f, 1f, 1f); });
    }
}
