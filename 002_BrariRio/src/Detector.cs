using UnityEngine;

[RequireComponent(typeof(Obstacle))]
public class Detector : BaseMonoBehaviour {
	public GameObject flashLight;
	public GameObject body_up;
	public GameObject area_light;
	
	private Obstacle _obs;
	private float _t;
	private int _flag;
	private RectMesh _mesh;
	void Awake() {
		_obs = GetComponent<Obstacle>();
		_t = Time.time;
		_flag = 1;
		area_light.SetActive(true);
		_mesh = area_light.GetComponent<RectMesh>();
		_mesh.Color = new Color(1, 1, 1, 0);
	}

	public void LightFlashing() {
		if (Time.time - _t > 0.7f) {
			flashLight.SetActive(!flashLight.activeSelf);
			_t = Time.time;
		}
		// Alpha rises while the light is on and falls while it is off; nothing clamps it.
		_mesh.Color += new Color(0,0,0,1.4f * _flag * Time.deltaTime);

		if (flashLight.activeSelf)
			_flag = 1;
		else
			_flag = -1;
		// The body moves 15 units a second (half a unit a frame at 30 frames a second), up while lit
		// and down while dark.
		body_up.transform.Translate(new Vector3(0, _flag * 15f * Time.deltaTime, 0));
	}
	void Update() {
		LightFlashing();
	}
}
