/*
 * Shows a tab's selected state by switching its sprite's shader: plain unlit transparent when
 * selected, greyscale when not.
 */
using UnityEngine;
[RequireComponent(typeof(Sprite),typeof(TouchableObject))]
public class TabButton : BaseMonoBehaviour {
	public TextureRegion unselectedTex;
	public TextureRegion selectedTex;

	public void SetState(bool selected){
		if(selected){
			ShaderAssetManager.ChangeSpriteShader(sprite,"UnlitTransparentVertexColor");
		}
		else{
			ShaderAssetManager.ChangeSpriteShader(sprite,"GreyScale");
		}
	}
}
