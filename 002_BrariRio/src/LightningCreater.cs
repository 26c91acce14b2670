/*
 * Sets off a lightning strike every cooling-time seconds that freezes zombies in range for the
 * effect duration. Awake sets the enter and leave handlers, sizes the lightning to the attack
 * region and chains the start-up animation into the looping strike. Update starts a strike
 * whenever none is running and the cooldown has passed. _start marks the active window, and during
 * that window newly entering zombies are frozen too.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(Obstacle))]
public class LightningCreater :MonoBehaviour
{
    public SpriteAnimation lightning;
    public SpriteAnimation lightBlue;
    public SpriteAnimation lightningBegin;
    public GameObject body;

    private Obstacle _obs;                //得到此设施的属性
    private float _t;                      //时间
    private bool _start;                   //闪电是否开始出现

    void Awake()
    {
        // The body bobs 10 units up and down in a linear ping-pong loop every 0.5 seconds.
        iTween.MoveBy(body, iTween.Hash("y", 10, "easeType", iTween.EaseType.linear, "loopType", "pingPong", "time", 0.5f));
     
        _obs = GetComponent<Obstacle>();
        _obs.delegateOnZombieEnter = delegate(Zombie z)
        {
            // Zombies that enter between strikes are not frozen.
            if (_start)
            {
                StartCoroutine(StopZombie(z));
            }
        };

        _obs.delegateOnZombieLeave = delegate(Zombie z)
        {
                // Speed is reset whenever a zombie leaves, which undoes the zero speed set by
                // StopZombie.
                z.property.speed.Reset();
        };

        _t = Time.time;
        _start = false;
        // The sprite is scaled so its width covers a diameter of (attackRegion + 30) * 2. For
        // example, region 120 on a 300-wide sprite gives scale 1.
        float scale = (_obs.attackRegion + 30) * 2 / lightning.GetComponent<Sprite>().rectangle.Size.x;
        lightning.transform.localScale = new Vector3(scale, scale, 1);
        lightningBegin.transform.localScale = new Vector3(scale, scale, 1);
        lightning.gameObject.SetActive(false);
        lightningBegin.gameObject.SetActive(false);
        // The looping strike is shown only after the start-up sequence ends, and the start-up
        // object is hidden at that point.
        lightningBegin.delegateSequenceEnd = delegate(string name)
        {
            lightning.gameObject.SetActive(true);
            lightning.Play();
            lightningBegin.gameObject.SetActive(false);
        };
    }

    /// <summary>
    /// Speed is set to zero and the zombie is paused. After the effect duration only Resume runs,
    /// and speed comes back through the leave handler.
    /// </summary>
    IEnumerator StopZombie(Zombie z)
    {
        z.property.speed.value = 0;
        z.Pause();
        yield return new WaitForSeconds(_obs.effect);
        z.Resume();
    }

    IEnumerator BeginAnimation()
    {
        if (!SoundManager.closeSound)
        {
            audio.Play();
        }
        lightningBegin.gameObject.SetActive(true);
        lightningBegin.Play();
        lightBlue.Play();
        // Only zombies already tracked when the strike begins are frozen here. Later arrivals go
        // through the enter handler.
        foreach (var zom in _obs.zombies)
        {
            StartCoroutine(StopZombie(zom));
        }
        // _start is cleared after the effect duration, and _t was set when the strike began. The
        // next strike therefore comes at least max(coolingTime, effect) seconds later.
        yield return new WaitForSeconds(_obs.effect);

        _start = false;
        lightning.gameObject.SetActive(false);
    }

    void Update()
    {
        if (!_start && Time.time - _t > _obs.coolingTime)
        {
            _t = Time.time;
            _start = true;
            StartCoroutine(BeginAnimation());
        }
    }
}
