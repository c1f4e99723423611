// The game's own GameManager: the boot scene's singleton that outlives scene loads and
// holds the connector, the cached game data and the player's choices. Its members whose types wait for the match
// classes are in GameManagerServer.cs.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public partial class GameManager : MonoBehaviour
{
	public static GameManager instance;

	public GameData data = new GameData();

	/// <summary>
	/// The data replies that login asks for and that call LoadScene: 11 bundles (DataHandler), the news list, the
	/// mail list and the two event replies.
	/// </summary>
	public int numFileData = 15;

	public int numFileDataLoaded;

	/// <summary>
	/// The loading scene (UILoading), which opens nameLoadingScene after its wait.
	/// </summary>
	public string loadingScene = "Loading";

	public string nameLoadingScene = "UILobbyLanII";

	public TYPE_PLAYER_HEROS typePlayer;

	public TYPE_MODE type_Mode = TYPE_MODE.CAMPAIGN;

	public int levelCamp;

	public int modePVP;

	public int idSkinHero = -1;

	public int idStyleBombHero = -1;

	public int idFXbombHero = -1;

	public int[] listIndexItemPlayer = new int[] { -1, -1, -1 };

	public int[] listIndexPowerup = new int[] { -1, -1, -1 };

	public Dictionary<int, BaseShop> listProduct = new Dictionary<int, BaseShop>();

	public List<InfoDailyMissionInbound> listDailyMission = new List<InfoDailyMissionInbound>();

	public List<InfoAchievementInbound> listAchievement = new List<InfoAchievementInbound>();

	public PVEInbound infoPVE;

	public List<CampaignBase> listCampaignBase = new List<CampaignBase>();

	public CampaignBase campaignBase = new CampaignBase();

	public bool isLoadSucessData;

	public bool isSceneTutorialOffline;

	public bool isSceneTutorial;

	public bool isMailNotify;

	public bool isNewChat;

	public bool isAllowOnline = true;

	public bool isWatchingVideo;

	public bool newbiew;

	public bool isShowDailyGift;

	public bool isNewsShowed;

	public bool isLogGG;

	public bool isAutoShowOneTime;

	public bool isChooseMap;

	public bool isPlaying;

	public bool isRotation;

	public int maxFriend;

	public int unlockPvpLevel;

	public int surrenderMmr;

	public int diamondRiquirement;

	public int countCampaignBattle;

	public int countCampaignBattleMax;

	public int currentLevelPlayer;

	public int currentExpPlayer;

	public int numNewItem;

	public int numNewPowerupCard;

	public int numNewBombFx;

	public int numNewBombStyle;

	public int numNewSkinCaptain;

	public int numNewSkinHulk;

	public int numNewSkinHumantorch;

	public int numNewSkinIron;

	public int numNewSkinWolverin;

	public string countryCode = string.Empty;

	public string sceneGA = string.Empty;

	public string campaignLeaderboardId = string.Empty;

	public string mmrLeaderboardId = string.Empty;

	void Awake()
	{
		if (instance != null && instance != this)
		{
			Destroy(gameObject);
			return;
		}
		instance = this;
		DontDestroyOnLoad(gameObject);
	}

	/// <summary>
	/// Called as login is sent: the data of the previous login is dropped before the replies come.
	/// </summary>
	public void InitData()
	{
		data.Clear();
		listProduct = new Dictionary<int, BaseShop>();
		listDailyMission = new List<InfoDailyMissionInbound>();
		listAchievement = new List<InfoAchievementInbound>();
		numFileDataLoaded = 0;
	}

	/// <summary>
	/// Each data reply of the login calls this; the one that completes the set opens the lobby through the loading
	/// scene. Calls after that (event refreshes) change nothing.
	/// </summary>
	public void LoadScene()
	{
		numFileDataLoaded++;
		if (isLoadSucessData || numFileDataLoaded < numFileData)
		{
			return;
		}
		isLoadSucessData = true;
		// A player who comes from choosing the first hero is new: the daily gift greets them once.
		newbiew = SceneManager.GetActiveScene().name == "UIChooseCharacter";
		nameLoadingScene = "UILobbyLanII";
		SceneManager.LoadScene(loadingScene);
	}

	/// <summary>
	/// Plays the campaign level levelCamp (0-based) of the campaign bundle: its table, then the match scene.
	/// </summary>
	public void GetDataCampaign()
	{
		type_Mode = TYPE_MODE.CAMPAIGN;
		campaignBase = listCampaignBase[levelCamp];
		SceneFading.Instance.LoadLevelAsync("Main");
	}
}
