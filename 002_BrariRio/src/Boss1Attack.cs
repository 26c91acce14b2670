/*
 * Plays the boss's attack animation and launches an ice projectile partway through it. Frame
 * callbacks from SpriteAnimation drive the timing: frame 0 plays a sound and frame 6 positions and
 * shows the projectile. The end of the sequence calls delegateEndOfAttack, which Boss1 uses to
 * switch back to walking.
 */
using UnityEngine;
using System;

public class Boss1Attack : BaseMonoBehaviour {

    private SpriteAnimation _spriteAniamtion;
    public Action delegateEndOfAttack;
    public GameObject PrefabAttackIce;
    private Boss1AttackIce attackIce;

    void OnDestroy() {
        // Removes the frame handler added in Awake with +=, so the animation keeps no reference to
        // this destroyed object.
        _spriteAniamtion.delegateSequenceMiddle -= MiddleAction;
    }

	void Awake () {
        _spriteAniamtion = GetComponent<SpriteAnimation>();
        _spriteAniamtion.delegateSequenceEnd = (name) => {
            if (delegateEndOfAttack != null) {
                delegateEndOfAttack();
            }
        };
        _spriteAniamtion.delegateSequenceMiddle += MiddleAction;
        // One projectile is instantiated per attack sprite in Awake and reused for every attack.
        attackIce = ((GameObject)Instantiate(PrefabAttackIce)).GetComponent<Boss1AttackIce>();
	}

    private void MiddleAction(int index) {
        if (index == 0) {
            SoundManager.GetInstance().Play("boss1_getice", 1.0f);
        }
        if (index == 6) {
            // The projectile starts 40 units left of and 80 below the attack sprite, at z = -160.
            attackIce.transform.position = new Vector3(transform.position.x - 40, transform.position.y - 80, -160);
            attackIce.SetVisible(true);
        }
    }
	
	void Start () {
        attackIce.SetVisible(false);
	}
	
	public void SetVisible(bool isVisible) {
        gameObject.SetActive(isVisible);
        // Pre-positions the projectile at the same offset each time the attack sprite is shown.
        if (isVisible) {
            attackIce.transform.position = new Vector3(transform.position.x - 40, transform.position.y - 80, -0);
        }
    }
}
