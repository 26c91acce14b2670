/*
 * A thrown bottle. Show places it at a start point, plays the looping bottle sequence and tweens
 * it in 0.5 seconds to a random point. End then switches to the break sequence and calls
 * delegateEndOfWineBottleRotate. Awake hooks the clip so the bottle returns to the factory when a
 * break loop finishes.
 */
using UnityEngine;
using System;
using GAF.Core;

public class WineBottle : MonoBehaviour {

    public Action delegateEndOfWineBottleRotate;
    private GAFMovieClip _gafMovieClip;
    public GAFMovieClip gafMovieClip
    {
        get
        {
            if (_gafMovieClip == null)
            {
                _gafMovieClip = GetComponent<ZEOGAFCreator>().clip;
            }
            return _gafMovieClip;
        }
    }

    public void Show(Vector3 position)
    {
        this.gameObject.SetActive(true);
		this.gameObject.transform.position=position;
        gafMovieClip.setSequence("bottle", true);
        iTween.MoveTo(this.gameObject, iTween.Hash("position", TargetPosition(), "easetype", iTween.EaseType.linear, "time", 0.5, "oncomplete", "End", "oncompletetarget", this.gameObject));
    }

    private void Awake()
    {
        gafMovieClip.setAnimationWrapMode(GAFWrapMode.Loop);        
        gafMovieClip.delegateOneLoopEnd = name =>
        {
            if (name.Equals("break"))
            {
                ZombieFactory.instance.DestroyWinbeBottle(this.gameObject);
            }
        };

    }

    Vector3 TargetPosition()
    {
        // x is a whole number from -50 to 49, and z is fixed at -200.
        return new Vector3(UnityEngine.Random.Range(-50, 50), UnityEngine.Random.Range(-150, -200), -200);
    }

    void End()
    {
        // The break sequence, and with it the return to the factory, follows only when a delegate
        // is set; without one the bottle stays at its target.
        if(delegateEndOfWineBottleRotate != null)
        {
            gafMovieClip.setSequence("break", true);
            iTween.Stop(this.gameObject);
            delegateEndOfWineBottleRotate();
        }
        
    }

}
