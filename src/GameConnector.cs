/*
 * Owns the game's network connection. At start it picks a server: a fastest-server lookup for
 * sandbox and release, or the configured host otherwise. It builds a Connector for that host and
 * port and hands the same Connector to every protocol and manager object. Update drives the
 * connection over time: while disconnected it counts seconds and calls Reconnect, and once
 * connected it pings at a fixed interval. OnConnected and OnDisconnected are wired to the
 * connector in Init and choose between a first handshake and a server-side reconnect. Buy and sell
 * results are routed to callbacks registered per product group.
 */
using System;
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using UnifiedNetwork;
using BestHTTP;
using UnityEngine.SceneManagement;
using ALLATRO.Sdk.Authentication;
using ALLATRO.App.Events;
using ALLATRO.App.Chat;
using ALLATRO.App.SystemNotices;
using ALLATRO.App.Mail;
using ALLATRO.App.News;

public class GameConnector : MonoBehaviour
{
    /// <summary>
    /// Passed to the connector as its BufferPoolSize in Init.
    /// </summary>
    private const int POOL_SIZE = 10;

    /// <summary>
    /// Read by GetHost to decide whether a fastest-server search runs, and by Init to pick the
    /// host: DEVELOP uses hostNameLocal and every other value uses hostNameSanbox.
    /// </summary>
    public TYPE_SERVER typeServer;
    public GetListServer getListServer;

    public InputField inputField;
    
    /// <summary>
    /// Overwritten by CallBackFindFastestServer with the found IPv4 or IPv6 address, and also used
    /// as the analytics category in CheckPingGA.
    /// </summary>
    public string hostNameSanbox;

    /// <summary>
    /// Replaced in Start by the TestConnect instance's address when one exists.
    /// </summary>
    public string hostNameLocal;

    /// <summary>
    /// Shared by both host names and set either from TestConnect in Start or from the found
    /// server's info.
    /// </summary>
    public int port;

    /// <summary>
    /// Appended to the WebSocket URL through WebSocketUrlPostfix in Init.
    /// </summary>
    public string urlPostFix;

    public LoggerMode loggerMode;

    public BestHTTP.Logger.Loglevels logLevel;
    public ConnectionProtocol protocol;

    public DataHandler dataHandler;

    public SystemNoticeManager noticeManager;

    public LoginHandler loginHandler;

    public NewsManager newsManager;

    public EventManager eventManager;

    public ChatManager chatManager;

    public RequestServer requestServer;

    public MiniGameSpinHandler miniGameSpin;
    public PVPProtocol pvpProtocol;
    public FriendProtocol friendProtocol;
    public RoomPVPProtocol roomPVPProtocol;
    public FriendRoomProtocol friendRoomProtocol;
    public MailManager mailManager;

    public string apiKey = string.Empty;

    public string masterUrl = string.Empty;

    public string passwordMasterEncrypt = string.Empty;

    public string saltKeyMasterEncrypt = string.Empty;

    public string configPassword = string.Empty;

    /// <summary>
    /// A value of 3 stops Update from reconnecting and stops OnDisconnected from showing the
    /// disconnect dialog. OnConnected sets it to 7 when reconnecting after data has loaded.
    /// </summary>
    public int statusDisconnect;


    /// <summary>
    /// Keyed by product group, looked up through GameManager.instance.listProduct, not by product
    /// id, so one callback serves every product in a group.
    /// </summary>
    public Dictionary<int, CallBackClass<BuyProductInbound>> callBackBuyProduct =
        new Dictionary<int, CallBackClass<BuyProductInbound>>();

    public Dictionary<int, CallBackClass<SellProductInbound>> callBackSellProduct =
        new Dictionary<int, CallBackClass<SellProductInbound>>();

    public delegate void CallBackClass<T>(T temp);

    public delegate void CallBackCode(int returncode);

    /// <summary>
    /// When set, this callback takes precedence in BuyProduct for any product whose id matches an
    /// event item.
    /// </summary>
    public CallBackClass<BuyProductInbound> callBackBuyProductFromEvent;


    public CallBackClass<DailyGiftInbound> callBackRecieveDailyGift;

    public CallBackClass<RewardDailyMissionInbound> callBackRewardMission;

    public CallBackClass<RewardAchievementInbound> callBackRewardAchievement;

    public CallBackClass<DailyGiftInbound> callbackCampaignComplete;

    public CallBackClass<PVECompleteInbound> callbackPVEComplete;

    public CallBackClass<OpenChessInbound> callbackOpenchess;

    public CallBackClass<OpenChestFreeInbound> callbackOpenChestFree;

