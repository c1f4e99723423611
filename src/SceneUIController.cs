/*
 * Drives the lobby scene's UI: it opens, closes and switches every lobby panel, and routes the
 * Escape key to whichever panel is on top. Start builds the first screen. It requests zone 0,
 * opens the lobby header and body, decides whether the daily gift and news panels stay up, and can
 * jump straight to the campaign map. Most panels are built lazily: the first Open call loads a
 * prefab through CreateLayer and caches its controller in a field, and later calls reuse that
 * object. One hero model and one item model are shared, and they are moved between the inventory
 * and shop panels when either opens. Back and RemoveActionUIAndroid each close one layer per
 * press: Back checks a fixed priority list of active panels, and RemoveActionUIAndroid pops a list
 * of screen ids.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using Com.G2.Common.Dialog;
using Com.G2.Common.Services;

using Facebook.Unity;
using Firebase.Analytics;
using ALLATRO.App.GameRoom;
using ALLATRO.App.Mail;
using ALLATRO.App.News;
using ALLATRO.App.Notice;
using ALLATRO.Sdk.Services.Manager;
using G2.Util;

using BoomLegend;

using Newtonsoft.Json;

using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class SceneUIController : MonoBehaviour
{
    /// <summary>
    /// Static handle that other code uses to reach this controller. It is assigned in Start rather
    /// than Awake, so it is still null for any script that reads it before this component's Start
    /// has run. OnDestroy sets it back to null.
    /// </summary>
    public static SceneUIController instance;

    public int IdLobbyState;

    /// <summary>
    /// When true, the Escape key does nothing in Update, and CloseALl returns without closing
    /// anything. While it is set, panels can only change through direct Open and Close calls.
    /// </summary>
    public bool isNoBack;

    #region Property

    /// <summary>
    /// Component on the shared hero model. InitModel creates the model the first time it runs, and
    /// the property stays null until then.
    /// </summary>
    public DataModelHero dataModelHero
    {
        get;
        set;
    }
    public DataModelItem dataModelItem
    {
        get;
        set;
    }

    public LeaderboardController leaderboardController
    {
        get;
        set;
    }

    #endregion Property

    #region PUBLIC


    public Camera uiCamera;

    [Header("Model")]
    [Space(10)]

    public GameObject modelHero;
    public GameObject modelItem;
    public GameObject modelPowerUpCard;
    public Transform transModelHero;
    public Transform transModelItems;
    public Transform transModelPowerup;
    
    /// <summary>
    /// Ids of news entries that have already been shown. Start loads this from the "new_viewed"
    /// PlayerPrefs key the first time it needs it, then replaces it with the current ids.
    /// </summary>
    private List<int> idNewViewed;

    [Header("LOBBY")]
    [Space(10)]

    public GameObject objLobby;
    public Canvas canvasLobby;
    public UILobbyController lobbyController;
    public GameObject mask;

    [Header("SETTING")]
    [Space(10)]

    public UISetting uiSetting;

    [Header("LOBBY Boddy")]
    [Space(10)]

    public GameObject canvasLobbyBody;
    public BoddyLobbyController boddyLobbyController;
    public IAPUiOntime iapOntimeController;
    public GameObject objOntime;

    [Header("PROFILE")]
    [Space(10)]

    public ProfileController profileController;

    [Header("HERO")]
    [Space(10)]

    public UIChooseHeroCampaign chooseHeroCampaign;

    [Header("HERO UPGRADE")]
    [Space(10)]

    public UpgradeHero uiUpgradeHero;

    [Header("CAMPAIGN")]
    [Space(10)]

    public GameObject canvasChooseLevel;
    public GameObject UIChooseLevel;
    public UIChooseLevelController uiChooseLevelController;

    [Header("FRIEND")]
    [Space(10)]

    public GameObject canvasFriend;

    [Header("INVENTORY")]
    [Space(10)]

    public GameObject canvasInventory;
    public DataInventory dataInventory;
    public InventoryUIControler controllerInventory;
    public bool isInitInventory;

    [Header("SHOP")]
    [Space(10)]

    public GameObject canvasShop;
    public ShopUIController shopController;
    public DataShop dataShop;
    public GameObject modelShop;
    public bool isInitShop;

    [Header("SHOP IAP")]
    [Space(10)]

    public IAPUIController shopIAPController;

    [Header("MISSION")]
    [Space(10)]

    public MissionController missionController;
    public Canvas canvasMission;

    [Header("DAILY GIFT")]
    [Space(10)]

    public DailyGiftController giftControler;

    [Header("SPIN")]
    [Space(10)]

    public SpinController spinController;

    [Header("REWARD")]
    [Space(10)]

    public RewardController rewardController;

    [Header("OPEN CHEST")]
    [Space(10)]

    public OpenChestController openChestController;

    [Header("INFO CHEST FREE")]
    [Space(10)]

    public ChestInfoUIController chestInfoUIController;

    [Header("NEWS")]
    [Space(10)]

    public NewsController newsController;

    [Header("MAIL")]
    [Space(10)]

    public MailUIController mailUIController;

    [Header("EVENT")]
    [Space(10)]

    public EventUIController eventUIController;

    [Header("BATTLE INFO")]
    [Space(10)]

    public BattleInfoUIController battleInfoUIController;

    [Header("ROADMAP ADS")]
    [Space(10)]

    public RoadMapAdsController roadMapAdsController;

    [Header("INFO")]
    [Space(10)]

    public InfoController infoController;

    [Header("Chat")]
    [Space(10)]

    public ChatUIController chatController;

    [Header("NOTICE")]
    [Space(10)]

    [Header("Disable")]
    [Space(10)]

    public GameObject gDisableTouch;

    #endregion PUBLIC

    #region PRIVATE

    public Canvas Noice;

    public NoticeController noticeController;

    /// <summary>
    /// Id of the screen shown most recently. The main Open methods set it, and the back stack reads
    /// it when it closes or records the current screen.
    /// </summary>
    [HideInInspector]
    public ENUM_ACTION_UI actionUICurent;

    /// <summary>
    /// These four fields hold symmetric limits: X runs from -6.4 to 6.4 and Y from -3.6 to 3.6.
    /// </summary>
    [HideInInspector]
    public float posXMax = 6.4f;

    [HideInInspector]
    public float posXMin = -6.4f;

    [HideInInspector]
    public float posYMax = 3.6f;

    [HideInInspector]
    public float posYMin = -3.6f;

    /// <summary>
    /// Back stack of screen ids, stored as ints cast from ENUM_ACTION_UI. AddActionUI never adds an
    /// id that is already present, so each id appears at most once.
    /// </summary>
    private List<int> listActionUI = new List<int>();

    #endregion PRIVATE

    #region MONO

    private float timeStartGame;
    /// <summary>
    /// Holds the realtimeSinceStartup stamp taken at pause. After resume, CountDownSpin replaces it
    /// with the length of the pause in seconds.
    /// </summary>
    private float timeFloat;
    private float timeFloat2;

    private void Start()
    {
        // A Facebook session is logged out when the "RequestFacebook" preference is above 0. If
        // the key is missing, the default of 0 keeps the session.
        if (FB.IsLoggedIn && PlayerPrefs.GetInt("RequestFacebook", 0) > 0)
        {
            FB.LogOut();
        }

        // instance is set before any panel call below, because several of those calls
        // (CloseCanvasDailyGift, and CloseChooseHeroCampain through CloseALl) read instance.
        instance = this;
        GameManager.instance.gameConnector.requestServer.RequestZone(0);
        ProfileManager.userProfile.Init();
        shopController.StartShop();
        // CloseALl runs first so that only the lobby header and body are active afterward. Its
        // close calls that skip a null check need shopController, chooseHeroCampaign,
        // canvasChooseLevel and the other serialized references to be assigned.
        CloseALl();
        OpenCanvasLobby();
        SoundManager.instance.StopFxSound();
        GAManager.StartSession();
        lobbyController.SetNoteUpgrades();
        // The daily gift panel is always opened here. The branch below then closes it again unless
        // it should stay up for this session.
        OpenCanvasDailyGift();
        // A new player has at most 2 campaign entries, is on daily login 1, and has not claimed
        // the gift. Example: 1 campaign, dailyLoginCount 1, gift not received: the panel is closed
        // at once.
        if (GameManager.instance.data.profile.listCampaign.Count <= 2 && GameManager.instance.data.profile.dailyLoginCount == 1 && !GameManager.instance.data.profile.isReciveDailyGift)
        {
            instance.CloseCanvasDailyGift();
        }
        else
        {
            // The panel stays open only the first time per session (isShowDailyGift is still
            // false) and only while the gift is unclaimed. Otherwise it is closed and the gift
            // badge is refreshed.
            if (!GameManager.instance.isShowDailyGift && !GameManager.instance.data.profile.isReciveDailyGift)
            {
                GameManager.instance.isShowDailyGift = true;
            }
            else
            {
                CloseCanvasDailyGift();
            }
        }
        OpenCanvasBodyLobby();
        boddyLobbyController.SetNoteMission();
        boddyLobbyController.SetNoteMail();
        Helper.ShowDebugColor("Cai deo gi the");
        boddyLobbyController.SetNoteEvent();
        NewsManager _newsManager = GameManager.instance.gameConnector.newsManager;
        // News is considered only once per session, and only when the news manager already holds a
        // non-empty list.
        if ((GameManager.instance.isNewsShowed == false) &&
            (_newsManager != null) &&
            (_newsManager.newsList != null) &&
            (_newsManager.newsList.Count > 0))
        {
            // This return leaves Start early. Besides skipping the news, it also skips the
            // isChooseMap jump at the end of Start during a tutorial.
            if (GameManager.instance.isSceneTutorial || Tutorials.instance.isTutorial)
                return;

            // Only entries with a non-empty ImageUrl count. If none have one, nothing is shown and
            // the stored viewed list is left unchanged.
            List<News> lsShow = _newsManager.newsList.FindAll(a => !string.IsNullOrEmpty(a.ImageUrl)).ToList();
            if (lsShow.Count > 0)
            {
                if (idNewViewed == null)
                {
                    string localString = PlayerPrefs.GetString("new_viewed", string.Empty);
                    if (string.IsNullOrEmpty(localString))
                    {
                        idNewViewed = new List<int>();
                    }
                    else
                    {
                        idNewViewed = JsonConvert.DeserializeObject<List<int>>(localString);
                    }
                }

                // isShowed stays true only if every current id was seen before. Example: stored
                // [1,2] and current [2,3]: id 3 is new, so the panel opens.
                bool isShowed = true;
                for (int i = 0; i < lsShow.Count; i++)
                {
                    if (!idNewViewed.Contains(lsShow[i].Id))
                    {
                        isShowed = false;
                        break;
                    }
                }
                // The stored list is overwritten with exactly the current ids, so ids that left
                // the news list are dropped. In the example above, [2,3] is saved.
                idNewViewed = lsShow.Select(a => a.Id).ToList();
                PlayerPrefs.SetString("new_viewed", JsonConvert.SerializeObject(idNewViewed));

                if (isShowed == false)
                {
                    OpenCanvasNews(lsShow);
                    GameManager.instance.isNewsShowed = true;
                }
            }
        }

        // When the campaign map flag is set, the freshly opened lobby is closed again and the map
        // is shown instead.
        if (GameManager.instance.isChooseMap)
        {
            CloseALl();
            OpenCampaignChoseMap();
        }
    }

    private void OnApplicationPause(bool isPauseGame)
    {
        // Unity calls this with true on pause and false on resume. CountDownSpin uses the pair to
        // measure how long the pause lasted.
        CountDownSpin(isPauseGame);
    }

    private void OnDestroy()
    {
        instance = null;
    }

    #endregion MONO

    #region FUNCTION

    private void CheckSendIAP()
    {
    }

    public void CloseCanvasLobby()
    {
        objLobby.SetActive(false);
    }

    /// <summary>
    /// Fills the header from dataInventory: exp, level, coin, diamond and name. It then sets the
    /// gift badge and marks the lobby as the current screen.
    /// </summary>
    public void OpenCanvasLobby()
    {
        objLobby.SetActive(true);
        lobbyController.SetExpLobby(dataInventory.expCurent, dataInventory.expNext);
        lobbyController.SetLevelUser(dataInventory.levelExp);
        lobbyController.SetCoin(dataInventory.coin);
        lobbyController.SetDiamond(dataInventory.diamond);
        lobbyController.SetlayoutName(dataInventory.name);
        if (GameManager.instance.data.profile.isReciveDailyGift)
        {
            // The badge value is 0 when the daily gift has been claimed and 1 when it is still
            // waiting. CloseCanvasDailyGift uses the same rule.
            boddyLobbyController.SetNoteGift(0);
        }
        else
        {
            boddyLobbyController.SetNoteGift(1);
        }
        actionUICurent = ENUM_ACTION_UI.ID_SCENE_LOBBY;
    }

    public void OpenCanvasBodyLobby()
    {
        // The shared models must exist before SetupHeroShow runs, so InitModel comes first.
        InitModel();
        boddyLobbyController.SetupHeroShow();
        canvasLobbyBody.SetActive(true);
        GAManager.TrackScreen("Screen_Lobby");
        SoundManager.instance.PlayMusic("BGMusic", true);
        // The one-time offer auto-opens at most once per 8 hours, and never during a tutorial. The
        // last display time is stored as a DateTime.ToBinary value, written as a string.
        if (GameManager.instance.isAutoShowOneTime && !Tutorials.instance.isTutorial)
        {
            string localTime = PlayerPrefs.GetString("auto_show_onetime", string.Empty);
            bool isShow = true;
            if (!string.IsNullOrEmpty(localTime))
            {
                // Example: the stored time was 3 hours ago, so TotalHours is 3 and the offer stays
                // closed. At 9 hours the offer is shown and the stored time is replaced with the
                // current time.
                long time = Convert.ToInt64(localTime);
                DateTime oldDate = DateTime.FromBinary(time);
                TimeSpan differenceTime = System.DateTime.Now - oldDate;
                if (differenceTime.TotalHours < 8)
                    isShow = false;
            }

            if (isShow)
            {
                PlayerPrefs.SetString("auto_show_onetime", System.DateTime.Now.ToBinary().ToString());
                OpenCanvasIAPOnTime();
            }
        }
        else
        {
            // If isAutoShowOneTime is false, the offer is not shown this time, but the flag is set
            // to true so that later lobby visits can show it.
            GameManager.instance.isAutoShowOneTime = true;
        }
    }

    public void CloseCanvasBodyLobby()
    {
        canvasLobbyBody.SetActive(false);
    }

    /// <summary>
    /// On the first call, the offer layer is built and its IAPUiOntime component is taken from the
    /// layer's first child. Later calls only reactivate that layer.
    /// </summary>
    public void OpenCanvasIAPOnTime()
    {
        if (objOntime == null)
        {
            objOntime = CreateLayer("CanvasIAPOnTime");
            iapOntimeController = objOntime.transform.GetChild(0).GetComponent<IAPUiOntime>();
        }
        else
        {
            objOntime.SetActive(true);
        }
    }

    /// <summary>
    /// This method expects OpenCanvasIAPOnTime to have created objOntime. Back checks for null
    /// before it calls here.
    /// </summary>
    public void CloseCanvasIAPOnTime()
    {
        objOntime.SetActive(false);
    }

    public void OpenCanvasProfile()
    {
        if (profileController == null)
        {
            GameObject go = CreateLayer("ProfileController");
            profileController = go.GetComponent<ProfileController>();
        }
        // Init runs on every open, not only when the panel is first created.
        profileController.Init();
        profileController.gameObject.SetActive(true);
    }

    public void CloseCanvasProfile()
    {
        profileController.CloseAll();
        profileController.gameObject.SetActive(false);
    }

    /// <summary>
    /// Builds the upgrade panel on first use. isUpgrade is passed on to UpgradeHero.Open together
    /// with the hero's inventory entry.
    /// </summary>
    public void OpenChooseHero(ItemInventory infoHero, bool isUpgrade)
    {
        if (uiUpgradeHero == null)
        {
            GameObject go = CreateLayer("UpgradeHeroController");
            uiUpgradeHero = go.GetComponent<UpgradeHero>();
        }
        uiUpgradeHero.Open(infoHero, isUpgrade);
    }

    public void CloseChooseHero()
    {
        uiUpgradeHero.ClickClose();
    }

    public void OpenChooseHeroCampain(bool isHideAll)
    {
        // With isHideAll, every lobby panel is closed. Without it, the map stays visible but its
        // scrolling is frozen behind the hero picker.
        if (isHideAll)
        {
            CloseALl();
        }
        else
        {
            ScrollMapController.instance.isAllowMove = false;
        }
        GAManager.TrackScreen("Screen_Campain");
        GAManager.TrackEvent("CampaignGo", "User choose campaign");
        InitModel();
        chooseHeroCampaign.Active(isHideAll);
    }

    public void CloseChooseHeroCampain()
    {
        chooseHeroCampaign.Back();
        // The hero model is reset only if InitModel has created it. This matters because CloseALl,
        // and so Start, can reach this method before any model exists.
        if (instance.dataModelHero != null)
        {
            instance.dataModelHero.ResetModelHero();
        }
    }

    public void CloseCampaignChoseLevel()
    {
        canvasChooseLevel.SetActive(false);
        UIChooseLevel.SetActive(false);
    }

    public void OpenCampaignChoseMap()
    {
        // needRoll is decided before CloseALl, because CloseALl deactivates the battle-info and
        // hero-choice panels that this check looks at. Returning from either panel passes needRoll
        // false to StartMap.
        bool needRoll = true;
        if ((battleInfoUIController != null && battleInfoUIController.gameObject.activeSelf) ||
            chooseHeroCampaign.gameObject.activeSelf)
        {
            needRoll = false;
        }
        CloseALl();
        GameManager.instance.type_Mode = TYPE_MODE.CAMPAIGN;
        GAManager.TrackScreen("Screen_Campain");
        // When the campaign list is empty, the map visit is logged as a tutorial step.
        if (GameManager.instance.data.profile.listCampaign.Count == 0)
        {
            GAManager.TrackEvent("Tutorial", "Tut_Gameplay_003");
        }
        actionUICurent = ENUM_ACTION_UI.ID_SCENE_CHOSE_MAP;
        UIChooseLevel.SetActive(true);
        canvasChooseLevel.SetActive(true);
        uiChooseLevelController.StartMap(needRoll);
        uiChooseLevelController.LoadRoadAvatarFB();

        SoundManager.instance.PlayMusic("BGMusic", true);
    }

    public void CloseCanvasFriend()
    {
        canvasFriend.SetActive(false);
        if (FriendController.instance != null)
        {
            FriendController.instance.CloseFriend();
        }
    }

    /// <summary>
    /// FriendController.instance must already exist here, unlike in CloseCanvasFriend, which checks
    /// it for null. The in-game tab asks the server for friends. Otherwise, a logged-in Facebook
    /// user gets the Facebook list, and anyone else gets a reset friend UI.
    /// </summary>
    public void OpenCanvasFriend()
    {
        CloseALl();
        canvasFriend.SetActive(true);
        FriendController.instance.SetupTapFriend();
        if (FriendController.instance.isTapFriendIngame)
        {
            GameManager.instance.gameConnector.friendProtocol.GetFriendIngameRequest();
        }
        else
        {
            if (FB.IsLoggedIn)
            {
                instance.boddyLobbyController.LoadFriend();
            }
            else
            {
                FriendController.instance.ResetUIFriend();
            }
        }
    }

    public void OpenCanvasInventory()
    {
        // Inventory stays shut during the open-box and use-item tutorial steps.
        if (Tutorials.instance.isTutorialOpenBox || Tutorials.instance.isTutorialUseItem)
            return;

        InitModel();
        // controllerInventory.InitInventory runs only once. isInitInventory records that it has
        // run for this controller's lifetime.
        if (!isInitInventory)
        {
            isInitInventory = true;
            controllerInventory.InitInventory();
        }
        canvasInventory.SetActive(true);
        // The shared hero and item model transforms are moved under the inventory panels. Passing
        // false keeps their local position, rotation and scale. OpenCanvasShop moves the same
        // objects under its own panels.
        transModelHero.SetParent(controllerInventory.panelModelHeroes, false);
        transModelItems.SetParent(controllerInventory.panelModelItems, false);
        dataModelHero.ResetModelHero();
        controllerInventory.functionController.OpenFunc(0);

        GAManager.TrackScreen("Screen_Inventory");
        GAManager.TrackEvent("Inventory", "Show_Screen");
        
        SoundManager.instance.PlayMusic("BgInventory", true);

        actionUICurent = ENUM_ACTION_UI.ID_SCENE_INVENTORY;

        // These tutorial steps run on every inventory open, after the panel and models are in
        // place.
        Tutorials.instance.Step2UnlockHero();
        Tutorials.instance.Step2TutUpgaradeHero();
        Tutorials.instance.Step2TutUpgradePowerup();
    }

    public void CloseCanvasInventory()
    {
        canvasInventory.SetActive(false);
    }

    public void OpenCanvasShop()
    {
        InitModel();
        // shopController.InitShop runs only once, guarded by isInitShop in the same way as the
        // inventory.
        if (!isInitShop)
        {
            isInitShop = true;
            shopController.InitShop();
        }
        modelShop.SetActive(true);
        canvasShop.SetActive(true);

        // The same shared model transforms that the inventory uses are re-parented here, so the
        // two panels never hold separate copies.
        transModelHero.SetParent(shopController.panelModelHero, false);
        transModelItems.SetParent(shopController.panelModelItems, false);

        dataModelHero.ResetModelHero();
        shopController.tabFuncControler.OpenFunc(0);

        actionUICurent = ENUM_ACTION_UI.ID_SCENE_SHOP;
        GAManager.TrackScreen("Screen_Shop");
        GAManager.TrackEvent("Shop", "Visited");
        SoundManager.instance.PlayMusic("Bgshop", true);

        Tutorials.instance.Step2TutOpenBox();
    }

    public void CloseCanvasShop()
    {
        canvasShop.SetActive(false);
    }

    /// <summary>
    /// Each of these shortcut methods closes everything, opens the shop on tab 0, then switches
    /// tab. The tab indices used are 0 items, 1 box, 2 bomb fx, 3 bomb style and 4 skin.
    /// </summary>
    public void OpenShopBox()
    {
        CloseALl();
        OpenCanvasShop();
        shopController.tabFuncControler.OpenFunc(1);
        GAManager.TrackEvent("Shop", "Visited", "Tab box");
    }

    public void OpenShopSkin()
    {
        CloseALl();
        OpenCanvasShop();
        shopController.tabFuncControler.OpenFunc(4);
    }

    public void OpenShopItem()
    {
        CloseALl();
        OpenCanvasShop();
        shopController.tabFuncControler.OpenFunc(0);
        GAManager.TrackEvent("Shop", "Visited", "Tab items");
    }

    public void OpenShopBombStyle()
    {
        CloseALl();
        OpenCanvasShop();
        shopController.tabFuncControler.OpenFunc(3);
        GAManager.TrackEvent("Shop", "Visited", "Tab bomb style");
    }

    public void OpenShopBombFx()
    {
        CloseALl();
        OpenCanvasShop();
        shopController.tabFuncControler.OpenFunc(2);
        GAManager.TrackEvent("Shop", "Visited", "Tab bomb fx");
    }

    public void OpenShopCoin()
    {
        OpenShopIAP();
        shopIAPController.OpenPanelCoin();

    }

    public void OpenShopDiamond()
    {
        OpenShopIAP();
        shopIAPController.OpenPanelDiamond();
    }

    /// <summary>
    /// The IAP controller is created and InitIAP runs only on the first call. Coin and diamond
    /// openings both go through here before they pick their panel.
    /// </summary>
    private void OpenShopIAP()
    {
        if (shopIAPController == null)
        {
            GameObject go = CreateLayer("ShopIAPController");
            shopIAPController = go.GetComponent<IAPUIController>();
            shopIAPController.InitIAP();
        }

        shopIAPController.gameObject.SetActive(true);
    }

    /// <summary>
    /// This method expects OpenShopIAP to have run already, because shopIAPController is not
    /// checked for null.
    /// </summary>
    public void CloseShopIAP()
    {
        shopIAPController.gameObject.SetActive(false);
    }

    #region APOC PANEL
    public void OpenCanvasChat()
    {
        if (chatController == null)
        {
            GameObject go = CreateLayer("ChatUIController");
            chatController = go.GetComponent<ChatUIController>();
        }
        // The chat panel is activated before Init is called, and Init repeats on every open.
        chatController.gameObject.SetActive(true);
        chatController.Init();
    }

    public void CloseCanvasChat()
    {
        chatController.gameObject.SetActive(false);
        // The new-chat flag is cleared before the chat badge on the lobby body is refreshed.
        GameManager.instance.isNewChat = false;
        boddyLobbyController.SetNoteChat();
    }

    public void OpenCanvasSpin()
    {
        // SpinController.Init runs only when the layer is created. ShowLayer runs on every open.
        if (spinController == null)
        {
            GameObject go = CreateLayer("SpinController");
            spinController = go.GetComponent<SpinController>();
            spinController.Init();
        }
        spinController.gameObject.SetActive(true);
        spinController.ShowLayer();
        GAManager.TrackScreen("Screen_Spin");

    }

    public void CloseCanvasSpin()
    {
        // This null check is needed because CloseALl calls this method even if the spin layer has
        // never been built.
        if (spinController != null)
        {
            spinController.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Measures how long the app was paused. Example: pause at 100.0 s, resume at 130.5 s:
    /// timeFloat becomes 30.5.
    /// </summary>
    void CountDownSpin(bool isPause)
    {
        if (isPause)
        {
            timeFloat = Time.realtimeSinceStartup;
        }
        else
        {
            timeFloat2 = Time.realtimeSinceStartup;
            timeFloat = timeFloat2 - timeFloat;
        }
    }

    public void OpenCanvasDailyGift()
    {
        if (giftControler == null)
        {
            GameObject go = CreateLayer("DailyGiftController");
            giftControler = go.GetComponent<DailyGiftController>();
        }
        // ShowData fills the panel before it is activated. The tutorial step then runs each time
        // the panel opens.
        giftControler.ShowData();
        giftControler.gameObject.SetActive(true);
        Tutorials.instance.Step2DaiLyGift();
    }

    public void CloseCanvasDailyGift()
    {
        // Ends the gift tutorial, closes the sub-panels, hides the layer, then sets the badge to 0
        // if the gift was claimed and 1 if not.
        Tutorials.instance.EndtutDaiLyGift();
        giftControler.CloseAll();
        giftControler.gameObject.SetActive(false);
        boddyLobbyController.SetNoteGift(GameManager.instance.data.profile.isReciveDailyGift ? 0 : 1);
    }

    /// <summary>
    /// delay is passed unchanged to RewardController.OpenReward. The layer is activated first.
    /// </summary>
    public void OpenCanvasReward(List<RewardServer> rewards, float delay)
    {
        if (rewardController == null)
        {
            GameObject go = CreateLayer("RewardController");
            rewardController = go.GetComponent<RewardController>();
        }
        rewardController.gameObject.SetActive(true);
        rewardController.OpenReward(rewards, delay);
    }

    public void CloseCanvasReward()
    {
        rewardController.gameObject.SetActive(false);
    }

    /// <summary>
    /// Both public overloads share the private creator below. One feeds a plain reward list; the
    /// other feeds a chest with its type, index and first-open flag.
    /// </summary>
    public void OpenCanvasOpenChest(List<RewardServer> rewards)
    {
        OpenCanvasOpenChest();
        openChestController.InitReward(rewards);
    }

    public void OpenCanvasOpenChest(List<RewardServer> rewards, OpenChestController.TypeChest typeChest, int indexChest, bool isOpenFirst)
    {

        OpenCanvasOpenChest();
        openChestController.InitChest(rewards, typeChest, indexChest, isOpenFirst);
    }

    private void OpenCanvasOpenChest()
    {
        if (openChestController == null)
        {
            GameObject go = CreateLayer("OpenChestController");
            openChestController = go.GetComponent<OpenChestController>();
        }
        openChestController.gameObject.SetActive(true);
    }

    public void CloseCanvasOpenChest()
    {
        openChestController.gameObject.SetActive(false);
    }

    public void OpenCanvasNews(List<News> news)
    {
        if (newsController == null)
        {
            GameObject go = CreateLayer("NewsController");
            newsController = go.GetComponent<NewsController>();
        }
        newsController.Init(news);
        newsController.gameObject.SetActive(true);
    }

    /// <summary>
    /// The news layer is destroyed instead of only hidden. newsController is then nulled, so the
    /// next OpenCanvasNews builds a fresh layer through CreateLayer.
    /// </summary>
    public void CloseCanvasNews()
    {
        newsController.gameObject.SetActive(false);
        UnityEngine.Object.Destroy(newsController.gameObject);
        newsController = null;
    }

    public void OpenCanvasMail()
    {
        if (mailUIController == null)
        {
            GameObject go = CreateLayer("MailUIController");
            mailUIController = go.GetComponent<MailUIController>();
        }
        mailUIController.gameObject.SetActive(true);
        mailUIController.Init();
    }

    public void CloseCanvasMail()
    {
        mailUIController.gameObject.SetActive(false);

        var mailList = GameManager.instance.gameConnector.mailManager.mails;
        // The mail badge flag is true only when the manager holds at least one mail in the NEW
        // state. A null or empty list gives false.
        GameManager.instance.isMailNotify = mailList != null && mailList.Count > 0 && mailList.Any(a => a.mailState == MailState.NEW);
        boddyLobbyController.SetNoteMail();
    }

    public void OpenCanvasEvent()
    {
        if (eventUIController == null)
        {
            GameObject go = CreateLayer("EventUIController");
            eventUIController = go.GetComponent<EventUIController>();
        }
        eventUIController.gameObject.SetActive(true);
        eventUIController.Init();
    }

    public void CloseCanvasEvent()
    {
        eventUIController.gameObject.SetActive(false);
    }

    /// <summary>
    /// The battle-info layer is shared by the PvP and campaign views. Each call picks its view with
    /// ShowPvP or ShowCampaign before activation.
    /// </summary>
    public void OpenCanvasPvPInfo()
    {
        if (battleInfoUIController == null)
        {
            GameObject go = CreateLayer("BattleInfoUIController");
            battleInfoUIController = go.GetComponent<BattleInfoUIController>();
        }
        battleInfoUIController.ShowPvP();
        battleInfoUIController.gameObject.SetActive(true);
    }

    public void OpenCanvasCampaignInfo(int level)
    {
        // Map scrolling is frozen while the level details are up. Back reopens the map through
        // OpenCampaignChoseMap when this panel closes.
        ScrollMapController.instance.isAllowMove = false;

        if (battleInfoUIController == null)
        {
            GameObject go = CreateLayer("BattleInfoUIController");
            battleInfoUIController = go.GetComponent<BattleInfoUIController>();
        }
        battleInfoUIController.ShowCampaign(level);
        battleInfoUIController.gameObject.SetActive(true);
    }

    public void CloseCanvasBattleInfo()
    {
        // This null check is needed because CloseALl calls this method even if the battle-info
        // layer has never been built.
        if (battleInfoUIController != null)
        {
            battleInfoUIController.gameObject.SetActive(false);
        }
    }

    public void OpenCanvasInfoChest(bool isFree)
    {
        // ChestInfoUIController.Init runs once, at creation. Show(isFree) runs on every open.
        if (chestInfoUIController == null)
        {
            GameObject go = CreateLayer("ChestInfoUIController");
            chestInfoUIController = go.GetComponent<ChestInfoUIController>();
            chestInfoUIController.Init();
        }
        chestInfoUIController.gameObject.SetActive(true);
        chestInfoUIController.Show(isFree);
    }

    public void CloseCanvasInfoChest()
    {
        chestInfoUIController.gameObject.SetActive(false);
    }

    public void OpenCanvasMission()
    {
        // MissionController.Init runs only on creation. AcitiveMission runs on every open, and
        // this method never activates the layer directly.
        if (missionController == null)
        {
            GameObject go = CreateLayer("MissionController");
            missionController = go.GetComponent<MissionController>();
            missionController.Init();
        }
        GAManager.TrackScreen("Screen_Mission");
        GAManager.TrackEvent("Mission", "Visited");
        missionController.AcitiveMission();
    }

    public void CloseCanvasMission()
    {
        // Safe to reach from CloseALl before the mission layer exists. When it does exist, the
        // mission badge is refreshed before the panel closes.
        if (missionController != null)
        {
            boddyLobbyController.SetNoteMission();
            missionController.CloseMission();
        }
    }


    #endregion APOC PANEL

    #region SETTING
    public void OpenSetting()
    {
        // The settings layer is created on first use, and OpenLayer shows it each time.
        if (uiSetting == null)
        {
            GameObject go = CreateLayer("SettingController");
            uiSetting = go.GetComponent<UISetting>();
        }
        uiSetting.OpenLayer();
    }

    public void CloseSetting()
    {
        uiSetting.CleseAll();
    }
    #endregion SETTING



    public void OpenLeaderboard()
    {
        // The leaderboard layer is created on first use. Init runs on every open, and nothing here
        // activates the layer directly.
        if (leaderboardController == null)
        {
            GameObject go = CreateLayer("LeaderboardController");
            leaderboardController = go.GetComponent<LeaderboardController>();
        }
        leaderboardController.Init();
    }

    public void CloseLeaderboard()
    {
        leaderboardController.CloseAll();
    }

    /// <summary>
    /// id is passed to ShowData before the roadmap ads layer is activated.
    /// </summary>
    public void OpenRoadmapAds(int id)
    {
        if (roadMapAdsController == null)
        {
            GameObject go = CreateLayer("RoadMapAdsController");
            roadMapAdsController = go.GetComponent<RoadMapAdsController>();
        }
        roadMapAdsController.ShowData(id);
        roadMapAdsController.gameObject.SetActive(true);
    }

    public void CloseRoadmapAds()
    {
        roadMapAdsController.gameObject.SetActive(false);
    }

    public void OpenUIInfo()
    {
        if (infoController == null)
        {
            GameObject go = CreateLayer("InfoController");
            infoController = go.GetComponent<InfoController>();
        }
        infoController.gameObject.SetActive(true);
    }

    public void CloseUIInfo()
    {
        infoController.gameObject.SetActive(false);
    }

    /// <summary>
    /// Shows the gDisableTouch object. EnableTouch hides it again.
    /// </summary>
    public void DisableTouch()
    {
        gDisableTouch.gameObject.SetActive(true);
    }

    public void EnableTouch()
    {
        gDisableTouch.gameObject.SetActive(false);
    }

    #region STACK PANEL UI

    /// <summary>
    /// Records the current screen on the back stack, unless its id is already there. Before
    /// pushing, it closes that screen through CloseActionUI.
    /// </summary>
    public void AddActionUI()
    {
        if (!listActionUI.Contains((int)actionUICurent))
        {
            CloseActionUI(actionUICurent);
            listActionUI.Add((int)actionUICurent);
        }
    }

    /// <summary>
    /// Only the inventory, lobby, profile, shop and leaderboard ids reopen a panel here. For every
    /// other id the switch falls through without doing anything.
    /// </summary>
    private void OpenActionUI(ENUM_ACTION_UI typeActionUI)
    {
        switch (typeActionUI)
        {
            case ENUM_ACTION_UI.ID_SCENE_CHOOSEHERO_CAMPAIGN:
                break;
            case ENUM_ACTION_UI.ID_SCENE_CHOOSEHERO_DETAIL:
                break;
            case ENUM_ACTION_UI.ID_SCENE_CHOSEHERO:
                break;
            case ENUM_ACTION_UI.ID_SCENE_CHOSE_LEVEL:
                break;
            case ENUM_ACTION_UI.ID_SCENE_CHOSE_MAP:
                break;
            case ENUM_ACTION_UI.ID_SCENE_INVENTORY:
                OpenCanvasInventory();
                break;
            case ENUM_ACTION_UI.ID_SCENE_LOBBY:
                OpenCanvasLobby();
                break;
            case ENUM_ACTION_UI.ID_SCENE_PROFILE:
                OpenCanvasProfile();
                break;
            case ENUM_ACTION_UI.ID_SCENE_SHOP:
                OpenCanvasShop();
                break;
            case ENUM_ACTION_UI.ID_SCENE_MISSION:
                break;
            case ENUM_ACTION_UI.ID_SCENE_SPIN:
                break;
            case ENUM_ACTION_UI.ID_SCENE_LEADERBOARD:
                OpenLeaderboard();
                break;
        }
    }

    /// <summary>
    /// Only choose-hero detail, lobby, profile and leaderboard have close actions. The other ids
    /// leave their panels as they are.
    /// </summary>
    private void CloseActionUI(ENUM_ACTION_UI typeActionUI)
    {
        switch (typeActionUI)
        {
            case ENUM_ACTION_UI.ID_SCENE_CHOOSEHERO_CAMPAIGN:
                break;
            case ENUM_ACTION_UI.ID_SCENE_CHOOSEHERO_DETAIL:
                CloseChooseHero();
                break;
            case ENUM_ACTION_UI.ID_SCENE_CHOSEHERO:
                break;
            case ENUM_ACTION_UI.ID_SCENE_CHOSE_LEVEL:
                break;
            case ENUM_ACTION_UI.ID_SCENE_CHOSE_MAP:
                break;
            case ENUM_ACTION_UI.ID_SCENE_INVENTORY:
                break;
            case ENUM_ACTION_UI.ID_SCENE_LOBBY:
                CloseCanvasLobby();
                break;
            case ENUM_ACTION_UI.ID_SCENE_PROFILE:
                CloseCanvasProfile();
                break;
            case ENUM_ACTION_UI.ID_SCENE_SHOP:
                break;
            case ENUM_ACTION_UI.ID_SCENE_MISSION:
                break;
            case ENUM_ACTION_UI.ID_SCENE_SPIN:
                break;
            case ENUM_ACTION_UI.ID_SCENE_LEADERBOARD:
                CloseLeaderboard();
                break;
        }
    }

    public void RemoveActionUI()
    {
    }

    /// <summary>
    /// Three steps are tried in order, and each press does only one of them. An active Facebook
    /// share panel is hidden first, then an open dialog is closed, then the back stack is popped.
    /// </summary>
    public void RemoveActionUIAndroid()
    {
        if (FacebookManager.Instance.panelShare.activeInHierarchy)
        {
            FacebookManager.Instance.panelShare.SetActive(false);
            return;
        }
        if (DialogBehaviour.Instance.isShowing)
        {
            DialogBehaviour.Instance.ClosePanel();
            return;
        }
        // If the stack is empty, a quit dialog is shown, and confirming it calls Application.Quit.
        // Otherwise the current screen is closed, the top id is reopened, and that id is removed
        // from the stack.
        int currentIndex = listActionUI.Count - 1;
        if (currentIndex < 0)
        {
            DialogBehaviour.Instance.ShowDialog("Message", "Do you want to quit game",
                () =>
                {
                    Application.Quit();
                }, null);
        }
        else
        {
            CloseActionUI(actionUICurent);
            OpenActionUI((ENUM_ACTION_UI)listActionUI[currentIndex]);
            listActionUI.RemoveAt(currentIndex);
        }
    }

    /// <summary>
    /// Closes exactly one layer per call. The first active panel in this fixed order wins: news,
    /// IAP shop, one-time offer, chat, chest info, event, mail, leaderboard, profile, gift,
    /// mission, settings, then detail popups, then the campaign and PvP flow. Moving a branch
    /// changes which panel closes first when two panels are open.
    /// </summary>
    public void Back()
    {
        if ((newsController != null) && (newsController.gameObject.activeInHierarchy == true))
        {
            CloseCanvasNews();
        }
        else if ((shopIAPController != null) && (shopIAPController.gameObject.activeInHierarchy))
        {
            CloseShopIAP();
        }
        else if ((objOntime != null) && (objOntime.gameObject.activeInHierarchy))
        {
            CloseCanvasIAPOnTime();
        }
        else if ((chatController != null) && (chatController.gameObject.activeInHierarchy))
        {
            CloseCanvasChat();
        }
        else if ((chestInfoUIController != null) && (chestInfoUIController.gameObject.activeInHierarchy))
        {
            CloseCanvasInfoChest();
        }
        else if ((eventUIController != null) && (eventUIController.gameObject.activeInHierarchy))
        {
            CloseCanvasEvent();
        }
        else if ((mailUIController != null) && (mailUIController.gameObject.activeInHierarchy))
        {
            CloseCanvasMail();
        }
        else if ((leaderboardController != null) && (leaderboardController.gameObject.activeInHierarchy))
        {
            CloseLeaderboard();
        }
        else if ((profileController != null) && (profileController.gameObject.activeInHierarchy))
        {
            // Inside the profile, an open change-name, change-avatar or change-flag sub-panel is
            // hidden before the profile itself. Only one of them is hidden per press.
            if (profileController.changeNameController.gameObject.activeInHierarchy)
            {
                profileController.changeNameController.gameObject.SetActive(false);
            }
            else if (profileController.changeAvatarController.gameObject.activeInHierarchy)
            {
                profileController.changeAvatarController.gameObject.SetActive(false);
            }
            else if (profileController.changeFlagController.gameObject.activeInHierarchy)
            {
                profileController.changeFlagController.gameObject.SetActive(false);
            }
            else
            {
                CloseCanvasProfile();
            }
        }
        else if ((giftControler != null) && (giftControler.gameObject.activeInHierarchy))
        {
            CloseCanvasDailyGift();
        }
        else if ((missionController != null) && (missionController.gameObject.activeInHierarchy))
        {
            CloseCanvasMission();
        }
        else if ((uiSetting != null) && (uiSetting.gameObject.activeInHierarchy))
        {
            // Inside settings, the link-device panel is handled first. Its new or old sub-panel
            // steps back through its own Back method, and otherwise the panel is hidden. After
            // that come the info panel, then the more-games view, then settings itself.
            if (uiSetting.linkDeviceController.gameObject.activeInHierarchy)
            {
                if (uiSetting.linkDeviceController.objPanelNew.activeInHierarchy)
                {
                    uiSetting.linkDeviceController.Back();
                }
                else if (uiSetting.linkDeviceController.objPanelOld.activeInHierarchy)
                {
                    uiSetting.linkDeviceController.Back();
                }
                else
                {
                    uiSetting.linkDeviceController.gameObject.SetActive(false);
                }
            }
            else if (infoController != null && infoController.gameObject.activeInHierarchy == true)
            {
                CloseUIInfo();
            }
            else if (SdkManager.Instance.MoreGamesManager.IsMoreGamesShowing())
            {
                SdkManager.Instance.MoreGamesManager.HideMoreGames();
            }
            else
            {
                CloseSetting();
            }
        }
        else if (shopController != null && shopController.chestControllerShop.objPanelDetailsAll.activeInHierarchy)
        {
            shopController.chestControllerShop.objPanelDetailsAll.SetActive(false);
        }
        else if (controllerInventory != null && controllerInventory.itemCardController != null && controllerInventory.itemCardController.detailsItem.panelDetailsAll.activeInHierarchy)
        {
            controllerInventory.itemCardController.detailsItem.panelDetailsAll.SetActive(false);
        }
        else
        {
            // Once no overlay matched, the game's own flow is walked in this order: upgrade panel,
            // level-selection canvas, hero picker, PvP panel, friend invite, then the PvP room
            // popups.
            if (uiUpgradeHero != null && uiUpgradeHero.gameObject.activeInHierarchy)
            {
                CloseChooseHero();
            }
            else if (canvasChooseLevel.activeInHierarchy)
            {
                // With the level canvas up, battle info or the hero picker returns to the map. The
                // card-selection sub-panel closes on its own first. With neither up, the view goes
                // back to the lobby body.
                if (battleInfoUIController != null && battleInfoUIController.gameObject.activeInHierarchy)
                {
                    CloseCanvasBattleInfo();
                    OpenCampaignChoseMap();
                }
                else if (chooseHeroCampaign.gameObject.activeInHierarchy)
                {
                    if (chooseHeroCampaign.panelSelectCard.gameObject.activeInHierarchy)
                    {
                        chooseHeroCampaign.panelSelectCard.Close();
                    }
                    else
                    {
                        CloseChooseHeroCampain();
                        OpenCampaignChoseMap();
                    }
                }
                else
                {
                    CloseCampaignChoseLevel();
                    instance.CloseALl();
                    instance.OpenCanvasBodyLobby();
                }
            }
            else if (chooseHeroCampaign.gameObject.activeInHierarchy)
            {
                if (chooseHeroCampaign.panelSelectCard.gameObject.activeInHierarchy)
                {
                    chooseHeroCampaign.panelSelectCard.Close();
                }
                else
                {
                    CloseChooseHeroCampain();
                    instance.CloseALl();
                    instance.OpenCanvasBodyLobby();
                }
            }
            else if (boddyLobbyController.panelPVP.activeInHierarchy)
            {
                boddyLobbyController.panelPVP.SetActive(false);
            }
            else if (FriendController.instance.contentInvite.activeInHierarchy)
            {
                FriendController.instance.ClickCloseInvite();
            }
            else if (RoomPVPController.instance.popupInvite.activeInHierarchy)
            {
                RoomPVPController.instance.ClickCancelInvite();
            }
            else if (RoomPVPController.instance.popupCreated.activeInHierarchy)
            {
                RoomPVPController.instance.ClickLeaveRoom();
            }
            else if (RoomPVPController.instance.popupMatching.activeInHierarchy)
            {
                RoomPVPController.instance.CloseMatching();
            }
            else
            {
                // If nothing else is open, a confirmed quit ends the process through Process.Kill.
                // This branch does not use Application.Quit as RemoveActionUIAndroid does.
                DialogBehaviour.Instance.ShowDialog("Message", "Do you want to quit game",
                    () =>
                    {
                        System.Diagnostics.Process.GetCurrentProcess().Kill();
                    }, null);
            }
        }
    }

    #endregion STACK PANEL UI

    private void Update()
    {
        // The Escape key, which is also the Android back button in Unity, is routed here. While
        // connected, isNoBack blocks it, an open dialog is closed, and a running tutorial swallows
        // the key. Otherwise Back runs.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (GameManager.instance.gameConnector.isConnected)
            {
                if (isNoBack)
                    return;
                if (DialogBehaviour.Instance.isShowing)
                {
                    DialogBehaviour.Instance.ClosePanel();
                }
                else if (Tutorials.instance.isTutorial)
                {

                }
                else
                {
                    Back();
                }
            }
            else
            {
                // When disconnected, every Escape press offers to end the process, whatever panel
                // is open.
                DialogBehaviour.Instance.ShowDialog("Message", "Do you want to quit game",
                    () =>
                    {
                        System.Diagnostics.Process.GetCurrentProcess().Kill();
                    }, null);
            }
        }
    }

    /// <summary>
    /// The first call instantiates the hero and item model prefabs and keeps their transforms and
    /// data components. Every call, the first included, resets both models' positions.
    /// </summary>
    private void InitModel()
    {
        if (dataModelHero == null)
        {
            transModelHero = Instantiate(modelHero).transform;
            dataModelHero = transModelHero.GetComponent<DataModelHero>();

            transModelItems = Instantiate(modelItem).transform;
            dataModelItem = transModelItems.GetComponent<DataModelItem>();
            dataModelHero.ResetPosition();
            dataModelItem.ResetPosition();
        }
        else
        {
            dataModelHero.ResetPosition();
            dataModelItem.ResetPosition();
        }
    }

    /// <summary>
    /// Hides the main lobby panels: inventory, shop, spin, lobby body, level selection, mission,
    /// hero picker, friends and battle info. It does nothing while isNoBack is true, so callers
    /// that rely on a clean screen must expect that case.
    /// </summary>
    public void CloseALl()
    {
        if (isNoBack)
        {
            return;
        }
        CloseCanvasInventory();
        CloseCanvasShop();
        CloseCanvasSpin();
        CloseCanvasBodyLobby();
        CloseCampaignChoseLevel();
        CloseCanvasMission();
        CloseChooseHeroCampain();
        CloseCanvasFriend();
        CloseCanvasBattleInfo();
    }

    /// <summary>
    /// isLogGG limits this to at most one authentication attempt per GameManager instance. The
    /// result passed to the callback is ignored.
    /// </summary>
    private void InitGoogle()
    {
        if (GameManager.instance.isLogGG)
            return;
        GameManager.instance.isLogGG = true;
        Social.localUser.Authenticate((bool success) =>
        {
            return;
        });
    }

    /// <summary>
    /// Loads the prefab at Resources path "UI/" + name and instantiates it. It is moved to the last
    /// sibling slot and its root Canvas is bound to uiCamera. The prefab root must carry a Canvas
    /// component, because worldCamera is set without a null check.
    /// </summary>
    private GameObject CreateLayer(string name)
    {
        GameObject layer = Resources.Load("UI/" + name) as GameObject;
        layer = Instantiate(layer);
        layer.transform.SetAsLastSibling();
        layer.GetComponent<Canvas>().worldCamera = uiCamera;
        return layer;
    }
    #endregion FUNCTION
}
