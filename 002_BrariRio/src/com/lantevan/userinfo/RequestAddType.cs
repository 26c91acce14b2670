/*
 * Codes numbered 1 to 5 for coins, diamonds, guns and two material kinds.
 */
namespace com.lantevan.userinfo
{
    public enum RequestAddType
    {
        Coin = 1,
        Diamond = 2,
        Gun = 3,
        Material = 4,
        KeyMaterial = 5,
    }
}