    public CallBackClass<OpenChestWinInbound> callbackOpenChestWin;

    public CallBackClass<ViewAdsChestFreeInbound> callbackViewAdsChestFree;

    public CallBackClass<RoadMapAdsDataInbound> callbackGetDataRoadMapAds;

    public CallBackClass<RoadMapAdsRewardInboud> callbackGetRewardAdsCampaign;

    public CallBackClass<ChatData> callbackNewMessage;

    public Action callBackUpdateData;

    public CallBackCode callbackUpgradeLevelHero;

    public CallBackCode callbackUpgradeStarHero;

    public CallBackCode callbackCombinePowerUpCard;

    public CallBackCode callbackUpdateProfile;

    public CallBackCode callbackGetRewardRoadMapAds;
    public CallBackClass<MiniGameSpinInbound> callBackRecieveSpin;
    public CallBackClass<DataLinkDeviceReceiveCode> callBackGetLinkdeviceCode;
    public CallBackCode callBackSwapDevice;
    public CallBackClass<IAPOnTimeBuyInbound> callBackBuyIAPOntime;
    public CallBackClass<UpdateBombInbound> callBackReceivePosBomb;
    public CallBackClass<PVPLeaveInbound> callBackPlayerDisconect;
    public CallBackClass<PVPCurrentDataInbound> callBackCurrentPVPData;
    public CallBackCode callBackShareInvite;


    /// <summary>
    /// Seconds between pings in Update, counted in unscaled time so setting Time.timeScale to 0
    /// does not stop pings.
    /// </summary>
    private float timePing = 3;


    [Header("LOGIN")] [Space(10)] public LoginManager loginManager;

    public bool isLoginGGPlaySucess;

    private float countDownPing = 0;

    public string idDevice;

    public bool isUseIdDeviceInper;

    public string email;

    private AuthManager authManager;

    public int reconnectNum = 0;

    private string linkDownloadHost =
        "https://script.google.com/macros/s/YOUR_SCRIPT_ID/exec";

    private string linkDownLoadHost2 =
        "https://script.google.com/macros/s/YOUR_SCRIPT_ID_2/exec?v={0}&os={1}";

    private WaitForSeconds pingBreak;

    private int pingCount = 3;

    private float tempAveragePing = 999999;

    /// <summary>
    /// Sixty-second gap between analytics latency reports in CheckPingGA.
    /// </summary>
    private WaitForSeconds timePingGA = new WaitForSeconds(60);

    public Connector connector;

    public bool isConnected;

    private IEnumerator ieReconnect;

    /// <summary>
    /// Created with 30 seconds in StartLogin; the TimeOut coroutine waits on it and then quits the
    /// application.
    /// </summary>
    WaitForSeconds timeOut;

    /// <summary>
    /// Seconds of disconnection that Update waits before calling Reconnect.
    /// </summary>
    private float timeRequestConnect = 5f;

    private Dictionary<string, List<float>> pingDict = new Dictionary<string, List<float>>();

    /// <summary>
    /// If the tutorial flag is below 1 and no enemy data is stored, the Main scene loads in offline
    /// tutorial mode and no host lookup happens here. In every other case GetHost starts the
    /// connection.
    /// </summary>
    void Start()
    {
        if (TestConnect.instance != null)
        {
            this.hostNameLocal = TestConnect.instance.ipAddress;
            this.port = TestConnect.instance.port;
        }

        if (PlayerPrefs.GetInt("tutorial", 0) < 1)
        {
            if (ProfileManager.userProfile.dataEnemy.Equals(string.Empty) ||
                string.IsNullOrEmpty(ProfileManager.userProfile.dataEnemy.data))
            {
                SceneManager.LoadScene("Main");

                GameManager.instance.isSceneTutorialOffline = true;

                // Marking the tutorial as seen sends the next start through GetHost.
                PlayerPrefs.SetInt("tutorial", 1);
            }
            else
            {
                GetHost();
            }
        }
        else
        {
            GetHost();
        }
    }
    
    private int tempInt = 0;
    ServerHost serverHost;
    private List<string> listHost;
    private string tempStringHost;
    private float tempFloat = 0;
    private double tempPing = 0;
    private float timeDisconnect;
    
    /// <summary>
    /// Stays false until a host is known, so Update makes no reconnect attempts before the first
    /// connector exists.
    /// </summary>
    private bool isInitHost = false;
    
    /// <summary>
    /// Set only in OnConnected, so pings never start before the first connection.
    /// </summary>
    private bool ready = false;

