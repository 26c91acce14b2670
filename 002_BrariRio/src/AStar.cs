using System.Collections.Generic;

/// <summary>
/// Shortest paths for zombies over the first rows by cols cells of a map, read live. A zombie
/// stands on its bottom-left cell and covers sizeX columns and sizeY rows from there; it steps
/// down, left or right (AStarComponent has no upward move).
/// </summary>
public class AStar {
	private MapData _map;
	private int _rows;
	private int _cols;

	public AStar(MapData map, int rows, int cols) {
		_map = map;
		_rows = rows;
		_cols = cols;
	}

	/// <summary>
	/// Zombies walk on empty cells and over traps.
	/// </summary>
	public static bool isWalkNode(CellStatus status) {
		return status == CellStatus.Empty || status == CellStatus.Trap;
	}

	/// <summary>
	/// Null when either end is blocked or the end cannot be reached.
	/// </summary>
	public AStarPath GetPathBetween(int startRow, int startCol, int endRow, int endCol, int sizeX, int sizeY) {
		if (!CanStand(startRow, startCol, sizeX, sizeY) || !CanStand(endRow, endCol, sizeX, sizeY)) {
			return null;
		}
		int start = startRow * _cols + startCol;
		int end = endRow * _cols + endCol;
		int[] cost = new int[_rows * _cols];
		int[] from = new int[_rows * _cols];
		bool[] closed = new bool[_rows * _cols];
		for (int n = 0; n < cost.Length; n++) {
			cost[n] = int.MaxValue;
		}
		cost[start] = 0;
		List<int> open = new List<int>();
		open.Add(start);
		while (open.Count > 0) {
			// Lowest cost plus distance left; on a tie the node walked furthest wins, so the path
			// keeps its heading instead of zigzagging.
			int best = 0;
			for (int k = 1; k < open.Count; k++) {
				int fk = cost[open[k]] + Distance(open[k], end);
				int fb = cost[open[best]] + Distance(open[best], end);
				if (fk < fb || (fk == fb && cost[open[k]] > cost[open[best]])) {
					best = k;
				}
			}
			int current = open[best];
			open.RemoveAt(best);
			if (current == end) {
				return BuildPath(from, start, end);
			}
			if (closed[current]) {
				continue;
			}
			closed[current] = true;
			int row = current / _cols;
			int col = current % _cols;
			TryStep(current, row, col - 1, sizeX, sizeY, cost, from, closed, open);
			TryStep(current, row, col + 1, sizeX, sizeY, cost, from, closed, open);
			TryStep(current, row - 1, col, sizeX, sizeY, cost, from, closed, open);
		}
		return null;
	}

	private void TryStep(int current, int row, int col, int sizeX, int sizeY, int[] cost, int[] from, bool[] closed, List<int> open) {
		if (!CanStand(row, col, sizeX, sizeY)) {
			return;
		}
		int next = row * _cols + col;
		if (closed[next] || cost[current] + 1 >= cost[next]) {
			return;
		}
		cost[next] = cost[current] + 1;
		from[next] = current;
		open.Add(next);
	}

	/// <summary>
	/// The node must be on the grid; the parts of the footprint that are on it must be walkable.
	/// </summary>
	private bool CanStand(int row, int col, int sizeX, int sizeY) {
		if (row < 0 || col < 0 || row >= _rows || col >= _cols) {
			return false;
		}
		for (int i = row; i < row + sizeY && i < _rows; i++) {
			for (int j = col; j < col + sizeX && j < _cols; j++) {
				if (!isWalkNode(_map.cells[i, j])) {
					return false;
				}
			}
		}
		return true;
	}

	private int Distance(int node, int end) {
		return System.Math.Abs(node / _cols - end / _cols) + System.Math.Abs(node % _cols - end % _cols);
	}

	private AStarPath BuildPath(int[] from, int start, int end) {
		List<PathNode> nodes = new List<PathNode>();
		for (int n = end; n != start; n = from[n]) {
			nodes.Add(PathNode.GetPathNode(n / _cols, n % _cols));
		}
		nodes.Add(PathNode.GetPathNode(start / _cols, start % _cols));
		nodes.Reverse();
		return new AStarPath(nodes);
	}
}
