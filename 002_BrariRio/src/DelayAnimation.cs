using UnityEngine;
using System.Collections;

/// <summary>
/// Loops the sprite animation with a pause of delayTime between runs.
/// </summary>
public class DelayAnimation : BaseMonoBehaviour 
{
	private SpriteAnimation _a;
	public float delayTime = 0.1f;
	
	private void Awake()
	{
		_a = GetComponent<SpriteAnimation>();
		_a.delegateSequenceEnd = (string a) =>
		{
			StartCoroutine(EndAnimation());
		};
		// Stops at once on Awake too, so even the first run starts only after the delay.
		StartCoroutine(EndAnimation());
	}
	
	private IEnumerator EndAnimation()
	{
		_a.Stop();
		yield return new WaitForSeconds(delayTime);
		_a.Play();
	}
}
