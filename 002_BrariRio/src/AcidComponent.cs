/*
 * Gives a zombie an acid pool that wears down nearby obstacles. The component is destroyed with
 * the zombie through delegateOnActiveFlase. CreateAcidWater takes a liquid object from
 * ZombieFactory the first time acidWater is read, and places it under the zombie. It then collects
 * every map obstacle within 80 units of the pool. Each time the liquid's delegateOnCreate fires,
 * AcidWaterDamage takes 1 life from each collected obstacle. Obstacles whose life reaches 0 or
 * below are destroyed through the map and dropped from the list.
 */
using UnityEngine;
using System.Collections.Generic;

[RequireComponent(typeof(Zombie))]
public class AcidComponent : MonoBehaviour {
	
	private Zombie _zombie;
	private GameObject _acidWater;
	private bool _damageStart;
	
	List<Obstacle> _obstalceList;

    public static AcidComponent AttachedToZombie(Zombie zombie){
		
		var ret = zombie.gameObject.AddComponent<AcidComponent>();		
		
		zombie.delegateOnActiveFlase += () => {
			Destroy(ret);
		};
	
		ret.Init();
		
		return ret;
		
	}
	
	void OnDestroy() {
	   
	}
	
	private void Init () {
	
	}
	
	private List<Obstacle> obstalceList {
	  get {
	     if(_obstalceList == null){
		    _obstalceList = new List<Obstacle>();
		 }
		 return _obstalceList;
	  }
	}
	
	private Zombie zombie {
		get {
			if (_zombie == null) {
				_zombie = GetComponent<Zombie> ();
			}
			return _zombie;
		}
	}
	
	private GameObject acidWater {
	   get {
	      if(_acidWater == null){
		     _acidWater = ZombieFactory.instance.CreateZombieLiquid();
		  }
		  return _acidWater;
	   }
	}
	
	private void CreateAcidWater () {
	   
	   // AcidWaterDamage is subscribed before StartDamage runs, so the first callback after the
	   // start is caught.
	   acidWater.GetComponent<ZombieLiquied>().delegateOnCreate += AcidWaterDamage;
	   acidWater.GetComponent<ZombieLiquied>().StartDamage();
	   acidWater.transform.localScale = new Vector3(0.5f, 0.5f, 1f);
	   // The pool sits 10 units along z from the zombie. Distance checks therefore use only x and
	   // y.
	   acidWater.transform.position = transform.position + new Vector3(0, 0, 10);
	   CheckObstacle();
	   
	}
	
	private void CheckObstacle () {
	
	    List<Obstacle> list = MapData.instance.obstacles;
		
		for(int i = 0;i < list.Count;i++){
		   // The obstacle list is filled once, at the time of creation. Obstacles that come within
		   // range afterwards are not hurt.
		   if(GetDistanceBetween(acidWater.transform.position, list[i].transform.position) < 80){
		      obstalceList.Add(list[i]);
		   }
		}
	   
	}
	
	private void AcidWaterDamage () {
	      for(int i = 0;i < obstalceList.Count;i++){
		     obstalceList[i].GetHurt(1);
			 if(obstalceList[i].life <= 0){
			    ZombieSystemManager.instance.map.DestoryObstacle(obstalceList[i]);
				obstalceList.Remove(obstalceList[i]);
			 }
		  }
	}
	
	private float GetDistanceBetween (Vector3 position1, Vector3 position2) {
	
	   float dx = Mathf.Abs(position1.x - position2.x);
       float dy = Mathf.Abs(position1.y - position2.y);
       // Planar Euclidean distance. For example, offsets of 3 and 4 give 5.
       return Mathf.Sqrt(dx * dx + dy * dy);
	
	}

	void Update () {
		
	}
}
