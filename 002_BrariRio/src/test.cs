/*
 * Resets this object's rotation to identity when it awakes.
 */
using UnityEngine;

public class test : BaseMonoBehaviour {

    void Awake()
    {
        gameObject.transform.rotation = Quaternion.identity;
    }

    void Update()
    {
        
    }
}
