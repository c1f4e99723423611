/*
 * Builds and maintains a grid map of 17 columns by 11 rows from an integer layout. IntializeMap
 * turns each code into a NodeMap, spawns the matching prefab for THO or THUY maps, rewrites codes
 * into the values the AI reads, and rolls item drops. Cells sit 0.4 units apart, and GetIndexCell
 * turns a world position back into a row-major index. A coarser 16 by 10 grid of 2x2 blocks,
 * mapMiniBoss, is filled from the normal grid through GetIndexConnectNormal and
 * GetIndexConnectMiniBoss, and a 21-column boss grid has its own positions. IntializeMap must run
 * before the mini-boss, item and timing methods, because they read listNoteMap.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class MapControl : MonoBehaviour
{
	/// <summary>
	/// World positions of the 17 by 11 cells in row-major order from the top-left, filled by
	/// SetPosition during IntializeMap.
	/// </summary>
	public Vector3[] listPositionCell { get; set; }

	/// <summary>
	/// One centre point per 2x2 block of the mini-boss grid, built by GetListPositionCellMiniboss.
	/// </summary>
	public Vector3[] listPositionCellMiniboss { get; set; }

	/// <summary>
	/// Boss grid positions from SetPositionBoss; GetIndexCellBoss reads them with a stride of 21.
	/// </summary>
	public Vector3[] listPositionCellBoss { get; set; }

	public int[] cellPlaceBombMiniBoss = new int[2]
	{
		-1,
		-1
	};

	public int rowsBoss { get; set; }

	public int columsBoss { get; set; }

	public List<int> listItemAppear = new List<int>();

	/// <summary>
	/// Item code per cell from InitArrayItem: 0 for none, and 1 to 6 for the six drop kinds in
	/// their draw order.
	/// </summary>
	public int[] listItemMap;

	public int columns { get; set; }

	public int rows { get; set; }

	public TypeMap typeMap;

	public GameObject[] listElement { get; set; }

	public int[] listIndexTowerPlayer;

	public int[] listIndexTowerEnemy;

	public List<int> listCellAttackTowerPlayer;

	public int indexTowerPlayer;

	public int indexTowerEnemy;

	public List<Transform> listObjItem;

	public Dictionary<int, Animator> listAnimationTrap3;

	public Dictionary<int, GameObject> listTrap1MapTho;

	/// <summary>
	/// Coarse grid of 16 by 10 blocks; block b covers the normal cells b+row, b+row+1, b+row+17 and
	/// b+row+18, where row = b / 16.
	/// </summary>
	public NodeMap[] mapMiniBoss;

	/// <summary>
	/// Shared output buffer of GetIndexConnectMiniBoss, refilled on every call, so a caller must
	/// read it before calling again.
	/// </summary>
	private int[] tempArrayIndexConnectMiniBoss = new int[4]
	{
		-1,
		-1,
		-1,
		-1
	};

	/// <summary>
	/// Buffer for GetIndexConnectNormal, kept apart from the one above so that
	/// UpdateMapMiniBossWithExplosion can call IsIndexMapMiniBossEmpty inside its loop without
	/// overwriting the outer result.
	/// </summary>
	private int[] tempArrayIndexConnectNormal = new int[4]
	{
		-1,
		-1,
		-1,
		-1
	};

	public bool isIntializeMap = false;

	private GameObject tmpOject;

	private int indexCell;

	/// <summary>
	/// Scratch vector shared by SetPosition and SetPositionBoss; only SetPosition sets its y, to
	/// -0.2.
	/// </summary>
	private Vector3 posCell;

	public ControlItem[] listItemAppearMapPVE;

	public List<ControlItem> listGoodItemAppearMap;

	public List<ControlItem> listBadItemAppearMap;

	private int numberElement;

	/// <summary>
	/// One NodeMap per layout cell: value holds the rewritten code the AI reads, and valueReal
	/// holds the raw code.
	/// </summary>
	public NodeMap[] listNoteMap;

	public List<NodeMap> listTrap2;

	public List<NodeMap> listTrap1;

	public List<GameObject> listAlertTrap2;

	/// <summary>
	/// Scratch lists that UpdateTiming reuses for the blast cells in each direction.
	/// </summary>
	private List<int> listIndexCellUp = new List<int>();

	private List<int> listIndexCellDown = new List<int>();

	private List<int> listIndexCellRight = new List<int>();

	private List<int> listIndexCellLeft = new List<int>();

	public virtual void IntializeMap(TypeMap typeMap, int[] arrayMap)
	{
		int indexElement = 0;
		this.typeMap = typeMap;
		listNoteMap = new NodeMap[arrayMap.Length];
		listTrap2 = new List<NodeMap>();
		listTrap1 = new List<NodeMap>();
		listAlertTrap2 = new List<GameObject>();
		listItemAppearMapPVE = new ControlItem[arrayMap.Length];
		listItemMap = new int[arrayMap.Length];
		listObjItem = new List<Transform>();
		// The size is fixed, so arrayMap should hold 187 codes (17 x 11); listPositionCell[j] is
		// read for every code that is not skipped.
		columns = 17;
		rows = 11;
		for (int i = 0; i < arrayMap.Length; i++)
		{
			listNoteMap[i] = new NodeMap();
			listNoteMap[i].value = arrayMap[i];
			listNoteMap[i].valueReal = arrayMap[i];
			listNoteMap[i].id = i;
		}
		listElement = new GameObject[arrayMap.Length];
		listPositionCell = SetPosition(rows, columns);
		for (int j = 0; j < arrayMap.Length; j++)
		{
			// Codes 0, 91 and 81 get no prefab, but 91 and 81 still become node values 19 and 18
			// in the pass below.
			if (arrayMap[j] == 0 || arrayMap[j] == 91 || arrayMap[j] == 81)
			{
				continue;
			}
			if (typeMap == TypeMap.THO)
			{
				// THO traps: code 38 uses element 9 and goes into listTrap1, while code 39 uses
				// element 10, takes the Animator from its first child and keeps its second child
				// in listAlertTrap2.
				if (arrayMap[j] == 38)
				{
					tmpOject = UnityEngine.Object.Instantiate(MainManage.instance.itemMap.GetElement(typeMap, 9), listPositionCell[j], Quaternion.identity);
					tmpOject.transform.SetParent(base.gameObject.transform, false);
					listElement[j] = tmpOject;
					listTrap1.Add(listNoteMap[j]);
				}
				else if (arrayMap[j] == 39)
				{
					tmpOject = UnityEngine.Object.Instantiate(MainManage.instance.itemMap.GetElement(typeMap, 10), listPositionCell[j], Quaternion.identity);
					tmpOject.transform.SetParent(base.gameObject.transform, false);
					listElement[j] = tmpOject;
					listNoteMap[j].ani = tmpOject.transform.GetChild(0).GetComponent<Animator>();
					listTrap2.Add(listNoteMap[j]);
					listAlertTrap2.Add(tmpOject.transform.GetChild(1).gameObject);
				}
				else if (arrayMap[j] == 40)
				{
					tmpOject = UnityEngine.Object.Instantiate(MainManage.instance.itemMap.GetElement(typeMap, 11), listPositionCell[j], Quaternion.identity);
					tmpOject.transform.SetParent(base.gameObject.transform, false);
					listElement[j] = tmpOject;
				}
				else if (arrayMap[j] == 41)
				{
					tmpOject = UnityEngine.Object.Instantiate(MainManage.instance.itemMap.GetElement(typeMap, 12), listPositionCell[j], Quaternion.identity);
					tmpOject.transform.SetParent(base.gameObject.transform, false);
					listElement[j] = tmpOject;
				}
				else if (arrayMap[j] == 42)
				{
					tmpOject = UnityEngine.Object.Instantiate(MainManage.instance.itemMap.GetElement(typeMap, 13), listPositionCell[j], Quaternion.identity);
					tmpOject.transform.SetParent(base.gameObject.transform, false);
					listElement[j] = tmpOject;
				}
				else if (arrayMap[j] == 43)
				{
					tmpOject = UnityEngine.Object.Instantiate(MainManage.instance.itemMap.GetElement(typeMap, 14), listPositionCell[j], Quaternion.identity);
					tmpOject.transform.SetParent(base.gameObject.transform, false);
					listElement[j] = tmpOject;
				}
				else if (arrayMap[j] == 18)
				{
					tmpOject = UnityEngine.Object.Instantiate(MainManage.instance.itemMap.GetElement(typeMap, 7), listPositionCell[j], Quaternion.identity);
					tmpOject.transform.SetParent(base.gameObject.transform, false);
					listElement[j] = tmpOject;
					// The tower scripts are handed to the campaign scene manager; if a layout
					// holds more than one 18 or 19, the last one wins.
					MainManage.instance.campaignSceneManager.towerPlayer = tmpOject.GetComponent<TowerPlayer>();
				}
				else if (arrayMap[j] == 19)
				{
					tmpOject = UnityEngine.Object.Instantiate(MainManage.instance.itemMap.GetElement(typeMap, 8), listPositionCell[j], Quaternion.identity);
					tmpOject.transform.SetParent(base.gameObject.transform, false);
					listElement[j] = tmpOject;
					MainManage.instance.campaignSceneManager.towerEnemy = tmpOject.GetComponent<TowerEnemy>();
				}
				else
				{
					// Other THO codes use their own value as the element index. Code 4 draws
					// Random.Range(0, 4), which gives 0 to 3; only 0 maps to element 5, so about
					// one such cell in four shows element 5 and the rest show element 4. Codes
					// above 6 are clamped to element 6.
					indexElement = arrayMap[j];
					if (indexElement == 4)
					{
						indexElement = UnityEngine.Random.Range(0, 4);
						indexElement = ((indexElement <= 0) ? 5 : 4);
					}
					if (indexElement > 6)
					{
						indexElement = 6;
					}
					tmpOject = UnityEngine.Object.Instantiate(MainManage.instance.itemMap.GetElement(typeMap, indexElement), listPositionCell[j], Quaternion.identity);
					tmpOject.transform.SetParent(base.gameObject.transform, false);
					listElement[j] = tmpOject;
				}
			}
			else
			{
				// Maps other than THO and THUY spawn nothing here and also skip the value pass
				// below.
				if (typeMap != TypeMap.THUY)
				{
					continue;
				}
				// THUY uses the code itself as the element index for every code, including 18, 19,
				// 38 and 39; code 4 picks element 4 or 5 with equal chance, because the upper
				// bound of the int Range is exclusive.
				indexElement = arrayMap[j];
				if (indexElement == 4)
				{
					indexElement = UnityEngine.Random.Range(4, 6);
				}
				tmpOject = UnityEngine.Object.Instantiate(MainManage.instance.itemMap.GetElement(typeMap, indexElement), listPositionCell[j], Quaternion.identity);
				tmpOject.transform.SetParent(base.gameObject.transform, false);
				listElement[j] = tmpOject;
				// In THUY, code 38 only stores its Animator and is not added to listTrap1.
				if (arrayMap[j] == 38)
				{
					listNoteMap[j].ani = tmpOject.transform.GetChild(0).GetComponent<Animator>();
				}
				else if (arrayMap[j] == 39)
				{
					listNoteMap[j].ani = tmpOject.transform.GetChild(0).GetComponent<Animator>();
					listTrap2.Add(listNoteMap[j]);
					listAlertTrap2.Add(tmpOject.transform.GetChild(1).gameObject);
				}
				if (arrayMap[j] == 19)
				{
					MainManage.instance.campaignSceneManager.towerEnemy = tmpOject.GetComponent<TowerEnemy>();
				}
				else if (arrayMap[j] == 18)
				{
					MainManage.instance.campaignSceneManager.towerPlayer = tmpOject.GetComponent<TowerPlayer>();
				}
			}
		}
		// This second pass is the same for both map kinds. It records the tower cells and rewrites
		// value, while valueReal keeps the raw code. Example: 7 and 25 become 100, 91 becomes 19,
		// 81 becomes 18, 3 becomes 1 and 5 becomes 4, while 2, 4, 38 and 39 stay as they are.
		if (typeMap == TypeMap.THUY)
		{
			for (int k = 0; k < arrayMap.Length; k++)
			{
				if (arrayMap[k] == 19)
				{
					indexTowerEnemy = k;
				}
				if (arrayMap[k] == 18)
				{
					indexTowerPlayer = k;
				}
				if (arrayMap[k] > 5 && arrayMap[k] < 18)
				{
					listNoteMap[k].value = 100;
				}
				else if (arrayMap[k] == 91)
				{
					listNoteMap[k].value = 19;
				}
				else if (arrayMap[k] == 81)
				{
					listNoteMap[k].value = 18;
				}
				else if (arrayMap[k] == 3)
				{
					listNoteMap[k].value = 1;
				}
				else if (arrayMap[k] == 5)
				{
					listNoteMap[k].value = 4;
				}
				else if (arrayMap[k] >= 20 && arrayMap[k] <= 37)
				{
					listNoteMap[k].value = 100;
				}
			}
		}
		else if (typeMap == TypeMap.THO)
		{
			for (int l = 0; l < arrayMap.Length; l++)
			{
				if (arrayMap[l] == 19)
				{
					indexTowerEnemy = l;
				}
				if (arrayMap[l] == 18)
				{
					indexTowerPlayer = l;
				}
				if (arrayMap[l] > 5 && arrayMap[l] < 18)
				{
					listNoteMap[l].value = 100;
				}
				else if (arrayMap[l] == 91)
				{
					listNoteMap[l].value = 19;
				}
				else if (arrayMap[l] == 81)
				{
					listNoteMap[l].value = 18;
				}
				else if (arrayMap[l] == 3)
				{
					listNoteMap[l].value = 1;
				}
				else if (arrayMap[l] == 5)
				{
					listNoteMap[l].value = 4;
				}
				else if (arrayMap[l] >= 20 && arrayMap[l] <= 37)
				{
					listNoteMap[l].value = 100;
				}
			}
		}
		// Item drops are rolled from the rewritten values, so this call must follow the pass
		// above; isIntializeMap is raised only after everything is built.
		listItemMap = InitArrayItem(listNoteMap);
		isIntializeMap = true;
	}

	/// <summary>
	/// Pass the normal positions with 11 rows and 17 columns: the block positions come from the
	/// passed sizes, but mapMiniBoss is always sized 10 by 16. This must run before
	/// UpdateMapMiniboss and GetIndexCellMiniBoss.
	/// </summary>
	public void IntializeMapMiniBoss(Vector3[] listPosition, int rows, int colums)
	{
		listPositionCellMiniboss = GetListPositionCellMiniboss(listPosition, rows, colums);
		rowsBoss = 10;
		columsBoss = 16;
		mapMiniBoss = new NodeMap[rowsBoss * columsBoss];
		for (int i = 0; i < mapMiniBoss.Length; i++)
		{
			mapMiniBoss[i] = new NodeMap();
		}
	}

	public int GetIndexCell(Vector3 posCurrent)
	{
		// Rounds the offset from cell 0 to whole cells. Example: x = -2.4, z = 0.9 gives column
		// 0.8 / 0.4 = 2 and row 0.4 / 0.4 = 1, so the index is 2 + 17 = 19. The result is not
		// clamped, so positions off the grid give indices outside the array.
		indexCell = Mathf.RoundToInt((posCurrent.x - listPositionCell[0].x) / 0.4f) + Mathf.RoundToInt((0f - posCurrent.z + listPositionCell[0].z) / 0.4f) * 17;
		return indexCell;
	}

	/// <summary>
	/// The loops are fixed at 11 by 17, so callers pass those sizes. Cell 0 sits at x = -3.2, z =
	/// 1.3; x grows to the right and z shrinks downward.
	/// </summary>
	public Vector3[] SetPosition(int row, int column)
	{
		Vector3[] listPosition = new Vector3[row * column];
		posCell.y = -0.2f;
		for (int i = 0; i < 11; i++)
		{
			for (int j = 0; j < 17; j++)
			{
				posCell.x = j * 0.4f + -3.2f;
				posCell.z = -i * 0.4f + 1.3f;
				listPosition[i * column + j] = posCell;
			}
		}
		return listPosition;
	}

	/// <summary>
	/// Each block centre is its top-left cell shifted half a cell (0.2) right and down. Example:
	/// block 0 lies at x = -3.0, z = 1.1. y stays 0 here.
	/// </summary>
	public Vector3[] GetListPositionCellMiniboss(Vector3[] listPosition, int row, int column)
	{
		Vector3 posCellMiniboss = Vector3.zero;
		Vector3[] listPositionMiniboss = new Vector3[(row - 1) * (column - 1)];
		for (int i = 0; i < row - 1; i++)
		{
			for (int j = 0; j < column - 1; j++)
			{
				posCellMiniboss.x = listPosition[j + i * column].x + 0.2f;
				posCellMiniboss.z = listPosition[j + i * column].z - 0.2f;
				listPositionMiniboss[j + i * (column - 1)] = posCellMiniboss;
			}
		}
		return listPositionMiniboss;
	}

	public int GetIndexCellMiniBoss(Vector3 posCurrent)
	{
		// Same rounding as GetIndexCell, with the mini-boss origin and a stride of columsBoss
		// (16).
		int indexCellMiniBoss = Mathf.RoundToInt((posCurrent.x - listPositionCellMiniboss[0].x) / 0.4f) + Mathf.RoundToInt((0f - posCurrent.z + listPositionCellMiniboss[0].z) / 0.4f) * columsBoss;
		return indexCellMiniBoss;
	}

	/// <summary>
	/// mapMiniBoss is not reset here, so earlier marks stay until UpdateMapMiniBossWithExplosion
	/// clears them.
	/// </summary>
	public void UpdateMapMiniboss()
	{
		for (int i = 0; i < listNoteMap.Length; i++)
		{
			SetMapMiniBoss(i);
		}
	}

	public void SetMapMiniBoss(int index)
	{
		int[] indexConnectNormal = GetIndexConnectNormal(index);
		// A wall sets its covering blocks to 1 whatever they held; the element, bomb and -7 marks
		// below only fill blocks that are still 0, so the first such mark to reach a block stays
		// until a wall or a clear replaces it.
		if (AiHelper.IsWall(listNoteMap[index].value))
		{
			for (int i = 0; i < indexConnectNormal.Length; i++)
			{
				if (indexConnectNormal[i] != -1)
				{
					mapMiniBoss[indexConnectNormal[i]].value = 1;
				}
			}
		}
		if (AiHelper.IsElement(listNoteMap[index].value))
		{
			for (int j = 0; j < indexConnectNormal.Length; j++)
			{
				if (indexConnectNormal[j] != -1 && mapMiniBoss[indexConnectNormal[j]].value == 0)
				{
					mapMiniBoss[indexConnectNormal[j]].value = 4;
				}
			}
		}
		if (AiHelper.IsBomb(listNoteMap[index].value))
		{
			for (int k = 0; k < indexConnectNormal.Length; k++)
			{
				if (indexConnectNormal[k] != -1 && mapMiniBoss[indexConnectNormal[k]].value == 0)
				{
					mapMiniBoss[indexConnectNormal[k]].value = -9;
				}
			}
		}
		if (listNoteMap[index].value != -7)
		{
			return;
		}
		for (int l = 0; l < indexConnectNormal.Length; l++)
		{
			if (indexConnectNormal[l] != -1 && mapMiniBoss[indexConnectNormal[l]].value == 0)
			{
				mapMiniBoss[indexConnectNormal[l]].value = -7;
			}
		}
	}

	/// <summary>
	/// Lists the mini-boss blocks that cover normal cell c at row r and column c % 17. Block (r,
	/// col) has index 16r + col, which is c - r for the block whose top-left is c. Example: c = 20
	/// gives slot 0 = 2, slot 1 = 3, slot 2 = 19 and slot 3 = 18, that is the blocks up-left, up,
	/// own and left; -1 marks a slot with no block.
	/// </summary>
	public int[] GetIndexConnectNormal(int indexCell)
	{
		for (int i = 0; i < tempArrayIndexConnectNormal.Length; i++)
		{
			tempArrayIndexConnectNormal[i] = -1;
		}
		int row = 0;
		row = indexCell / 17;
		// The four grid corners each touch exactly one block.
		if (indexCell == 0)
		{
			tempArrayIndexConnectNormal[2] = 0;
			return tempArrayIndexConnectNormal;
		}
		if (indexCell == 16)
		{
			tempArrayIndexConnectNormal[3] = indexCell - 1;
			return tempArrayIndexConnectNormal;
		}
		if (indexCell == listNoteMap.Length - 17)
		{
			tempArrayIndexConnectNormal[1] = indexCell - row + 1 - 17;
			return tempArrayIndexConnectNormal;
		}
		if (indexCell == listNoteMap.Length - 1)
		{
			tempArrayIndexConnectNormal[0] = indexCell - row - 17;
			return tempArrayIndexConnectNormal;
		}
		// The top row has no blocks above it, so only its own block and the one to its left are
		// set.
		if (indexCell < 17)
		{
			if (indexCell - row > 0)
			{
				tempArrayIndexConnectNormal[2] = indexCell - row;
			}
			if (indexCell - row - 1 >= 0)
			{
				tempArrayIndexConnectNormal[3] = indexCell - row - 1;
			}
			return tempArrayIndexConnectNormal;
		}
		// Left column: slot 1 holds the cell's own block and slot 2 the block above, the reverse
		// of the interior layout; the callers loop over all slots, so the order does not matter to
		// them.
		if (indexCell % 17 == 0)
		{
			tempArrayIndexConnectNormal[1] = indexCell - row;
			tempArrayIndexConnectNormal[2] = indexCell - row - 17 + 1;
		}
		else
		{
			if ((indexCell + 1) % 17 == 0)
			{
				tempArrayIndexConnectNormal[2] = indexCell - row - 1;
				tempArrayIndexConnectNormal[1] = indexCell - row - 17;
				return tempArrayIndexConnectNormal;
			}
			// The bottom row has no block of its own, only the two blocks above it.
			if (indexCell + 17 + 1 > listNoteMap.Length)
			{
				tempArrayIndexConnectNormal[1] = indexCell - row + 1 - 17;
				tempArrayIndexConnectNormal[0] = indexCell - row - 17;
				return tempArrayIndexConnectNormal;
			}
			tempArrayIndexConnectNormal[2] = indexCell - row;
			tempArrayIndexConnectNormal[3] = indexCell - row - 1;
			tempArrayIndexConnectNormal[0] = indexCell - row - 17;
			tempArrayIndexConnectNormal[1] = indexCell - row - 17 + 1;
		}
		return tempArrayIndexConnectNormal;
	}

	/// <summary>
	/// Inverse mapping: the normal cells under block b. Example: b = 19 gives row 1 and cells 20,
	/// 21, 37 and 38. For any b from 0 to 159 the cells stay within 0 to 186.
	/// </summary>
	public int[] GetIndexConnectMiniBoss(int indexCell)
	{
		int row = 0;
		for (int i = 0; i < tempArrayIndexConnectMiniBoss.Length; i++)
		{
			tempArrayIndexConnectMiniBoss[i] = -1;
		}
		row = indexCell / columsBoss;
		tempArrayIndexConnectMiniBoss[0] = indexCell + row;
		tempArrayIndexConnectMiniBoss[1] = indexCell + row + 1;
		tempArrayIndexConnectMiniBoss[2] = indexCell + row + 17;
		tempArrayIndexConnectMiniBoss[3] = indexCell + row + 17 + 1;
		return tempArrayIndexConnectMiniBoss;
	}

	/// <summary>
	/// True only when all four normal cells under the block have value 0.
	/// </summary>
	public bool IsIndexMapMiniBossEmpty(int indexCell)
	{
		int[] indexConnectMiniBoss = GetIndexConnectMiniBoss(indexCell);
		for (int i = 0; i < indexConnectMiniBoss.Length; i++)
		{
			if (listNoteMap[indexConnectMiniBoss[i]].value != 0)
			{
				return false;
			}
		}
		return true;
	}

	/// <summary>
	/// After an explosion at a normal cell, each covering block whose four cells are all 0 again is
	/// reset to 0.
	/// </summary>
	public void UpdateMapMiniBossWithExplosion(int index)
	{
		int[] indexConnectNormal = GetIndexConnectNormal(index);
		for (int i = 0; i < indexConnectNormal.Length; i++)
		{
			if (indexConnectNormal[i] != -1 && IsIndexMapMiniBossEmpty(indexConnectNormal[i]))
			{
				mapMiniBoss[indexConnectNormal[i]].value = 0;
			}
		}
	}

	/// <summary>
	/// Picks random cells for item drops and returns one item code per cell. PVP keeps the default
	/// percentages.
	/// </summary>
	public int[] InitArrayItem(NodeMap[] map)
	{
		int[] arrayItem = new int[map.Length];
		int indexPick = 0;
		int[] countItem = new int[6];
		int countCandidate = 0;
		int rateSpeed = 20;
		int rateMoreBomb = 20;
		int rateFire = 20;
		int rateStop = 5;
		int rateAmulet = 5;
		int rateCoin = 20;
		if (GameManager.instance.type_Mode == TYPE_MODE.PVE)
		{
			// The maximum gets + 1 because Random.Range with ints excludes its upper bound, so
			// both ends of the configured range can be drawn.
			rateSpeed = UnityEngine.Random.Range(GameManager.instance.infoPVE.drop_item.speed_min, GameManager.instance.infoPVE.drop_item.speed_max + 1);
			rateMoreBomb = UnityEngine.Random.Range(GameManager.instance.infoPVE.drop_item.more_bomb_min, GameManager.instance.infoPVE.drop_item.more_bomb_max + 1);
			rateFire = UnityEngine.Random.Range(GameManager.instance.infoPVE.drop_item.fire_min, GameManager.instance.infoPVE.drop_item.fire_max + 1);
			rateStop = UnityEngine.Random.Range(GameManager.instance.infoPVE.drop_item.stop_min, GameManager.instance.infoPVE.drop_item.stop_max + 1);
			rateAmulet = UnityEngine.Random.Range(GameManager.instance.infoPVE.drop_item.amulet_min, GameManager.instance.infoPVE.drop_item.amulet_max + 1);
			rateCoin = UnityEngine.Random.Range(GameManager.instance.infoPVE.drop_item.coin_min, GameManager.instance.infoPVE.drop_item.coin_max + 1);
		}
		else if (GameManager.instance.type_Mode != TYPE_MODE.PVP)
		{
			// Modes other than PVE and PVP use campaign rates; the offline tutorial gets no items,
			// and the tutorial gets only item 3 at cell 126.
			if (GameManager.instance.isSceneTutorialOffline)
			{
				return arrayItem;
			}
			if (GameManager.instance.isSceneTutorial)
			{
				arrayItem[126] = 3;
				return arrayItem;
			}
			rateSpeed = UnityEngine.Random.Range(GameManager.instance.campaignBase.drop_item.speed_min, GameManager.instance.campaignBase.drop_item.speed_max + 1);
			rateMoreBomb = UnityEngine.Random.Range(GameManager.instance.campaignBase.drop_item.more_bomb_min, GameManager.instance.campaignBase.drop_item.more_bomb_max + 1);
			rateFire = UnityEngine.Random.Range(GameManager.instance.campaignBase.drop_item.fire_min, GameManager.instance.campaignBase.drop_item.fire_max + 1);
			rateStop = UnityEngine.Random.Range(GameManager.instance.campaignBase.drop_item.stop_min, GameManager.instance.campaignBase.drop_item.stop_max + 1);
			rateAmulet = UnityEngine.Random.Range(GameManager.instance.campaignBase.drop_item.amulet_min, GameManager.instance.campaignBase.drop_item.amulet_max + 1);
			rateCoin = UnityEngine.Random.Range(GameManager.instance.campaignBase.drop_item.coin_min, GameManager.instance.campaignBase.drop_item.coin_max + 1);
		}
		List<int> listCandidate = new List<int>();
		for (int i = 0; i < map.Length; i++)
		{
			// Only cells whose rewritten value lies outside 0, 1, 2, 3 and 100 can hold an item.
			if (map[i].value != 1 && map[i].value != 2 && map[i].value != 3 && map[i].value != 100 && map[i].value != 0)
			{
				listCandidate.Add(i);
			}
		}
		countCandidate = listCandidate.Count;
		// The product is divided as integers before CeilToInt receives it, so each count is
		// rounded down. Example: 20 percent of 23 candidates gives 460 / 100 = 4.
		countItem[0] = Mathf.CeilToInt(rateSpeed * countCandidate / 100);
		countItem[1] = Mathf.CeilToInt(rateMoreBomb * countCandidate / 100);
		countItem[2] = Mathf.CeilToInt(rateFire * countCandidate / 100);
		countItem[3] = rateStop * countCandidate / 100;
		countItem[4] = rateAmulet * countCandidate / 100;
		countItem[5] = Mathf.CeilToInt(rateCoin * countCandidate / 100);
		// Kinds are drawn in a fixed order (1 speed, 2 more bomb, 3 fire, 4 stop, 5 amulet, 6
		// coin), and each picked cell leaves the pool, so a cell never gets two drops. The six
		// percentages must total 100 or less; otherwise the pool empties and listCandidate[indexPick] throws.
		for (int j = 0; j < countItem[0]; j++)
		{
			indexPick = UnityEngine.Random.Range(0, listCandidate.Count);
			arrayItem[listCandidate[indexPick]] = 1;
			listCandidate.RemoveAt(indexPick);
		}
		for (int k = 0; k < countItem[1]; k++)
		{
			indexPick = UnityEngine.Random.Range(0, listCandidate.Count);
			arrayItem[listCandidate[indexPick]] = 2;
			listCandidate.RemoveAt(indexPick);
		}
		for (int l = 0; l < countItem[2]; l++)
		{
			indexPick = UnityEngine.Random.Range(0, listCandidate.Count);
			arrayItem[listCandidate[indexPick]] = 3;
			listCandidate.RemoveAt(indexPick);
		}
		for (int m = 0; m < countItem[3]; m++)
		{
			indexPick = UnityEngine.Random.Range(0, listCandidate.Count);
			arrayItem[listCandidate[indexPick]] = 4;
			listCandidate.RemoveAt(indexPick);
		}
		for (int n = 0; n < countItem[4]; n++)
		{
			indexPick = UnityEngine.Random.Range(0, listCandidate.Count);
			arrayItem[listCandidate[indexPick]] = 5;
			listCandidate.RemoveAt(indexPick);
		}
		for (int indexCoin = 0; indexCoin < countItem[5]; indexCoin++)
		{
			indexPick = UnityEngine.Random.Range(0, listCandidate.Count);
			arrayItem[listCandidate[indexPick]] = 6;
			listCandidate.RemoveAt(indexPick);
		}
		return arrayItem;
	}

	public int GetIndexCellBoss(Vector3 posCurrent)
	{
		// Same rounding with the boss origin and a stride of 21; IntializeMapBoss must run first.
		indexCell = Mathf.RoundToInt((posCurrent.x - listPositionCellBoss[0].x) / 0.4f) + Mathf.RoundToInt((0f - posCurrent.z + listPositionCellBoss[0].z) / 0.4f) * 21;
		return indexCell;
	}

	/// <summary>
	/// Returns a 3x3 footprint around index: slot 0 the centre, 1 and 2 left and right, 3 below
	/// (+17), 4 above (-17), 5 and 6 below-left and below-right, 7 and 8 above-left and
	/// above-right. Slots stay -1 where the BossHelper check fails, and a corner is tried only when
	/// its vertical neighbour exists.
	/// </summary>
	public int[] PosBoss(int index)
	{
		int[] listIndexBoss = new int[9];
		for (int i = 0; i < listIndexBoss.Length; i++)
		{
			listIndexBoss[i] = -1;
		}
		listIndexBoss[0] = index;
		if (BossHelper.IsLeft(listIndexBoss[0], listNoteMap, columns, rows))
		{
			listIndexBoss[1] = listIndexBoss[0] - 1;
		}
		if (BossHelper.IsRight(listIndexBoss[0], listNoteMap, columns, rows))
		{
			listIndexBoss[2] = listIndexBoss[0] + 1;
		}
		if (BossHelper.IsDown(listIndexBoss[0], listNoteMap, columns, rows))
		{
			listIndexBoss[3] = listIndexBoss[0] + 17;
			if (BossHelper.IsLeft(listIndexBoss[3], listNoteMap, columns, rows))
			{
				listIndexBoss[5] = listIndexBoss[3] - 1;
			}
			if (BossHelper.IsRight(listIndexBoss[3], listNoteMap, columns, rows))
			{
				listIndexBoss[6] = listIndexBoss[3] + 1;
			}
		}
		if (BossHelper.IsUp(listIndexBoss[0], listNoteMap, columns, rows))
		{
			listIndexBoss[4] = listIndexBoss[0] - 17;
			if (BossHelper.IsLeft(listIndexBoss[4], listNoteMap, columns, rows))
			{
				listIndexBoss[7] = listIndexBoss[4] - 1;
			}
			if (BossHelper.IsRight(listIndexBoss[4], listNoteMap, columns, rows))
			{
				listIndexBoss[8] = listIndexBoss[4] + 1;
			}
		}
		return listIndexBoss;
	}

	public void IntializeMapBoss(int rows, int colums)
	{
		listPositionCellBoss = SetPositionBoss(rows, colums);
	}

	/// <summary>
	/// The origin moves two cells left and up, to x = -4.0 and z = 2.1, so with 21 columns the grid
	/// reaches x = 4.0, two cells past each side of the normal grid. y keeps whatever posCell
	/// already holds.
	/// </summary>
	private Vector3[] SetPositionBoss(int row, int column)
	{
		Vector3[] listPositionBoss = new Vector3[row * column];
		for (int i = 0; i < row; i++)
		{
			for (int j = 0; j < column; j++)
			{
				posCell.x = j * 0.4f + -3.2f - 0.8f;
				posCell.z = -i * 0.4f + 1.3f + 0.8f;
				listPositionBoss[i * column + j] = posCell;
			}
		}
		return listPositionBoss;
	}

	private void CheckTiming(int index, MapControl controlMap, Bomb bomb)
	{
		// A value of 0 means unset. Otherwise the larger value wins: if two bombs give 1.5 and
		// 0.8, the cell keeps 1.5.
		if (controlMap.listNoteMap[index].timeExplosion < bomb.timeExplosion - bomb.timeWait || controlMap.listNoteMap[index].timeExplosion == 0f)
		{
			controlMap.listNoteMap[index].timeExplosion = bomb.timeExplosion - bomb.timeWait;
		}
	}

	/// <summary>
	/// Rebuilds every node's timeExplosion from the live bombs, and only in PVE once the map
	/// exists. All timings are zeroed first, so a cell no bomb reaches ends at 0.
	/// </summary>
	public void UpdateTiming()
	{
		Bomb[] listBomb = MainManage.instance.listBomb;
		if (GameManager.instance.type_Mode != TYPE_MODE.PVE || listNoteMap == null)
		{
			return;
		}
		listIndexCellUp.Clear();
		listIndexCellDown.Clear();
		listIndexCellRight.Clear();
		listIndexCellLeft.Clear();
		for (int i = 0; i < listNoteMap.Length; i++)
		{
			listNoteMap[i].timeExplosion = 0f;
		}
		for (int j = 0; j < listBomb.Length; j++)
		{
			// Unity's overloaded != skips empty slots and destroyed bombs.
			if (!(listBomb[j] != null))
			{
				continue;
			}
			AiHelper.GetListIndexExplosionCellUp(listIndexCellUp, listNoteMap, listBomb[j].indexCell, listBomb[j].sizeExplosion, columns, rows);
			AiHelper.GetListIndexExplosionCellDown(listIndexCellDown, listNoteMap, listBomb[j].indexCell, listBomb[j].sizeExplosion, columns, rows);
			AiHelper.GetListIndexExplosionCellRight(listIndexCellRight, listNoteMap, listBomb[j].indexCell, listBomb[j].sizeExplosion, columns, rows);
			AiHelper.GetListIndexExplosionCellLeft(listIndexCellLeft, listNoteMap, listBomb[j].indexCell, listBomb[j].sizeExplosion, columns, rows);
			for (int k = 0; k < listIndexCellUp.Count; k++)
			{
				CheckTiming(listIndexCellUp[k], this, listBomb[j]);
			}
			for (int l = 0; l < listIndexCellDown.Count; l++)
			{
				CheckTiming(listIndexCellDown[l], this, listBomb[j]);
			}
			for (int m = 0; m < listIndexCellLeft.Count; m++)
			{
				CheckTiming(listIndexCellLeft[m], this, listBomb[j]);
			}
			for (int n = 0; n < listIndexCellRight.Count; n++)
			{
				CheckTiming(listIndexCellRight[n], this, listBomb[j]);
			}
			// The bomb's own cell comes from its transform position, not from its indexCell field.
			CheckTiming(GetIndexCell(listBomb[j].transform.position), this, listBomb[j]);
		}
	}

	private void FixedUpdate()
	{
		// UpdateTiming returns at once outside PVE, so this check only skips the call in PVP and
		// CAMPAIGN.
		if (GameManager.instance.type_Mode != TYPE_MODE.PVP && GameManager.instance.type_Mode != TYPE_MODE.CAMPAIGN)
		{
			UpdateTiming();
		}
	}
}
