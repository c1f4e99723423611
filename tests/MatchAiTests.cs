using System.Collections.Generic;
using Xunit;

/// <summary>
/// The enemies' path search over the match grid (17x11 cells, row by row).
/// </summary>
public class MatchAiTests
{
	private const int Columns = 17;
	private const int Rows = 11;

	/// <summary>
	/// A column of walls, a brick and a bomb splits the map, open only at its top and bottom cells: the A* path
	/// goes round it through a gap, one cell to the next, on walkable cells only, and is a shortest one.
	/// </summary>
	[Fact]
	public void AStarPathGoesAroundWallsBricksAndBombs()
	{
		NodeMap[] map = new NodeMap[Columns * Rows];
		for (int i = 0; i < map.Length; i++)
		{
			map[i] = new NodeMap();
			map[i].id = i;
		}
		for (int row = 1; row <= 9; row++)
		{
			map[row * Columns + 8].value = 1;
		}
		map[1 * Columns + 8].value = 4;
		map[9 * Columns + 8].value = -9;
		int start = 5 * Columns + 4;
		int goal = 5 * Columns + 12;

		Graph graph = new Graph(map, Rows, Columns);
		SearchPathAStarGoals search = new SearchPathAStarGoals(graph);
		search.InitSearch(graph);
		search.Start(graph.nodes[start], new List<int> { goal }, false);
		while (!search.isFinished)
		{
			search.Step();
		}

		List<Node> path = search.path;
		Assert.Equal(goal, search.indexGoal);
		Assert.Equal(start, path[0].id);
		Assert.Equal(goal, path[path.Count - 1].id);
		// 5 cells to the edge row, 8 across, 5 back: 18 steps.
		Assert.Equal(19, path.Count);
		Assert.True(path.Exists(n => n.id == 8) || path.Exists(n => n.id == 10 * Columns + 8));
		for (int i = 1; i < path.Count; i++)
		{
			int step = System.Math.Abs(path[i].id - path[i - 1].id);
			Assert.True(step == Columns || step == 1 && path[i].id / Columns == path[i - 1].id / Columns);
			Assert.Equal(0, map[path[i].id].value);
		}

		// Closing the top gap with a bomb leaves the bottom one.
		map[8].value = -8;
		graph.UpdateGrap(map);
		search.InitSearch(graph);
		search.Start(graph.nodes[start], new List<int> { goal }, false);
		while (!search.isFinished)
		{
			search.Step();
		}
		Assert.Equal(19, search.path.Count);
		Assert.Contains(search.path, n => n.id == 10 * Columns + 8);
	}
}
