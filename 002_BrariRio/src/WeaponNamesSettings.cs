/*
 * Sets the weapon screen's main, sub, equip and equipped labels from the localized text settings
 * once, in Awake.
 */
using UnityEngine;

public class WeaponNamesSettings : MonoBehaviour
{
	public NativeTextSprite mainText;
	public NativeTextSprite subText;
	public NativeTextSprite equipText;
	public NativeTextSprite euipedText;

	private void Awake()
	{
		mainText.text=StaticData.textSettings.MAIN_TEXT;
		subText.text=StaticData.textSettings.SUB_TEXT;
		equipText.text=StaticData.textSettings.EQUIP_BUTTON;
		euipedText.text=StaticData.textSettings.EQUIPPED_TAG;
	}
}
