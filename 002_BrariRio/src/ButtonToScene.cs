/*
 * Tints the sprite while it is pressed. On a click that is not a drag, it plays a sound, sets time
 * back to normal speed and loads the chosen scene.
 */
using UnityEngine;

[RequireComponent(typeof(TouchableObject))]
public class ButtonToScene : MonoBehaviour 
{
	private Sprite _sprite;
	public SceneType toScene;

	private void Awake()
	{
		_sprite = GetComponent<Sprite>();
		TouchableObject to = GetComponent<TouchableObject>();
		to.SetDownEvent(() =>
		{
			_sprite.meshWrapper.Color = new Color(0.9f, 0.9f, 0.9f, 1.0f);
		});
		to.SetUpEvent(() =>
		{
			_sprite.meshWrapper.Color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
		});
		to.SetClickEvent(w => 
		{
			// A press that moved more than 10 units between down and up, such as a scroll, counts
			// as a drag and is ignored.
			if(Vector2.Distance(w.downPosition, w.position) > 10)
			{
				return;
			}
			SoundManager.GetInstance().Play("back", 1.0f);
			GameGlobal.SetTimeScale(true);
			LoadingView.LoadLevelAsync(toScene);
			if(toScene == SceneType.Home)
				LoadingView.ClearPageStack();
		});
	}
}
