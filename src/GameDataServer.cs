// The game's own data class behind GameManager.instance.data, continued: the store's diamond packs (ShopDaimond waits,
// through the store, for the match classes).
using System.Collections.Generic;

public partial class GameData
{
	public List<ShopDaimond> listShopDaimond = new List<ShopDaimond>();
}
