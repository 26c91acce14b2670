/*
 * Shows the hero's health as two bars. The static SetBloodBar raises a static event that every
 * live instance joins in Awake and leaves in OnDestroy. The front bar jumps to the new fraction at
 * once. The bottom bar shrinks toward it in steps of one fiftieth of the gap every 0.1 s.
 */
using UnityEngine;
using System.Collections;

public class HeroBloodControl : MonoBehaviour {

    private const int BLOOD_LENGTH = 194;

    private GameObject _blood;
    private RectMesh _bloodBottom;

    private float _lifePercent;

    private static event System.Action<float> delegateSetBloodBar;

    public static void SetBloodBar(float percent)
    {
        if (delegateSetBloodBar != null)
        {
            delegateSetBloodBar(percent);
        }
    }

    private GameObject blood
    {
        get
        {
            if (_blood == null)
            {
                _blood = transform.Find("Blood").gameObject;
            }
            return _blood;
        }
    }
    private RectMesh bloodBottom
    {
        get
        {
            if (_bloodBottom == null)
            {
                _bloodBottom = transform.Find("BloodBottom").GetComponent<RectMesh>();
            }
            return _bloodBottom;
        }
    }

    void Awake()
    {
        delegateSetBloodBar += SetBlood;
        // Each instance starts with a full bar.
        SetBlood(1f);
    }

    public void SetBlood(float lifePercent)
    {
        if(lifePercent <= 0)
            _lifePercent = 0;
		// The front bar's drawn width is the fraction itself, so 0.6 shows 60 percent.
		blood.GetComponent<RectMesh>().Part = new Rect(0,0,lifePercent,1); 
        if(gameObject.activeInHierarchy)
			StartCoroutine(bloodSlowControl(lifePercent));
    }

    IEnumerator bloodSlowControl(float targetPercent) 
    {
        // For example, from 1.0 down to 0.6, deltaW is 0.4 and each 0.1 s step removes 0.008, so
        // the bar takes about 5 s. If the target is above the current width, the loop does not run
        // and the bottom bar stays put.
        float deltaW = bloodBottom.Part.width - targetPercent;
        while (bloodBottom.Part.width >= targetPercent)
        {
            bloodBottom.Part = new Rect(0, 0, bloodBottom.Part.width - deltaW / 50f, 1);
            yield return new WaitForSeconds(0.1f);
        }
    }

    void OnDestroy()
    {
        delegateSetBloodBar -= SetBlood;
    }

}
