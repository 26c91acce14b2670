/// <summary>
/// Which way a RectMesh gradient runs: HORIZONTAL from left to right, VERTICAL from bottom to top.
/// </summary>
public enum GradientDirection
{
	HORIZONTAL = 0,
	Horizontal = HORIZONTAL,
	VERTICAL = 1,
}