    private void Update()
    {
        if (!isInitHost)
        {
            return;
        }

        // After timeRequestConnect seconds disconnected (5 by default, about 300 frames at 60
        // fps), a new connector is built. isConnected is set true at once so the timer does not
        // fire every frame; OnDisconnected clears it again if the attempt fails.
        if (!isConnected)
        {
            if (statusDisconnect == 3) return;
            timeDisconnect += Time.deltaTime;
            if (timeDisconnect > timeRequestConnect)
            {
                Reconnect();
                timeDisconnect = 0;
                isConnected = true;
            }
        }

        if (!ready)
        {
            return;
        }

        countDownPing += Time.unscaledDeltaTime;

        if (countDownPing > timePing)
        {
            connector.Ping();
            countDownPing = 0;
        }
    }

    /// <summary>
    /// Reports the latest latency bucket, then waits 60 seconds and starts a fresh copy of itself.
    /// OnConnected starts it only on a first connection, when data has not loaded yet.
    /// </summary>
    IEnumerator CheckPingGA()
    {
        tempPing = connector.GetLatestLatency();
        string tempString = SetRangePing(tempPing);
        if (tempString != null)
        {
            GAManager.TrackEvent(hostNameSanbox, tempString);
        }

        yield return timePingGA;
        StartCoroutine(CheckPingGA());
    }


    /// <summary>
    /// set khoảng giá trị cho ping
    /// </summary>
    /// <param name="inputFloat">Ping của Host</param>
    /// <returns></returns>
    private string SetRangePing(double inputFloat)
    {
        // Maps latency to the lower bound of its bucket using strict comparisons. For example, 850
        // gives "700", exactly 1000 also gives "700", and 300 or less gives null, so nothing is
        // reported.
        if (inputFloat > 1000)
        {
            return "1000";
        }

        if (inputFloat > 700)
        {
            return "700";
        }

        if (inputFloat > 500)
        {
            return "500";
        }

        if (inputFloat > 300)
        {
            return "300";
        }

        return null;
    }

    public void RequestLeaderboard1()
    {
        var request = UnityEngine.Networking.UnityWebRequest.Get("http://192.168.39.34:8080/leaderboard?lb=1&size=10");
    }

    /// <summary>
    /// Logs either the leaderboard response body or the request error; the using block disposes of
    /// the request once the coroutine resumes after the send.
    /// </summary>
    IEnumerator RequestLeaderboard()
    {
        {
            using (var www =
 UnityEngine.Networking.UnityWebRequest.Get("http://192.168.39.34:8080/leaderboard?lb=1&size=10"))
            {
                www.SetRequestHeader("Client-Key", "YOUR_CLIENT_KEY");

                yield return www.Send();

                if (www.isError)
                {
                    Debug.Log(www.error);
                }
                else
                {
                    Debug.Log("____________Leaderboard"+ www.downloadHandler.text);
                }
            }
        }
    }

    public void OnApplicationQuit()
    {
        // Disposing and clearing the connector leaves no open socket when the application exits.
        if (this.connector != null)
        {
            this.connector.Dispose();
            this.connector = null;
        }
    }

    /// <summary>
    /// timeOut is only assigned in StartLogin, so this coroutine depends on StartLogin having run
    /// first.
    /// </summary>
    private IEnumerator TimeOut()
    {
        yield return timeOut;

        Application.Quit();
    }

    void StartLogin()
    {
        pingBreak = new WaitForSeconds(pingCount);

        timeOut = new WaitForSeconds(30);

        // Init must come first, because InitLogin connects through the connector that Init
        // creates.
        Init();

        InitLogin();
    }

    public void GetHost()
    {        
        // Sandbox and release hosts arrive asynchronously in CallBackFindFastestServer; any other
        // type starts at once with hostNameLocal.
        switch (typeServer)
        { 
            case TYPE_SERVER.SANBOX :
            case TYPE_SERVER.RELEASE :
                getListServer.FindFastestServer(CallBackFindFastestServer);
                break;
            default:
                isInitHost = true;
                StartLogin();
                break;
        }
    }
    
    void CallBackFindFastestServer(ServerInfo serverInfo, bool isIpv6)
    {
        // isInitHost is set before StartLogin so Update begins watching the new connection. The
        // isIpv6 flag picks which of the server's addresses to use.
        if (serverInfo != null)
        {
            print("khac null");
            isInitHost = true;
            if (isIpv6)
            {
                hostNameSanbox = serverInfo.ipv6;
                port = serverInfo.port;
            }
            else
            {
                hostNameSanbox = serverInfo.ip;
                port = serverInfo.port;
            }
            StartLogin();
        }
        else
        {
            // With no reachable server, the dialog's first action retries GetHost and the second
            // ends the process.
            print("= null");
            // di bao network problem va thoat game
            DialogBehaviour.Instance.ShowDialog("System", " Network problem! Check your internet connection and try again.", GetHost,
                () =>
                {
                    System.Diagnostics.Process.GetCurrentProcess().Kill();
                });
        }
    }
    
