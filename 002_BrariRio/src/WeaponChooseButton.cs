using UnityEngine;
using System;

/// <summary>
/// Tab button for the main or the secondary weapon; a click is handed to delegateClick.
/// </summary>
[RequireComponent(typeof(Sprite), typeof(TouchableObject))]
public class WeaponChooseButton : BaseMonoBehaviour
{
	public Action delegateClick;

	/// <summary>Unselected and selected images of each tab.</summary>
	public TextureRegion[] mainTextures = new TextureRegion[2];
	public TextureRegion[] subTextures = new TextureRegion[2];

	private TextureRegion[] _textures;

	void Awake()
	{
		touchableObject.SetClickEvent((TouchWrapper w) =>
		{
			SoundManager.GetInstance().Play("button", 1.0f);
			if (delegateClick != null)
			{
				delegateClick();
			}
		});
	}

	public void Init(bool isMain, bool isSelect)
	{
		_textures = isMain ? mainTextures : subTextures;
		SetSelect(isSelect);
	}

	public void SetSelect(bool isSelect)
	{
		sprite.SetImageRegion(_textures[isSelect ? 1 : 0]);
	}
}
