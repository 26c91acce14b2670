/// <summary>
/// Fixed places of the battle grid: where zombies end up at the wall, and the spawn spots.
/// </summary>
public class MapTool {
	/// <summary>
	/// Cells (row, column) by the wall at the bottom of the map: 0 and 8 beside its two ends, 1 to
	/// 7 along its front, one row higher.
	/// </summary>
	public static readonly int[,] WALL_POINT_GRID = {
		{1, 11},
		{2, 12}, {2, 13}, {2, 14}, {2, 15}, {2, 16}, {2, 17}, {2, 18},
		{1, 19},
	};

	/// <summary>
	/// One spot per row of spotsInfo: direction, type, x offset, y offset, row, column (as
	/// ZombieSystemManager fills it).
	/// </summary>
	public static GameMap InitGameMap(MapData map, int[,] spotsInfo) {
		GameMap gameMap = new GameMap();
		gameMap.spots = new ZombieSpotInfo[spotsInfo.GetLength(0)];
		for (int i = 0; i < gameMap.spots.Length; i++) {
			ZombieSpotInfo spot = new ZombieSpotInfo();
			spot.zombieDirection = (ZombieDirection)spotsInfo[i, 0];
			spot.type = spotsInfo[i, 1];
			spot.offSetX = spotsInfo[i, 2];
			spot.offSetY = spotsInfo[i, 3];
			spot.rowNum = spotsInfo[i, 4];
			spot.colNum = spotsInfo[i, 5];
			spot.index = i;
			gameMap.spots[i] = spot;
		}
		return gameMap;
	}
}
