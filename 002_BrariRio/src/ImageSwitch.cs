/*
 * Sets the avatar sprite either from the icons list by index or from a given texture region, and
 * remembers which region is shown and whether it came from Facebook.
 */
using UnityEngine;
using System.Collections.Generic;
using com.lantevan.Friend;


public class ImageSwitch : MonoBehaviour 
{
	public List<TextureRegion> icons;
	private TextureRegion _imageTextureRegion;
	private bool _isFacebookImage;

	private Sprite _sprite;
	private Sprite sprite
	{
		get
		{
			if(_sprite == null)
			{
				_sprite = GetComponent<Sprite>();
			}
			return _sprite;
		}
	}
	
	public void SetImage(int imageIndex)
	{
		// imageIndex must be a valid index into icons.
		_imageTextureRegion = icons[imageIndex];
		sprite.SetImageRegion(icons[imageIndex]);
		_isFacebookImage = false;
	}
	
	public void SetFBImage(TextureRegion textureRegion)
	{
		_imageTextureRegion = textureRegion;
		sprite.SetImageRegion(textureRegion);
		_isFacebookImage = true;
	}
	
	
	public TextureRegion imageTextureRegion
	{
		get{return _imageTextureRegion;}
	}
	
	public bool isFacebookImage
	{
		get{return _isFacebookImage;}
		set{_isFacebookImage = value;}
	}
}
