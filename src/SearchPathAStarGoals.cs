// The game's own SearchPathAStarGoals: the enemies' A* search to goal cells and
// their flight to the nearest empty cell.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Each Step expands one node, so callers step until isFinished. The result is path, ordered from the start
/// node to the end one (path[0] is the start, path[1] the first step); an empty path means nothing was found.
/// Nodes are only walked along Graph links, so walls, elements, bombs and towers are never crossed.
/// </summary>
public class SearchPathAStarGoals
{
	public Graph graph;
	public List<Node> reachable = new List<Node>();
	public List<Node> explored = new List<Node>();
	public List<Node> path = new List<Node>();
	public List<int> listGoals;
	public bool isFinished;
	public bool isAutoAvoidDanger;
	public bool isDoingDanger;
	public int indexGoal = -1;
	private Node nodeFinish;
	private Node nodeTemp;

	public SearchPathAStarGoals(Graph graph)
	{
		this.graph = graph;
	}

	public void InitSearch(Graph graph)
	{
		this.graph = graph;
		isFinished = false;
		isDoingDanger = false;
		indexGoal = -1;
		reachable.Clear();
		explored.Clear();
		path.Clear();
	}

	/// <summary>
	/// A* towards the nearest of goals (cell ids). With isAutoAvoidDanger, cells in reach of a bomb (-7, -8) are
	/// not entered, unless the start itself is one: then the search may pass through them.
	/// </summary>
	public void Start(Node start, List<int> goals, bool isAutoAvoidDanger)
	{
		this.isAutoAvoidDanger = isAutoAvoidDanger;
		isDoingDanger = isAutoAvoidDanger && IsDanger(start.value);
		listGoals = goals;
		ClearNodes();
		reachable.Add(start);
		if (goals == null || goals.Count == 0)
		{
			isFinished = true;
		}
	}

	public void Step()
	{
		if (isFinished)
		{
			return;
		}
		if (reachable.Count == 0)
		{
			isFinished = true;
			return;
		}
		nodeTemp = ChooseNode();
		if (listGoals.Contains(nodeTemp.id))
		{
			indexGoal = nodeTemp.id;
			SetPath(nodeTemp);
			return;
		}
		Expand(nodeTemp, isAutoAvoidDanger && !isDoingDanger);
	}

	/// <summary>
	/// Breadth-first flight from start to the nearest empty cell (value 0) other than finish, through any
	/// walkable cell, danger or not. Callers pass their own cell as both start and finish.
	/// </summary>
	public void StartToEmpty(Node start, Node finish, bool isAutoAvoidDanger)
	{
		this.isAutoAvoidDanger = isAutoAvoidDanger;
		isDoingDanger = IsDanger(start.value);
		nodeFinish = finish;
		listGoals = null;
		ClearNodes();
		reachable.Add(start);
	}

	public void StepToEmpty()
	{
		if (isFinished)
		{
			return;
		}
		if (reachable.Count == 0)
		{
			isFinished = true;
			return;
		}
		nodeTemp = reachable[0];
		if (nodeTemp.value == 0 && nodeTemp != nodeFinish)
		{
			indexGoal = nodeTemp.id;
			SetPath(nodeTemp);
			return;
		}
		Expand(nodeTemp, false);
	}

	private void Expand(Node node, bool isSkipDanger)
	{
		reachable.Remove(node);
		explored.Add(node);
		for (int i = 0; i < node.adjacent.Count; i++)
		{
			Node adjacent = node.adjacent[i];
			if (explored.Contains(adjacent))
			{
				continue;
			}
			if (isSkipDanger && IsDanger(adjacent.value))
			{
				continue;
			}
			if (reachable.Contains(adjacent))
			{
				if (node.cost + 1 >= adjacent.cost)
				{
					continue;
				}
			}
			else
			{
				reachable.Add(adjacent);
			}
			adjacent.cost = node.cost + 1;
			adjacent.previous = node;
		}
	}

	/// <summary>
	/// The reachable node with the least cost plus distance to the nearest goal; the earliest queued wins a tie.
	/// </summary>
	private Node ChooseNode()
	{
		Node best = reachable[0];
		int bestScore = best.cost + GetDistanceToGoals(best.id);
		for (int i = 1; i < reachable.Count; i++)
		{
			int score = reachable[i].cost + GetDistanceToGoals(reachable[i].id);
			if (score < bestScore)
			{
				best = reachable[i];
				bestScore = score;
			}
		}
		return best;
	}

	/// <summary>
	/// Steps on the grid (rows and columns apart) to the nearest goal: never more than the real path, so A*
	/// finds a shortest one.
	/// </summary>
	public int GetDistanceToGoals(int id)
	{
		int min = int.MaxValue;
		for (int i = 0; i < listGoals.Count; i++)
		{
			int distance = Mathf.Abs(id % graph.columns - listGoals[i] % graph.columns) + Mathf.Abs(id / graph.columns - listGoals[i] / graph.columns);
			if (distance < min)
			{
				min = distance;
			}
		}
		return min;
	}

	private void SetPath(Node node)
	{
		path.Clear();
		while (node != null)
		{
			path.Insert(0, node);
			node = node.previous;
		}
		isFinished = true;
	}

	private void ClearNodes()
	{
		for (int i = 0; i < graph.nodes.Length; i++)
		{
			graph.nodes[i].Clear();
		}
	}

	private bool IsDanger(int value)
	{
		return value == (int)MapValues.BeingBlowUp || value == (int)MapValues.DangerousWay;
	}
}
