// The game's own ConvertId: a product id to its place in the shop's lists (and so in
// the icon lists), as DataShop fills ShopConfig's id lists.
public static class ConvertId
{
	// Items are numbered from 18 (TypeItemShopServer), in the icon list's order: the offline tutorial's reward (item 18)
	// asks before any shop data has come.
	public static int Item(int id)
	{
		return id - (int)TypeItemShopServer.BOMB_TIMER;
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
