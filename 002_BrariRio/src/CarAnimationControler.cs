/*
 * Flickers a car's lights at random in a coroutine started in Awake that loops forever. Every 1.2
 * seconds it turns off the first four fire lights and the first two big lights, then turns one of
 * each back on.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CarAnimationControler : MonoBehaviour
{

    public List<GameObject> lightBig;

    public List<GameObject> lightFire;
	
    void Awake()
    {
        StartCoroutine(RandomAnimationCorutine());
    }

    IEnumerator RandomAnimationCorutine()
    {
        while (true)
        {
            for(int i = 0; i < 4; i++)
            {
                lightFire[i].SetActive(false);
            }

            // With integer arguments Random.Range excludes the upper bound, so this picks index 0
            // to 3.
            lightFire[Random.Range(0, 4)].SetActive(true);
            
            for(int i = 0; i < 2; i++)
            {
                lightBig[i].SetActive(false);
            }

            lightBig[Random.Range(0,2)].SetActive(true);

            yield return new WaitForSeconds(1.2f);
        }
    }

	void Update () {
	
	}
}
