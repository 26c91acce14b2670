/*
 * Gives a touchable object pressed feedback. On touch-down it moves down, grows slightly, dims and
 * shows an optional effect, and touch-up undoes each of these changes.
 */
using UnityEngine;

[RequireComponent(typeof(TouchableObject))]
public class ButtonDownEffect : MonoBehaviour 
{
	public GameObject downEffect;
	
	private TouchableObject _touch;
	
	private void Awake()
	{
		_touch = GetComponent<TouchableObject>();
		_touch.SetDownEvent(w => 
		{
			if(downEffect != null)
			{
				downEffect.SetActive(true);
				// The effect is placed 0.1 behind the button on z so it renders underneath it.
				downEffect.transform.position = transform.position + new Vector3(0, 0, 0.1f);
			}
			// The moves are relative, so every down needs a matching up, or the button drifts 2
			// units for each unpaired press.
			transform.position -= new Vector3(0, 2, 0);
			transform.localScale = new Vector3(1.1f, 1.1f, 1.0f);
			GetComponent<RectMesh>().Color = new Color(0.9f, 0.9f, 0.9f, 1);
		});
		_touch.SetUpEvent(w => 
		{
			transform.position += new Vector3(0, 2, 0);
			transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
			GetComponent<RectMesh>().Color = Color.white;
			if(downEffect != null)
			{
				downEffect.SetActive(false);
			}
		});
	}
}
