using UnityEngine;
using System;

/// <summary>
/// One gun in the weapon lists: its image and name; a click is handed to delegateClick.
/// </summary>
[RequireComponent(typeof(TouchableObject))]
public class GunShowItem : BaseMonoBehaviour
{
	public Action delegateClick;

	public Sprite gunImage;
	public NativeTextSprite gunName;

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

	public void Init(GunType type, int index)
	{
		gunImage.SetImageRegion(GunDataSettings.GetGunBigImageByID((int)type));
		gunName.text = GunDataSettings.GetGunName(type);
	}

	/// <summary>
	/// Tints the gun image; the list dims every item but the chosen one.
	/// </summary>
	public void SetColor(Color c)
	{
		gunImage.meshWrapper.Color = c;
	}
}
