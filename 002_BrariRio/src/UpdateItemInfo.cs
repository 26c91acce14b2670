using UnityEngine;
using System.Collections;

/// <summary>
/// Stat panel of one gun upgrade row: the stat's name, its current value, the next level's gain
/// and one star per level.
/// </summary>
public class UpdateItemInfo : MonoBehaviour
{
	public NativeTextSprite nameText;
	public NativeTextSprite currentValue;
	public NativeTextSprite addValue;
	public GameObject[] stars;

	private GunProperty _property;

	public GunProperty propertyName
	{
		get
		{
			return _property;
		}
		set
		{
			_property = value;
			nameText.text = StaticData.textSettings.GUN_PRO_ARRAY[(int)value];
		}
	}

	public IEnumerator RefreshInfo(float current, float add, int level)
	{
		for (int i = 0; i < stars.Length; i++)
		{
			stars[i].SetActive(i < level);
		}
		addValue.text = add > 0 ? "+" + ValueText(add) : string.Empty;

		// Stops an earlier count so two do not write the label at once.
		StopAllCoroutines();
		yield return StartCoroutine(AnimationForCoroutine.NumberChangeAnimation(currentValue, current, 0.3f, v =>
		{
			currentValue.text = ValueText(v);
		}));
		currentValue.text = ValueText(current);
	}

	/// <summary>
	/// Level is the new one, so the star just earned is stars[level - 1].
	/// </summary>
	public IEnumerator ShowUpgradeAnimation(int level)
	{
		if (level > 0 && level <= stars.Length)
		{
			yield return StartCoroutine(AnimationForCoroutine.StarFlashIn(stars[level - 1], 6, 0.4f));
		}
	}

	// Values of 10 and up show as whole numbers, smaller ones with two decimals.
	private static string ValueText(float value)
	{
		return value >= 10 ? ((int)value).ToString() : value.ToString("0.00");
	}
}
