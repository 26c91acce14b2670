/*
 * Obstacle area that applies a damage multiple of 2 to a zombie when it enters and 0.5 when it
 * leaves. The bottom sprite bobs 0.6 units per frame.
 */
using UnityEngine;

[RequireComponent(typeof(Obstacle))]
public class VirusBetaDiffuser : BaseMonoBehaviour {
    public Sprite bottom;
    private Obstacle _obs;
    private int _flag = 1;

    private void Awake() {
        _obs = GetComponent<Obstacle>();
        _obs.delegateOnZombieEnter = z => {
            z.property.damage.SetValueByMultiple(2f);
        };
        _obs.delegateOnZombieLeave = z => {
            z.property.damage.SetValueByMultiple(0.5f);
        };
    }

    private void Update() {
        if (bottom.transform.localPosition.y > 45) {
            // The direction flips above local y 45 and below 25, so the sprite oscillates between
            // those heights.
            _flag = -1;
        } else if (bottom.transform.localPosition.y < 25) {
            _flag = 1;
        }
        bottom.transform.position += new Vector3(0, 0.6f * _flag, 0);
    }
}