    public void Init()
    {
        UnifiedLogger.SetMode(loggerMode);
        HTTPManager.Logger.Level = logLevel;

        ConnectorOptions options;
        switch (typeServer)
        {
            // The connection options depend on typeServer: DEVELOP uses the local host, and all
            // other values use the sandbox host.
            case TYPE_SERVER.DEVELOP: options = new ConnectorOptions(this.hostNameLocal, this.port, this.protocol); break;
            case TYPE_SERVER.SANBOX :
            case TYPE_SERVER.RELEASE :  options = new ConnectorOptions(this.hostNameSanbox, this.port, this.protocol); break;
            default : options = new ConnectorOptions(this.hostNameSanbox, this.port, this.protocol); break;
        }
        
        options.BufferPoolSize = POOL_SIZE;
        options.WebSocketUrlPostfix = urlPostFix;

        connector = new Connector();

        // Connection events are attached only when Initialize succeeds, but the handlers below are
        // created either way.
        if (connector.Initialize(options))
        {
            connector.OnConnected = OnConnected;
            connector.OnConnecting = OnConnecting;
            connector.OnDisconnected = OnDisconnected;
            connector.OnDisconnecting = OnDisconnecting;
        }
        else
        {
            Debug.Log("Error init connector");
        }

        // Each call replaces every handler with a new instance built on the new connector.
        // NewsManager is not created here; OnConnected creates it.
        dataHandler = new DataHandler(connector);
        loginHandler = new LoginHandler(connector);
        mailManager = new MailManager(connector);
        eventManager = new EventManager(connector);
        chatManager = new ChatManager(connector);

        requestServer = new RequestServer(connector);
        miniGameSpin = new MiniGameSpinHandler(connector);
        pvpProtocol = new PVPProtocol(connector);
        friendProtocol = new FriendProtocol(connector);
        roomPVPProtocol = new RoomPVPProtocol(connector);
        friendRoomProtocol = new FriendRoomProtocol(connector);
    }

    private void OnNewsReceive(byte id, List<SystemNotice> data)
    {
        var noticeInfo = data[0];

        Dictionary<int, System.Object> newsSortDic = new Dictionary<int, object>();

        List<int> listSort = new List<int>();

        listSort.Sort();


        object[] result = new object[listSort.Count];

        for (int i = 0; i < listSort.Count; i++)
        {
            result[i] = newsSortDic[listSort[i]];
        }
    }

    object ConvertData(int tag, string value)
    {
        switch (tag)
        {
            case 1:
                // Tag 1 holds a time in seconds, which is converted and then shifted by the
                // device's local offset; in UTC+7, for example, seven hours are added. long.Parse
                // throws on text that is not numeric. Every other tag returns the string
                // unchanged.
                DateTime fromSecond = TimeUtils.ToDateTimeFromSecond(long.Parse(value));

                fromSecond = fromSecond.Add(DateTime.Now - DateTime.UtcNow);

                return fromSecond;

            default:
                return value;
        }
    }

    public void InitLogin()
    {
        // The device id must be read before connecting because login requests use it.
        GetUniqueID();

        Helper.ShowDebug(idDevice.ToString());

        // The connection goes through the GameManager's gameConnector reference before Google Play
        // Games is configured and activated.
        GameManager.instance.gameConnector.Connect();

        GooglePlayGames.BasicApi.PlayGamesClientConfiguration config =
            new GooglePlayGames.BasicApi.PlayGamesClientConfiguration.Builder()
                .Build();

        GooglePlayGames.PlayGamesPlatform.InitializeInstance(config);

        GooglePlayGames.PlayGamesPlatform.DebugLogEnabled = true;

        GooglePlayGames.PlayGamesPlatform.Activate();
    }

    /// <summary>
    /// Reads Android's android_id setting through the current activity's content resolver using
    /// JNI, which works only when running on Android.
    /// </summary>
    public void GetUniqueID()
    {
        AndroidJavaClass androidJavaClass =
            new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject androidJavaObject = androidJavaClass.GetStatic<AndroidJavaObject>("currentActivity");

        AndroidJavaObject contentResolverCls =
            androidJavaObject.Call<AndroidJavaObject>("getContentResolver");

        AndroidJavaClass secureJavaCls = new AndroidJavaClass("android.provider.Settings$Secure");

        idDevice = secureJavaCls.CallStatic<string>("getString", contentResolverCls, "android_id");
    }

