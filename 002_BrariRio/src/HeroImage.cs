/*
 * Sets the player portrait once at wake. It uses the Facebook picture when logged in with Facebook
 * and one was fetched. Otherwise it uses the default image picked by
 * UserInformation.defaultImageIndex, which must be a valid index into images.
 */
using UnityEngine;

public class HeroImage : MonoBehaviour {
	public TextureRegion[] images = new TextureRegion[4];
	Sprite _image;
	Sprite image{
		get{
			if(_image == null){
				_image = GetComponent<Sprite>();
			}
			return _image;
		}
	}

	void Awake(){
	    if(NetWorkData.facebookLogin == 1 && NetWorkData.FBImage != null)
		{
			TextureRegion temp = new TextureRegion();
			temp.Init(NetWorkData.FBImage,ShaderAssetManager.GetShader("UnlitTransparentVertexColor"));
			image.SetImageRegion(temp);
			image.transform.localScale =new Vector3(0.55f,0.55f,1f);
		}	
		else
		{
			image.transform.localScale = new Vector3(0.5f,0.5f,1f);
			image.SetImageRegion(images[UserInformation.defaultImageIndex]);
		}
	}
}
