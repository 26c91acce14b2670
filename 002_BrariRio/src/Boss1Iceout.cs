/*
 * Plays an ice burst made of a main animation and two effect children. Awake caches the children
 * and then deactivates the object, so it stays hidden until SetVisible(true). Each show plays all
 * three animations. Each effect hides itself when its own sequence ends. The end of the main
 * sequence deactivates the whole object and calls delegateEndOfIceout.
 */
using UnityEngine;
using System;

public class Boss1Iceout : MonoBehaviour
{
    private SpriteAnimation _spriteAnimation;
    private GameObject _effect0;
    private GameObject _effect1;
    public Action delegateEndOfIceout;

	void Awake () {
        _spriteAnimation = GetComponent<SpriteAnimation>();
        _effect0 = transform.Find("Boss1_iceout_effect0").gameObject;
        _effect1 = transform.Find("Boss1_iceout_effect1").gameObject;
        gameObject.SetActive(false);
    }
	
	public void SetVisible(bool isVisible) {
        gameObject.SetActive(isVisible);
        if (isVisible) {
            _spriteAnimation.Play();
            _effect0.GetComponent<SpriteAnimation>().Play();
            _effect1.GetComponent<SpriteAnimation>().Play();
            // The end handlers are set with = rather than +=, so showing the object again replaces
            // them instead of adding duplicates.
            _spriteAnimation.delegateSequenceEnd = (sname) => {
                gameObject.SetActive(false);
                if (delegateEndOfIceout != null) {
                    delegateEndOfIceout();
                }
            };
            _effect0.GetComponent<SpriteAnimation>().delegateSequenceEnd = (e0name) => {
                _effect0.SetActive(false);
            };
            _effect1.GetComponent<SpriteAnimation>().delegateSequenceEnd = (e1name) => {
                _effect1.SetActive(false);
            };
        }
    }
}