    public void Connect()
    {
        // OnConnected and OnDisconnected close this waiting panel.
        WaitingRequest.Instance.ShowWaitingRequest();
        
        connector.Connect(false);
        Debug.Log("Request connect");
    }


    public void Disconnect()
    {
        connector.Disconnect();
    }

    public void OnConnecting()
    {
    }

    public void OnDisconnecting()
    {
    }

    /// <summary>
    /// Disconnects and drops the old connector, then Init builds a new one with fresh handlers. If
    /// data has already loaded, InitLogin runs, which connects again and reconfigures Play Games;
    /// otherwise only Connect runs. Both paths reset the loaded-file counter to 0.
    /// </summary>
    public void Reconnect()
    {
        Helper.ShowDebug("reconnect");
        if (connector != null)
        {
            connector.Disconnect();
            connector = null;
        }
       
       Init();
       
        if (GameManager.instance.isLoadSucessData)
        {
            InitLogin();
            GameManager.instance.numFileDataLoaded = 0;
        }
        else
        {
            GameManager.instance.gameConnector.Connect();
            GameManager.instance.numFileDataLoaded = 0;
        }
    }

    public void OnConnected()
    {
        // Restores the time scale, which may have been paused while the disconnect dialog showed.
        Time.timeScale = 1;
        DialogBehaviour.Instance.HideWifiDisconnect();
        WaitingRequest.Instance.ClosePanel();
        isConnected = true;

        ready = true;
        
        // On a first connection the client sends a handshake, creates NewsManager and starts
        // latency reporting. If data is already loaded, it asks the server to resume the session
        // instead.
        if (!GameManager.instance.isLoadSucessData)
        {
            requestServer.HandShake();
            newsManager = new NewsManager(connector);

            StartCoroutine(CheckPingGA());
        }
        else
        {
            statusDisconnect = 7;
            requestServer.Reconnect();
        }
    }

    public void RequestLoginServer(string stringID, string deviceId, string email)
    {
        loginHandler.GetData(stringID, deviceId, email);
    }

    public void OnDisconnected()
    {
        // Clearing isConnected restarts Update's reconnect timer.
        isConnected = false;
        WaitingRequest.Instance.ClosePanel();
        GAManager.TrackEvent("Disconect", GameManager.instance.sceneGA);

        // Mode-specific disconnect handling runs only when a MainManage instance exists; PVE shows
        // its disconnect background, and PVP notifies the online scene.
        if (MainManage.instance != null)
        {
            switch (GameManager.instance.type_Mode)
            {
                case TYPE_MODE.PVE:
                    MainManage.instance.pveSceneManager.GetBGDisconnect();
                    GAManager.TrackEvent("PVE_Disconect", "Disconect_time_gameplay");
                    break;

                case TYPE_MODE.PVP:
                    MainManage.instance.onlineSceneManage.eventGeneral.OnDisconnected();
                    break;
            }
        }

        if (statusDisconnect != 3)
        {
            DialogBehaviour.Instance.ShowWifiDisconnect();
        }
    }


    public void BuyProduct(BuyProductInbound buyProductInbound)
    {
        // Event purchases are checked first: a product id matching any event item id goes only to
        // the event callback and returns.
        if (callBackBuyProductFromEvent != null)
        {
            for (int i = 0, count = GameManager.instance.data.mEvents.Count; i < count; i++)
            {
                if (buyProductInbound.productId == GameManager.instance.data.mEvents[i].itemId)
                {
                    callBackBuyProductFromEvent(buyProductInbound);
                    return;
                }
            }
        }

        CallBackClass<BuyProductInbound> tempCallback = null;
        var group = GameManager.instance.listProduct[buyProductInbound.productId].group;

        // Callback exceptions are logged rather than rethrown, so a failing UI handler does not
        // break the network message dispatch.
        if (callBackBuyProduct.TryGetValue(group, out tempCallback))
        {
            try
            {
                tempCallback(buyProductInbound);
            }
            catch (Exception ex)
            {
                Debug.LogError(ex);
            }
        }
    }

    public void SellProduct(SellProductInbound sellProductInbound)
    {
        CallBackClass<SellProductInbound> tempCallback = null;
        // Works like the group lookup in BuyProduct, but has no event-callback path.
        var group = GameManager.instance.listProduct[sellProductInbound.productId].group;

        if (callBackSellProduct.TryGetValue(group, out tempCallback))
        {
            try
            {
                tempCallback(sellProductInbound);
            }
            catch (Exception ex)
            {
                Debug.LogError(ex);
            }
        }
    }
}
