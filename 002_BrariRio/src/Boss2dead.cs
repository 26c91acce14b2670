/*
 * Plays the boss death. SetVisible(true) plays the death sound, restores the body and leg, hides
 * the dead pose and starts the explosion; when the explosion reports its end, the body and leg are
 * swapped for the dead pose, and two seconds later delegateEndOfDead is raised.
 */
using UnityEngine;
using System.Collections;

public class Boss2dead : BaseMonoBehaviour 
{
	private GameObject _body;
	private BossExplosion _bossExplosion;
	
	private GameObject _leg;
	private GameObject _dead;
	
	public System.Action delegateEndOfDead;
	
	void Awake()
	{
		_body = transform.Find("Body").gameObject;
		
		_leg = transform.Find("Leg").gameObject;
		_dead = transform.Find("Dead").gameObject;
		_bossExplosion = transform.Find("Boss_explosion").GetComponent<BossExplosion>();
		
		_bossExplosion.delegateEndOfExplosion = ()=>
		{
			_body.SetActive(false);
			_leg.SetActive(false);
			
			_dead.SetActive(true);
			
			// Runs on this component, so deactivating the object within the two seconds stops it
			// and delegateEndOfDead is never raised.
			StartCoroutine("DeadEnd");
		};
	}
	
	IEnumerator DeadEnd()
	{
		yield return new WaitForSeconds(2);
		if (delegateEndOfDead != null)
		{
			delegateEndOfDead();
		}
		
	}
	
	/// <summary>
	/// Sets the visible.
	/// isvisible==true 播放动画
	/// </summary>
	/// <param name='isVisble'>
	/// Is visble.
	/// </param>
	public void SetVisible(bool isVisble)
	{
		gameObject.SetActive(isVisble);
		if (isVisble)
		{
			SoundManager.GetInstance().Play("boss2_dead");
			
			_body.SetActive(true);			
			_leg.SetActive(true);
			
			_bossExplosion.SetVisible(true);
			
			_dead.SetActive(false);
		}
		
	}
	
}
