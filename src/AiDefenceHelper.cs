// The game's own AiDefenceHelper: the tower cells of a defence map and the cells
// from which they are attacked.
using System.Collections.Generic;

/// <summary>
/// A tower covers 2x2 map cells; its index (the code 18 or 19 in the map) is the top left one.
/// </summary>
public static class AiDefenceHelper
{
	/// <summary>
	/// Fills listTower (4 long) with the tower's cells: top left, top right, bottom left, bottom right.
	/// </summary>
	public static void GetListIndexTower(int indexTower, int[] listTower, int columns, int rows)
	{
		listTower[0] = indexTower;
		listTower[1] = indexTower + 1;
		listTower[2] = indexTower + columns;
		listTower[3] = indexTower + columns + 1;
	}

	/// <summary>
	/// The cells touching the player's tower (the ring of cells around its 2x2 block), that a character can stand
	/// on.
	/// </summary>
	public static void GetListIndexAttackTowerPlayer(int[] listTower, List<int> listCell, MapControl mapControl)
	{
		listCell.Clear();
		int row = listTower[0] / mapControl.columns;
		int column = listTower[0] % mapControl.columns;
		for (int i = row - 1; i <= row + 2; i++)
		{
			for (int j = column - 1; j <= column + 2; j++)
			{
				if (i < 0 || j < 0 || i >= mapControl.rows || j >= mapControl.columns)
				{
					continue;
				}
				if (i >= row && i <= row + 1 && j >= column && j <= column + 1)
				{
					continue;
				}
				if (Helper.isAbleMove(mapControl.listNoteMap[i * mapControl.columns + j].value))
				{
					listCell.Add(i * mapControl.columns + j);
				}
			}
		}
	}

	/// <summary>
	/// The cells a bomb of the given range can be placed on to hit the tower: a blast from them reaches one of the
	/// tower's cells (the arm stops at walls and elements as a real blast does) and a character can stand there.
	/// </summary>
	public static void GetListIndexAttackTower(List<int> listCell, MapControl mapControl, int[] listTower, int range)
	{
		listCell.Clear();
		List<int> listArm = new List<int>();
		for (int i = 0; i < mapControl.listNoteMap.Length; i++)
		{
			if (!Helper.isAbleMove(mapControl.listNoteMap[i].value))
			{
				continue;
			}
			if (IsArmHit(listArm, listTower, mapControl, i, range))
			{
				listCell.Add(i);
			}
		}
	}

	private static bool IsArmHit(List<int> listArm, int[] listTower, MapControl mapControl, int index, int range)
	{
		for (int dir = 0; dir < 4; dir++)
		{
			if (dir == 0)
			{
				AiHelper.GetListIndexExplosionCellUp(listArm, mapControl.listNoteMap, index, range, mapControl.columns, mapControl.rows);
			}
			else if (dir == 1)
			{
				AiHelper.GetListIndexExplosionCellDown(listArm, mapControl.listNoteMap, index, range, mapControl.columns, mapControl.rows);
			}
			else if (dir == 2)
			{
				AiHelper.GetListIndexExplosionCellLeft(listArm, mapControl.listNoteMap, index, range, mapControl.columns, mapControl.rows);
			}
			else
			{
				AiHelper.GetListIndexExplosionCellRight(listArm, mapControl.listNoteMap, index, range, mapControl.columns, mapControl.rows);
			}
			for (int i = 0; i < listArm.Count; i++)
			{
				for (int j = 0; j < listTower.Length; j++)
				{
					if (listArm[i] == listTower[j])
					{
						return true;
					}
				}
			}
		}
		return false;
	}
}
