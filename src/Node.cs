// The game's own Node: one cell of a search graph.
using System.Collections.Generic;

/// <summary>
/// id is the cell index, value the cell's map code, cost the steps from the search start and previous the cell
/// it was reached from. adjacent holds the neighbours that can be walked onto.
/// </summary>
public class Node
{
	public int id;
	public int value;
	public int cost;
	public Node previous;
	public List<Node> adjacent = new List<Node>(4);

	/// <summary>
	/// Forgets what the last search wrote.
	/// </summary>
	public void Clear()
	{
		previous = null;
		cost = 0;
	}
}
