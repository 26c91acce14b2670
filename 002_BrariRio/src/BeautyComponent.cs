/*
 * Runs a mirrored zombie across the screen to the right, and kills it once it passes x = 500. Dead
 * spawns a Witch_1012 at this zombie's position only while x is under 450. It passes the zombie's
 * property index along.
 */
using UnityEngine;

[RequireComponent(typeof(Zombie))]
public class BeautyComponent : MonoBehaviour {
	private Zombie _zombie;

    public static BeautyComponent AttachedToZombie(Zombie zombie){
		
		var ret = zombie.gameObject.AddComponent<BeautyComponent>();		
		
		zombie.delegateOnActiveFlase += () => {
			Destroy(ret);
		};
	
		ret.Init();
		
		return ret;
		
	}
	
	void OnDestroy() {
	   
	}
	
	private Zombie zombie {
		get {
			if (_zombie == null) {
				_zombie = GetComponent<Zombie> ();
			}
			return _zombie;
		}
	}
	
	private void Init () {
	   // A negative x scale mirrors the sprite to face the direction of travel.
	   transform.localScale = new Vector3(-1, 1, 1);
	}
	
	public void Dead () {
	     if(_zombie.Position.x < 450){
		    ZombieAppear.Instance.AppearZombieByPosition(transform.position, ZombieType.Witch_1012, (int)zombie.property.index.value);
		 }
	}
	
	private void Move () {
	  
	   // Moves at speed × 100 units a second. For example, speed 2 covers 200 units a second.
	   transform.Translate(zombie.property.speed.value * Time.deltaTime * 100, 0, 0);
	   if(zombie.Position.x > 500){
	      zombie.Dead(BeAttackType.Normal);
	   }
	}
	
	void Update () {
		
		Move();
		
	}
}
