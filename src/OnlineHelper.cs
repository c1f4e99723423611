/*
 * Computes which grid cells bombs reach and appends one InfoFx per hit cell to a list the caller
 * owns. GetListExplosives sends bombs with id 0 and non-rocket bombs to the cross-shaped
 * GetListExplosive, and rockets to the square GetListExplosionRocket. Cells are indices into a
 * flattened grid, so a row step is columns and a column step is 1. Neighbour values come from
 * AiHelper reading listNoteMap.
 */
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// Data holder for a direction and a player id; nothing in this file reads it.
/// </summary>
public class InfoTrapSkill
{
	public int dir;
	public int idPlayer;
}
public class OnlineHelper
{
	/// <summary>
	/// Scratch storage that every call overwrites: the current cell, its neighbour's value, and a
	/// rocket's row cells.
	/// </summary>
	private int tempInt=0;
	private int tempInt2=0;
	private List<int> listMid=new List<int>();
	/// <summary>
	/// listgoal is appended to and never cleared, so hits from all bombs accumulate in it. For a
	/// non-zero id, dic must hold that id, or the Dictionary indexer throws KeyNotFoundException.
	/// </summary>
	public void GetListExplosives(List<InfoFx> listgoal,List<BombExplosiveInbound> listBomb,Dictionary<int,BombOnline> dic,MapOnlineController mapController) 
	{
		for (int i=0; i<listBomb.Count; i++) {
            if (listBomb [i].id == 0) {
                GetListExplosive (listgoal, listBomb [i].pos, listBomb [i].typeFX, listBomb [i].ranger, mapController);
			} else {
                if (dic [listBomb [i].id].typeBomb == TYPE_BOMB_SERVER.ROCKET) {
                    GetListExplosionRocket (listgoal, listBomb [i].pos, listBomb [i].typeFX, listBomb [i].ranger, mapController);
				} else {
                    GetListExplosive (listgoal, listBomb [i].pos, listBomb [i].typeFX, listBomb [i].ranger, mapController);
				}
			}
		}
	}
    /// <summary>
    /// Spreads up, down, right and left, up to ranger steps each way. Step i reads the neighbour of
    /// the cell i steps out, so the bomb cell itself is never added. Example: columns 10, indexBomb
    /// 25, ranger 2 tests cells 15 and 5 going up.
    /// </summary>
    public  void GetListExplosive(List<InfoFx> listgoal,int indexBomb,int typeFx,int ranger,MapOnlineController mapController) 
	{
		for (int i=0; i<ranger; i++) 
		{
            tempInt = indexBomb - i * mapController.columns;;
            tempInt2 = AiHelper.GetValueNeighboorUp(tempInt, mapController.listNoteMap, mapController.columns, mapController.rows);
			// A cell is added only once in the whole list, even if an earlier bomb already reached
			// it.
			if (isExplosive (tempInt2)&&!isExist(listgoal,tempInt-mapController.columns)) 
			{
				InfoFx e=new InfoFx ();
				e.typeFX = typeFx;
                e.indexExplosive = tempInt-mapController.columns;               
				listgoal.Add (e);
			}
			// Values 4 and 5 are both explosive and stopping, so such a cell is hit and ends the
			// ray; 1, 3 and -1 end the ray without a hit.
			if (IsStopExplosive (tempInt2))
			break;
		}
		for (int i=0; i<ranger; i++) 
		{
            tempInt = indexBomb + i * mapController.columns;
            tempInt2 = AiHelper.GetValueNeighboorDown(tempInt, mapController.listNoteMap, mapController.columns, mapController.rows);
            if (isExplosive (tempInt2)&&!isExist(listgoal,tempInt+mapController.columns)) 
			{
				InfoFx e=new InfoFx ();
				e.typeFX = typeFx;
                e.indexExplosive = tempInt+mapController.columns;
				listgoal.Add (e);
			}
		if (IsStopExplosive (tempInt2))
			break;

		}
		for (int i=0; i<ranger; i++) 
		{
            tempInt = indexBomb + i;
            tempInt2 = AiHelper.GetValueNeighboorRight(tempInt, mapController.listNoteMap, mapController.columns, mapController.rows);
            if (isExplosive (tempInt2)&&!isExist(listgoal,tempInt+1)) 
			{
				InfoFx e=new InfoFx ();
				e.typeFX = typeFx;
				e.indexExplosive = tempInt+1;
				listgoal.Add (e);
            }
			if (IsStopExplosive (tempInt2))
			break;

		}
		for (int i=0; i<ranger; i++) 
		{
            tempInt = indexBomb - i;
            tempInt2 = AiHelper.GetValueNeighboorLeft(tempInt, mapController.listNoteMap, mapController.columns, mapController.rows);
            if (isExplosive (tempInt2)&&!isExist(listgoal,tempInt-1)) 
			{
				InfoFx e=new InfoFx ();
				e.typeFX = typeFx;
				e.indexExplosive = tempInt-1;
				listgoal.Add (e);
            }
			if (IsStopExplosive (tempInt2))
			break;

		}
	}
	public bool isExist(List<InfoFx> listInfo,int value)
	{
		for (int i = 0; i < listInfo.Count; i++) 
		{
			if (listInfo [i].indexExplosive == value)
				return true;
		}
		return false;
	}
	/// <summary>
	/// Cells valued 0, 4, 5, 38, 39 or 100 can be hit; 100 also logs a debug line.
	/// </summary>
	private bool isExplosive(int value)
	{
		if (value == 100)
			Helper.ShowDebugColor ("Explosive on River");
		if (value == 4 || value == 5 || value == 0 ||value ==100||value==38||value==39)
			return true;
		return false;
	}
	private bool IsStopExplosive(int value)
	{
		if (value == 1 || value == 3 || value == 4 || value == 5|| value == -1)
			return true;
		return false;
	}
    /// <summary>
    /// Walks size cells left and right and collects that row in listMid, centre first. It then runs
    /// size cells up and down from each row cell, which covers a square of side 2*size+1 without
    /// its centre. Example: size 1, columns 10, indexCell 55 gives 54, 56, 45, 65, 44, 64, 46, 66.
    /// No isExist check is made here.
    /// </summary>
    public void GetListExplosionRocket(List<InfoFx> listGoal, int indexCell, int typeFx, int size, MapOnlineController mapControl)
    {
        int cell = indexCell;
        listMid.Clear();
        listMid.Add(indexCell);
        int value;          
        for (int i = 0; i < size; i++)
        {
            cell = indexCell - i;
            value = AiHelper.GetValueNeighboorLeft(cell, mapControl.listNoteMap, mapControl.columns, mapControl.rows);
            // Only -1 ends a ray here; any other value just decides whether the cell is recorded.
            if (value == -1)
                break;
            // The row cell is kept for the vertical pass even when isExplosion rejects it.
            listMid.Add(cell - 1);
            if (isExplosion(value))
            {
                InfoFx info = new InfoFx();
                info.typeFX = typeFx;
                info.indexExplosive = cell - 1;
                listGoal.Add(info);
            }
        }
        for (int i = 0; i < size; i++)
        {
            cell = indexCell + i;
            value = AiHelper.GetValueNeighboorRight(cell, mapControl.listNoteMap, mapControl.columns, mapControl.rows);
            if (value == -1)
                break;
            listMid.Add(cell + 1);
            if (isExplosion(value))
            {
                InfoFx info = new InfoFx();
                info.typeFX = typeFx;
                info.indexExplosive = cell + 1;
                listGoal.Add(info);
            }
        }
        for (int i = 0; i < listMid.Count; i++)
        {
            for (int j = 0; j < size; j++)
            {
                cell = listMid[i] - j * mapControl.columns;
                value = AiHelper.GetValueNeighboorUp(cell, mapControl.listNoteMap, mapControl.columns, mapControl.rows);
                if (value == -1)
                    break;
                if (isExplosion(value))
                {
                    InfoFx info = new InfoFx();
                    info.typeFX = typeFx;
                    info.indexExplosive = cell - mapControl.columns;
                    listGoal.Add(info);
                }
            }
            for (int j = 0; j < size; j++)
            {
                cell = listMid[i] + j * mapControl.columns;
                value = AiHelper.GetValueNeighboorDown(cell, mapControl.listNoteMap, mapControl.columns, mapControl.rows);
                if (value == -1)
                    break;
                if (isExplosion(value))
                {
                    InfoFx info = new InfoFx();
                    info.typeFX = typeFx;
                    info.indexExplosive = cell + mapControl.columns;
                    listGoal.Add(info);
                }
            }

        }
    }
    /// <summary>
    /// Every value except 1 counts as a hit, -1 included.
    /// </summary>
    public static bool isExplosion(int value)
    {
        if (value == 1)
            return false;
        return true;
    }
}
