/*
 * Holds one power-up card's type, upgrade count, gold cost and attribute value.
 */
using UnityEngine;
public class DataElementPowerUpInventory : ItemInventory
{
	public int typeCard;
	public int quantityUpgradesCard;
	public int goldUpgradeCard;
	public float attribute;
	public string nameAttribute = "LOCK";
}
