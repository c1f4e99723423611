// The game's own Helper, its grid part: the blast neighbour codes, what can be
// walked onto, the corner checks of MoveController, push and rocket cells, and the enemy emotion ids.
using System.Collections.Generic;
using UnityEngine;

public static partial class Helper
{
	/// <summary>
	/// Codes of GetIndexNeighboor*, as Bomb's blast scans read them: -1 the blast stops before the cell (the edge,
	/// a wall); -2 it reaches the cell and stops (an element, which breaks); -3 it reaches the cell and goes on
	/// (the river, a trap, a hiding cell); -4 it reaches the cell and stops (a bomb, which goes off, or a tower).
	/// Any other cell gives its index: the blast reaches it and goes on.
	/// </summary>
	public const int INVALID_CELL = -1;
	public const int STOP_BY_BOX_CELL = -2;
	public const int THROUGH_CELL = -3;
	public const int STOP_BY_OBJECT_CELL = -4;

	public static int GetIndexNeighboorUp(int index, NodeMap[] map, int columns, int rows)
	{
		return GetCodeBlast(AiHelper.GetIndexNeighboorUp(index, columns, rows), map);
	}

	public static int GetIndexNeighboorDown(int index, NodeMap[] map, int columns, int rows)
	{
		return GetCodeBlast(AiHelper.GetIndexNeighboorDown(index, columns, rows), map);
	}

	public static int GetIndexNeighboorLeft(int index, NodeMap[] map, int columns, int rows)
	{
		return GetCodeBlast(AiHelper.GetIndexNeighboorLeft(index, columns, rows), map);
	}

	public static int GetIndexNeighboorRight(int index, NodeMap[] map, int columns, int rows)
	{
		return GetCodeBlast(AiHelper.GetIndexNeighboorRight(index, columns, rows), map);
	}

	private static int GetCodeBlast(int index, NodeMap[] map)
	{
		if (index == -1)
		{
			return INVALID_CELL;
		}
		int value = map[index].value;
		if (AiHelper.IsWall(value))
		{
			return INVALID_CELL;
		}
		if (AiHelper.IsElement(value))
		{
			return STOP_BY_BOX_CELL;
		}
		if (AiHelper.IsBomb(value) || value == 18 || value == 19 || value == 81 || value == 91)
		{
			return STOP_BY_OBJECT_CELL;
		}
		if (value == 100 || value == 2 || IsTrap(value))
		{
			return THROUGH_CELL;
		}
		return index;
	}

	private static bool IsTrap(int value)
	{
		return value >= 38 && value <= 43;
	}

	/// <summary>
	/// Whether a character can step onto a cell of this value: empty (0), in reach of a bomb (-7), a hiding cell
	/// (2) or a trap. -1 (off the map), walls, elements, bombs, towers and the river cannot.
	/// </summary>
	public static bool isAbleMove(int value)
	{
		return value == 0 || value == -7 || value == 2 || IsTrap(value);
	}

	/// <summary>
	/// Whether a rocket bomb can fly onto a cell of this value: where a character can walk, and over the river.
	/// </summary>
	public static bool isAbleMoveRocketBomb(int value)
	{
		return isAbleMove(value) || value == 100;
	}

	public static bool IsNeighborUpUnableMove(int index, NodeMap[] map, int columns, int rows)
	{
		return !isAbleMove(AiHelper.GetValueNeighboorUp(index, map, columns, rows));
	}

	public static bool IsNeighborDownUnableMove(int index, NodeMap[] map, int columns, int rows)
	{
		return !isAbleMove(AiHelper.GetValueNeighboorDown(index, map, columns, rows));
	}

	public static bool IsNeighborLeftUnableMove(int index, NodeMap[] map, int columns, int rows)
	{
		return !isAbleMove(AiHelper.GetValueNeighboorLeft(index, map, columns, rows));
	}

	public static bool IsNeighborRightUnableMove(int index, NodeMap[] map, int columns, int rows)
	{
		return !isAbleMove(AiHelper.GetValueNeighboorRight(index, map, columns, rows));
	}

