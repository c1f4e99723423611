/*
 * Sets up and runs one in-game session. On Start it resets the outcome flags, copies the player's
 * level and experience, records which selected power-ups the profile holds, allocates the bomb
 * arrays and calls Init. Init picks a mode from GameManager.instance.type_Mode, adds that mode's
 * scene-manager and map-controller components to this GameObject and passes them this object,
 * which is also exposed as the static instance. Win, Lose, Draw and Reconnect are forwarded to the
 * current mode's scene manager, and CheckStopGame reads the shared outcome flags. Start runs in
 * this order: data, mode managers, pool, UI, then camera.
 */
using GameConfig;
using Newtonsoft.Json;
using System.Collections.Generic;
using UnityEngine;

public class MainManage : MonoBehaviour
{
    /// <summary>
    /// Set in Start, so it is null for any script that reads it before this component's Start has
    /// run.
    /// </summary>
    public static MainManage instance;

    public LoseReason loseReason;
    public Camera cameraUI;
    public CameraShake cam;
    public MapControl mapController { get; set; }
    public DataCampaign dataInGame { get; set; }
    public CameraController cameraController;
    public int[] arrExploision { get; set; }
    public PoolController poolManager;
    public Transform transMap;
    public UIIngame uiIngame;
    public ElementMap itemMap;
    public List<MarkCellController> listTransCellMark;

    // Reference to script manager
    public OnlineSceneManager onlineSceneManage { get; set; }

    public CampaignSceneManager campaignSceneManager { get; set; }

    public TutorialSceneManager tutorialSceneManager { get; set; }
    public PVESceneManager pveSceneManager { get; set; }

    public PlayerBehavior player { get; set; }
    public bool isStart { get; set; }
    public bool isWin { get; set; }
    public bool isDraw { get; set; }
    public bool isLose { get; set; }
    public bool isStop { get; set; }
    public bool isComplete { get; set; }
    public Bomb[] listBomb { get; set; }

    public bool isCallBackComplete { get; set; }

    public StatisticDataIngame statisticDataIngame;

    public UISubHp uiSubHp;
    public GameObject aniEffectHp;

    private void Start()
    {
        instance = this;
        isCallBackComplete = false;

        isStart = false;
        isWin = false;
        isDraw = false;
        isLose = false;
        isStop = false;
        isComplete = false;

        GameManager.instance.currentLevelPlayer = GameManager.instance.data.profile.level;
        GameManager.instance.currentExpPlayer = GameManager.instance.data.profile.experience;

        statisticDataIngame = new StatisticDataIngame();
        // Checks three power-up slots. A slot counts only if it is not -1 and the profile contains
        // that item; each counted slot adds one to usedItemNum and adds its index to listItem.
        for (int i = 0; i < 3; i++)
        {
            if (GameManager.instance.listIndexPowerup[i] != -1 && GameManager.instance.data.profile.CheckContainItem(GameManager.instance.listIndexPowerup[i]))
            {
                statisticDataIngame.usedItemNum++;
                statisticDataIngame.listItem.Add(GameManager.instance.listIndexPowerup[i]);
            }
        }
        // Both arrays get 187 entries each session: listBomb starts with null entries and
        // arrExploision with zeros.
        listBomb = new Bomb[187];
        arrExploision = new int[187];
        dataInGame = this.gameObject.GetComponent<DataCampaign>();
        dataInGame.Init();

        Init();
        poolManager.Init();
        uiIngame.Init();
        
        // player is never assigned in this class, so it must be set by the time this line runs or
        // player.transform throws.
        cameraController.Init(player.transform);
    }

    public void Init()
    {
        switch (GameManager.instance.type_Mode)
        {
            // PVP and PVE request their zone (3 and 2) before building managers, campaign requests
            // zone 1 only after InitCampaign, and tutorials request none.
            case TYPE_MODE.PVP:
                {
                    GameManager.instance.gameConnector.requestServer.RequestZone(3);
                    InitPVP();
                    break;
                }
            case TYPE_MODE.PVE:
                {
                    GameManager.instance.gameConnector.requestServer.RequestZone(2);
                    InitPVE();
                    break;
                }
            case TYPE_MODE.CAMPAIGN:
                {
                    if (GameManager.instance.isSceneTutorialOffline || GameManager.instance.isSceneTutorial)
                    {
                        InitTutorial();
                    }
                    else
                    {
                        InitCampaign();
                        GameManager.instance.gameConnector.requestServer.RequestZone(1);
                    }
                    
                }
                break;
        }
    }

