/*
 * Pauses each zombie that enters the device's range for the device's cooling time. Two light rings
 * pulse outward once zombie creation has begun. Start sets the enter handler on the Obstacle, and
 * that component's range scan calls it. Update waits for the global zombie-creation flag, then
 * runs the raise animation once and scales and fades both rings every frame.
 */
using UnityEngine;
using System.Collections;

public class Hypnotism :MonoBehaviour
{
    public GameObject head;
    public RectMesh lightIn;
    public RectMesh lightOut;
    private Obstacle _obs;
    private bool _hasTrigger = true;
    void Awake()
    {
        _hasTrigger = false;
        _obs = GetComponent<Obstacle>();
        // The rings start at different scales, 0 and 0.7, so their pulses stay out of step.
        lightIn.transform.localScale = new Vector3(0, 0, 1);
        lightOut.transform.localScale = new Vector3(0.7f, 0.7f, 1);
    }

    void Start()
    {
        // Assigning the handler replaces any enter handler already set on the Obstacle.
        _obs.delegateOnZombieEnter = delegate(Zombie z)
        {
            StartCoroutine(StopZombie(z));
        };
    }

    /// <summary>
    /// Each entering zombie gets its own coroutine, so pauses overlap freely and each one ends on
    /// its own.
    /// </summary>
    IEnumerator StopZombie(Zombie z)
    {
        z.Pause();
        yield return new WaitForSeconds(_obs.coolingTime);
        z.Resume();
    }

    IEnumerator StartAnimation()
    {
        // The head rises 3 units per frame until its local y reaches 25, then the outer and inner
        // lights are shown 0.1 seconds apart.
        while (head.transform.localPosition.y < 25)
        {
            head.transform.localPosition += new Vector3(0, 3, 0);
            yield return 0;
        }
        lightOut.gameObject.SetActive(true);
        yield return new WaitForSeconds(0.1f);
        lightIn.gameObject.SetActive(true);
    }
    void Update()
    {
        //延时启动
        if (!_hasTrigger && ZombieSystemManager.instance.isZombieCreateing)
        {
            // The flag makes this block run only once, even though the zombie-creation flag stays
            // true.
            _hasTrigger = true;
            lightIn.gameObject.SetActive(true);
            StartCoroutine(StartAnimation());
        }
        if (_hasTrigger)
        {
            //光圈一：内
            lightIn.transform.localScale += new Vector3(1 * Time.deltaTime, 1 * Time.deltaTime, 0);
            // Both rings grow by 1 unit of scale per second and jump back to 0 once they reach
            // 1.5.
            lightOut.transform.localScale += new Vector3(1 * Time.deltaTime, 1 * Time.deltaTime, 0);
            if(lightOut.transform.localScale.x>=1.5f)
            {
                lightOut.transform.localScale = new Vector3(0, 0, 1);
            }
            if (lightIn.transform.localScale.x >= 1.5f)
            {
                lightIn.transform.localScale = new Vector3(0, 0, 1);
            }
            // Past scale 1 the alpha falls as 2 minus the scale. At scale 1.2 the alpha is 0.8,
            // and at 1.5 it is 0.5 just before the reset.
            if(lightIn.transform.localScale.x >= 1)
            {
                lightIn.Color = new Color(1, 1, 1, 2 - lightIn.transform.localScale.x);
            }
            else
            {
                lightIn.Color = new Color(1, 1, 1, 1);
            }
            if (lightOut.transform.localScale.x >= 1)
            {
                lightOut.Color = new Color(1, 1, 1, 2 - lightOut.transform.localScale.x);
            }
            else
            {
                lightOut.Color = new Color(1, 1, 1, 1);
            }
        }
    }
}
