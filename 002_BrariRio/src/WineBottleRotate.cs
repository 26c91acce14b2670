/*
 * Moves a bottle linearly to a given position in 0.5 seconds and, on arrival, stops the tween and
 * calls delegateEndOfWineBottleRotate if one is set; Init also stores the hurt value it is given.
 */
using UnityEngine;
using System;

public class WineBottleRotate : MonoBehaviour {
    public Action delegateEndOfWineBottleRotate;

    float _hurt;
    public void Init(float hurt,Vector3 position)
    {
        _hurt = hurt;
        iTween.MoveTo(this.gameObject, iTween.Hash("position", position, "easetype", iTween.EaseType.linear, "time", 0.5, "oncomplete", "End", "oncompletetarget", this.gameObject));
    }

    void End(){
        if (delegateEndOfWineBottleRotate != null){
            iTween.Stop(this.gameObject);
			delegateEndOfWineBottleRotate();
		}


    }
}
