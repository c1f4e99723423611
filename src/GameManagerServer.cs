// The game's own GameManager, continued: the members whose types come with the protocol messages (GameConnector's
// handlers, SaveDataServer's bundle inbounds, PVEInbound) and the campaign level (CampaignBase).
using UnityEngine;

public partial class GameManager
{
	public GameConnector gameConnector;

	public SaveDataServer saveDataServer = new SaveDataServer();

	public PVEInbound infoPVE;

	public CampaignBase campaignBase = new CampaignBase();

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

	/// <summary>
	/// Plays the campaign level levelCamp: the level comes from the cached campaign bundle, then the match scene.
	/// </summary>
	public void GetDataCampaign()
	{
		type_Mode = TYPE_MODE.CAMPAIGN;
		saveDataServer.LoadCampaignData();
		SceneFading.Instance.LoadLevelAsync("Main");
	}
}
