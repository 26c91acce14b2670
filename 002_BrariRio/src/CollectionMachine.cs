/*
 * Shows the icon again every coolingTime seconds; that time is read once from the Obstacle in
 * Awake and replaces the 0.1 default. The icon's click handler switches on type.
 */
using UnityEngine;

[RequireComponent(typeof(Obstacle))]
public class CollectionMachine : BaseMonoBehaviour {
	public enum ResourceType
	{
		Oil,
		b,
		c
	}

	public ResourceType type;
	public TouchableObject icon;
	private float _lastTime;
	private Obstacle _obs;
	private float _coolingTime = 0.1f;

	void Awake() {
		_lastTime = Time.time;
		_obs = GetComponent<Obstacle>();
		_coolingTime = _obs.coolingTime;
		icon.SetClickEvent(() => {
			switch (type)
			{
			case ResourceType.Oil:
				break;
			default:
				break;
			}
		});
	}

	void Update() {
		if (Time.time - _lastTime > _coolingTime) {
			_lastTime = Time.time;
			icon.gameObject.SetActive(true);
		}
	}
}
