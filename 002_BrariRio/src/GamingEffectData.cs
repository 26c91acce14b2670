/// <summary>
/// Battle-wide multipliers on gun damage, fire rate and ammo cost; skills change them for a while.
/// </summary>
public class GamingEffectData
{
	public static float damagePercent = 1;
	public static float fireRatePercent = 1;
	public static float ammoCostPercent = 1;

	public static void Reset()
	{
		damagePercent = 1;
		fireRatePercent = 1;
		ammoCostPercent = 1;
	}
}
