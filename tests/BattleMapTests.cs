using UnityEngine;
using Xunit;

namespace Tests
{
	/// <summary>The battle grid of a level and the zombies' shortest paths over it.</summary>
	public class BattleMapTests
	{
		[Fact]
		public void MapDataTakesTheLevelCellsAndObstaclesAndItsCellsAndPointsAgree()
		{
			Frames.NewScene();
			ZombieEvilMapEditor level = BattleTests.Level(0);
			level.cells[3][5] = (int)CellStatus.Building;
			MapData map = MapData.instance.InitialData(level, 1);
			Obstacle o = BattleTests.Obstacle(0, 0);
			map.AddObstacle(o, CellStatus.Friend);

			Assert.Equal(new[] { 19, 31 }, new[] { map.cells.GetLength(0), map.cells.GetLength(1) });
			Assert.Equal(CellStatus.Building, map.GetCellStatus(3, 5));
			// (0, 0) lies in cell (7, 15): the 2 by 2 footprint centred there starts at (6, 14).
			Assert.Equal(new[] { 6, 14 }, new[] { o.i, o.j });
			Assert.Equal(CellStatus.Friend, map.GetCellStatus(7, 15));
			Assert.Equal(CellStatus.Empty, map.GetCellStatus(8, 15));
			Assert.Equal(new Vector2(-427, -240), MapData.IJToXY(0, 0));
			foreach (int[] ij in new[] { new[] { 0, 0 }, new[] { 7, 15 }, new[] { 14, 30 } })
			{
				Vector2 corner = MapData.IJToXY(ij[0], ij[1]);
				Assert.Equal(new Vector2(ij[0], ij[1]), MapData.XYToIJ(corner));
				Assert.Equal(new Vector2(ij[0], ij[1]), MapData.XYToIJ(corner + new Vector2(27, 31)));
			}

			map.DestoryObstacle(o);
			Assert.Equal(CellStatus.Empty, map.GetCellStatus(7, 15));
		}

		[Fact]
		public void AStarGoesAroundAnObstacleByTheShortestWayAndFindsNoneToAWalledInCell()
		{
			Frames.NewScene();
			MapData map = MapData.instance.InitialData(BattleTests.Level(0), 1);
			for (int j = 4; j <= 6; j++)
				map.cells[6, j] = CellStatus.Building;
			AStar aStar = new AStar(map, 15, 31);

			AStarPath path = aStar.GetPathBetween(10, 5, 2, 5, 1, 1);
			// Eight rows down and two columns out and back: twelve steps.
			Assert.Equal(13, path.size);
			for (int n = 1; n < path.size; n++)
			{
				PathNode a = path.GetNode(n - 1), b = path.GetNode(n);
				Assert.Equal(1, System.Math.Abs(a.row - b.row) + System.Math.Abs(a.column - b.column));
				Assert.True(AStar.isWalkNode(map.cells[b.row, b.column]));
			}
			Assert.Equal(new[] { 2, 5 }, new[] { path.GetNode(12).row, path.GetNode(12).column });

			// Zombies never step up, so walls left, right and above shut the cell off.
			map.cells[2, 4] = map.cells[2, 6] = map.cells[3, 5] = CellStatus.Building;
			Assert.Null(aStar.GetPathBetween(10, 5, 2, 5, 1, 1));
		}
	}
}
