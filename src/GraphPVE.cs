// The game's own GraphPVE: the graph the PVE bots' searches walk.

/// <summary>
/// The same cells and links as Graph, over the 17x11 map of a PVE match.
/// </summary>
public class GraphPVE : Graph
{
	public GraphPVE(NodeMap[] map, int rows, int columns) : base(map, rows, columns)
	{
	}
}
