// The game's own AiHelper: neighbour look-ups, cell codes, rolls and blast cells
// for the enemy AI, the bombs and the map.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Grids are stored row by row: up is index - columns, down index + columns. A neighbour off the grid gives -1.
/// </summary>
public static class AiHelper
{
	public static int GetIndexNeighboorUp(int index, int columns, int rows)
	{
		if (index < columns || index >= columns * rows)
		{
			return -1;
		}
		return index - columns;
	}

	public static int GetIndexNeighboorDown(int index, int columns, int rows)
	{
		if (index < 0 || index >= columns * (rows - 1))
		{
			return -1;
		}
		return index + columns;
	}

	public static int GetIndexNeighboorLeft(int index, int columns, int rows)
	{
		if (index < 0 || index >= columns * rows || index % columns == 0)
		{
			return -1;
		}
		return index - 1;
	}

	public static int GetIndexNeighboorRight(int index, int columns, int rows)
	{
		if (index < 0 || index >= columns * rows || index % columns == columns - 1)
		{
			return -1;
		}
		return index + 1;
	}

	public static int GetValueNeighboorUp(int index, NodeMap[] map, int columns, int rows)
	{
		return GetValue(GetIndexNeighboorUp(index, columns, rows), map);
	}

	public static int GetValueNeighboorDown(int index, NodeMap[] map, int columns, int rows)
	{
		return GetValue(GetIndexNeighboorDown(index, columns, rows), map);
	}

	public static int GetValueNeighboorLeft(int index, NodeMap[] map, int columns, int rows)
	{
		return GetValue(GetIndexNeighboorLeft(index, columns, rows), map);
	}

	public static int GetValueNeighboorRight(int index, NodeMap[] map, int columns, int rows)
	{
		return GetValue(GetIndexNeighboorRight(index, columns, rows), map);
	}

	private static int GetValue(int index, NodeMap[] map)
	{
		if (index == -1)
		{
			return -1;
		}
		return map[index].value;
	}

	/// <summary>
	/// A breakable element: 4 (5 in the server's raw map).
	/// </summary>
	public static bool IsElement(int value)
	{
		return value == 4 || value == 5;
	}

	/// <summary>
	/// A wall: 1 (3 in the raw map).
	/// </summary>
	public static bool IsWall(int value)
	{
		return value == 1 || value == 3;
	}

	/// <summary>
	/// A bomb: -8 just placed, -9 once its placer left it.
	/// </summary>
	public static bool IsBomb(int value)
	{
		return value == -8 || value == -9;
	}

	public static bool IsNeighborUpBomb(int index, NodeMap[] map, int columns, int rows)
	{
		return IsBomb(GetValueNeighboorUp(index, map, columns, rows));
	}

	public static bool IsNeighborDownBomb(int index, NodeMap[] map, int columns, int rows)
	{
		return IsBomb(GetValueNeighboorDown(index, map, columns, rows));
	}

	public static bool IsNeighborLeftBomb(int index, NodeMap[] map, int columns, int rows)
	{
		return IsBomb(GetValueNeighboorLeft(index, map, columns, rows));
	}

	public static bool IsNeighborRightBomb(int index, NodeMap[] map, int columns, int rows)
	{
		return IsBomb(GetValueNeighboorRight(index, map, columns, rows));
	}

	/// <summary>
	/// True with a chance of percentage in 100.
	/// </summary>
	public static bool isRateLarger(int percentage)
	{
		return Random.Range(0, 100) < percentage;
	}

