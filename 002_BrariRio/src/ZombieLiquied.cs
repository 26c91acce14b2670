/*
 * Turns a zombie into a liquid that fades away. StartDamage restores full opacity and starts
 * LiquidAttack. That coroutine raises delegateOnCreate ten times, half a second apart. It then
 * lowers the sprite colour's alpha by 0.1 every 0.1 s, asks ZombieFactory to destroy the object,
 * and removes all handlers.
 */
using System;
using System.Collections;
using UnityEngine;

public class ZombieLiquied : MonoBehaviour {

    private int _count;
    private Sprite _sprite;
    private float _alpha = 1.0f;

    public event Action delegateOnCreate;

    Sprite sprite {
        get {
            if (_sprite == null) {
                _sprite = GetComponent<Sprite>();
            }
            return _sprite;
        }
    }

    public void StartDamage() {
        _alpha = 1.0f;
        StartCoroutine("LiquidAttack");
    }

    IEnumerator LiquidAttack() {
        _count = 0;
        // The ticks pass whether or not a handler is attached.
        while(_count < 10) {
            if (delegateOnCreate != null) {
                 delegateOnCreate();
            }
            _count++;
            yield return new WaitForSeconds(0.5f);
        }
        // Alpha drops in steps of 0.1, so the fade takes roughly ten frames of 0.1 s each.
        while(_alpha > 0.0f) {
            sprite.meshWrapper.Color = new Color(1.0f, 1.0f, 1.0f, _alpha);
            yield return new WaitForSeconds(0.1f);    
            _alpha -= 0.1f;
        }
        ZombieFactory.instance.DestroyZombieLiquid(gameObject);      
        delegateOnCreate = null;

    }
}