	// Corner assist (MoveController reads a true result as "blocked"): IsNeighbor{Blocked}{Slide}AbleMove is true
	// unless both the cell on the slide side and the diagonal cell beyond it can be walked onto.

	public static bool IsNeighborRightUpAbleMove(int index, NodeMap[] map, int columns, int rows)
	{
		return IsNeighborUpUnableMove(index, map, columns, rows) || !isNeighborUpRightAbleMove(index, map, columns, rows);
	}

	public static bool IsNeighborRightDownAbleMove(int index, NodeMap[] map, int columns, int rows)
	{
		return IsNeighborDownUnableMove(index, map, columns, rows) || !isNeighborDownRightAbleMove(index, map, columns, rows);
	}

	public static bool IsNeighborLeftUpAbleMove(int index, NodeMap[] map, int columns, int rows)
	{
		return IsNeighborUpUnableMove(index, map, columns, rows) || !isNeighborUpLeftAbleMove(index, map, columns, rows);
	}

	public static bool IsNeighborLeftDownAbleMove(int index, NodeMap[] map, int columns, int rows)
	{
		return IsNeighborDownUnableMove(index, map, columns, rows) || !isNeighborDownLeftAbleMove(index, map, columns, rows);
	}

	public static bool IsNeighborUpLeftAbleMove(int index, NodeMap[] map, int columns, int rows)
	{
		return IsNeighborLeftUnableMove(index, map, columns, rows) || !isNeighborUpLeftAbleMove(index, map, columns, rows);
	}

	public static bool IsNeighborUpRightAbleMove(int index, NodeMap[] map, int columns, int rows)
	{
		return IsNeighborRightUnableMove(index, map, columns, rows) || !isNeighborUpRightAbleMove(index, map, columns, rows);
	}

	public static bool IsNeighborDownLeftAbleMove(int index, NodeMap[] map, int columns, int rows)
	{
		return IsNeighborLeftUnableMove(index, map, columns, rows) || !isNeighborDownLeftAbleMove(index, map, columns, rows);
	}

	public static bool IsNeighborDownRightAbleMove(int index, NodeMap[] map, int columns, int rows)
	{
		return IsNeighborRightUnableMove(index, map, columns, rows) || !isNeighborDownRightAbleMove(index, map, columns, rows);
	}

	// Diagonal cells (MoveController reads a true result as "open"): the diagonal cell can be walked onto.

	public static bool isNeighborUpLeftAbleMove(int index, NodeMap[] map, int columns, int rows)
	{
		return IsAbleMoveDiagonal(AiHelper.GetIndexNeighboorUp(index, columns, rows), -1, map, columns, rows);
	}

	public static bool isNeighborUpRightAbleMove(int index, NodeMap[] map, int columns, int rows)
	{
		return IsAbleMoveDiagonal(AiHelper.GetIndexNeighboorUp(index, columns, rows), 1, map, columns, rows);
	}

	public static bool isNeighborDownLeftAbleMove(int index, NodeMap[] map, int columns, int rows)
	{
		return IsAbleMoveDiagonal(AiHelper.GetIndexNeighboorDown(index, columns, rows), -1, map, columns, rows);
	}

	public static bool isNeighborDownRightAbleMove(int index, NodeMap[] map, int columns, int rows)
	{
		return IsAbleMoveDiagonal(AiHelper.GetIndexNeighboorDown(index, columns, rows), 1, map, columns, rows);
	}

	private static bool IsAbleMoveDiagonal(int indexRow, int side, NodeMap[] map, int columns, int rows)
	{
		if (indexRow == -1)
		{
			return false;
		}
		if (side < 0)
		{
			return isAbleMove(AiHelper.GetValueNeighboorLeft(indexRow, map, columns, rows));
		}
		return isAbleMove(AiHelper.GetValueNeighboorRight(indexRow, map, columns, rows));
	}

