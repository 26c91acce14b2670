/*
 * Shows one lightning strike. Show places the object, shows the flying sprite and tweens it to (0,
 * -200, -200) in 0.5 s; iTween then calls EndOfItween, which swaps to the hit animation and shakes
 * the background, and the hit's end hides the object. Awake hides the object and then immediately
 * calls Show from (200, 0, -200).
 */
using UnityEngine;

public class Boss2lightning : MonoBehaviour 
{
	private GameObject _hit;
	
	private GameObject _fly;
	
	private Vector3 _targetPosition = new Vector3(0, -200, -200);
	
	void Awake()
	{
		_hit = transform.Find("Boss2lightninghit").gameObject;
		_fly = transform.Find("Boss2lightningfly").gameObject;
		
		gameObject.SetActive(false);
		
		_hit.GetComponent<SpriteAnimation>().delegateSequenceEnd = (string name)=>
		{
			gameObject.SetActive(false);
		};
		
		Show(new Vector3(200, 0, -200));
	}
	
	public void Show(Vector3 position)
	{

		gameObject.SetActive(true);
		
		gameObject.transform.position = position;
		
		_hit.SetActive(false);
		_fly.gameObject.SetActive(true);
		
		iTween.MoveTo(gameObject, iTween.Hash("position", _targetPosition, 
									"easetype", iTween.EaseType.linear,
									"oncomplete", "EndOfItween", "time", 0.5f));
	}
	
	void EndOfItween()
	{
		_fly.gameObject.SetActive(false);
		_hit.SetActive(true);
		_hit.GetComponent<SpriteAnimation>().Play();
		BackgroundController.Shake();
	}
	
	
	/// <summary>
	/// Sets the visible.
	/// </summary>
	/// <param name='isvisible'>
	/// Isvisible.
	/// </param>
	public void SetVisible(bool isvisible)
	{
		gameObject.SetActive(isvisible);
	}
}
