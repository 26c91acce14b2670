/*
 * Sets the seven home button labels from the text settings once, in Awake. Each label goes through
 * ToUpperInvariant, so the upper-case result does not change with the device's culture.
 */
using UnityEngine;

public class HomeNamesSettings : MonoBehaviour
{
	public NativeTextSprite shopText;
	public NativeTextSprite ordnanceText;
	public NativeTextSprite bonusText;
	public NativeTextSprite dailyTasksText;
	public NativeTextSprite labText;
	public NativeTextSprite gemsText;
	public NativeTextSprite missionBtText;

	private void Awake()
	{
		shopText.text=StaticData.textSettings.SHOP.ToUpperInvariant();
		ordnanceText.text=StaticData.textSettings.ORDNANCE.ToUpperInvariant();
		bonusText.text=StaticData.textSettings.TITLE_LOGIN_BONUS.ToUpperInvariant();
		dailyTasksText.text=StaticData.textSettings.TITLE_TASK.ToUpperInvariant();
		labText.text=StaticData.textSettings.LABORATORY.ToUpperInvariant();
		gemsText.text=StaticData.textSettings.GEMS.ToUpperInvariant();
		missionBtText.text=StaticData.textSettings.MISSION.ToUpperInvariant();
	}
}
