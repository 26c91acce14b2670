/*
 * Gives each MonoBehaviour subclass T one static instance, found lazily in the scene by the
 * instance getter and cleared when a component is destroyed.
 */
using UnityEngine;

public class SingletonMonoBehaviour<T> : MonoBehaviour where T : SingletonMonoBehaviour<T>
{
    private static T _instance;

    /// <summary>
    /// When more than one T exists, this object gets a DestroyObject component aimed at its own
    /// GameObject and reports false.
    /// </summary>
    protected bool CheckSingleton()
    {
        if (_instance == this)
            return true;
        
        Object[] objs = FindObjectsOfType(typeof(T));

        if (objs.Length > 1)
        {
            gameObject.AddComponent<DestroyObject>().destroyCompont = gameObject;
            return false;
        }
        _instance = objs[0] as T;
        return true;
    }

    protected virtual void Reset()
    {
        CheckSingleton();
    }

    public static T instance
    {
        get
        {
            if (_instance == null)
                _instance = FindObjectOfType(typeof(T)) as T;
            return _instance;
        }
    }

    private void OnDestroy()
    {
        _instance = null;
    }
}