	/// <summary>
	/// The cell a pushed bomb comes to rest on: it slides from its cell away from the player, along the axis the
	/// player stands on, while the next cell can be walked onto, at most maxCell cells. Its own cell when it
	/// cannot move.
	/// </summary>
	public static int GetPositionPushBomb(Vector3 posPlayer, Vector3 posBomb, MapControl mapControl, int maxCell)
	{
		int index = mapControl.GetIndexCell(posBomb);
		float dx = posBomb.x - posPlayer.x;
		float dz = posBomb.z - posPlayer.z;
		for (int i = 0; i < maxCell; i++)
		{
			int value;
			int next;
			if (Mathf.Abs(dx) >= Mathf.Abs(dz))
			{
				next = dx > 0 ? AiHelper.GetIndexNeighboorRight(index, mapControl.columns, mapControl.rows) : AiHelper.GetIndexNeighboorLeft(index, mapControl.columns, mapControl.rows);
			}
			else
			{
				next = dz > 0 ? AiHelper.GetIndexNeighboorUp(index, mapControl.columns, mapControl.rows) : AiHelper.GetIndexNeighboorDown(index, mapControl.columns, mapControl.rows);
			}
			value = next == -1 ? -1 : mapControl.listNoteMap[next].value;
			if (!isAbleMove(value))
			{
				break;
			}
			index = next;
		}
		return index;
	}

	/// <summary>
	/// The blast of a rocket bomb: the square of size cells around index, walls left out, its own cell not
	/// included, in listCell; listMid gets the cells of its row, its own first, from which the columns spread.
	/// </summary>
	public static void GetListExplosionRocket(int index, List<int> listCell, List<int> listMid, int size, MapControl mapControl)
	{
		listCell.Clear();
		listMid.Clear();
		listMid.Add(index);
		int cell = index;
		for (int i = 0; i < size && (cell = AiHelper.GetIndexNeighboorLeft(cell, mapControl.columns, mapControl.rows)) != -1; i++)
		{
			listMid.Add(cell);
		}
		cell = index;
		for (int i = 0; i < size && (cell = AiHelper.GetIndexNeighboorRight(cell, mapControl.columns, mapControl.rows)) != -1; i++)
		{
			listMid.Add(cell);
		}
		for (int i = 0; i < listMid.Count; i++)
		{
			if (listMid[i] != index)
			{
				AddRocketCell(listCell, listMid[i], mapControl);
			}
			cell = listMid[i];
			for (int j = 0; j < size && (cell = AiHelper.GetIndexNeighboorUp(cell, mapControl.columns, mapControl.rows)) != -1; j++)
			{
				AddRocketCell(listCell, cell, mapControl);
			}
			cell = listMid[i];
			for (int j = 0; j < size && (cell = AiHelper.GetIndexNeighboorDown(cell, mapControl.columns, mapControl.rows)) != -1; j++)
			{
				AddRocketCell(listCell, cell, mapControl);
			}
		}
	}

	private static void AddRocketCell(List<int> listCell, int cell, MapControl mapControl)
	{
		if (!AiHelper.IsWall(mapControl.listNoteMap[cell].value))
		{
			listCell.Add(cell);
		}
	}

	/// <summary>
	/// Writes the grid to the log, one line a row.
	/// </summary>
	public static void ShowMap(NodeMap[] map, int columns, int rows)
	{
		System.Text.StringBuilder text = new System.Text.StringBuilder();
		for (int i = 0; i < rows; i++)
		{
			for (int j = 0; j < columns; j++)
			{
				text.Append(map[i * columns + j].value).Append(j < columns - 1 ? "," : "\n");
			}
		}
		Debug.Log(text.ToString());
	}

	public static int GetIdMotionPlayerBeingHitting()
	{
		return (int)Emotion.Laugh;
	}

	public static int GetIdMotionChasePlayer()
	{
		return (int)Emotion.Chase;
	}

	public static int GetIdMotionBeingHitting()
	{
		return (int)Emotion.Hurt;
	}

	public static int GetIdMotionEnemyHitPlayer()
	{
		return (int)Emotion.HitPlayer;
	}

	public static int GetIdMotionNormal()
	{
		return (int)Emotion.Normal;
	}
}
