// The game's own SearchNodeNextRandom: the enemies' random walk, one cell at a time.
using UnityEngine;

/// <summary>
/// Picks a random neighbour the enemy can step onto, inside its area (rangerArea: min x, max x, min y, max y in
/// cells; a bound below 0 is open), preferring cells it has not walked this round (listIndexChecked) and not
/// going back to indexPrevious while another way is open. -1 means no move.
/// </summary>
public static class SearchNodeNextRandom
{
	public static int GetNodeNext(int index, MapControl mapControl, Enemy enemy, bool isAvoidDanger)
	{
		return GetNodeNext(index, mapControl.listNoteMap, mapControl.columns, mapControl.rows, enemy, isAvoidDanger);
	}

	/// <summary>
	/// The same walk on the mini-boss grid (each cell a block of 2x2 map cells).
	/// </summary>
	public static int GetNodeNextMiniBoss(int index, MapControl mapControl, Enemy enemy, bool isAvoidDanger)
	{
		return GetNodeNext(index, mapControl.mapMiniBoss, mapControl.columsBoss, mapControl.rowsBoss, enemy, isAvoidDanger);
	}

	/// <summary>
	/// Whether cell lies inside rangerArea on the 17-wide map.
	/// </summary>
	public static bool IsZone(int cell, int[] rangerArea, MapControl mapControl)
	{
		return IsZone(cell, rangerArea, mapControl.columns);
	}

	private static bool IsZone(int cell, int[] rangerArea, int columns)
	{
		int x = cell % columns;
		int y = cell / columns;
		if (rangerArea[0] >= 0 && x < rangerArea[0] || rangerArea[1] >= 0 && x > rangerArea[1])
		{
			return false;
		}
		if (rangerArea[2] >= 0 && y < rangerArea[2] || rangerArea[3] >= 0 && y > rangerArea[3])
		{
			return false;
		}
		return true;
	}

	/// <summary>
	/// neighBoorValue gets the values of the up, down, left and right cells, listNeighboorIndexPossiableMove the
	/// cells that may be taken. With isAutoUpRanger the walk may leave the area (ActionEnemy then widens it).
	/// </summary>
	private static int GetNodeNext(int index, NodeMap[] map, int columns, int rows, Enemy enemy, bool isAvoidDanger)
	{
		int[] listNeighboor = new int[4]
		{
			AiHelper.GetIndexNeighboorUp(index, columns, rows),
			AiHelper.GetIndexNeighboorDown(index, columns, rows),
			AiHelper.GetIndexNeighboorLeft(index, columns, rows),
			AiHelper.GetIndexNeighboorRight(index, columns, rows)
		};
		enemy.listNeighboorIndexPossiableMove.Clear();
		int cellBack = -1;
		for (int i = 0; i < listNeighboor.Length; i++)
		{
			int cell = listNeighboor[i];
			enemy.neighBoorValue[i] = cell == -1 ? -1 : map[cell].value;
			if (!Helper.isAbleMove(enemy.neighBoorValue[i]))
			{
				continue;
			}
			if (isAvoidDanger && enemy.neighBoorValue[i] == (int)MapValues.BeingBlowUp)
			{
				continue;
			}
			if (!enemy.isAutoUpRanger && !IsZone(cell, enemy.rangerArea, columns))
			{
				continue;
			}
			if (cell == enemy.indexPrevious)
			{
				cellBack = cell;
				continue;
			}
			enemy.listNeighboorIndexPossiableMove.Add(cell);
		}
		if (enemy.listNeighboorIndexPossiableMove.Count == 0)
		{
			if (cellBack != -1)
			{
				enemy.listIndexChecked.Add(cellBack);
			}
			return cellBack;
		}
		int count = 0;
		for (int i = 0; i < enemy.listNeighboorIndexPossiableMove.Count; i++)
		{
			if (!enemy.listIndexChecked.Contains(enemy.listNeighboorIndexPossiableMove[i]))
			{
				enemy.listNeighboorIndexPossiableMove[count] = enemy.listNeighboorIndexPossiableMove[i];
				count++;
			}
		}
		if (count == 0)
		{
			count = enemy.listNeighboorIndexPossiableMove.Count;
		}
		int next = enemy.listNeighboorIndexPossiableMove[Random.Range(0, count)];
		enemy.listIndexChecked.Add(next);
		return next;
	}
}
