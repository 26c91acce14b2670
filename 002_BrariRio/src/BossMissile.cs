/*
 * Flies one boss missile in a straight line and explodes it on arrival. Show points the object's
 * up axis away from the target, places it at the start and tweens it to the target in 0.6 s.
 * iTween then calls EndOfItween, which hides the body, plays the explosion sound and animation,
 * and deals 20 to the hero through GamingUIControler.HeroHurt.
 */
using UnityEngine;

public class BossMissile : MonoBehaviour 
{
	private GameObject _missile;
	private GameObject _missileSmoke;
	
	void Awake()
	{
		_missile = transform.Find("BossMissileBody").gameObject;
		_missileSmoke = transform.Find("BossMissileExplosion").gameObject;
		
		gameObject.SetActive(false);
	}
	
	/// <summary>
	/// Show the specified startPosition and endPosition.
	/// </summary>
	/// <param name='startPosition'>
	/// Start position.
	/// </param>
	/// <param name='endPosition'>
	/// End position.
	/// </param>
	public void Show(Vector3 startPosition, Vector3 endPosition)
	{

		gameObject.SetActive(true);
		_missile.SetActive(true);
		_missileSmoke.SetActive(false);
		
		
		// up = start - end, so for a start of (-50, 100, -160) and an end of (0, -160, -160), the
		// up axis points along (-50, 260, 0).
		gameObject.transform.up = -endPosition + startPosition;
		gameObject.transform.position = startPosition;
		
		iTween.MoveTo(gameObject, iTween.Hash("position", endPosition, "easetype", iTween.EaseType.linear, "time", 0.6f, 
				"oncomplete", "EndOfItween"));
	}
	
	/// <summary>
	/// Sets the visible.
	/// </summary>
	/// <param name='isVisible'>
	/// Is visible.
	/// </param>
	public void SetVisible(bool isVisible)
	{
		gameObject.SetActive(isVisible);
	}
	
	private void EndOfItween()
	{
		_missile.SetActive(false);
		_missileSmoke.SetActive(true);
		SoundManager.GetInstance().Play("explosion");
		
		GamingUIControler.HeroHurt(20);
		
		_missileSmoke.GetComponent<SpriteAnimation>().Play();
		_missileSmoke.GetComponent<SpriteAnimation>().delegateSequenceEnd = 
		(name)=>
		{
			_missileSmoke.SetActive(false);	
			gameObject.SetActive(true);	
		};
	}
	
	
}
