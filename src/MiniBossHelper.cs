// The game's own MiniBossHelper: the mini-boss grid look-ups of HumanStone and
// ClayControl.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A mini-boss cell m is the block of 2x2 map cells MapControl.GetIndexConnectMiniBoss gives: top left, top right,
/// bottom left, bottom right. The mini grid is columsBoss x rowsBoss (16x10).
/// </summary>
public static class MiniBossHelper
{
	private static Vector3[] directionalVectors = new Vector3[4] { Vector3.forward, Vector3.back, Vector3.right, Vector3.left };

	public static bool IsNeighborUpBomb(MapControl mapControl, int index)
	{
		return AiHelper.IsNeighborUpBomb(index, mapControl.mapMiniBoss, mapControl.columsBoss, mapControl.rowsBoss);
	}

	public static bool IsNeighborDownBomb(MapControl mapControl, int index)
	{
		return AiHelper.IsNeighborDownBomb(index, mapControl.mapMiniBoss, mapControl.columsBoss, mapControl.rowsBoss);
	}

	public static bool IsNeighborRightBomb(MapControl mapControl, int index)
	{
		return AiHelper.IsNeighborRightBomb(index, mapControl.mapMiniBoss, mapControl.columsBoss, mapControl.rowsBoss);
	}

	public static bool IsNeighborLeftBomb(MapControl mapControl, int index)
	{
		return AiHelper.IsNeighborLeftBomb(index, mapControl.mapMiniBoss, mapControl.columsBoss, mapControl.rowsBoss);
	}

	/// <summary>
	/// Writes into mapControl.cellPlaceBombMiniBoss the two map cells of the block's side facing up.
	/// </summary>
	public static void GetIndexCellPlaceUp(MapControl mapControl, int index)
	{
		SetCellPlace(mapControl, index, 0, 1);
	}

	public static void GetIndexCellPlaceDown(MapControl mapControl, int index)
	{
		SetCellPlace(mapControl, index, 2, 3);
	}

	public static void GetIndexCellPlaceRight(MapControl mapControl, int index)
	{
		SetCellPlace(mapControl, index, 1, 3);
	}

	public static void GetIndexCellPlaceLeft(MapControl mapControl, int index)
	{
		SetCellPlace(mapControl, index, 0, 2);
	}

	private static void SetCellPlace(MapControl mapControl, int index, int first, int second)
	{
		int[] cells = mapControl.GetIndexConnectMiniBoss(index);
		mapControl.cellPlaceBombMiniBoss[0] = cells[first];
		mapControl.cellPlaceBombMiniBoss[1] = cells[second];
	}

	/// <summary>
	/// A random direction whose line of 3 map cells out of the block's side holds an element to smash; zero when
	/// none does.
	/// </summary>
	public static Vector3 GetDirectionAttack(int index, MapControl mapControl, MiniBoss miniBoss)
	{
		List<Vector3> listDirection = new List<Vector3>(4);
		for (int i = 0; i < directionalVectors.Length; i++)
		{
			if (IsElementInLine(index, mapControl, directionalVectors[i], 3))
			{
				listDirection.Add(directionalVectors[i]);
			}
		}
		if (listDirection.Count == 0)
		{
			return Vector3.zero;
		}
		return listDirection[Random.Range(0, listDirection.Count)];
	}

	private static bool IsElementInLine(int index, MapControl mapControl, Vector3 dir, int size)
	{
		int step;
		if (dir == Vector3.forward)
		{
			GetIndexCellPlaceUp(mapControl, index);
			step = -mapControl.columns;
		}
		else if (dir == Vector3.back)
		{
			GetIndexCellPlaceDown(mapControl, index);
			step = mapControl.columns;
		}
		else if (dir == Vector3.right)
		{
			GetIndexCellPlaceRight(mapControl, index);
			step = 1;
		}
		else
		{
			GetIndexCellPlaceLeft(mapControl, index);
			step = -1;
		}
		for (int i = 0; i < mapControl.cellPlaceBombMiniBoss.Length; i++)
		{
			int cell = mapControl.cellPlaceBombMiniBoss[i];
			for (int j = 0; j < size; j++)
			{
				cell = GetNeighboor(cell, step, mapControl);
				if (cell == -1)
				{
					break;
				}
				if (AiHelper.IsElement(mapControl.listNoteMap[cell].value))
				{
					return true;
				}
			}
		}
		return false;
	}

