/// <summary>
/// The starter packs are shop packages 0..2, offered one after another until all are bought.
/// </summary>
public class StarterPack
{
	private const int COUNT = 3;

	/// <summary>
	/// The first starter pack not bought yet, or -1 when all are bought.
	/// </summary>
	public static int GetCurrentPackageIndex()
	{
		for (int i = 0; i < COUNT && i < PlayerPrefControler.buyPackage.Count; i++)
		{
			if (PlayerPrefControler.buyPackage[i] == 0)
			{
				return i;
			}
		}
		return -1;
	}
}
