// The game's own Search: a search to one cell, for Enemy.SearchPath (which
// nothing calls, and whose field nothing assigns).
using System.Collections.Generic;

/// <summary>
/// SearchPathAStarGoals with a single goal. When the goal cannot be reached, pathTmpMax holds the path to
/// the explored cell nearest to it.
/// </summary>
public class Search : SearchPathAStarGoals
{
	public List<Node> pathTmpMax = new List<Node>();
	private List<int> listFinish = new List<int>(1);

	public Search(Graph graph) : base(graph)
	{
	}

	public void Start(Node start, Node finish, bool isAutoAvoidDanger)
	{
		listFinish.Clear();
		listFinish.Add(finish.id);
		pathTmpMax.Clear();
		Start(start, listFinish, isAutoAvoidDanger);
	}

	public new void Step()
	{
		base.Step();
		if (isFinished && path.Count == 0 && explored.Count > 0)
		{
			Node nearest = explored[0];
			for (int i = 1; i < explored.Count; i++)
			{
				if (GetDistanceToGoals(explored[i].id) < GetDistanceToGoals(nearest.id))
				{
					nearest = explored[i];
				}
			}
			while (nearest != null)
			{
				pathTmpMax.Insert(0, nearest);
				nearest = nearest.previous;
			}
		}
	}
}
