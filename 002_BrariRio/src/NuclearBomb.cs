/*
 * Loops a blinking light while the device exists. When the Obstacle is destroyed, it spawns an
 * explosion and deals Hurl-type damage to every tracked zombie.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(Obstacle))]
public class NuclearBomb :MonoBehaviour
{
    public GameObject light;
    public GameObject explosion;
    private Obstacle _obs;

    void Awake()
    {
        // One blink cycle fades out over 0.1 s, fades back in over 0.1 s, then waits 0.2 s, and
        // the cycle repeats until the object goes away.
        StartCoroutine(LightAnimation());
        _obs = GetComponent<Obstacle>();
        _obs.delegateOnDestroy = delegate()
        {
            GameObject exp_obj = (GameObject)Instantiate(explosion, transform.position, transform.rotation);
            // The explosion is created at double scale at the bomb's position and keeps running
            // after the bomb object is disabled.
            exp_obj.transform.localScale = new Vector3(2, 2, 1);//设定爆炸的区域
            foreach (var zom in _obs.zombies)
            {
                zom.Hurt(_obs.damage, BeAttackType.Hurl, HurtSource.Others);//被核弹炸
            }
        };
    }

    IEnumerator LightAnimation()
    {
        while (true)
        {
            yield return StartCoroutine(AnimationForCoroutine.RectMeshFadeOut(light.transform, 0.1f, 1, 0));
            yield return StartCoroutine(AnimationForCoroutine.RectMeshFadeIn(light.transform, 0.1f, 0, 1));
            yield return new WaitForSeconds(0.2f);
        }
    }

    void Update()
    {

    }
}
