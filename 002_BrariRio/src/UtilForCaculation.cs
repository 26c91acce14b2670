/*
 * Collects geometry and formatting helpers. These are axis-aligned overlap tests for sprites, a
 * distance in the x-y plane, and thousands separators for digit strings.
 */
using System;
using UnityEngine;

public class UtilForCaculation 
{

	public static bool isCollision(Sprite sprite1, Sprite sprite2)
	{
		// Each sprite's box is centred on its position and sized by its world-space bounds.
		float left1 = sprite1.Position.x - sprite1.rectangle.LossyBounds.width / 2;
		float right1 =  sprite1.Position.x + sprite1.rectangle.LossyBounds.width / 2;
		float bottom1 =  sprite1.Position.y - sprite1.rectangle.LossyBounds.height / 2;
		float top1 = sprite1.Position.y + sprite1.rectangle.LossyBounds.height / 2;
		float left2 = sprite2.Position.x - sprite2.rectangle.LossyBounds.width / 2;
		float right2 =  sprite2.Position.x +  sprite2.rectangle.LossyBounds.width / 2;
		float bottom2 =  sprite2.Position.y - sprite2.rectangle.LossyBounds.height / 2;
		float top2 = sprite2.Position.y +  sprite2.rectangle.LossyBounds.height / 2;
		
		return isCollision(left1,bottom1,right1,top1,left2,bottom2,right2,top2);	
	}
	
	public static bool isCollision(float left1 ,float bottom1, float right1, float top1, float left2, float bottom2, float right2, float top2)
	{
		// The comparisons are strict, so boxes whose edges only touch still count as colliding.
		if (left1 > right2 || top1 < bottom2 || right1 < left2 || bottom1 > top2)
		 {
		 return false ; 
		 }	
		return true;
	}

	/// <summary>
	/// The z coordinates are ignored, so objects at different depths are measured as if on one
	/// plane.
	/// </summary>
	public static float DistanceBetween(Vector3 position1,Vector3 position2)
	{
		float position1X = position1.x;
		float position1Y = position1.y;
		float position2X = position2.x;
		float position2Y = position2.y;
		
		float xdistant = Math.Abs(position1X - position2X);
		float ydistant = Math.Abs(position1Y - position2Y);
		return Mathf.Sqrt(xdistant * xdistant + ydistant * ydistant);
		
	}
	
	/// <summary>
	///  ',' interval every 3 bit to format string;
	/// </summary> 
    public static string GetNumberString(string s)
    {
        string numberStr = s;
        int length = s.Length;
        // result is the number of commas needed. An exact multiple of three needs one fewer, and
        // its first group is then three digits long.
        int result = s.Length / 3;
        int mod = s.Length % 3;
        if (mod == 0)
        {
            result--;
            mod = 3;
        }
        for (int i = 0; i < result; i++)
        {
            // The + i skips the commas already inserted. For "1234567", commas go at index 1 and
            // then 5, giving "1,234,567". "123456" gives "123,456", and an empty string comes back
            // unchanged.
            numberStr = numberStr.Insert(mod + 3 * i + i, ",");
        }

        return numberStr;
    }
}
