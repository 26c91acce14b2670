/*
 * Shows a user window and sets the photo sprite: the window prefab is instantiated once and reused
 * on later calls, and ChangePhoto shows NetWorkData.FBImage when it is set.
 */
using UnityEngine;

public class UserInfoControl : MonoBehaviour {
	Sprite _photo;
	Sprite photo{
		get{
			if (_photo == null) {
				_photo = GetComponent<Sprite> ();
			}
			return _photo;
		}
	}
	public GameObject PrefabUserWindow;
	GameObject _bindWindow;
	TouchableObject _touchObject;
	int count;

	#region MonoBehaviour

	void Awake(){

	}
	void OnDestroy(){
	}
	#endregion

	void ShowBindWindow(){
		if (_bindWindow == null) {
			_bindWindow = (GameObject)Instantiate (PrefabUserWindow);
		}
		_bindWindow.GetComponent<UserInfoWindowControl> ().Show ();
	}

	void HideBindWindow(){
	}

	TextureRegion _fbRegion;

	/// <summary>
	/// Changes the photo.
	/// </summary>
	void ChangePhoto(){
		if (NetWorkData.FBImage != null) {
			// The region is built on the first call that has an image and is reused afterwards.
			if (_fbRegion == null) {
				_fbRegion = new TextureRegion ();
				_fbRegion.Init (NetWorkData.FBImage, ShaderAssetManager.GetShader ("UnlitTransparentVertexColor"));
			}
			photo.SetImageRegion (_fbRegion);
			photo.transform.localScale = new Vector3 (0.55f, 0.55f, 1);
		}
	}
}
