/*
 * Static helpers that build UI texture paths from an id or index and load the TextureRegion from
 * the common UI assets.
 */
using UnityEngine;

public class CommonTextureManager
{
	public static TextureRegion GetBulletImage(int id)
	{
		return TextureAssetManager.Load(TextureType.UICommon, "commonUI/GunBullet/Gun_Bullet_Regions/bullet_" + id, typeof(TextureRegion)) as TextureRegion;
	}
	
	/// <summary>
	/// Only Coin and Diamond map to images; any other type yields null and logs an error.
	/// </summary>
	public static TextureRegion GetGoodsImage(com.lantevan.shop.CommodityType type, int index)
	{
		TextureRegion result = null;
		switch (type)
		{
			case com.lantevan.shop.CommodityType.Coin:
				result = GetCoinImage(index);
				break;
			case com.lantevan.shop.CommodityType.Diamond:
				result = GetDiamondImage(index);
				break;
			default:
				break;
		}
		if(result == null)
		{
			Debug.LogError("texture null:" + type + index);
		}
		return result;
	}
	
	/// <summary>
	/// Clamps the index to 0..5 and adds one, so file numbers run 1..6: index 3 loads coins_4, 9
	/// loads coins_6, -2 loads coins_1.
	/// </summary>
	public static TextureRegion GetCoinImage(int index)
	{
		if(index > 5)
		{
			index = 5;
		}
		else if(index < 0)
		{
			index = 0;
		}
		index ++;
		return TextureAssetManager.Load(TextureType.UICommon, "commonUI/GemsUI/GemsUI_Regions/coins_" + index, typeof(TextureRegion)) as TextureRegion;
	}
	
	public static TextureRegion GetDiamondImage(int index)
	{
		if(index > 5)
		{
			index = 5;
		}
		else if(index < 0)
		{
			index = 0;
		}
		index ++;
		return TextureAssetManager.Load(TextureType.UICommon, "commonUI/GemsUI/GemsUI_Regions/diamond_" + index, typeof(TextureRegion)) as TextureRegion;
	}
	
	/// <summary>
	/// Index 1 picks the 50 discount image; every other index picks 30.
	/// </summary>
	public static TextureRegion GetDisCountImage(int index)
	{
		
		int result = 30;
		if(index == 1)
		{
			result = 50;
		}
		else
		{
			result = 30;
		}
		
		return TextureAssetManager.Load(TextureType.UICommon,"commonUI/GemsUI/GemsUI_Regions/gems_discount_" + result,typeof(TextureRegion)) as TextureRegion;
	}
}
