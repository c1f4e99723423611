using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using ALLATRO.Sdk.AssetBundlesHelper;
using ALLATRO.Sdk.Authentication;
using ALLATRO.Sdk.Services.Ads;
using ALLATRO.Sdk.Services.Interfaces;
using ALLATRO.Sdk.Services.Manager;
using ALLATRO.Sdk.Services.Tracking;
using GameServer.Sdk;
using Play;
using UnityEngine;
using Xunit;

/// <summary>
/// The game's own SDK (src/ALLATRO/Sdk) against the SDK web service stand-in on loopback: the location that gates
/// online play, the leaderboards, and one example each of the services nothing in the game calls.
/// </summary>
public class SdkTests : IDisposable
{
	private GameServer.Server server;

	private SdkServer sdk;

	public void Dispose()
	{
		EngineHost.Reset();
		server?.Stop();
		sdk?.Stop();
	}

	/// <summary>
	/// Starts a phone from play/'s boot scene with the game server and the SDK web service stand-ins, as play/ does.
	/// The players named already have accounts on the game server: the first is this phone's.
	/// </summary>
	private void Start(params string[] players)
	{
		EngineHost.Reset();
		EngineHost.Pace = 0f;
		EngineHost.DataPath = Path.Combine(Path.GetTempPath(), "sdk-test-" + Guid.NewGuid().ToString("N"));
		PlayerPrefs.SetInt("tutorial", 1);
		server = new GameServer.Server();
		SceneTable.Port = server.Start(0);
		sdk = new SdkServer(server);
		SdkManager.serverAddress = sdk.Start(0);
		for (int i = 0; i < players.Length; i++)
		{
			server.Accounts.Create(i == 0 ? SystemInfo.deviceUniqueIdentifier : "device-" + i, 0, 1, players[i]);
		}
		SceneTable.Register();
		EngineHost.Scenes[SceneTable.BootScene] = SceneTable.Boot;
		EngineHost.StartScene(SceneTable.BootScene);
		EngineHost.Step(2);
	}

	[Fact]
	public void LocationGivesTheCountryThatGatesOnlinePlay()
	{
		Start();
		Assert.True(Phone.Pump(() => !string.IsNullOrEmpty(GameManager.instance.countryCode)));
		Assert.Equal(SdkServer.Country, GameManager.instance.countryCode);
		// The server list's countryConfig (data/servers.json) allows it, so GetListServer's gate leaves online play open.
		Assert.True(GameManager.instance.isAllowOnline);
	}

	[Fact]
	public void LeaderboardScreenShowsBothBoardsWithTheOwnRowMarked()
	{
		Start("Me", "Rival");
		Assert.True(Phone.Pump(() => EngineHost.ActiveScene == "UILobbyLanII" && SceneUIController.instance != null, 20));
		EngineHost.Step(2);
		long me = GameManager.instance.data.profile.userId;
		server.Locked(() =>
		{
			server.Accounts.FindUser(me).Mmr = 40;
			server.Accounts.FindUser(me).Campaign.Add(new GameServer.CampaignState { Id = 1, Star = 3 });
			server.Accounts.All.First(a => a.UserId != me).Mmr = 90;
		});

		Phone.Run("tap btLeaderBoad");
		LeaderboardController screen = SceneUIController.instance.leaderboardController;
		Assert.True(Phone.Pump(() => screen.GetComponent<Canvas>().enabled));

		List<ElementUILeaderboard> rows = screen.gItemContent.GetComponentsInChildren<ElementUILeaderboard>().ToList();
		Assert.Equal(new[] { "Rival", "Me" }, rows.Select(r => r.data.Username));
		Assert.Equal(new long[] { 90, 40 }, rows.Select(r => r.data.Value));
		Assert.Same(rows[1].sprIsMe, rows[1].background.sprite);
		Assert.NotSame(rows[0].sprIsMe, rows[0].background.sprite);
		Assert.Equal("2.", screen.txtNum.text);

		Phone.Run("tap btCampain");
		EngineHost.Step();
		rows = screen.gItemContent.GetComponentsInChildren<ElementUILeaderboard>().ToList();
		Assert.Equal("Me", rows[0].data.Username);
		Assert.Equal(3, rows[0].data.Value);
		Assert.Same(rows[0].sprIsMe, rows[0].background.sprite);
		Assert.Equal("1.", screen.txtNum.text);
	}

