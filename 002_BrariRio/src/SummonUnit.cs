/*
 * A summon projectile loops its animation while iTween moves it linearly to a target point in 0.5
 * seconds; on arrival EndOfItween spawns one Small_1015 zombie at the landing position and returns
 * the projectile to the factory.
 */
using UnityEngine;
using GAF.Core;

public class SummonUnit : MonoBehaviour {
		private GAFMovieClip _gafMovieClip;

		public GAFMovieClip gafMovieClip {
				get {
						if (_gafMovieClip == null) {
								_gafMovieClip = GetComponent<ZEOGAFCreator>().clip;
						}
						return _gafMovieClip;
				}
		}

    public void Init(Vector3 targetPositon)
    {
        gafMovieClip.setAnimationWrapMode(GAFWrapMode.Loop);
        iTween.MoveTo(this.gameObject, iTween.Hash("position", targetPositon, "easetype", "linear", "looptype", "none", "time", 0.5f, "oncomplete", "EndOfItween"));
    }

    void EndOfItween() 
    {
        ZombieAppear.Instance.AppearZombieByPosition(this.transform.position, ZombieType.Small_1015, 1);
        ZombieFactory.instance.DestroySummonAction(this.gameObject);
    }

}
