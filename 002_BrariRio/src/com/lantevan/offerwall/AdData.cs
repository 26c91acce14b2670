/*
 * Offerwall and video provider codes, each numbered from 0.
 */
namespace com.lantevan.offerwall
{
    public enum OfferwallType
    {
        Tapjoy = 0,
        SponsePay = 1,
    }

    public enum VideoType
    {
        Adcoloy = 0,
        Vungle = 1,
    }
}
