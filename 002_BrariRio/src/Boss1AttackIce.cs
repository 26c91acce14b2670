/*
 * Animates the ice projectile thrown by the boss attack. SetVisible(true) resets it to its
 * unbroken look, turns it, and tweens it to (0, -200, -160) in 0.4 s. When the tween completes,
 * EndOfItween shakes the background, hurts the hero by 70 and swaps to the broken look. That
 * broken part hides itself when its "IceEffect1" animation ends.
 */
using UnityEngine;

public class Boss1AttackIce : MonoBehaviour {

    private GameObject iceBody;
    private GameObject iceBroken;
	// Use this for initialization
	void Awake () {
        iceBody = transform.Find("IceBody").gameObject;
        iceBroken = transform.Find("IceBroken").gameObject;
        iceBroken.SetActive(false);
        iceBroken.transform.Find("IceEffect1").GetComponent<SpriteAnimation>().delegateSequenceEnd = (name) => {
            iceBroken.SetActive(false);
        };
    }
	
    public void SetVisible(bool isVisible) {
        gameObject.SetActive(isVisible);
        // Each show plays the throw sound and restores IceBody over IceBroken, so the projectile
        // can be reused.
        if (isVisible) {
            SoundManager.GetInstance().Play("boss1_fly_ice", 1.0f);
            iceBody.SetActive(true);
            iceBroken.SetActive(false);
            Move();
        }
    }

    void SetDirection() {
        // Sets the object's up axis to point along (x, 220 + y, 0), taken from its current
        // position.
        transform.up = new Vector3(transform.position.x, 220 + transform.position.y, 0);
    }

    void Move() {
        SetDirection();
        // iTween calls EndOfItween by name on this object when the linear 0.4 s move finishes.
        iTween.MoveTo(gameObject, iTween.Hash("position", new Vector3(0, -200, -160), "easetype", iTween.EaseType.linear, "time", 0.4f, "oncomplete", "EndOfItween"));
    }

    void EndOfItween() {
        BackgroundController.Shake();
        GamingUIControler.HeroHurt(70); 
        iceBody.SetActive(false);
        iceBroken.SetActive(true);
    }
}
