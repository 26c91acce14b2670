/*
 * Commodity kinds use four-digit codes from 9001 to 9005, while cost types run from 1 to 3.
 */
namespace com.lantevan.shop
{
    public enum CommodityType
    {
        Coin = 9001,
        Diamond = 9002,
        Gun = 9003,
        Props = 9004,
        WarPoint = 9005,
    }

    public enum CostType
    {
        Coin = 1,
        Diamond = 2,
        Money = 3,
    }
}
