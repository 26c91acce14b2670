/// <summary>
/// The zombie spawn spots of a battle, by index.
/// </summary>
public class GameMap {
	public ZombieSpotInfo[] spots;
}
