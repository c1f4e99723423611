/*
 * Answers yes-or-no questions about map cells for the AI. Each cell is read from
 * mapController.listNoteMap by the node's id. The timing checks compare the cell's timeExplosion
 * with a travel cost times 0.4, divided by speed.
 */
using UnityEngine;

public class SearchHelper
{
	/// <summary>
	/// Every timing check divides by this, so a lower speed widens the window in which a pending
	/// blast counts as unsafe.
	/// </summary>
	public float speed = 0.8f;

	public bool IsNodeSafe(Node inputNode, int inputCost, MapControl mapController)
	{
		// A timeExplosion of 0 or less always passes. With cost 2 and speed 0.8 the limit is
		// 2*0.4*1.5/0.8 = 1.5, so a blast due in 1 fails and one due in 2 passes.
		if (mapController.listNoteMap[inputNode.id].timeExplosion > 0 && mapController.listNoteMap[inputNode.id].timeExplosion < inputCost * 0.4f * 1.5 / speed)
		{
			return false;//không an toàn
		}
		return true;
	}

	public bool IsNodeSafeAdjecent(Node inputNode, int inputCost, MapControl mapController)
	{
		if (mapController.listNoteMap[inputNode.id].timeExplosion > 0 && mapController.listNoteMap[inputNode.id].timeExplosion < inputCost * 0.4f * 1.5 / speed)
		{
			return false;//không an toàn
		}
		return true;
	}

	public bool IsNodeSafeEscapseDanger(Node inputNode, int inputCost, MapControl mapController)
	{
		// Has no 1.5 margin, so cost 2 at speed 0.8 gives a limit of 1.0.
		if (mapController.listNoteMap[inputNode.id].timeExplosion > 0 && mapController.listNoteMap[inputNode.id].timeExplosion < inputCost * 0.4f / speed)
		{
			Helper.ShowDebug("Node khong an toan khong add vao list dc");
			return false;//không an toàn
		}
		return true;
	}

	public bool IsNodeSafeWithTime(Node inputNode, int inputCost, float timeSafe, MapControl mapController)
	{
		if (mapController.listNoteMap[inputNode.id].timeExplosion > 0)
		{
			// A blast due before Config.TIME_DANGER_EVENT + 0.5 also fails, whatever the cost.
			if (mapController.listNoteMap[inputNode.id].timeExplosion < inputCost * 0.4f / speed
				|| mapController.listNoteMap[inputNode.id].timeExplosion < Config.TIME_DANGER_EVENT + 0.5f)
			{
				return false;//không an toàn
			}
		}
		return true;
	}

	public bool IsNodeInvisibleEmpty(Node inputNode, MapControl mapController)
	{
		// Other values are rejected before the map is read.
		if (inputNode.value != 2)
		{
			return false;
		}
		if (mapController.listNoteMap[inputNode.id].timeExplosion == 0)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Scratch value shared by the neighbour checks. These stop at the first neighbour, in the
	/// order down, up, right, left, that AiHelper.IsElement accepts.
	/// </summary>
	int tempInt;
	public bool IsHaveNeighElement(int index, MapControl mapController)
	{
		tempInt = AiHelper.GetValueNeighboorDown(index, mapController.listNoteMap, mapController.columns, mapController.rows);
		if (AiHelper.IsElement(tempInt))
		{
			return true;
		}
		tempInt = AiHelper.GetValueNeighboorUp(index, mapController.listNoteMap, mapController.columns, mapController.rows);
		if (AiHelper.IsElement(tempInt))
		{
			return true;
		}
		tempInt = AiHelper.GetValueNeighboorRight(index, mapController.listNoteMap, mapController.columns, mapController.rows);
		if (AiHelper.IsElement(tempInt))
		{
			return true;
		}
		tempInt = AiHelper.GetValueNeighboorLeft(index, mapController.listNoteMap, mapController.columns, mapController.rows);
		if (AiHelper.IsElement(tempInt))
		{
			return true;
		}
		return false;
	}
}
