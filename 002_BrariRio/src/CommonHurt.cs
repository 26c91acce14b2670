/*
 * Shows hurt feedback on a zombie. Init takes a blood object from ZombieFactory, which holds two
 * bar sprites and a GAF hit clip. It parents that object to the zombie, positions the parts
 * relative to the zombie's height, and hides it. Show makes it visible and picks a hit clip by
 * attack type. It then slows the zombie and tints it red for 0.2 s, calls the sound and animation
 * delegates, and sizes and colors the bar from the remaining life. The bar fades and hides itself
 * when the first sprite's fade ends. When delegateOnActiveFlase fires, the blood object returns to
 * the factory and this component removes itself.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using GAF.Core;

[RequireComponent(typeof(Zombie))]
public class CommonHurt : MonoBehaviour {
    /// <summary>
    /// Indices 0 to 4 are blood hits, 5 is fire and 6 is laser. Show depends on this order.
    /// </summary>
    private string[] _beattackName = new string[]{
	    "attacked_blood_1",
		"attacked_blood_2",
		"attacked_blood_3",
		"attacked_blood_4",
		"attacked_blood_5",
		"attacked_fire_1",
		"attacked_laser_1"
	};
	private GameObject _blood;
	private Sprite _blood1;
	private Sprite _blood2;
	private SlowDisappear _bloodDisappear1;
	private SlowDisappear _bloodDisappear2;
	private GAFMovieClip _beAttack;
	
	public System.Action delegateSetHurtSound;
	public System.Action<BeAttackType> delegateSetBeHurtAnimation;
	
	private float _bloodOffset;
	private Zombie _zombie;
	
	public static CommonHurt AttachedTo(Zombie zombie){
		var tag = zombie.gameObject.AddComponent<CommonHurt>();
		tag.Init();
		
		return tag;
		
	}
	
	void OnDestroy() {
	   zombie.delegateOnActiveFlase -= Destroy;
	}
	
	private void Init () {
	   InitBlood();
	 
	   zombie.delegateOnActiveFlase += Destroy;
	}
	
	private void InitBlood () {
	     // The bar sits half the zombie's height plus 30 above its origin, with the hit clip at
	     // half that. For example, a height of 100 gives 80 and 40.
	     _bloodOffset = zombie.rectangle.y / 2 + 30;
	     _blood = ZombieFactory.instance.CreateBlood();
		 _blood1 = _blood.transform.Find("Blood1").GetComponent<Sprite>();
		 _blood2 = _blood.transform.Find("Blood2").GetComponent<Sprite>();
		 _beAttack = _blood.GetComponent<ZEOGAFCreator>().clip;
		 _bloodDisappear1 = _blood1.GetComponent<SlowDisappear>();
		 _bloodDisappear2 = _blood2.GetComponent<SlowDisappear>();
		 _blood.transform.parent = zombie.transform;
		 _blood.transform.localPosition = new Vector3(0, 0, -20);
		 _blood1.transform.localPosition = new Vector3(0, _bloodOffset, -2);
		 _blood2.transform.localPosition = new Vector3(0, _bloodOffset, 0);
		 _beAttack.transform.localPosition = new Vector3(0, _bloodOffset / 2, -30);
		 _blood.SetActive(false);
		 _bloodDisappear1.delegateEndOfDead = () => {
		      Hide();
		 };
		 _beAttack.settings.wrapMode = GAF.Core.GAFWrapMode.Loop;
		 // The clip is set to loop, but this handler hides it at the end of its first loop. Each
		 // Show therefore plays it once.
		 _beAttack.delegateOneLoopEnd = (string obj) => {
		     _beAttack.gameObject.SetActive(false);
		 };
		 _beAttack.gameObject.SetActive(false);
	}
	
	private void hurt (float damage, BeAttackType type) {
	   Show(zombie.property.life.value, type);
	}
	
	public void Hide () {
	    _blood.SetActive(false);
	}
	
	public void Show (float blood, BeAttackType type){
		_blood.SetActive(true);
		_beAttack.gameObject.SetActive(true);
		_beAttack.transform.rotation = Quaternion.identity;
		switch(type){
		  case BeAttackType.Flame:
		     _beAttack.setSequence(_beattackName[5], true);
		     break;
		  case BeAttackType.Laser:
		     _beAttack.setSequence(_beattackName[6], true);
		     break;
		  default:
		     // 57.29578 converts radians to degrees. The rotation points the clip's up axis along
		     // the line from (0, -150) to the zombie. For example, a zombie at (150, 0) gives
		     // atan2(150, 150) = 45°, so the clip is rotated -45°.
		     _beAttack.transform.Rotate(new Vector3(0, 0, -Mathf.Atan2(zombie.Position.x, (zombie.Position.y + 150)) * 57.29578f));
		     _beAttack.setSequence(_beattackName[Random.Range(0, 5)], true);
		     break;
		}
		SetZombieStatus();
		SetSound();
		SetBeAttackAni();
		SetBlood(blood);
	}
	
	private void Destroy () {
	   _blood.SetActive(false);
	   ZombieFactory.instance.DestroyBlood(_blood);
	   // The private Destroy method and the Unity Destroy call share a name. Passing this removes
	   // only the component. OnDestroy then unsubscribes the handler.
	   Destroy (this);
	}
	
	private void SetBlood (float blood) {
		 // Bar color bands: above 0.7 is green, above 0.3 is orange, otherwise red. For example,
		 // 40 life of 100 gives 0.4, which is orange with the bar cut to 40% width.
		 float bloodPercent = blood / zombie.property.life.initialValue;
		 if(bloodPercent > 0.7){
		    _blood1.meshWrapper.Color = new Color(13/255f, 201/255f, 53/255f, 1);
		 }else if(bloodPercent > 0.3f){
		     _blood1.meshWrapper.Color = new Color(255/255f, 111/255f, 20/255f, 1);
		 }else{
		     _blood1.meshWrapper.Color = new Color(0.9f, 0.05f, 0.05f, 1);
		 }
		 _bloodDisappear1.StartDisappearAction(true);
		 _bloodDisappear2.StartDisappearAction(true);
		 _blood1.meshWrapper.Part = new Rect(0, 0, bloodPercent, 1);
		 StartCoroutine("resetData");
	}
	
	private void SetZombieStatus () {
		// A zombie already at speed 0 is not slowed. resetData makes the same check, so it does
		// not restore one either.
		if(zombie.property.speed.value != 0){
		    zombie.property.speed.SetValueByMultiple(0.1f);
			zombie.gafMovieClip.settings.targetFPS = 10;
		}
		StartCoroutine("ChangeColor");
	}
	
	IEnumerator ChangeColor () {
	     zombie.gafMovieClip.SetRedColor(true);
		 yield return new WaitForSeconds(0.2f);
	     zombie.gafMovieClip.SetRedColor(false);
	}
	
	private void SetSound () {
	   if(delegateSetHurtSound != null){
	      delegateSetHurtSound();
	   }
	}
	
	private void SetBeAttackAni () {
	   if(delegateSetBeHurtAnimation != null){
	      delegateSetBeHurtAnimation(zombie.beAttackType);
	   }
	}
	
	IEnumerator resetData () {
	   yield return new WaitForSeconds(0.2f);
	   zombie.gafMovieClip.settings.targetFPS = 30;
	   // Restores the speed and frame rate 0.2 s after SetZombieStatus lowered them.
	   if(zombie.property.speed.value != 0){
	      zombie.property.speed.Reset();
	   }
	}
	
	
	private Zombie zombie {
	   get {
	      if(_zombie == null){
		     _zombie = GetComponent<Zombie>();
		  }
		  return _zombie;
	   }
	}
}
