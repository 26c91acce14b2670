/*
 * Gives a crystal zombie immunity to lasers. It attaches a NormalComponent and takes over
 * zombie.delegateHurt. A laser hit does no damage and only shows the "BeAttack" child until its
 * animation sequence ends. Any other hit goes through NormalComponent.Hurt, and life is then
 * lowered here by the full damage. The component is destroyed with the zombie through
 * delegateOnActiveFlase.
 */
using UnityEngine;

public class CrystalComponent : MonoBehaviour {
	
	private GameObject _fog;
	private GameObject _spotlight;
    private GameObject _vortex;
	
	private Zombie _zombie;
		
	private NormalComponent _normalComponent;
	
	public static CrystalComponent AttachedTo (Zombie zombie, ZombieSpotInfo spot) {
	    var tag = zombie.gameObject.AddComponent<CrystalComponent>();
	    	
	    zombie.delegateOnActiveFlase += () => {
		   Destroy(tag);
		};
	   
        tag.Init(spot);
	   
	    return tag;
	}
	
	void OnDestroy() {
	}
	
	private void Init (ZombieSpotInfo spot) {
	    _normalComponent = NormalComponent.AttachTo(zombie, spot, true);
		_fog = transform.Find("BeAttack").gameObject;
		_fog.SetActive(false);
	    zombie.delegateHurt = Hurt;
	}
	
	private Zombie zombie {
	    get {
	      if(_zombie == null){
		     _zombie = GetComponent<Zombie>();
		  }
		  return _zombie;
	   }
	}
	
	private void Counterattack (float hurt, BeAttackType type) {
	    if(type == BeAttackType.Laser){
		   _fog.SetActive(true);
		   // Each laser hit reassigns the handler, so the child hides at the end of whichever
		   // sequence finishes next.
		   _fog.GetComponent<SpriteAnimation>().delegateSequenceEnd = name => {
		      _fog.SetActive(false);
		   };
		} 
	}
	
	private void Hurt(float hurt, BeAttackType type){
	   if(type == BeAttackType.Laser){
	       Counterattack (hurt, type);
		   return;
	   }
	   _normalComponent.Hurt(hurt, type);
	   // Life is reduced here, after NormalComponent.Hurt, by the full amount of the hit.
	   zombie.property.life.value -= hurt;
	}

}
