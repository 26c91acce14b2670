/// <summary>
/// Data for one spawn spot: a type constant, a direction, two offsets, and a row, column and index.
/// </summary>
public class ZombieSpotInfo
{
    public const int TYPE_UP = 0;
    public const int TYPE_WALK = 1;

    public int type;
    public ZombieDirection zombieDirection;
    public float offSetX;
    public float offSetY;
    public int rowNum;
    public int colNum;
    public int index;

}
