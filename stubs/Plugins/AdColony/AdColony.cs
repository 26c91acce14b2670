// Stand-in for the AdColony Unity plug-in: it needs the phone, so no video is ever available, shown or rewarded.
public static class AdColony
{
	public delegate void V4VCResultDelegate(bool success, string name, int amount);

	public static V4VCResultDelegate OnV4VCResult;

	public static void Configure(string appVersion, string appId, params string[] zoneIds) { }

	public static bool IsV4VCAvailable(string zoneId) { return false; }

	public static void ShowV4VC(bool popup, string zoneId) { }
}
