/*
 * Drives the ice boss by switching between three child sprites: Boss1Walk, Boss1Attack and
 * Boss1Dead. Show places the boss, starts LoopAction and shows the ice-cake spawner. LoopAction
 * lets the walker roam, then calls StopWalk. Boss1Walk's stop callback swaps in the attack sprite,
 * and Boss1Attack's end callback swaps the walker back. GetHurt lowers life and, on the first drop
 * to zero or below, switches to the dead sprite. DeadEnd then sets GameFlag.bossDestroy after two
 * seconds. The "BossBeAttack" hit marker is re-parented to whichever sprite is currently showing.
 */
using UnityEngine;
using System.Collections;

public class Boss1 : BaseMonoBehaviour {

    const int STATUS_WALK = 0;
    const int STATUS_ATTACK = 1;
    const int STATUS_DEAD = 2;

    int _status;

    private Boss1Attack attack;
    private Boss1Walk walk;
    private Boss1Dead dead;

    private Vector3 _lastPosition;


    // Use this for initialization
    void Awake()
    {
        attack = transform.Find("Boss1Attack").GetComponent<Boss1Attack>();
        walk = transform.Find("Boss1Walk").GetComponent<Boss1Walk>();
        dead = transform.Find("Boss1Dead").GetComponent<Boss1Dead>();
        // On stop, the walker's world position is saved so that the attack sprite and later the
        // dead sprite appear at the same spot. The attack sprite is offset by (-27, -22) from it.
        walk.delegateActionOfStop = () => {
            _status = STATUS_WALK;
            attack.SetVisible(true);
            _lastPosition = walk.transform.position;
            attack.transform.position = _lastPosition + new Vector3(-27, -22, 0);
            walk.SetVisible(false);
            setBeAttackPosition(attack.transform);
        };
        // When the attack animation ends, the walker returns to the saved position and takes the
        // hit marker back.
        attack.delegateEndOfAttack = () => {
            walk.SetVisible(true);
            walk.transform.position = _lastPosition;
            setBeAttackPosition(walk.transform);
            attack.SetVisible(false);
        };
        // All three sprites start hidden. The walker only appears when LoopAction runs from Show.
        attack.SetVisible(false);
        walk.SetVisible(false);
        dead.SetVisible(false);
        beAttack.Init();
        setBeAttackPosition(walk.transform);
    }

    private IceCakeCreater _iceCakeCreater;
    /// <summary>
    /// The spawner prefab is instantiated on first use, the first time Show or a killing GetHurt
    /// reads this property.
    /// </summary>
    private IceCakeCreater iceCakeCreater {
        get {
            if (_iceCakeCreater == null) {
                _iceCakeCreater = ((GameObject)Instantiate(PrefabAssetManager.Load("External/Boss1/Boss1iceCreater", typeof(GameObject), true))).GetComponent<IceCakeCreater>();
            }
            return _iceCakeCreater;
        }
    }

    private ZombieBeAttack _beAttack;
    private float life = 100000;
    private float maxLife = 100000;

    private ZombieBeAttack beAttack {
        get {
            if (_beAttack == null) {
                _beAttack = transform.Find("BossBeAttack").GetComponent<ZombieBeAttack>();
            }
            return _beAttack;
        }
    }
    /// <summary>
    /// Re-parents the hit marker under the given sprite and puts it at local z = -10, so it follows
    /// and sits in front of that sprite.
    /// </summary>
    private void setBeAttackPosition(Transform transform) {
        beAttack.transform.parent = transform;
        beAttack.transform.localPosition = new Vector3(0, 0, -10);
    }

    private BossBlood _blood;
    private BossBlood blood {
        get {
            if (_blood == null) {
                _blood = GetComponent<BossBlood>();
            }
            return _blood;
        }
    }

	// Use this for initialization
	void Start () {
	}



    /// <summary>
    /// Pauses the background music, moves the boss to (-600, 100, -110) and starts the walk/attack
    /// loop.
    /// </summary>
    public void Show()
    {
        MusicManager.GetInstance().audio.Pause();
        this.transform.position = new Vector3(-600, 100, -110);
        StartCoroutine("LoopAction");
        GameFlag.hadBoss = true;
        iceCakeCreater.Show();
    }

    private bool _isLive = true;
    /// <summary>
    /// Damage is only applied while life is above zero. The _isLive flag makes the death branch run
    /// once. For example, with life 300 and hurt 500, life goes to -200, the boss dies and life is
    /// clamped to 0. A later hit changes nothing.
    /// </summary>
    public void GetHurt(float hurt,BeAttackType type) {
        if (life > 0) {
            life -= hurt;
            beAttack.SetBeAttack(type);
        }
        
        if (life <= 0 && _isLive)
        {
            iceCakeCreater.Hide();
            showDead();
            life = 0;
            _isLive = false;
            dead.SetVisible(true);
            attack.SetVisible(false);
            walk.SetVisible(false);
            StartCoroutine("DeadEnd");
        }
    }

    /// <summary>
    /// Marks the hero as protected right away, then sets GameFlag.bossDestroy after two seconds.
    /// </summary>
    IEnumerator DeadEnd() {
        Hero.isProtected = true;
        yield return new WaitForSeconds(2);
        GameFlag.bossDestroy = true;
    }
    private void showDead() {
        dead.SetVisible(true);
        dead.transform.position = _lastPosition;
    }


    /// <summary>
    /// Gives a fraction of maxLife, for example 25000 / 100000 = 0.25. It is 0 after death because
    /// of the clamp in GetHurt.
    /// </summary>
    public float GetLifePercent() {
        return life / maxLife;
    }

    /// <summary>
    /// 返回BOSS的坐标
    /// </summary>
    /// <returns></returns>
    public Vector2 BossPosition {
        get {
            // Picks the position of the sprite matching _status. Any other value gives
            // Vector2.zero.
            switch (_status) {
                case STATUS_WALK:
                    return walk.Position;
                case STATUS_ATTACK:
                    return attack.Position;
                case STATUS_DEAD:
                    return dead.Position;
                default:
                    return Vector2.zero;
            }
        }
    }

    public void Hide() {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Each cycle waits 5 s while the walker is visible. It then polls every 0.1 s until the
    /// walker's x is within [-170, 170] before stopping it. While the attack runs, the walker is
    /// hidden, so the loop just yields every frame until it reappears.
    /// </summary>
    IEnumerator LoopAction() {

        walk.SetVisible(true);
        while (_isLive) {

            if (walk.isVisible) {
                yield return new WaitForSeconds(5);
                while (walk.Position.x > 170 || walk.Position.x < -170) {
                    yield return new WaitForSeconds(0.1f);
                }
                if (_isLive) {
                    walk.StopWalk();
                }
            }
            yield return 0;
        }
    }
	// Update is called once per frame
	void Update () {
	}
}
