/*
 * Drops a cattle zombie from y = 300 at a random x in -50..49. It moves straight down, playing
 * "Run", until it passes y = -200. It then switches to "Attack" once, and hurts the hero by its
 * damage value each time that sequence ends. It is destroyed with the zombie through
 * delegateOnActiveFlase.
 */
using UnityEngine;

public class CattleComponent : MonoBehaviour {
	private bool _isEnd;
	private Zombie _zombie;
	private SpriteAnimation _spriteAnimation;

    public static CattleComponent CattleComponentTo(Zombie zombie){
		
		var ret = zombie.gameObject.AddComponent<CattleComponent>();		
		
		zombie.delegateOnActiveFlase += () => {
			Destroy(ret);
		};
	
		ret.Init();
		
		return ret;
		
	}
	
	private Zombie zombie {
		get {
			if (_zombie == null) {
				_zombie = GetComponent<Zombie> ();
			}
			return _zombie;
		}
	}
	
	private SpriteAnimation spriteAnimation {
	  get {
	     if(_spriteAnimation == null){
		    _spriteAnimation = GetComponent<SpriteAnimation>();
		 }
		 return _spriteAnimation;
	  }
	}
	
	private void Init () {
	   _isEnd = false;
	   transform.position = new Vector3(Random.Range(-50, 50), 300, -30);
	   spriteAnimation.Play ("Run", SpriteAnimation.PlayMode.Continue);
	}
	
	private void EndOfItween () {
	    spriteAnimation.Play ("Attack", SpriteAnimation.PlayMode.Continue);
		// This replaces any earlier sequence-end handler on the shared SpriteAnimation. The
		// handler hurts only when the ended sequence is named "Attack".
		spriteAnimation.delegateSequenceEnd = (string name) => {
		    if(name == "Attack")
		    {
			    GamingUIControler.HeroHurt(zombie.property.damage.value);
			}
		};
	}
	
	void Update () {
		if(transform.position.y > -200)
	    {
		   // Falls at speed × 500 units a second. For example, speed 1 covers the 500 units from
		   // 300 to -200 in one second.
		   transform.Translate (0, -zombie.property.speed.value * 5 * Time.deltaTime * 100, 0);	
		}else if(!_isEnd){
		   _isEnd = true;
		   EndOfItween();
	    }
	}
}
