/*
 * On Awake, spawns two copies of the star particle prefab as children at fixed offsets and gives
 * each its own random start delay from 0 to 3.5 seconds, so they twinkle out of step. It then
 * starts both.
 */
using UnityEngine;
using System;

public class StarShine : MonoBehaviour
{
    public GameObject starParticle;

    private void Awake()
    {
        Initial();
    }

    private void Initial()
    {
        float time = UnityEngine.Random.Range(0.0f, 3.5f);
        GameObject firstStar = (GameObject)Instantiate(starParticle);
        firstStar.particleSystem.startDelay = time;
        firstStar.transform.parent = this.transform;
        firstStar.transform.localPosition = new Vector3(-12, 1.5f, -100);
        GameObject secondStar = (GameObject)Instantiate(starParticle);
        secondStar.particleSystem.startDelay = UnityEngine.Random.Range(0.0f, 3.5f);
        secondStar.transform.parent = this.transform;
        secondStar.transform.localPosition = new Vector3(7, -11, -100);
        firstStar.particleSystem.Play();
        secondStar.particleSystem.Play();
    }
}
