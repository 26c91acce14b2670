/*
 * Plays the boss death sequence. SetVisible(true) plays a sound and the death animation. When the
 * animation ends, it is stopped and SlowDisappear starts. When SlowDisappear reports the end
 * through delegateEndOfDead, the object hides itself. The components are fetched lazily so that
 * Awake can wire both callbacks.
 */
using UnityEngine;

public class Boss1Dead : BaseMonoBehaviour {

    private SpriteAnimation _spriteAniamtion;
    private SlowDisappear _slowDisappear;

    private SpriteAnimation spriteAnimation {
        get {
            if (_spriteAniamtion == null) {
                _spriteAniamtion = GetComponent<SpriteAnimation>();
            }
            return _spriteAniamtion;
        }
    }

    private SlowDisappear slowDisappear {
        get {
            if (_slowDisappear == null) {
                _slowDisappear = GetComponent<SlowDisappear>();
            }
            return _slowDisappear;
        }
    }

	// Use this for initialization
	void Awake () {
        // Stopping the animation holds it while SlowDisappear fades it out, instead of letting the
        // sequence continue.
        spriteAnimation.delegateSequenceEnd = (obj) => {
            spriteAnimation.Stop();
            slowDisappear.StartDisappearAction(true);
        };
        slowDisappear.delegateEndOfDead = () => {
            SetVisible(false);
        };
    }
	
    public void SetVisible(bool isVisible) {
        this.gameObject.SetActive(isVisible);
        if (isVisible) {
            SoundManager.GetInstance().Play("boss1_dead", 1.0f);
            spriteAnimation.Play();
        }
    }
}
