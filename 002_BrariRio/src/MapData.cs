using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The battle grid: the status of each cell (row i from the bottom, column j from the left), the
/// obstacles standing on it, and the conversion between world points and cells.
/// </summary>
public class MapData {
	private static MapData _instance;

	/// <summary>
	/// Cell width and height in world units; the height follows the vertical scale.
	/// </summary>
	public static Vector2 size = new Vector2(28, 32);
	/// <summary>
	/// World height over design height, so the map spans -240 * scale to 240 * scale.
	/// </summary>
	public static float scale = 1;

	public CellStatus[,] cells;
	private List<Obstacle> _obstacles = new List<Obstacle>();

	public static MapData instance {
		get {
			if (_instance == null) {
				_instance = new MapData();
			}
			return _instance;
		}
		set {
			_instance = value;
		}
	}

	/// <summary>
	/// Takes the level's cells and tile size; obstacles are added afterwards through AddObstacle.
	/// </summary>
	public MapData InitialData(ZombieEvilMapEditor editor, float heightScale) {
		scale = heightScale;
		size = new Vector2(editor.tileWidth, editor.tileHeight * heightScale);
		cells = new CellStatus[editor.cells.Length, editor.cells[0].Length];
		for (int i = 0; i < editor.cells.Length; i++) {
			for (int j = 0; j < editor.cells[i].Length; j++) {
				cells[i, j] = (CellStatus)editor.cells[i][j];
			}
		}
		_obstacles.Clear();
		return this;
	}

	/// <summary>
	/// Row in x and column in y of the cell holding p.
	/// </summary>
	public static Vector2 XYToIJ(Vector2 p) {
		// The small bias keeps a cell corner from IJToXY in its own cell despite rounding.
		float i = Mathf.Floor((p.y + 240 * scale) / size.y + 0.001f);
		float j = Mathf.Floor((p.x + 427) / size.x + 0.001f);
		return new Vector2(i, j);
	}

	/// <summary>
	/// The bottom-left corner of cell (i, j).
	/// </summary>
	public static Vector2 IJToXY(int i, int j) {
		return new Vector2(j * size.x - 427, i * size.y - 240 * scale);
	}

	/// <summary>
	/// Cells off the grid are Empty.
	/// </summary>
	public CellStatus GetCellStatus(int i, int j) {
		if (i < 0 || j < 0 || i >= cells.GetLength(0) || j >= cells.GetLength(1)) {
			return CellStatus.Empty;
		}
		return cells[i, j];
	}

	/// <summary>
	/// Sets the obstacle's bottom-left cell from its position (its footprint is centred on
	/// Position + bottomOffset, as ObstacleCreater places it) and marks the footprint.
	/// </summary>
	public void AddObstacle(Obstacle obstacle, CellStatus status) {
		Vector2 ij = XYToIJ(obstacle.Position + obstacle.bottomOffset);
		obstacle.i = (int)ij.x - obstacle.sizeI / 2;
		obstacle.j = (int)ij.y - obstacle.sizeJ / 2;
		SetCells(obstacle, status);
		if (!_obstacles.Contains(obstacle)) {
			_obstacles.Add(obstacle);
		}
	}

	/// <summary>
	/// Frees the footprint; an obstacle no longer on the map is left alone.
	/// </summary>
	public void DestoryObstacle(Obstacle obstacle) {
		if (_obstacles.Remove(obstacle)) {
			SetCells(obstacle, CellStatus.Empty);
		}
	}

	private void SetCells(Obstacle obstacle, CellStatus status) {
		for (int i = obstacle.i; i < obstacle.i + obstacle.sizeI; i++) {
			for (int j = obstacle.j; j < obstacle.j + obstacle.sizeJ; j++) {
				if (i >= 0 && j >= 0 && i < cells.GetLength(0) && j < cells.GetLength(1)) {
					cells[i, j] = status;
				}
			}
		}
	}

	public List<Obstacle> obstacles {
		get {
			return _obstacles;
		}
	}

	public List<Obstacle> GetObstacles() {
		return _obstacles;
	}
}
