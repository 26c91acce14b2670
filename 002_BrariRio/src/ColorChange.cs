/*
 * Helpers that replace only the alpha of a text or mesh colour and keep its red, green and blue
 * values.
 */
using UnityEngine;

public class ColorChange
{
	public static void ChangeTextAlpha(TextMeshWrapper textMeshWrapper, float alpha)
	{
		Color c = textMeshWrapper.Color;
		textMeshWrapper.Color = new Color(c.r, c.g, c.b, alpha);
	}
	
	public static void ChangeSpriteAlpha(RectMesh rectMesh, float alpha)
	{
		Color c = rectMesh.Color;
		rectMesh.Color = new Color(c.r, c.g, c.b, alpha);
	}
}