	private static int GetNeighboor(int cell, int step, MapControl mapControl)
	{
		if (step == -1)
		{
			return AiHelper.GetIndexNeighboorLeft(cell, mapControl.columns, mapControl.rows);
		}
		if (step == 1)
		{
			return AiHelper.GetIndexNeighboorRight(cell, mapControl.columns, mapControl.rows);
		}
		if (step < 0)
		{
			return AiHelper.GetIndexNeighboorUp(cell, mapControl.columns, mapControl.rows);
		}
		return AiHelper.GetIndexNeighboorDown(cell, mapControl.columns, mapControl.rows);
	}

	/// <summary>
	/// The free blocks (value 0) from which HumanStone's line attack of size map cells reaches the player's cell:
	/// the player's column runs through the block and the player is within size cells above or below it, or the
	/// same with its row.
	/// </summary>
	public static void GetListGoalCellAttackIceNormal(List<int> listGoals, int indexPlayer, MapControl mapControl, int size)
	{
		int columnPlayer = indexPlayer % mapControl.columns;
		int rowPlayer = indexPlayer / mapControl.columns;
		for (int m = 0; m < mapControl.mapMiniBoss.Length; m++)
		{
			if (mapControl.mapMiniBoss[m].value != 0)
			{
				continue;
			}
			int column = m % mapControl.columsBoss;
			int row = m / mapControl.columsBoss;
			bool isColumn = columnPlayer == column || columnPlayer == column + 1;
			bool isRow = rowPlayer == row || rowPlayer == row + 1;
			if (isColumn && (rowPlayer < row && row - rowPlayer <= size || rowPlayer > row + 1 && rowPlayer - row - 1 <= size)
				|| isRow && (columnPlayer < column && column - columnPlayer <= size || columnPlayer > column + 1 && columnPlayer - column - 1 <= size))
			{
				listGoals.Add(m);
			}
		}
	}

	/// <summary>
	/// From the player's block, the blocks up to size away on the mini grid in the four directions go to listMid,
	/// and the free ones (value 0) of them to listGoals: where ClayControl stands to throw its bomb.
	/// </summary>
	public static void GetListCellAbleAttack(List<int> listMid, List<int> listGoals, MapControl mapControl, int index, int size)
	{
		int[] steps = new int[4] { -mapControl.columsBoss, mapControl.columsBoss, -1, 1 };
		for (int i = 0; i < steps.Length; i++)
		{
			int block = index;
			for (int j = 0; j < size; j++)
			{
				if (steps[i] == -1)
				{
					block = AiHelper.GetIndexNeighboorLeft(block, mapControl.columsBoss, mapControl.rowsBoss);
				}
				else if (steps[i] == 1)
				{
					block = AiHelper.GetIndexNeighboorRight(block, mapControl.columsBoss, mapControl.rowsBoss);
				}
				else if (steps[i] < 0)
				{
					block = AiHelper.GetIndexNeighboorUp(block, mapControl.columsBoss, mapControl.rowsBoss);
				}
				else
				{
					block = AiHelper.GetIndexNeighboorDown(block, mapControl.columsBoss, mapControl.rowsBoss);
				}
				if (block == -1)
				{
					break;
				}
				listMid.Add(block);
				if (mapControl.mapMiniBoss[block].value == 0)
				{
					listGoals.Add(block);
				}
			}
		}
	}

	/// <summary>
	/// The map cells of ring number (0 the edge of the map, 1 the ring inside it, ...) of a rows x columns map.
	/// </summary>
	public static void GetListIndexAround(List<int> listCell, int rows, int columns, int number)
	{
		listCell.Clear();
		for (int row = number; row < rows - number; row++)
		{
			for (int column = number; column < columns - number; column++)
			{
				if (row == number || row == rows - 1 - number || column == number || column == columns - 1 - number)
				{
					listCell.Add(row * columns + column);
				}
			}
		}
	}
}
