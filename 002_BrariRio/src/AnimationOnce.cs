/*
 * Hides its object when the required SpriteAnimation reports a sequence end, so the animation
 * plays once.
 */
using UnityEngine;

[RequireComponent(typeof(SpriteAnimation))]
public class AnimationOnce : MonoBehaviour
{

    SpriteAnimation _a;
    void Awake()
    {
        _a = GetComponent<SpriteAnimation>();
        _a.delegateSequenceEnd = name =>
        {
            gameObject.SetActive(false);                 
        };
    }  
}
