/*
 * Zombie portal. When its appear animation ends, it starts a follow-up animation that hides itself
 * afterward, then raises the door and fades in smoke. Separately, once ZombieSystemManager reports
 * zombie creation, it keeps spawning Witch_1012 zombies at its own position, waiting coolingTime
 * seconds after each spawn.
 */
using UnityEngine;
using System.Collections;

public class ZombiePortal : MonoBehaviour {
    public int coolingTime;//产生冷却时间 单位秒
    public int amountPerTime;//每次产生的数量
    public GameObject body;
    public GameObject door;
    public Sprite smoke;

    public SpriteAnimation appearAnimation;
    public SpriteAnimation animationAfterAppear;

    private Obstacle _obs;
    void Awake() {
        _obs = GetComponent<Obstacle>();

        appearAnimation.delegateSequenceEnd = a => {
            appearAnimation.gameObject.SetActive(false);
            animationAfterAppear.gameObject.SetActive(true);
            StartCoroutine(OpenDoor());
        };

        animationAfterAppear.delegateSequenceEnd = a => {
            animationAfterAppear.gameObject.SetActive(false);
        };
    }

    /// <summary>
    /// Set on the first frame that creation is active, so only one spawning coroutine is started.
    /// </summary>
    private bool _beginCreate;
    private IEnumerator OpenDoor() {
        body.SetActive(true);
        door.SetActive(true);
        // The door rises 2 units per frame until local y reaches 65. Then the smoke alpha climbs
        // 0.01 per frame, about 100 frames to opaque.
        while (door.transform.localPosition.y < 65) {
            door.transform.Translate(new Vector3(0, 2, 0));
            yield return 0;
        }

        smoke.gameObject.SetActive(true);
        smoke.meshWrapper.Color = new Color(1, 1, 1, 0);
        while (smoke.meshWrapper.Color.a < 1) {
            smoke.meshWrapper.Color += new Color(0, 0, 0, 0.01f);
            yield return 0;
        }
    }

    private IEnumerator CreateZombies() {
        while (true) {
            // The wait follows every single spawn, not each batch, so zombies appear one per
            // coolingTime seconds.
            for (int i = 0; i < amountPerTime; i++) {
                ZombieAppear.Instance.AppearZombieByPosition(transform.position, ZombieType.Witch_1012, 1);
                yield return new WaitForSeconds(coolingTime);
            }
        }
    }

    void Update() {
        if (ZombieSystemManager.instance.isZombieCreateing && !_beginCreate) {
            _beginCreate = true;
            StartCoroutine(CreateZombies());
        }
    }
	
}