	/// <summary>
	/// Whether a bomb of the given length on index would break an element.
	/// </summary>
	public static bool IsAbleAroundElementDestroy(int index, NodeMap[] map, int columns, int rows, int length)
	{
		List<int> listCell = new List<int>();
		GetListIndexExplosionCellUp(listCell, map, index, length, columns, rows);
		GetListIndexExplosionCellDown(listCell, map, index, length, columns, rows, false);
		GetListIndexExplosionCellLeft(listCell, map, index, length, columns, rows, false);
		GetListIndexExplosionCellRight(listCell, map, index, length, columns, rows, false);
		for (int i = 0; i < listCell.Count; i++)
		{
			if (IsElement(map[listCell[i]].value))
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// The cells a bomb of the given length on index would reach, its own cell first, with the direction of
	/// each in listDir (Direction values; -1 for the bomb's own cell).
	/// </summary>
	public static void GetListIndexExplosion(List<int> listCell, List<int> listDir, MapControl mapControl, int index, int length)
	{
		listCell.Clear();
		listDir.Clear();
		listCell.Add(index);
		listDir.Add(-1);
		AddExplosionArm(listCell, listDir, mapControl, index, length, (int)Direction.UP);
		AddExplosionArm(listCell, listDir, mapControl, index, length, (int)Direction.DOWN);
		AddExplosionArm(listCell, listDir, mapControl, index, length, (int)Direction.LEFT);
		AddExplosionArm(listCell, listDir, mapControl, index, length, (int)Direction.RIGHT);
	}

	private static void AddExplosionArm(List<int> listCell, List<int> listDir, MapControl mapControl, int index, int length, int dir)
	{
		int count = listCell.Count;
		if (dir == (int)Direction.UP)
		{
			GetListIndexExplosionCellUp(listCell, mapControl.listNoteMap, index, length, mapControl.columns, mapControl.rows, false);
		}
		else if (dir == (int)Direction.DOWN)
		{
			GetListIndexExplosionCellDown(listCell, mapControl.listNoteMap, index, length, mapControl.columns, mapControl.rows, false);
		}
		else if (dir == (int)Direction.LEFT)
		{
			GetListIndexExplosionCellLeft(listCell, mapControl.listNoteMap, index, length, mapControl.columns, mapControl.rows, false);
		}
		else
		{
			GetListIndexExplosionCellRight(listCell, mapControl.listNoteMap, index, length, mapControl.columns, mapControl.rows, false);
		}
		for (int i = count; i < listCell.Count; i++)
		{
			listDir.Add(dir);
		}
	}

	/// <summary>
	/// Copies source into map, then marks the blast cells that are walkable as in reach of a bomb (-7) and the
	/// bomb's own cell as a bomb just placed (-8). With isClearDanger the old -7 marks are dropped first, so only
	/// this blast shows.
	/// </summary>
	public static void UpdateMap(NodeMap[] map, NodeMap[] source, List<int> listExplosion, int indexBomb, bool isClearDanger)
	{
		for (int i = 0; i < map.Length; i++)
		{
			map[i].id = i;
			map[i].value = source[i].value;
			if (isClearDanger && map[i].value == (int)MapValues.BeingBlowUp)
			{
				map[i].value = 0;
			}
		}
		for (int i = 0; i < listExplosion.Count; i++)
		{
			if (Helper.isAbleMove(map[listExplosion[i]].value))
			{
				map[listExplosion[i]].value = (int)MapValues.BeingBlowUp;
			}
		}
		map[indexBomb].value = (int)MapValues.DangerousWay;
	}

	/// <summary>
	/// The cells of one arm of a blast from index, as Bomb draws them (Helper.GetIndexNeighboor* codes): a wall or
	/// the edge ends the arm, an element, a bomb or a tower is reached and ends it. The list is emptied first.
	/// </summary>
	public static void GetListIndexExplosionCellUp(List<int> listCell, NodeMap[] map, int index, int size, int columns, int rows)
	{
		GetListIndexExplosionCellUp(listCell, map, index, size, columns, rows, true);
	}

	public static void GetListIndexExplosionCellDown(List<int> listCell, NodeMap[] map, int index, int size, int columns, int rows)
	{
		GetListIndexExplosionCellDown(listCell, map, index, size, columns, rows, true);
	}

	public static void GetListIndexExplosionCellLeft(List<int> listCell, NodeMap[] map, int index, int size, int columns, int rows)
	{
		GetListIndexExplosionCellLeft(listCell, map, index, size, columns, rows, true);
	}

	public static void GetListIndexExplosionCellRight(List<int> listCell, NodeMap[] map, int index, int size, int columns, int rows)
	{
		GetListIndexExplosionCellRight(listCell, map, index, size, columns, rows, true);
	}

	private static void GetListIndexExplosionCellUp(List<int> listCell, NodeMap[] map, int index, int size, int columns, int rows, bool isClear)
	{
		GetListIndexExplosionArm(listCell, map, index, size, columns, rows, isClear, -columns);
	}

	private static void GetListIndexExplosionCellDown(List<int> listCell, NodeMap[] map, int index, int size, int columns, int rows, bool isClear)
	{
		GetListIndexExplosionArm(listCell, map, index, size, columns, rows, isClear, columns);
	}

	private static void GetListIndexExplosionCellLeft(List<int> listCell, NodeMap[] map, int index, int size, int columns, int rows, bool isClear)
	{
		GetListIndexExplosionArm(listCell, map, index, size, columns, rows, isClear, -1);
	}

	private static void GetListIndexExplosionCellRight(List<int> listCell, NodeMap[] map, int index, int size, int columns, int rows, bool isClear)
	{
		GetListIndexExplosionArm(listCell, map, index, size, columns, rows, isClear, 1);
	}

	private static void GetListIndexExplosionArm(List<int> listCell, NodeMap[] map, int index, int size, int columns, int rows, bool isClear, int step)
	{
		if (isClear)
		{
			listCell.Clear();
		}
		int cell = index;
		int code;
		for (int i = 0; i < size; i++)
		{
			if (step == -columns)
			{
				code = Helper.GetIndexNeighboorUp(cell, map, columns, rows);
			}
			else if (step == columns)
			{
				code = Helper.GetIndexNeighboorDown(cell, map, columns, rows);
			}
			else if (step == -1)
			{
				code = Helper.GetIndexNeighboorLeft(cell, map, columns, rows);
			}
			else
			{
				code = Helper.GetIndexNeighboorRight(cell, map, columns, rows);
			}
			if (code == Helper.INVALID_CELL)
			{
				return;
			}
			cell += step;
			listCell.Add(cell);
			if (code == Helper.STOP_BY_BOX_CELL || code == Helper.STOP_BY_OBJECT_CELL)
			{
				return;
			}
		}
	}

	/// <summary>
	/// Shuffles the array in place.
	/// </summary>
	public static void GetRandomListIndexNeighboor(int[] array)
	{
		for (int i = array.Length - 1; i > 0; i--)
		{
			int j = Random.Range(0, i + 1);
			int temp = array[i];
			array[i] = array[j];
			array[j] = temp;
		}
	}
}
