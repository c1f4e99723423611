// The game's own data class behind GameManager.instance.data, continued: the members whose types come with the
// protocol messages (chests, friends, the diamond packs of the store) and the match (enemies).
using System.Collections.Generic;
using System.Linq;

public partial class GameData
{
	public DataFreeChestInbound freeChestData;

	/// <summary>
	/// The battle chests by the crowns they need (DataHandler sorts them).
	/// </summary>
	public List<DataWinChestInbound> winChestData = new List<DataWinChestInbound>();

	public FriendInbound friendInfo;

	public List<ShopDaimond> listShopDaimond = new List<ShopDaimond>();

	/// <summary>
	/// Enemy id to its table.
	/// </summary>
	public Dictionary<int, EnemyBase> listEnemy = new Dictionary<int, EnemyBase>();

	/// <summary>
	/// The battle chest the player is filling: the first that needs at least the crowns of the player's chest.
	/// </summary>
	public DataWinChestInbound GetWinChestData()
	{
		int crowns = profile.chestWin.maxScore;
		return winChestData.FirstOrDefault(a => a.crown >= crowns) ?? winChestData.LastOrDefault();
	}
}
