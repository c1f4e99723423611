// The game's own ConvertId (missing from the first commit): a product id to its place in the shop's lists (and so in
// the icon lists), as DataShop fills ShopConfig's id lists.
public static class ConvertId
{
	public static int Item(int id)
	{
		return ShopConfig.listIdItem.IndexOf(id);
	}

	public static int Powerup(int id)
	{
		return ShopConfig.listIdPowerUP.IndexOf(id);
	}

	public static int BombStyle(int id)
	{
		return ShopConfig.listIdBombd.IndexOf(id);
	}

	public static int BombFX(int id)
	{
		return ShopConfig.listIdBombFx.IndexOf(id);
	}

	public static int IndexChest(int id)
	{
		return ShopConfig.listIdChest.IndexOf(id);
	}

	public static int IndexChestEvent(int id)
	{
		return ShopConfig.listIdChestEvent.IndexOf(id);
	}
}
