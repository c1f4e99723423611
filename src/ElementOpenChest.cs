// The game's own ElementOpenChest: what one card of an opened chest shows.
using UnityEngine;

public class ElementOpenChest : MonoBehaviour
{
	public Sprite icon;

	public int quantityRecieve;

	public string name;

	public bool isTypeCard;

	public string nameTypeCard;

	public int quantityCurrent;

	public int quantityRequireUpgrades;
}
