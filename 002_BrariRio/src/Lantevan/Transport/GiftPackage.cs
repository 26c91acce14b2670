namespace Lantevan.Transport
{
    /// <summary>
    /// A redeemed gift: type 1 is coins, any other type diamonds.
    /// </summary>
    public class GiftPackage
    {
        public int type;
        public int count;
    }
}
