/*
 * A bullet that iTween moves linearly to targetPosition in 0.5 seconds once StartMove is called,
 * so callers set the target, damage and obstacle first. During flight it removes itself if it
 * targets an obstacle that has become null. On arrival it spawns a hit animation at its position,
 * which frees itself when its sequence ends, and returns the bullet to the factory.
 */
using UnityEngine;

//绿色子弹
public class ZombieBullet : MonoBehaviour {
		private Vector3 _targetPostion;
		private float _damage;
		private bool _isTargetObstacle;
		private Obstacle _obstacle;

		public Vector3 targetPosition {
				get {
						return _targetPostion;
				}
				set {
						_targetPostion = value;
				}
		}

		public bool isTargetObstacle {
				get {
						return _isTargetObstacle;
				}
				set {
						_isTargetObstacle = value;
				}
		}

		public float damage {
				get {
						return _damage;
				}
				set {
						_damage = value;
				}
		}

		public Obstacle obstacle {
				get {
						return _obstacle;
				}
				set {
						_obstacle = value;
				}
		}
		
    public void StartMove()
    {
        iTween.MoveTo(this.gameObject, iTween.Hash("position", targetPosition, "easetype", iTween.EaseType.linear, "time", 0.5f, "oncomplete", "EndOfItween", "onupdate","UpdateOfItween"));
    }

		void UpdateOfItween(){
				if (isTargetObstacle) {
						
						if (obstacle == null) {
								ZombieFactory.instance.DestroyZombieBullet (this.gameObject);
						}
				}
		}

    void EndOfItween()
    {
        SpriteAnimation beAttack = ZombieFactory.instance.CreateHeroBeAttack().GetComponent<SpriteAnimation>();
        beAttack.transform.position = this.transform.position;
        beAttack.delegateSequenceEnd = (name) => {
            ZombieFactory.instance.DestroyHeroBeAttack(beAttack.gameObject);
        };
        ZombieFactory.instance.DestroyZombieBullet(this.gameObject);
    }
}