	[Fact]
	public void BubbleAdsLoadShowAndOpenTheStore()
	{
		Start();
		BubbleAdManager bubbles = null;
		EngineHost.Build(() =>
		{
			GameObject go = SceneTable.Root("BubbleAd", "BubbleAdManager", "ImageLoader");
			bubbles = go.GetComponent<BubbleAdManager>();
			for (int i = 0; i < 2; i++)
			{
				GameObject item = SceneTable.Root("Bubble" + i, "BubbleAdItem");
				item.transform.SetParent(go.transform, false);
				bubbles.listAdItem.Add(item.GetComponent<BubbleAdItem>());
			}
		});
		// Hidden until shown, as in the editor.
		bubbles.bubbleGroup.SetActive(false);
		bubbles.panelAd.SetActive(false);
		bool loaded = false;
		bubbles.RegisterListener(() => loaded = true, null, null, null, null);
		bubbles.LoadBubbleAd(true);
		Assert.True(Phone.Pump(() => loaded && bubbles.listAdItem.All(item => item.icon.sprite != null)));

		Assert.True(bubbles.ShowBubbleAd());
		Assert.True(bubbles.bubbleGroup.activeSelf);
		bubbles.ClickAd("com.example.game1");
		Assert.False(bubbles.IsBubbleAdLoading());
	}

	[Fact]
	public void AssetBundlesNeedTheirManifestFirst()
	{
		Start();
		AssetBundleHelper helper = null;
		EngineHost.Build(() => helper = SceneTable.Root("AssetBundles", "AssetBundleHelper").GetComponent<AssetBundleHelper>());
		helper.Init();
		List<string> errors = new List<string>();
		helper.DownloadAssetBundles(null, errors.Add);
		Assert.Equal("You need to download manifest first!", errors.Single());

		// The manifest's address is set in the editor; no bundle host runs here, so the download reports its error.
		helper.androidManifestUrl = "http://127.0.0.1:9/manifest.json";
		helper.DownloadManifest(manifest => errors.Add("manifest"), errors.Add);
		Assert.True(Phone.Pump(() => errors.Count == 2));
		Assert.NotEqual("manifest", errors[1]);
		Assert.Equal(DownloadState.NOT_START, helper.GetDownloadState());
	}

	[Fact]
	public void AuthHasNoServerAddressSoEveryCallFailsAsABadRequest()
	{
		// The address is hidden in an encrypted string that is not decoded; the code passes "" to Decrypt anyway.
		AuthManager auth = new AuthManager("api-key", string.Empty, true);
		List<int> codes = new List<int>();
		auth.onGetAccessTokenFail = (code, message, data) => codes.Add(code);
		auth.onGetLinkIdCodeFail = (code, message, data) => codes.Add(code);
		auth.onAuthLinkIdCodeFail = (code, message, data) => codes.Add(code);
		auth.onGetAccessTokenSuccess = (token, userId) => codes.Add(200);

		auth.GetAccessToken(Provider.SYSTEM, "device-key", "device-id", true);
		auth.GetLinkIdCode(1001);
		auth.AuthLinkId("123456", Provider.SYSTEM, "device-key", "device-id");
		Assert.Equal(new[] { 400, 400, 400 }, codes);
	}

