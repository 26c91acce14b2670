using UnityEngine;

/// <summary>
/// The device list of the placement phase: a selector for each unlocked device, and the start
/// button that ends placement and begins the battle.
/// </summary>
public class ButtonOnShowDevices : BaseMonoBehaviour {
	/// <summary>
	/// Device prefabs; a placed device is cloned from its prefab.
	/// </summary>
	public Obstacle[] devices;
	public GameObject selectorPrefab;
	public UILandscapeList list;
	public ObstacleWraper obstacleWraper;
	public TouchableObject startButton;

	void Start() {
		for (int i = 0; i < devices.Length; i++) {
			Obstacle device = devices[i];
			if (!UserInformation.IsDeviceUnlock((int)device.deviceType)) {
				continue;
			}
			device.initialData((int)device.deviceType);
			ObstacleSelector selector = ((GameObject)Instantiate(selectorPrefab)).GetComponent<ObstacleSelector>();
			selector.transform.parent = list.container.transform;
			selector.obstacle = device;
			selector.obstacleWraper = obstacleWraper;
			selector.devicesWrapper = this;
			selector.initialEvent();
			list.container.AddItem(selector.gameObject);
		}

		startButton.SetClickEvent(() => {
			Hide();
			GamingUIControler.StartGame();
		});
	}

	public void Show() {
		gameObject.SetActive(true);
	}

	public void Hide() {
		gameObject.SetActive(false);
	}
}
