/*
 * Toggles the child named Light: each enable shows it only if UserInformation.gunList has this
 * gun's type as a key, and SetVisible can override that.
 */
using UnityEngine;

public class CurrentSelectGun : MonoBehaviour {
	public GunType type;
	Transform _light;
	void Awake () {
		_light = transform.Find ("Light");
	}

	void OnEnable(){
		if (_light != null) {
			if (UserInformation.gunList.ContainsKey((int)type))
				_light.gameObject.SetActive (true);
			else
				_light.gameObject.SetActive (false);
		}
	}


	public void SetVisible(bool isVisible){
		if (_light != null) {
			_light.gameObject.SetActive (isVisible);
		}
	}
}
