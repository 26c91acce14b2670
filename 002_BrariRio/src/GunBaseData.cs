/*
 * Describes one purchasable gun. Region, slot position and category are decoded from the digits of
 * its id, and upgrade values and coin and gem costs are kept per property and level. The diamond
 * price and isDiscount both compare the global MissionData.unlockRegion with startDiscountRegion,
 * so the discount takes effect once the player unlocks that region.
 */
using UnityEngine;
using System.Collections.Generic;

public class GunBaseData {
    public int gunID;
    public GunCategory category;
    public string gunName;
    public int region;
    public int position = 1;
    public float ammoCost = 2;
    public float offset = 2;
    public float upgradeAddRate = 0.2f;

    public float qualityAddRate = 0.5f;
    public Dictionary<GunProperty, float[]> upgradePropertyValue;
    public Dictionary<GunProperty, int[]> upgradeCoinsCost;
    public Dictionary<GunProperty, int[]> upgradeGemsCost;
    public GunCostType costType;

    private int _priceCoins;
    public int _priceDiamonds;

    public int discount;//打折
    public int startDiscountRegion;//开启打折的关卡

    public GunBaseData(int id, string gunName, float ammoCost, float offset, Dictionary<GunProperty, float[]> upgradePropertyValue,
        Dictionary<GunProperty, int[]> upgradeCoinsCost, Dictionary<GunProperty, int[]> upgradeGemsCost,
        GunCostType costType, int priceCoins, int priceDiamonds, int disCount, int startDiscountRegion) {
        this.gunID = id;
        this.gunName = gunName;
        this.ammoCost = ammoCost;
        this.offset = offset;
        // Digit layout of id: id 121305 gives region 121305 / 10000 = 12, position 1305 / 1000 = 1
        // and category 305 / 100 = 3.
        this.region = id / 10000;
        this.position = id % 10000 / 1000;
        this.category = (GunCategory)(id % 1000 / 100);
        this.upgradePropertyValue = upgradePropertyValue;
        this.upgradeCoinsCost = upgradeCoinsCost;
        this.upgradeGemsCost = upgradeGemsCost;
        this.costType = costType;

        this._priceCoins = priceCoins;
        this._priceDiamonds = priceDiamonds;
        this.discount = disCount;
        // A start region of 0 becomes 100, so the discount begins only when unlockRegion reaches
        // 100.
        if (startDiscountRegion == 0) {
            startDiscountRegion = 100;
        }
        this.startDiscountRegion = startDiscountRegion;
    }

    public string regionText {
        get {
            // Flame guns outside region 10 show a range, so region 12 reads "3-4". Other guns show
            // region - 9, for example "3".
            if (category == GunCategory.Flame_Gun && region != 10) {
                return (region - 9) + "-" + (region - 8);
            } else {
                return (region - 9) + "";
            }
        }
    }

    public int priceCoins {
        get {
            return _priceCoins;
        }
    }

    public int priceDiamonds {
        get {
            if (MissionData.unlockRegion >= startDiscountRegion) {//开始打折了
                // discount is a percentage of the full price: 500 diamonds at 80 gives 400,
                // truncated toward zero.
                return (int)(_priceDiamonds * discount / 100f);
            }
            return _priceDiamonds;
        }
    }

    public bool isDiscount {
        get {
            return MissionData.unlockRegion >= startDiscountRegion;
        }
    }

    public float GetProValue(GunProperty pro, int[] levels) {
        // The property's enum value indexes levels, and that level indexes the value array.
        return upgradePropertyValue[pro][levels[(int)pro]];
    }
}
