using System;
using System.Linq;
using GameServer;
using UnityEngine;
using Xunit;

/// <summary>
/// A phone starts and logs in by its device id on the server the server list names (whose country rule
/// gates online play), a new player chooses a hero and a name, and the connection comes back after it drops.
/// </summary>
public class StartTests : IDisposable
{
	public void Dispose()
	{
		EngineHost.SendToAll("OnApplicationQuit");
		EngineHost.Reset();
		// The tests that boot without a server find none.
		Play.SceneTable.Port = 0;
	}

	/// <summary>
	/// A new device is sent to choose a hero; the chosen player lands in the lobby.
	/// </summary>
	private static void ChooseHero(string device, string name)
	{
		Phone.Start(device);
		Assert.True(Phone.RunUntil(() => EngineHost.ActiveScene == "UIChooseCharacter"));
		EngineHost.Step(2);
		Phone.Run("call ChooseHeroLogin.ChooseHero 1", "type ifName " + name, "call ChooseHeroLogin.ClickConfirm");
		Assert.True(Phone.RunUntil(() => EngineHost.ActiveScene == "UILobbyLanII" && SceneUIController.instance != null));
	}

	private static Account Account()
	{
		return Phone.Server.Accounts.Find(SystemInfo.deviceUniqueIdentifier);
	}

	[Fact]
	public void ANewDeviceChoosesItsHeroAndName_ThenEachStartLogsTheSameAccountIn()
	{
		string device = Phone.NewDevice();
		Phone.Start(device);
		Assert.True(Phone.RunUntil(() => EngineHost.ActiveScene == "UIChooseCharacter"));
		EngineHost.Step(2);

		// A two-letter name is refused with its dialog, and nothing is sent.
		Phone.Run("call ChooseHeroLogin.ChooseHero 1", "type ifName Al", "tap btConfirm");
		Assert.True(DialogBehaviour.Instance.panel.activeSelf);
		Assert.Equal("Your name must be 3-12 characters", DialogBehaviour.Instance.txtMessage.text);
		EngineHost.Advance(2f);
		Assert.Equal("UIChooseCharacter", EngineHost.ActiveScene);
		Assert.Null(Account());

		Phone.Run("tap btOk", "type ifName Bobby", "call ChooseHeroLogin.ClickConfirm");
		Assert.True(Phone.RunUntil(() => EngineHost.ActiveScene == "UILobbyLanII" && SceneUIController.instance != null));
		EngineHost.Step(2);
		string header = Phone.Run("show objLobby");
		Assert.Contains("txtName text=\"Bobby\"", header);
		Assert.Contains("txtLevel text=\"1\"", header);
		Assert.Contains("txtQuantityCoin text=\"" + Account().Coin + "\"", header);
		Assert.Contains("txtQuantityDiamond text=\"" + Account().Diamond + "\"", header);
		Assert.Equal(Config.MALE, GameManager.instance.data.profile.GetGenderHero(1));
		Assert.Equal(TYPE_PLAYER_HEROS.DEFAULT_BOY, GameManager.instance.typePlayer);
		// The hero, enemy and shop bundles' versions (2, 1, 2 on the server) are each kept for the next start's request.
		Assert.Equal(new[] { 2, 1, 2 }, new[] { "version_hero", "version_enemy", "version_shop" }.Select(key => PlayerPrefs.GetInt(key)));
		long userId = Account().UserId;

		// The next start on the same device goes straight to the lobby with the same account.
		Phone.Start(device);
		bool chose = false;
		Assert.True(Phone.RunUntil(() =>
		{
			chose |= EngineHost.ActiveScene == "UIChooseCharacter";
			return EngineHost.ActiveScene == "UILobbyLanII" && SceneUIController.instance != null;
		}));
		Assert.False(chose);
		EngineHost.Step(2);
		Assert.Contains("txtName text=\"Bobby\"", Phone.Run("show objLobby"));
		Assert.Equal(userId, Account().UserId);
		Assert.Same(Account().Session, Phone.Server.Accounts.FindUser(userId).Session);
	}

	[Fact]
	public void APhoneLogsInOnTheServerThatTheListNames()
	{
		Phone.Start(Phone.NewDevice());
		Assert.True(Phone.RunUntil(() => EngineHost.ActiveScene == "UIChooseCharacter"));
		// The plain GET to the listed ip (port 80) finds nothing here, so the phone takes the list's IPv6 address, as the
		// code does when every listed server fails.
		Assert.Equal("::ffff:127.0.0.1", GameManager.instance.gameConnector.hostNameSanbox);
		Assert.Equal(Phone.Port, GameManager.instance.gameConnector.port);
	}

	[Fact]
	public void OnlinePlayOpensInTheListsCountries_AndIsRefusedOutsideThem()
	{
		string country = GameServer.Sdk.SdkServer.Country;
		try
		{
			// Outside them the PVP button opens the PVE hero choice instead of the PVP panel.
			GameServer.Sdk.SdkServer.Country = "DE";
			Phone.Lobby("Hans");
			Phone.Tap("tap btPVP");
			Assert.Equal(TYPE_MODE.PVE, GameManager.instance.type_Mode);
			Assert.True(SceneUIController.instance.chooseHeroCampaign.gameObject.activeSelf);

			GameServer.Sdk.SdkServer.Country = "US";
			Phone.Start(EngineHost.DataPath);
			Assert.True(Phone.RunUntil(() => EngineHost.ActiveScene == "UILobbyLanII" && SceneUIController.instance != null));
			EngineHost.Step(2);
			Phone.Tap("tap btPVP");
			Assert.True(SceneUIController.instance.boddyLobbyController.panelPVP.activeSelf);
			Assert.False(SceneUIController.instance.chooseHeroCampaign.gameObject.activeSelf);
		}
		finally
		{
			GameServer.Sdk.SdkServer.Country = country;
		}
	}

	[Fact]
	public void ADroppedConnectionComesBackEveryFiveSeconds_ButNotAfterALoginElsewhere()
	{
		ChooseHero(Phone.NewDevice(), "Dora");
		GameConnector connector = GameManager.instance.gameConnector;
		Account account = Account();
		Assert.NotNull(account.Session);

		// The stand-in closes the connection: the wifi dialog, a retry after 5 s, op 9 puts the account back.
		account.Session.Close();
		Assert.True(Phone.RunUntil(() => !connector.isConnected, 30f));
		Assert.True(DialogBehaviour.Instance.gWifiDisconnect.activeSelf);
		Assert.True(Phone.RunUntil(() => connector.isConnected && account.Session != null, 60f));
		EngineHost.Step(10);
		Assert.Equal(7, connector.statusDisconnect);
		Assert.False(DialogBehaviour.Instance.gWifiDisconnect.activeSelf);
		Assert.Equal("UILobbyLanII", EngineHost.ActiveScene);
		Assert.NotNull(SceneUIController.instance);

		// Logged in elsewhere (op 0 code 3): its dialog, and no retry when the connection then goes.
		Phone.Server.Push(account.Session, 0, new Writer().PutByte(3));
		Assert.True(Phone.RunUntil(() => connector.statusDisconnect == 3, 30f));
		Assert.Equal("Your account is logged into from another device. Sign into this device?", DialogBehaviour.Instance.txtMessage.text);
		account.Session.Close();
		Assert.True(Phone.RunUntil(() => !connector.isConnected, 30f));
		EngineHost.Advance(12f);
		Assert.False(connector.isConnected);
		Assert.Null(account.Session);
		Assert.False(DialogBehaviour.Instance.gWifiDisconnect.activeSelf);
	}
}
