using System.Collections.Generic;

/// <summary>
/// One mission's settings, read by GamingLevelData from its table.
/// </summary>
public class LevelBaseData
{
    public int wpCost;
    public int reward;
    public int exp;
    public int energyMax;
    /// <summary>
    /// Id of the gun the mission asks for, and that gun's property levels in GunProperty order.
    /// </summary>
    public int gunType;
    public int[] gunLevel;
    /// <summary>
    /// 0 outside combo missions.
    /// </summary>
    public int needCombo;
    /// <summary>
    /// 1-based index of the zombie shown on the key mission icon.
    /// </summary>
    public int zombieIndex;
    public int mapIndex;
    public List<int> decorations;
}
