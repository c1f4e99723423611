/*
 * Holds the numbers that tune the AI's search: bomb counts, search ranges, safety times, rates and
 * a speed tolerance. Each field starts from its declared value, and SetInfoAi overwrites a
 * level-dependent subset of them.
 */
using UnityEngine;

public class ParameterAISearch
{
	/*set lv ai*/
	public bool IsMaxPower;

	/// <summary>
	/// Evaluates to 0.1. SetInfoAi never changes it, nor IsMaxPower, timeSafeMove through speedMin,
	/// rangerNormal or rangerAttackCompetitor.
	/// </summary>
	public float TIME_UPDATE_ACTION = 0.5f / 5f;

	public int QUANTITY_MAX_PLACE_BOMB_DISTROY_ELEMENT = 3;
	public int RANGER_MAX_GET_NEIGHBOR = 3;
	public int RANGER_MAX_GET_ITEM = 5;
	public int QUANTITY_MAX_PLACE_BOMB_ATTACK = 6;

	public float timeSafeMove = 2.5f;//5 * 0.4 + 0,5
	public float timeSafeMission = 2f;
	public float rateEnoughQuantityBomb = 0.8f;
	public float rateEnoughRangerBomb = 0.8f;
	public float rateEnoughSpeed = 0.8f;
	public float timeSafeMoveAttack = 1.5f;
	public float speedMin = 1;

	public int rangerMissionDestroyElement = 3;
	public int rangerNormal = -1;
	public int rangerEatItem = 6;
	public int rangerAttackCompetitor = 3;

	/// <summary>
	/// Starts at 0.1. Levels 0 and 1 raise it to 0.2, levels 2 and 3 keep 0.1, and every higher or
	/// unknown level sets it to 0.
	/// </summary>
	public float deltaSpeedMax = 1 / 10f;

	/// <summary>
	/// Every case assigns the same seven fields, so a later call fully replaces the values set by
	/// an earlier level.
	/// </summary>
	public void SetInfoAi(int level)
	{
		switch (level)
		{
			case 0:
				QUANTITY_MAX_PLACE_BOMB_DISTROY_ELEMENT = 2;
				RANGER_MAX_GET_NEIGHBOR = 2;
				RANGER_MAX_GET_ITEM = 2;
				QUANTITY_MAX_PLACE_BOMB_ATTACK = 3;
				rangerMissionDestroyElement = 2;
				deltaSpeedMax = 1 / 5f;
				rangerEatItem = 3;
				break;
			case 1:
				QUANTITY_MAX_PLACE_BOMB_DISTROY_ELEMENT = 2;
				RANGER_MAX_GET_NEIGHBOR = 2;
				RANGER_MAX_GET_ITEM = 3;
				QUANTITY_MAX_PLACE_BOMB_ATTACK = 3;
				rangerMissionDestroyElement = 3;
				deltaSpeedMax = 1 / 5f;
				rangerEatItem = 3;
				break;
			case 2:
				QUANTITY_MAX_PLACE_BOMB_DISTROY_ELEMENT = 3;
				RANGER_MAX_GET_NEIGHBOR = 3;
				RANGER_MAX_GET_ITEM = 3;
				QUANTITY_MAX_PLACE_BOMB_ATTACK = 4;
				rangerMissionDestroyElement = 3;
				deltaSpeedMax = 1 / 10f;
				rangerEatItem = 4;
				break;
			case 3:
				QUANTITY_MAX_PLACE_BOMB_DISTROY_ELEMENT = 3;
				RANGER_MAX_GET_NEIGHBOR = 3;
				RANGER_MAX_GET_ITEM = 5;
				QUANTITY_MAX_PLACE_BOMB_ATTACK = 6;
				rangerMissionDestroyElement = 3;
				deltaSpeedMax = 1 / 10f;
				rangerEatItem = 5;
				break;
			case 4:
				QUANTITY_MAX_PLACE_BOMB_DISTROY_ELEMENT = 3;
				RANGER_MAX_GET_NEIGHBOR = 3;
				RANGER_MAX_GET_ITEM = 5;
				QUANTITY_MAX_PLACE_BOMB_ATTACK = 6;
				rangerMissionDestroyElement = 6;
				deltaSpeedMax = 0;
				rangerEatItem = 6;
				break;
			case 5:
				QUANTITY_MAX_PLACE_BOMB_DISTROY_ELEMENT = 5;
				RANGER_MAX_GET_NEIGHBOR = 3;
				RANGER_MAX_GET_ITEM = 5;
				QUANTITY_MAX_PLACE_BOMB_ATTACK = 7;
				rangerMissionDestroyElement = 6;
				deltaSpeedMax = 0;
				rangerEatItem = 6;
				break;
			// Takes any level outside 0 to 5, negatives included, and matches level 4 except that
			// rangerMissionDestroyElement is 4 instead of 6.
			default:
				QUANTITY_MAX_PLACE_BOMB_DISTROY_ELEMENT = 3;
				RANGER_MAX_GET_NEIGHBOR = 3;
				RANGER_MAX_GET_ITEM = 5;
				QUANTITY_MAX_PLACE_BOMB_ATTACK = 6;
				rangerMissionDestroyElement = 4;
				deltaSpeedMax = 0;
				rangerEatItem = 6;
				break;
		}
	}
}
