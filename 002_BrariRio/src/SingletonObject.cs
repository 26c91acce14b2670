/*
 * Keeps the first awakened object across scene loads and destroys later copies while it lives;
 * subclasses share one static slot.
 */
using UnityEngine;

public class SingletonObject : UnityEngine.MonoBehaviour
{
    protected static GameObject _instance;
    // Use this for initialization
    void Awake()
    {
        if (_instance == null)
        {
            DontDestroyOnLoad(gameObject);
            _instance = gameObject;
        }
        else
        {
            Destroy(gameObject);
        }
    }
}
