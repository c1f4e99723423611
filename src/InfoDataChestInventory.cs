/*
 * Declares an ItemInventory subtype that adds no members of its own.
 */
using UnityEngine;

public class InfoDataChestInventory : ItemInventory
{

}