    public void InitUI()
    {
        // Tutorial scenes leave the joystick and button panels as they are instead of activating
        // them.
        if (!GameManager.instance.isSceneTutorial && !GameManager.instance.isSceneTutorialOffline)
        {
            uiIngame.panelJoystick.SetActive(true);
            uiIngame.panelListButton.SetActive(true);
        }
        // PVE uses a fixed trial length of 180 and PVP takes its length from pvpInfo.timeLongGame.
        // Campaign or tutorial start a timer only when isTimeTrial is set.
        switch (GameManager.instance.type_Mode)
        {
            case TYPE_MODE.PVE:
                pveSceneManager.uiScenePVE.ActiveTimeTrial(180);
                pveSceneManager.uiScenePVE.SetInfoHeroPVE();
                break;
            case TYPE_MODE.PVP:
                onlineSceneManage.uiIngameOnline.ActiveTimeTrial(GameManager.instance.data.pvpInfo.timeLongGame);
                break;
            default:
                if (campaignSceneManager.uiSceneCampain.isTimeTrial)
                {
                    campaignSceneManager.uiSceneCampain.ActiveTimeTrial(campaignSceneManager.dataCampaignServer.time);
                }
                break;
        }
    }

   

    public void InitPVP()
    {
        Helper.ShowDebug("Init Online Scene");
        onlineSceneManage = this.gameObject.AddComponent<OnlineSceneManager>();
        mapController = this.gameObject.AddComponent<MapOnlineController>();

        onlineSceneManage.Init(this);

        // Index 1 of listInfoPlayerPVP supplies the name shown in the waiting dialog, so Init must
        // have filled at least two entries.
        DialogBehaviour.Instance.waitingPvP.Waiting(onlineSceneManage.listInfoPlayerPVP[1].name);
                
    }

    /// <summary>
    /// Init campaign
    /// </summary>
    public void InitCampaign()
    {
        campaignSceneManager = this.gameObject.AddComponent<CampaignSceneManager>();
        mapController = this.gameObject.AddComponent<MapCampaignController>();
        campaignSceneManager.Init(this);
    }

    public void InitTutorial()
    {

        mapController = this.gameObject.AddComponent<MapCampaignController>();
        tutorialSceneManager = this.gameObject.AddComponent<TutorialSceneManager>();
        // TutorialSceneManager is assignable to campaignSceneManager, so campaign-mode calls such
        // as Win and Lose reach the tutorial manager. The field is set before and after Init, so
        // code reached during and after Init sees it.
        campaignSceneManager = tutorialSceneManager;

        tutorialSceneManager.Init(this);
        campaignSceneManager = tutorialSceneManager;
    }

    public void InitPVE()
    {
        mapController = this.gameObject.AddComponent<MapPVEController>();
        pveSceneManager = this.gameObject.AddComponent<PVESceneManager>();
        
        pveSceneManager.Init(this);
    }


    /// <summary>
    /// Only PVE and campaign have a handler here; in PVP calling Win does nothing.
    /// </summary>
    public void Win()
    {
        switch (GameManager.instance.type_Mode)
        {
            case TYPE_MODE.PVE:
                pveSceneManager.Win();
                break;
            case TYPE_MODE.CAMPAIGN:
                campaignSceneManager.Win();
                break;
        }
    }

    public void Lose()
    {
        switch (GameManager.instance.type_Mode)
        {
            case TYPE_MODE.PVE:
                pveSceneManager.Lose();
                break;
            case TYPE_MODE.CAMPAIGN:
                // Campaign defeat is routed to ShowSaveMe instead of a Lose call.
                campaignSceneManager.ShowSaveMe();
                break;
        }
    }

    /// <summary>
    /// Only PVE handles a draw; other modes ignore the call.
    /// </summary>
    public void Draw()
    {
        switch (GameManager.instance.type_Mode)
        {
            case TYPE_MODE.PVE:
                pveSceneManager.Draw();
                break;
        }
    }


    public bool CheckStopGame()
    {
        if (isStop || isWin || isLose || isDraw)
            return true;
        // In PVP, play also counts as stopped until the online manager reports isReady; with no
        // manager yet, it is not stopped.
        if (GameManager.instance.type_Mode == TYPE_MODE.PVP)
        {
            if (instance.onlineSceneManage != null)
            {
                return !instance.onlineSceneManage.isReady;
            }
        }
        return false;
    }

    public void Reconnect()
    {
        // Once isCallBackComplete is true, reconnect handling is skipped. Start resets it to
        // false, and PVP has no case here.
        if (isCallBackComplete)
            return;
        switch (GameManager.instance.type_Mode)
        {
            case TYPE_MODE.PVE:
                {
                    pveSceneManager.ReconnectComplete();
                    break;
                }
            case TYPE_MODE.CAMPAIGN:
                {
                    campaignSceneManager.ReconnectComplete();
                    break;
                }
        }
    }   
}
