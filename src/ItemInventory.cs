using UnityEngine;
/// <summary>
/// Base record for one inventory card; each card kind casts it to its own subclass.
/// </summary>
public class ItemInventory
{
	public Sprite icon;
	public bool isNew;
	public bool isOwn;
	// có thuộc tính item cần quản lý thì extend ra
	public int id;
	public string name;
	public int sell;
	public int quantity;
	public string description;
	/// <summary>
	/// Position of this card in the inventory list for its TypeFunctionCard.
	/// </summary>
	public int index;
	public IDFuncInventory TypeFunctionCard;
	public CardInventoryController cardInventoryController;

}