	[Fact]
	public void FeedbackIsPostedToTheServiceOnThisMachine()
	{
		Start("Me");
		Assert.True(Phone.Pump(() => EngineHost.ActiveScene == "UILobbyLanII" && SceneUIController.instance != null, 20));
		EngineHost.Step(2);
		// The settings' feedback button shows the form; cancel closes it.
		Phone.Run("tap btSetting");
		EngineHost.Step(2);
		UIFeedbackController feedback = SceneUIController.instance.uiSetting.GetComponentInChildren<UIFeedbackController>(true);
		Phone.Run("tap btFeedback", "tap btCancelFeedback");
		Assert.False(feedback.gameObject.activeSelf);
		Phone.Run("tap btFeedback", "tap starControl4", "tap starGameplay5", "tap starGraphics3", "tap starOther2", "type textComment Fun", "tap btSendFeedback");
		Assert.True(Phone.Pump(() => !feedback.gameObject.activeSelf));
		Assert.Equal("Send feedback successful!", DialogBehaviour.Instance.txtMessage.text);
		Assert.Contains("Comment: Fun\nControl: 4*\nGameplay: 5*\nGraphics: 3*\nOther: 2*", sdk.Feedback.Single());
	}

	[Fact]
	public void MoreGamesLoadWithTheLobbyMenuAndShowFromTheSettings()
	{
		Start("Me");
		Assert.True(Phone.Pump(() => EngineHost.ActiveScene == "UILobbyLanII" && SceneUIController.instance != null, 20));
		EngineHost.Step(2);
		MoreGameManager moreGames = (MoreGameManager)SdkManager.Instance.MoreGamesManager;
		// The lobby's other-games menu loads the list; the settings' button shows it.
		Phone.Run("tap btOpenMenuOther");
		Assert.True(Phone.Pump(() => moreGames.listAdItem[0].txtName.text == "Example Game 1" && moreGames.listAdItem[0].imageIcon.sprite != null));
		Phone.Run("tap btSetting");
		EngineHost.Step(2);
		Phone.Run("tap btMoreGame");
		Assert.True(moreGames.IsMoreGamesShowing());
		Assert.True(moreGames.panelAd.activeSelf);
		Assert.Equal(new[] { "Example Game 1", "Example Game 2", "Example Game 3" }, moreGames.listAdItem.Take(3).Select(item => item.txtName.text));
		Assert.False(moreGames.listAdItem[3].gameObject.activeSelf);
		// The first two pay coins on their first click; the third has no reward and is not installed.
		Assert.True(moreGames.listAdItem[0].imageCoin.gameObject.activeSelf);
		Assert.Equal("INSTALL", moreGames.listAdItem[2].textButton.text);
		// Back closes it, as SceneUIController's back key does.
		Assert.True(moreGames.OnBack());
		Assert.True(Phone.Pump(() => !moreGames.panelAd.activeSelf));
	}

	[Fact]
	public void AchievementsStaySignedOutAndTheButtonAsksForALogin()
	{
		Start("Me");
		Assert.True(Phone.Pump(() => EngineHost.ActiveScene == "UILobbyLanII" && SceneUIController.instance != null, 20));
		EngineHost.Step(2);
		// A statistic's second step goes to Google Play, which is signed out: nothing is sent, nothing fails.
		Profile profile = GameManager.instance.data.profile;
		profile.UpdateStatistic(20, 1);
		profile.UpdateStatistic(20, 1);
		Assert.Equal(2, profile.playerStatistic[20]);
		Phone.Run("tap btAchievement");
		Assert.True(Phone.Pump(() => Phone.Dialog() != null));
		Assert.Equal("Please login your google account!", Phone.Dialog());
	}

	[Fact]
	public void GameEventsReachTheTrackingServiceWhichPostsThemToTheSdkServer()
	{
		Start("Me");
		Assert.True(Phone.Pump(() => EngineHost.ActiveScene == "UILobbyLanII" && SceneUIController.instance != null, 20));
		EngineHost.Step(2);
		Assert.IsType<TrackingManager>(SdkManager.Instance.TrackingManager);
		Func<bool> arrived = () => { lock (sdk.Activities) return sdk.Activities.Any(a => a.Fields.GetProperty("activityTypeExtend").GetString() == "More"); };
		Assert.False(arrived());
		// The lobby's achievements button tracks an event (category "More"); it is posted to the SDK server.
		Phone.Run("tap btAchievement");
		Assert.True(Phone.Pump(arrived));
	}
}
