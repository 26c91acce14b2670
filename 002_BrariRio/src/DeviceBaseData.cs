/*
 * Holds the fixed settings of one placeable device type: unlock level, per-property value tables,
 * attack and attraction ranges, grid footprint, upgrade prices and coin output. The constructor
 * stores the passed tables and lists as given and converts the production interval;
 * GetProduceCoins scales the base output by device level and pays nothing during early tutorial
 * steps.
 */
using UnityEngine;
using System.Collections.Generic;

public class DeviceBaseData {
    /// <summary>
    /// 武器类别
    /// </summary>
    public DevicesType id;
    public int unlockedLevel = 1;
    /// <summary>
    /// Each property maps to an array of values.
    /// </summary>
    public Dictionary<DeviceProperty, float[]> proData = new Dictionary<DeviceProperty, float[]>();

    public int produceTime = 1;
    public int _produceCoins = 1000;
    public Vector2 bottomOffset;
    public float attackRegion;
    public float attractionRadius;
    public CampType campType;
    public int sizeI = 2;
    public int sizeJ = 2;
    public DefenceType defenceType;

    public List<int> upgradePowerPrice = new List<int>();

    public DeviceBaseData(DevicesType id, int unlockLevel, Dictionary<DeviceProperty, float[]> proData,
        float attractionRange, float attackRange, int produceTime, int produceCoins, List<int> upgradePowerPrice) {
        this.id = id;
        this.unlockedLevel = unlockLevel;
        this.proData = proData;
        this.attractionRadius = attractionRange;
        this.attackRegion = attackRange;
        // The argument is multiplied by 60, so a produceTime of 2 is stored as 120.
        this.produceTime = produceTime * 60;
        this._produceCoins = produceCoins;
        this.upgradePowerPrice = upgradePowerPrice;
        // Only Scorpion gets a camp here; every other id keeps the enum's default campType.
        if (id == DevicesType.Scorpion) {
            campType = CampType.Neutral;
        }
    }

    public string deviceName {
        get {
            string deviceName = NameSettingData.GetDeviceData(id).deviceName;
            return deviceName;
        }
    }

    public TextureRegion image {
        get {
            return DeviceDataSettings.GetDeviceImage((int)id);
        }
    }

    //获取生产量
    public int GetProduceCoins(int level) {
        // Tutorial steps up to and including 6 produce zero coins.
        if (TutorialsControler.GetCurrentStep() <= 6) {
            return 0;
        }
        // Worked example: a base of 1000 at level 2 gives 1000 * 1.5 * 3 = 4500, and the int cast
        // truncates any fraction.
        return (int)(_produceCoins * 1.5f * (1 + level));
    }
}
