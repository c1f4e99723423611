// The game's own Graph: the walkable cells of a map grid and their links.
using System.Collections.Generic;

/// <summary>
/// One node per cell of a rows x columns grid stored row by row (the 17x11 map or the 16x10 mini-boss map).
/// A node links to its up, down, left and right neighbours that can be walked onto (Helper.isAbleMove):
/// walls, elements, bombs, towers and the river are not linked.
/// </summary>
public class Graph
{
	public Node[] nodes;
	public int rows;
	public int columns;

	public Graph(NodeMap[] map, int rows, int columns)
	{
		this.rows = rows;
		this.columns = columns;
		nodes = new Node[map.Length];
		for (int i = 0; i < nodes.Length; i++)
		{
			nodes[i] = new Node();
			nodes[i].id = i;
		}
		UpdateGrap(map);
	}

	/// <summary>
	/// Takes the values of the map again and links the nodes anew.
	/// </summary>
	public void UpdateGrap(NodeMap[] map)
	{
		for (int i = 0; i < nodes.Length; i++)
		{
			nodes[i].value = map[i].value;
		}
		for (int i = 0; i < nodes.Length; i++)
		{
			nodes[i].adjacent.Clear();
			AddAdjacent(nodes[i], AiHelper.GetIndexNeighboorUp(i, columns, rows));
			AddAdjacent(nodes[i], AiHelper.GetIndexNeighboorDown(i, columns, rows));
			AddAdjacent(nodes[i], AiHelper.GetIndexNeighboorLeft(i, columns, rows));
			AddAdjacent(nodes[i], AiHelper.GetIndexNeighboorRight(i, columns, rows));
		}
	}

	private void AddAdjacent(Node node, int index)
	{
		if (index != -1 && Helper.isAbleMove(nodes[index].value))
		{
			node.adjacent.Add(nodes[index]);
		}
	}
}
