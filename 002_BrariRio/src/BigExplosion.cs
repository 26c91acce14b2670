/*
 * Plays a one-shot explosion effect. Initial scales the object from a radius, plays a sound,
 * starts the GAF clip and optionally a fading light circle. The loop-end callback set in Awake
 * hides the object again when the clip finishes a loop, so Awake must run before the first play.
 */
using GAF.Core;
using System;
using System.Collections;
using UnityEngine;

public class BigExplosion : MonoBehaviour
{
    public RectMesh lightCircle;
    public GAFMovieClip explosion;

    float _alpha = 1;

    void Awake()
    {
        explosion.delegateOneLoopEnd = delegate(string name)
        {
            gameObject.SetActive(false);
        };
    }

    public void Initial(float radius, bool needCircle = true)
    {
        // The scale is radius / 70, so a radius of 140 gives x and y scale 2 while z stays 1.
        gameObject.transform.localScale = new Vector3(radius / 70, radius / 70, 1);
        SoundManager.GetInstance().Play("explosion", 1f);
        gameObject.SetActive(true);
        if (needCircle)
        {
            lightCircle.transform.localScale = new Vector3(1, 1, 1);
            lightCircle.Color = new Color(1, 1, 1, 1);
            StartCoroutine(ChangeCircle());
        }
        else
        {
            lightCircle.gameObject.SetActive(false);
        }
        // Keeps x and y and forces z to -180, placing the explosion at a fixed depth whatever its
        // previous z.
        transform.position = new Vector3(transform.position.x, transform.position.y, -180);
        explosion.play();
        if (UnityEngine.Random.Range(0, 1) == 0)
        {
            BackgroundController.ShakeSmall();
        }
    }

    private IEnumerator ChangeCircle()
    {
        lightCircle.gameObject.SetActive(true);
        // This replaces the scale Initial just set, so the ring always starts at half size.
        lightCircle.transform.localScale = new Vector3(0.5f, 0.5f, 1);
        // Each 0.07 s step grows the ring by 0.05 and lowers alpha by 0.1, so from alpha 1 it
        // fades in roughly ten steps (about 0.7 s) and ends near scale 1.0.
        while (lightCircle.Color.a > 0)
        {
            lightCircle.transform.localScale += new Vector3(0.05f, 0.05f, 0);
            lightCircle.Color -= new Color(0, 0, 0, 0.1f);
            yield return new WaitForSeconds(0.07f);
        }
    }
}
