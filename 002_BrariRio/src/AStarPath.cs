using System.Collections.Generic;

/// <summary>
/// A path of grid nodes from its start (node 0) to its end (node size - 1).
/// </summary>
public class AStarPath {
	private List<PathNode> _nodes;

	public AStarPath(List<PathNode> nodes) {
		_nodes = nodes;
	}

	public int size {
		get {
			return _nodes.Count;
		}
	}

	public PathNode GetNode(int index) {
		return _nodes[index];
	}
}
