/*
 * Gives a ranged zombie, built on RemoteComponent, a timed stop-and-shoot cycle. A coroutine waits
 * 5 s while the zombie's status is neither forward nor done. It then saves the current sequence,
 * sets speed to 0, turns A* off and plays "attack_start_front" once. GAF callbacks chain the start
 * into a looping "attack_front", which hurts the hero at the end of each loop. A later loop
 * switches to "attack_end_front". When that ends, speed is reset, the saved sequence resumes, A*
 * is turned back on and the flag is cleared, so the wait starts over.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using GAF.Core;

public class CowboyComponent : MonoBehaviour {
    private const int LEFT =  -150; //左边界
    private const int RIGHT = 150;  //右边界
    private const int TOP = 150;    //上边界

    private Zombie _zombie;
	
	private SpriteAnimation _spriteAnimation;

	private SpriteAnimation _effectLeft;
	
	private SpriteAnimation _effectRight;
	
	private bool _intoContidion;
	
	private bool _changeSequence;
	
	private string _lastFrameName;
	
	private bool _hadStop;
	
	private int _attackCount;
	
	public System.Func<bool> isArriveTarget;
	
	public static CowboyComponent AttachedTo(Zombie zombie, ZombieSpotInfo spot){
		  
		var tag = zombie.gameObject.AddComponent<CowboyComponent>();
	    
		zombie.delegateOnActiveFlase += () => {
		   Destroy(tag);
		};
	   
        tag.Init(spot);
	   
	    return tag;
		
	}
	
	void OnDestroy() {
	}
	
	private void Init (ZombieSpotInfo spot) {
		RemoteComponent.AttachedTo (zombie, spot);
		InitAttackAction ();
		StartCoroutine ("InContitionAction");
	}
	
	private Zombie zombie {
	   get {
	      if(_zombie == null){
		     _zombie = GetComponent<Zombie>();
		  }
		  return _zombie;
	   }
	}
	
	private void InitAttackAction () {
	  zombie.gafMovieClip.delegateOnceEnd = name => {
	       if(name.Equals("attack_end_front")){
		      zombie.property.speed.Reset();
			  _intoContidion = false;
			  zombie.gafMovieClip.setSequence(_lastFrameName, true);
			  zombie.gafMovieClip.setAnimationWrapMode(GAF.Core.GAFWrapMode.Loop);
			  zombie.speciality.needAstar = true;
		   }
		   if(name.Equals("attack_start_front")){
		      zombie.gafMovieClip.setSequence("attack_front", true);
			  zombie.gafMovieClip.setAnimationWrapMode(GAF.Core.GAFWrapMode.Loop);
		   }
	  };
	  zombie.gafMovieClip.delegateOneLoopEnd = name => {
	      if(name.Equals("attack_front")){
		      GamingUIControler.HeroHurt(zombie.property.damage.value);
			  // The count is tested before it is incremented. Loops at counts 0, 1 and 2 each hurt
			  // the hero, and the third also starts the end clip, so each attack deals three hits.
			  if(_attackCount >= 2){
		          zombie.gafMovieClip.setSequence("attack_end_front", true);
				  zombie.gafMovieClip.setAnimationWrapMode(GAFWrapMode.Once);
		       }
		      _attackCount ++;
		  }
	  };
	}
	
	IEnumerator InContitionAction () {
	    while(zombie.zombieStatus != ZombieStatus.forward && zombie.zombieStatus != ZombieStatus.done){
		   if(_intoContidion){
		      // While an attack is running, the loop only yields a frame at a time, so the next 5
		      // s wait starts only after the end clip clears _intoContidion.
		      yield return true;
		   }else{
		       yield return new WaitForSeconds(5);
			   _intoContidion = true;
			   _lastFrameName = zombie.gafMovieClip.currentSequence.name;
			   // Status is checked again after the wait, so a zombie that finished during it does
			   // not start an attack.
			   if(zombie.zombieStatus != ZombieStatus.done){
			       zombie.property.speed.value = 0;
			       zombie.speciality.needAstar = false;
		           zombie.gafMovieClip.setSequence ("attack_start_front", true);
		           zombie.gafMovieClip.setAnimationWrapMode(GAF.Core.GAFWrapMode.Once);
				   _attackCount = 0;
			   }
		   }
		}
	}
	
	void Update () {
 
	}
}
