/*
 * Flies a bat zombie on a Bezier curve down toward the hero, then bobs in place. A NormalComponent
 * supplies the base behavior, but delegateMove is cleared, so this component's Move sets the
 * position. Each frame, Move advances the curve parameter, and Update pauses or resumes any tween
 * when speed changes to or from 0. While the bat sits at or below the target height it keeps
 * hurting the hero. Leaving the screen bounds kills it with a 1000 hurt. On death the zombie
 * returns to the factory and a pooled common-dead clip plays in its place.
 */
using UnityEngine;

[RequireComponent(typeof(Zombie))]
public class BlackBatComponent : BaseMonoBehaviour {

    private Zombie _zombie;
	
	private Bezier _bezier;
	
	private Vector3 _targetPosition;
	
	private SpriteAnimation _attackEffect;
	
	private float _startTime;
	
	private bool _isArriveTarget;
	
	private Vector3 _lastPosition;
	
	private bool _itweenPause;
	
	private ZombieDead _zombieDead;
	
	public static BlackBatComponent AttachedTo(Zombie zombie, ZombieSpotInfo spot){
		  
	    var tag = zombie.gameObject.AddComponent<BlackBatComponent>();
		zombie.speciality.isFly = true;
		
		zombie.delegateOnActiveFlase += () => {
		   Destroy(tag);
		};
		
		tag.Init(spot);
		
		return tag;
		
	}
	
	void OnDestroy() {
	   iTween.Stop(base.gameObject);
	}
	
	private Zombie zombie {
	   get {
	      if(_zombie == null){
		     _zombie = GetComponent<Zombie>();
		  }
		  return _zombie;
	   }
	}
	
	private ZombieDead zombieDead {
	   get {
	      if(_zombieDead == null){
		      _zombieDead = GetComponent<ZombieDead>();
		  }
		  return _zombieDead;
	   }
	}
	
	private void Init (ZombieSpotInfo spot) {
	   NormalComponent.AttachTo(zombie, spot, false);
	    zombie.delegateMove = null; 
		zombie.delegateAttack = Attack;
		// Int Random.Range excludes its maximum. The target is therefore x in -80..79, y in
		// -170..-151 and z = -150. The two control points are random within ±300 by ±200.
		_targetPosition = new Vector3(Random.Range(-80, 80), Random.Range(-170, -150), -150);				
		_lastPosition = transform.position;
	    _bezier = new Bezier(transform.position, new Vector3(Random.Range(-300, 300), Random.Range(-200, 200), -50), new Vector3(Random.Range(-300, 300), Random.Range(-200, 200), -50), _targetPosition);		
		_startTime = 0;
		zombieDead.delegateSetDeadAnimation = (Zombie obj, BeAttackType type) => {
		     ZombieFactory.instance.DestroyZombie(zombie.property.type, zombie);			 
			 GameObject dead = ZombieFactory.instance.poolZombieCommonDead.GetFreeElement();			 
			 // Plays from a random frame among 0, 1 and 2. The clip frees itself back to the pool
			 // when it ends once.
			 dead.GetComponent<ZEOGAFCreator>().clip.gotoAndPlay((uint)Random.Range(0, 3));
			 
			 dead.transform.position = zombie.transform.position;
			 dead.GetComponent<ZEOGAFCreator>().clip.delegateOnceEnd = name => {
			    ZombieFactory.instance.poolZombieCommonDead.FreeElement(dead);
			 };
		};
	}
	
	private void Move() {
	    if(_isArriveTarget){
		    return;
		}
		// The curve parameter grows by twice the speed each second. For example, speed 0.5 adds 1
		// per second.
		_startTime += Time.deltaTime * zombie.property.speed.value * 2;
		transform.position = _bezier.GetPointAtTime(_startTime);
		
		// The up vector points from the new position back to the previous one, so the sprite is
		// oriented along its path.
		transform.up = new Vector3((-transform.position.x + _lastPosition.x), (-transform.position.y + _lastPosition.y), 0);
		_lastPosition = transform.position;
		// Once the target height is reached, Move returns at its first line from then on, and
		// Attack starts the bobbing.
		if(transform.position.y <= _targetPosition.y){
		   _isArriveTarget = true;
		   zombie.Attack(ZombieDirection.DirectionDown);
		}
	}
	
	private void Attack (ZombieDirection direction) {
		// Ping-pongs 150 units up and back with a period set by the speed value, so a speed of 0
		// is handled by the pause in Update.
		iTween.MoveBy(base.gameObject, iTween.Hash("y", 150, "looptype", iTween.LoopType.pingPong, "time", zombie.property.speed.value));
	}
	
	void Update () {
	   
	   // Speed 0 pauses the tween. A frame with nonzero speed after a pause resumes it, so a pause lasts
	   // while speed stays 0.
	   if(zombie.property.speed.value == 0 && !_itweenPause){
	      _itweenPause = true;
		  iTween.Pause(base.gameObject);
	   }else if(_itweenPause && zombie.property.speed.value != 0){
	      _itweenPause = false;
		  iTween.Resume(base.gameObject);
	   }
	   Move();
	   if(transform.position.y <= _targetPosition.y){
		   // While the bat is at or below the target height it hurts the hero by nine times its
		   // damage a second, 0.3 a frame at 30 frames a second.
		   GamingUIControler.HeroHurt(zombie.property.damage.value * 9f * Time.deltaTime);
	   }
	   // Any position past x = ±600 or below y = -400 counts as off screen.
	   if(zombie.Position.x < -600 || (zombie.Position.x > 600 || zombie.Position.y < -400)){
	      zombie.Hurt(1000, BeAttackType.Normal, HurtSource.Others);
	   }
	}
}
