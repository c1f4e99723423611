// The game's own GameManager, continued: the members whose types wait for the match classes (GameConnector's handlers
// and, through the store, SaveDataServer's shop bundle).
using UnityEngine;

public partial class GameManager
{
	public GameConnector gameConnector;

	public SaveDataServer saveDataServer = new SaveDataServer();

	/// <summary>
	/// A new hero bundle: kept in the profile, then read back into the hero tables.
	/// </summary>
	public void SaveDataHero(byte[] bytes)
	{
		saveDataServer.SaveHero(bytes);
		saveDataServer.LoadHero();
	}

	public void SaveDataEnemy(byte[] bytes)
	{
		saveDataServer.SaveEnemy(bytes);
		saveDataServer.LoadEnemy();
	}

	public void SaveDataShop(byte[] bytes)
	{
		saveDataServer.SaveShop(bytes);
		saveDataServer.LoadShop();
	}
}
