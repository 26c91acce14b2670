namespace Lantevan.Transport
{
    /// <summary>
    /// A gift code to redeem for the game named by packageName.
    /// </summary>
    public class GiftRemote
    {
        public string packageName;
        public string deviceId;
        public string code;

        public static GiftRemote Create(string packageName, string deviceId, string code)
        {
            GiftRemote remote = new GiftRemote();
            remote.packageName = packageName;
            remote.deviceId = deviceId;
            remote.code = code;
            return remote;
        }
    }
}
