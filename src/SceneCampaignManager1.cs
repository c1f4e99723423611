/*
 * Builds and runs one battle scene for the campaign, tutorial, PVE and PVP modes, then reports the
 * result to the server and applies the reply. Awake registers the two server callbacks and picks a
 * builder from the GameManager mode. The builder loads the map, spawns the players and the
 * configured enemies through the Init helpers, and Awake then records the power-ups taken into the
 * match. Buttons wired in Start send skill, bomb and timer input to playerOffline, or to
 * listPlayerPVP[0] in PVP. RequestWin, RequestLose, ProcessLose and the revive path set the shared
 * flags isWin, isLose and isStop, which CheckStopGame reads together with isDraw. A campaign win
 * or loss fills campaignCompleteOutbound and sends it, and the matching callback updates the
 * profile and starts the result panel.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

/// <summary>
/// One component per scene, reached through the static instance property; the match state lives in
/// its public fields and flags, which other scripts read and set during play.
/// </summary>
public class SceneCampaignManager1 : MonoBehaviour
{
    public CameraShake cam;
    public PoolController poolManager;
    public Transform map;
    public UISubHp uiSubHp;
    public BossIce boss;
    public MapControl controlMap;
    public ElementMap itemMap;
    public Image imgIconSkill;
    public Image imgSkill;

    public Button btSkill;
    public Button btActiveBombTimer;
    public Button btPlaceBomb;

    public Sprite sprPlaceBomb;
    public Sprite sprPlaceBombRocket;
    public Image imgIconBomb;

    public List<GameObject> listPrefabPlayerTutorial;
    /// <summary>
    /// Receives only the dragons built by InitDragonOnline, which is the dragon path CreateCampaign
    /// uses; InitDragon puts its dragon in listEnemy instead.
    /// </summary>
    public List<Dragon> listDragon { get; set; }
    /// <summary>
    /// Filled by the monster and feature spawn helpers and by InitDragon; mini bosses and bosses
    /// are stored in their own fields. IERevive walks this list to set each enemy moving again.
    /// </summary>
    public List<Enemy> listEnemy { get; set; }
    public List<PlayerBehavior> ListPlayerPVE;
    public List<PlayerBehavior> listPlayerPVP;

    public Saturn saturn { get; set; }
    public MiniBoss miniBoss { get; set; }
    /// <summary>
    /// Allocated in Awake with 187 slots, the same length as listBomb.
    /// </summary>
    public int[] arrExploision { get; set; }
    public PlayerOffline playerOffline { get; set; }
    public Bomb[] listBomb { get; set; }
    /// <summary>
    /// Raised by one for each monster, feature and dragon spawned here, but not for mini bosses or
    /// bosses. DataCampaignComplete subtracts it from the number of configured enemy entries to get
    /// killedBotNum.
    /// </summary>
    public int numMonster {get;set;}
    public bool isMaxSpeed;
    public bool isMaxBombLength;
    public bool isMaxBombQuantity;
    public List<MarkCellController> listTransCellMark;
    public UICampaignController uiCampaignController;
    /// <summary>
    /// Both messages are created in Awake. The power-ups taken in are recorded in the campaign
    /// message in every mode, and both result callbacks read that list, so it matters in PVE too.
    /// </summary>
    public CampaignCompleteOutbound campaignCompleteOutbound;
    public PVECompleteOutbound pveCompleteOutbound;

    public DataCampaign dataCampaign;
    /// <summary>
    /// Read only by ProcessLose to pick the analytics label; any value other than the three handled
    /// there sends no event.
    /// </summary>
    public LoseReason loseReason;

    public bool isWin { get; set; }
    public bool isLose { get; set; }
    public bool isDraw { get; set; }
    public bool isFreezeAllEnemy { get; set; }
    public bool isMapMiniBoss { get; set; }
    public bool isMapDefence { get; set; }
    public TowerEnemy towerEnemy { get; set; }
    public TowerPlayer towerPlayer { get; set; }
    public bool isStart { get; set; }
    /// <summary>
    /// Assigned only in CreateCampaign. DataCampaignComplete, SwichMode, the campaign branch of
    /// Init and IERevive all read it.
    /// </summary>
    public CampaignBase campaignBase { get; set; }
    public GameObject barHpBoss;
    public Image imgHPBoss;
    public List<int> listItemUsed;
    public bool isRequestRevive { get; set; }
    public GameObject aniEffectHp;
    /// <summary>
    /// Set by RequestLose while the save-me offer is shown and cleared one second into IERevive;
    /// CheckStopGame treats it like a finished match.
    /// </summary>
    public bool isStop;

    private static SceneCampaignManager1 _instance;
    float startTime;
    /// <summary>
    /// Becomes true once a server result arrives, or once the offline tutorial win is built
    /// locally. After that RequestCompleteReconnect sends nothing more.
    /// </summary>
    bool isCallBackComplete;

    [HideInInspector]
    public double numberRevive;

    public static SceneCampaignManager1 instance
    {
        get
        {
            // Falls back to a scene search when no instance has been stored yet, for example when
            // another script's Awake reads instance before this component's Awake has run.
            if (_instance == null)
            {
                _instance = FindObjectOfType<SceneCampaignManager1>();
            }
            return _instance;
        }
    }

    void Awake()
    {
        // Stored before anything else so that code reached from the builder calls below finds this
        // component through instance without a scene search.
        _instance = this;
        if (this != instance)
        {
            Destroy(gameObject);
        }
        GameManager.instance.sceneGA = "Disconect Gameplay";
        // The capacity of 3 only preallocates space; the list itself starts empty.
        listItemUsed = new List<int>(3);
        startTime = DateTime.Now.Second;
        // The callbacks are registered before any complete request can be sent from this scene, so
        // the replies land in this component's handlers.
        GameManager.instance.gameConnector.callbackCampaignComplete = CallBackCampaignComplete;
        GameManager.instance.gameConnector.callbackPVEComplete = CallBackPVEComplete;
        // Initialised before the builder calls, which instantiate map, player and enemy prefabs
        // taken from dataCampaign.
        dataCampaign.Init();
        // Fetched before the builder branch because CreateBatlePVE and CreateBatlePVP set
        // isTimeTrial on it, and the following lines change its pause button and panels.
        uiCampaignController = GetComponent<UICampaignController>();
        if (GameManager.instance.isSceneTutorial || GameManager.instance.isSceneTutorialOffline)
        {
            uiCampaignController.btPause.gameObject.SetActive(false);
        }
        if (GameManager.instance.type_Mode == TYPE_MODE.PVE)
        {
            GAManager.TrackEvent("PvEGo","Mode_002_PvEplay");
            uiCampaignController.btPause.GetComponent<Image>().sprite = uiCampaignController.sprSetting;
        }
        else
        {
            // Pads the level number to two digits: levelCamp 4 gives "Play_level_campaign_05",
            // while levelCamp 9 goes to the else branch and gives "Play_level_campaign_10".
            if (GameManager.instance.levelCamp < 9)
            {
                GAManager.TrackEvent("CampaignGo", "Play_level_campaign_" + "0" + (GameManager.instance.levelCamp + 1));
            }
            else
            {
                GAManager.TrackEvent("CampaignGo", "Play_level_campaign_" + (GameManager.instance.levelCamp + 1));
            }
            uiCampaignController.btPause.GetComponent<Image>().sprite = uiCampaignController.sprPause;
        }
        // The controls stay hidden until Init runs, and Init shows them only outside the
        // tutorials.
        uiCampaignController.panelJoystick.SetActive(false);
        uiCampaignController.panelListButton.SetActive(false);
        uiCampaignController.panelPause.SetControl();
        poolManager.Init();
        pveCompleteOutbound = new PVECompleteOutbound();
        campaignCompleteOutbound = new CampaignCompleteOutbound();
        // Only the outbound for the current mode gets a message id. PVE is sent as mode 1, and the
        // campaign stores the level 1-based, so levelCamp 0 reports campainId 1.
        if (GameManager.instance.type_Mode == TYPE_MODE.PVE)
        {
            pveCompleteOutbound.mode = 1;
            pveCompleteOutbound.msgId = MsgIdGenerator.GetMsgId();
        }
        else
        {
            campaignCompleteOutbound.msgId = MsgIdGenerator.GetMsgId();
            campaignCompleteOutbound.campainId = GameManager.instance.levelCamp + 1;
        }
        arrExploision = new int[187];
        listEnemy = new List<Enemy>();
        listDragon = new List<Dragon>();
        listBomb = new Bomb[187];
        ListPlayerPVE = new List<PlayerBehavior>();

        // PVE and PVP build from server data and the offline tutorial uses fixed spawns. Every
        // other case builds campaign level levelCamp from GameManager.campaignBase, including the
        // online tutorial, which CreateCampaign detects itself.
        if (GameManager.instance.type_Mode == TYPE_MODE.PVE)
        {
            CreateBatlePVE(GameManager.instance.infoPVE);
        }
        else if (GameManager.instance.type_Mode == TYPE_MODE.PVP)
        {
            CreateBatlePVP(GameManager.instance.data.pvpInfo);
        }
        else if (GameManager.instance.isSceneTutorialOffline)
        {
            CreateCampaignTutorial();
        }
        else
        {
            CreateCampaign(GameManager.instance.levelCamp);
        }
        // Walks the three power-up slots, where -1 marks an empty slot, and counts only the items
        // the profile still holds. Each one is added to usedItemNum and listItem, which the result
        // callbacks later use to consume group 3 items.
        for (int i = 0; i < 3; i++)
        {
            if (GameManager.instance.listIndexPowerup[i] != -1)
            {
                if (GameManager.instance.data.profile.CheckContainItem(GameManager.instance.listIndexPowerup[i]))
                {
                    campaignCompleteOutbound.usedItemNum++;
                    campaignCompleteOutbound.listItem.Add(GameManager.instance.listIndexPowerup[i]);
                }
            }
        }
    }

    void Start()
    {
        // Copies the profile's level and experience into GameManager before play starts, so they
        // hold the values from before this match's rewards.
        GameManager.instance.currentLevelPlayer = GameManager.instance.data.profile.level;
        GameManager.instance.currentExpPlayer = GameManager.instance.data.profile.experience;
        // The delegate reads the playerOffline field when the button is clicked, not when the
        // listener is added, so it uses whichever player the builder assigned.
        btSkill.onClick.AddListener(delegate { UseSkill(playerOffline); });
        btActiveBombTimer.onClick.AddListener(delegate { ExplosionBombTimer(); });
        // Campaign and PVE place the bomb for playerOffline, and PVP places it for the first PVP
        // player, which CreateBatlePVP adds as the local one. Any other mode does nothing.
        btPlaceBomb.onClick.AddListener(delegate
        {
            if (GameManager.instance.type_Mode == TYPE_MODE.CAMPAIGN || GameManager.instance.type_Mode == TYPE_MODE.PVE)
            {
                playerOffline.PlaceBomb();
            }
            else if (GameManager.instance.type_Mode == TYPE_MODE.PVP)
            {
                listPlayerPVP[0].PlaceBomb();
            }
        });
        // Start runs after Awake, so this replaces the icon that InitPlayerTutorial set during
        // Awake with the one indexed by GameManager.typePlayer.
        imgIconSkill.sprite = GameManager.instance.data.listIconSkillCampaign[(int)GameManager.instance.typePlayer];
    }

    /// <summary>
    /// Shows the player tower hint for three seconds, then the enemy tower hint for three seconds,
    /// and only then sets isStart. The match start therefore waits about six seconds after this
    /// coroutine begins.
    /// </summary>
    public IEnumerator ShowTutDefend()
    {
        towerPlayer.txtTut.SetActive(true);
        towerPlayer.g_Tut.SetActive(true);
        yield return new WaitForSeconds(3);
        towerPlayer.txtTut.SetActive(false);
        towerPlayer.g_Tut.SetActive(false);
        towerEnemy.txtTut.SetActive(true);
        towerEnemy.g_Tut.SetActive(true);
        yield return new WaitForSeconds(3);
        towerEnemy.txtTut.SetActive(false);
        towerEnemy.g_Tut.SetActive(false);
        isStart = true;
    }

    /// <summary>
    /// Shows the joystick and buttons outside the tutorials and starts the countdown when time
    /// trial is on. PVE and PVP use a fixed 300 and load the hero info panels; the campaign uses
    /// campaignBase.time, which requires CreateCampaign to have run.
    /// </summary>
    public void Init()
    {
        if (!GameManager.instance.isSceneTutorial && !GameManager.instance.isSceneTutorialOffline)
        {
            uiCampaignController.panelJoystick.SetActive(true);
            uiCampaignController.panelListButton.SetActive(true);
        }
        if (uiCampaignController.isTimeTrial)
        {
            if (GameManager.instance.type_Mode == TYPE_MODE.PVE)
            {
                uiCampaignController.ActiveTimeTrial(300);
                uiCampaignController.SetInfoHeroPVE();
            }
            else if (GameManager.instance.type_Mode == TYPE_MODE.PVP)
            {
                uiCampaignController.ActiveTimeTrial(300);
                uiCampaignController.SetInfoHeroPVP();
            }
            else
            {
                uiCampaignController.ActiveTimeTrial(campaignBase.time);
            }
        }
    }
    /// <summary>
    /// Spawns a monster at cell pos from the prefab list, indexed by the numeric value of
    /// typeEnemy. The area values are copied one by one into rangerArea, so area must not be longer
    /// than that array.
    /// </summary>
    public void InitMonsterMove(int pos, int[] area, int levelAI, TypeMonster typeEnemy, bool isAttackTower)
    {
        GameObject prefabMonster = Instantiate(dataCampaign.listPrefabMonster[(int)typeEnemy], controlMap.listPositionCell[pos], Quaternion.identity);
        MonsterMove monster = prefabMonster.GetComponent<MonsterMove>();
        monster.levelAI = levelAI;
        monster.typeMonster = typeEnemy;
        for (int i = 0; i < area.Length; i++)
        {
            monster.rangerArea[i] = area[i];
        }
        monster.Init();
        listEnemy.Add(monster);
        numMonster++;
        // These are assigned after Init, so they replace whatever Init left in characterInfo.
        monster.characterInfo.quantityBomb = 1;
        monster.characterInfo.speed = 0.3f;//cham
    }

    /// <summary>
    /// Works like InitMonsterMove but takes the Enemy component and sets isAttackTower before Init
    /// runs.
    /// </summary>
    public void InitMonster(int pos, int[] area, int levelAI, TypeMonster typeEnemy, bool isAttackTower)
    {
        GameObject prefabMonster = Instantiate(dataCampaign.listPrefabMonster[(int)typeEnemy], controlMap.listPositionCell[pos], Quaternion.identity);
        Enemy monster = prefabMonster.GetComponent<Enemy>();
        monster.levelAI = levelAI;
        monster.typeMonster = typeEnemy;
        for (int i = 0; i < area.Length; i++)
        {
            monster.rangerArea[i] = area[i];
        }
        monster.isAttackTower = isAttackTower;
        monster.Init();
        listEnemy.Add(monster);
        numMonster++;
        monster.characterInfo.quantityBomb = 1;
        monster.characterInfo.speed = 0.3f;//cham
    }

    /// <summary>
    /// Builds a monster from a numeric enemy id: ConvertMonster picks the prefab, and the stats
    /// come from CharacterInfo(enemyid, power) before Init. Unlike InitMonster, it overrides no
    /// stats after Init.
    /// </summary>
    public void InitMonsterOnline(int pos, int[] area, int levelAI, int enemyid, int typeAiEnemy, int power)
    {
        TypeMonster typeMonster = ConvertMonster(enemyid);
        GameObject prefabMonster = Instantiate(dataCampaign.listPrefabMonster[(int)typeMonster], controlMap.listPositionCell[pos], Quaternion.identity);
        Enemy monster = prefabMonster.GetComponent<Enemy>();
        monster.levelAI = levelAI;
        monster.typeMonster = typeMonster;
        monster.idEnemy = enemyid;
        monster.characterInfo = new CharacterInfo(enemyid, power);
        for (int i = 0; i < area.Length; i++)
        {
            monster.rangerArea[i] = area[i];
        }
        // AI type 1 targets the tower; any other value, including 0, does not.
        if (typeAiEnemy == 1)
        {
            monster.isAttackTower = true;
        }
        else
        {
            monster.isAttackTower = false;
        }
        monster.Init();
        // A power above 0 swaps the texture on every mesh to listTexture[power]; for example,
        // power 2 uses the third texture. Power 0 keeps the prefab's own texture, so listTexture
        // must have more than power entries.
        if (power > 0)
        {
            for (int j = 0; j < monster.listMesh.Length; j++)
            {
                monster.listMesh[j].material.mainTexture = monster.listTexture[power];
            }
        }
        listEnemy.Add(monster);
        numMonster++;
    }
    /// <summary>
    /// Same flow as InitMonsterOnline, but the stats are fixed by hand before Init instead of being
    /// derived from the enemy id and power.
    /// </summary>
    public void InitMonsterTutorials(int pos, int[] area, int levelAI, int enemyid, int typeAiEnemy, int power)
    {
        TypeMonster typeMonster = ConvertMonster(enemyid);
        GameObject prefabMonster = Instantiate(dataCampaign.listPrefabMonster[(int)typeMonster], controlMap.listPositionCell[pos], Quaternion.identity);
        Enemy monster = prefabMonster.GetComponent<Enemy>();
        monster.levelAI = levelAI;
        monster.typeMonster = typeMonster;
        monster.idEnemy = enemyid;
        monster.characterInfo = new CharacterInfo();
        monster.characterInfo.power = power;
        monster.characterInfo.hp = 50;
        monster.characterInfo.damage = 50;

        monster.characterInfo.speed = 0.4f;
        monster.characterInfo.tempQuantityBomb = 0;
        for (int i = 0; i < area.Length; i++)
        {
            monster.rangerArea[i] = area[i];
        }
        if (typeAiEnemy == 1)
        {
            monster.isAttackTower = true;
        }
        else
        {
            monster.isAttackTower = false;
        }
        monster.Init();
        if (power > 0)
        {
            for (int j = 0; j < monster.listMesh.Length; j++)
            {
                monster.listMesh[j].material.mainTexture = monster.listTexture[power];
            }
        }
        listEnemy.Add(monster);
        numMonster++;
    }

    /// <summary>
    /// Places a dragon after instantiation by setting its position, then sets the type, the tower
    /// flag and the area before Init. After Init, the bomb count is forced to 0.
    /// </summary>
    public void InitDragon(int pos, int[] area, int levelAI, TypeDragon typeDragon, bool isAttackTower)
    {
        GameObject prefabDragon = Instantiate(dataCampaign.listPrefabDragon[(int)typeDragon]);
        Dragon dragon = prefabDragon.GetComponent<Dragon>();
        dragon.transform.position = controlMap.listPositionCell[pos];
        dragon.typeDragon = typeDragon;
        dragon.isAttackTower = isAttackTower;
        for (int i = 0; i < area.Length; i++)
        {
            dragon.rangerArea[i] = area[i];
        }
        dragon.isAttackTower = isAttackTower;
        dragon.Init();
        listEnemy.Add(dragon);
        numMonster++;
        dragon.characterInfo.quantityBomb = 0;
    }

    /// <summary>
    /// Same flow as InitMonsterOnline for dragons. Unlike InitDragon, it adds the result to
    /// listDragon, so loops over listEnemy, such as the one in IERevive, do not reach it.
    /// </summary>
    public void InitDragonOnline(int pos, int[] area, int levelAI, int enemyid, int typeAiEnemy, int power)
    {
        TypeDragon typeDragon = ConvertDragon(enemyid);
        GameObject prefabDragon = Instantiate(dataCampaign.listPrefabDragon[(int)typeDragon]);
        Dragon dragon = prefabDragon.GetComponent<Dragon>();
        dragon.transform.position = controlMap.listPositionCell[pos];
        dragon.typeDragon = typeDragon;
        dragon.idEnemy = enemyid;
        dragon.levelAI = levelAI;
        dragon.characterInfo = new CharacterInfo(enemyid, power);
        if (typeAiEnemy == 1)
        {
            dragon.isAttackTower = true;
        }
        else
        {
            dragon.isAttackTower = false;
        }
        for (int i = 0; i < area.Length; i++)
        {
            dragon.rangerArea[i] = area[i];
        }
        dragon.Init();
        listDragon.Add(dragon);
        numMonster++;
    }

    /// <summary>
    /// Spawns a bomb-placing feature enemy. After Init it forces one bomb, a bomb timer of 3, speed
    /// 0.3 and a blast range of 1, replacing whatever Init set.
    /// </summary>
    public void InitEnemyFeature(int pos, int[] area, int levelAI, TypeEnemyFeature typeEnemyFeature, int isAtttackTower)
    {
        GameObject logStump = Instantiate(dataCampaign.listPrefabFeature[(int)typeEnemyFeature], controlMap.listPositionCell[pos], Quaternion.identity);
        MonsterPlaceBomb monsterPlaceBomb = logStump.GetComponent<MonsterPlaceBomb>();
        monsterPlaceBomb.levelAI = levelAI;
        monsterPlaceBomb.typeEnemyFeature = typeEnemyFeature;
        for (int i = 0; i < area.Length; i++)
        {
            monsterPlaceBomb.rangerArea[i] = area[i];
        }
        monsterPlaceBomb.Init();
        listEnemy.Add(monsterPlaceBomb);
        numMonster++;
        monsterPlaceBomb.characterInfo.quantityBomb = 1;
        monsterPlaceBomb.characterInfo.timeBombExplosion = 3;
        monsterPlaceBomb.characterInfo.speed = 0.3f;
        monsterPlaceBomb.characterInfo.rangeBombExplosion = 1;
    }

    /// <summary>
    /// Builds a feature enemy from a numeric id through ConvertEnemyFeature, with stats from
    /// CharacterInfo(enemyid, power) and the tower flag from AI type 1. Unlike InitEnemyFeature, it
    /// overrides nothing after Init.
    /// </summary>
    public void InitEnemyFeatureOnline(int pos, int[] area, int levelAI, int enemyid, int typeAiEnemy, int power)
    {
        TypeEnemyFeature typeEnemyFeature = ConvertEnemyFeature(enemyid);
        GameObject logStump = Instantiate(dataCampaign.listPrefabFeature[(int)typeEnemyFeature], controlMap.listPositionCell[pos], Quaternion.identity);
        MonsterPlaceBomb monsterPlaceBomb = logStump.GetComponent<MonsterPlaceBomb>();
        monsterPlaceBomb.levelAI = levelAI;
        monsterPlaceBomb.typeEnemyFeature = typeEnemyFeature;
        monsterPlaceBomb.idEnemy = enemyid;
        monsterPlaceBomb.characterInfo = new CharacterInfo(enemyid, power);
        if (typeAiEnemy == 1)
        {
            monsterPlaceBomb.isAttackTower = true;
        }
        else
        {
            monsterPlaceBomb.isAttackTower = false;
        }
        for (int i = 0; i < area.Length; i++)
        {
            monsterPlaceBomb.rangerArea[i] = area[i];
        }

        monsterPlaceBomb.Init();
        listEnemy.Add(monsterPlaceBomb);
        numMonster++;
    }
    /// <summary>
    /// Creates the single mini boss using the HumanStone component and positions it from the
    /// separate mini boss cell list. Its bomb count is forced to 0 before Init, and it is neither
    /// added to listEnemy nor counted in numMonster.
    /// </summary>
    public void InitMiniBoss(int pos, TypeMiniBoss typeMiniBoss, int idEnemy, int powerEnemy, int levelAI)
    {
        miniBoss = Instantiate(dataCampaign.listPrefabMiniBoss[(int)typeMiniBoss]).GetComponent<HumanStone>();
        miniBoss.transform.position = controlMap.listPositionCellMiniboss[pos];
        miniBoss.typeMiniBoss = typeMiniBoss;
        miniBoss.characterInfo = new CharacterInfo(idEnemy, powerEnemy);
        miniBoss.characterInfo.quantityBomb = 0;
        miniBoss.levelAI = levelAI;
        miniBoss.Init();
    }

    /// <summary>
    /// Same as InitMiniBoss but takes the ClayControl component; CreateCampaign uses it when the
    /// map is not THUY.
    /// </summary>
    public void InitMiniBossClay(int pos, TypeMiniBoss typeMiniBoss, int idEnemy, int powerEnemy, int levelAI)
    {
        miniBoss = Instantiate(dataCampaign.listPrefabMiniBoss[(int)typeMiniBoss]).GetComponent<ClayControl>();
        miniBoss.transform.position = controlMap.listPositionCellMiniboss[pos];
        miniBoss.typeMiniBoss = typeMiniBoss;
        miniBoss.characterInfo = new CharacterInfo(idEnemy, powerEnemy);
        miniBoss.characterInfo.quantityBomb = 0;
        miniBoss.levelAI = levelAI;
        miniBoss.Init();
    }

    /// <summary>
    /// The offline tutorial uses tutorial prefab 0 with tutorial stats. The online tutorial uses
    /// prefab 1 as the default boy with normal stats. Either way the player becomes playerOffline
    /// and the first entry added to ListPlayerPVE here.
    /// </summary>
    public void InitPlayerTutorial(int pos)
    {
        if (GameManager.instance.isSceneTutorialOffline)
        {
            GameObject prefabPlayer = Instantiate(listPrefabPlayerTutorial[0], controlMap.listPositionCell[pos], Quaternion.identity);
            playerOffline = prefabPlayer.GetComponent<IronManTutorial>();
            playerOffline.publicController.typePlayer = TYPE_PLAYER_HEROS.IRON_MAN;
            playerOffline.characterInfo = new CharacterInfo();
            playerOffline.characterInfo.InitCharacterTutorial();
            imgIconSkill.sprite = GameManager.instance.data.listIconSkillCampaign[(int)playerOffline.publicController.typePlayer];
        }
        else
        {
            GameObject prefabPlayer = Instantiate(listPrefabPlayerTutorial[1], controlMap.listPositionCell[pos], Quaternion.identity);
            playerOffline = prefabPlayer.GetComponent<DefaultTutorial>();
            playerOffline.publicController.typePlayer = TYPE_PLAYER_HEROS.DEFAULT_BOY;
            playerOffline.characterInfo = new CharacterInfo(TYPE_PLAYER_HEROS.DEFAULT_BOY, TYPE_MODE.NONE);
            imgIconSkill.sprite = GameManager.instance.data.listIconSkillCampaign[(int)playerOffline.publicController.typePlayer];
        }
        ListPlayerPVE.Add(playerOffline);
    }

    /// <summary>
    /// Maps the skin id to a model id, instantiates that hero's model at cell pos and adds the
    /// matching offline controller at runtime. A negative model id is clamped, so a skin that
    /// converts to -1 loads model 0.
    /// </summary>
    public void InitPlayer(int pos, TYPE_PLAYER_HEROS typePlayer, int idSkin)
    {
        GameObject prefabPlayer;
        int ID = Config.ConvertIdSkinToIdModel(idSkin);
        if (ID < 0)
        {
            ID = 0;
        }
        switch (typePlayer)
        {
            case TYPE_PLAYER_HEROS.HULK:
                prefabPlayer = Instantiate(dataCampaign.LoadPlayerHulk(ID), controlMap.listPositionCell[pos], Quaternion.identity);
                prefabPlayer.AddComponent<HulkOffline>();
                playerOffline = prefabPlayer.GetComponent<HulkOffline>();
                break;
            case TYPE_PLAYER_HEROS.HUMAN_TOURCH:
                prefabPlayer = Instantiate(dataCampaign.LoadPlayerHulkHummanTouch(ID), controlMap.listPositionCell[pos], Quaternion.identity);
                prefabPlayer.AddComponent<HumanTouchOffline>();
                playerOffline = prefabPlayer.GetComponent<HumanTouchOffline>();
                break;
            case TYPE_PLAYER_HEROS.IRON_MAN:
                prefabPlayer = Instantiate(dataCampaign.LoadPlayerIronMan(ID), controlMap.listPositionCell[pos], Quaternion.identity);
                prefabPlayer.AddComponent<IronOffline>();
                playerOffline = prefabPlayer.GetComponent<IronOffline>();
                break;
            case TYPE_PLAYER_HEROS.CAPTAIN_AMERICA:
                prefabPlayer = Instantiate(dataCampaign.LoadPlayerCaptain(ID), controlMap.listPositionCell[pos], Quaternion.identity);
                prefabPlayer.AddComponent<CaptainOffline>();
                playerOffline = prefabPlayer.GetComponent<CaptainOffline>();
                break;
            case TYPE_PLAYER_HEROS.WOLVERINE:
                prefabPlayer = Instantiate(dataCampaign.LoadPlayerWolverin(ID), controlMap.listPositionCell[pos], Quaternion.identity);
                prefabPlayer.AddComponent<WolfOffline>();
                playerOffline = prefabPlayer.GetComponent<WolfOffline>();
                break;

            case TYPE_PLAYER_HEROS.WONDER_WOMAN:
                prefabPlayer = Instantiate(dataCampaign.LoadPlayerWonderWoman(ID), controlMap.listPositionCell[pos], Quaternion.identity);
                prefabPlayer.AddComponent<WonderWomanOffline>();
                playerOffline = prefabPlayer.GetComponent<WonderWomanOffline>();
                break;

            case TYPE_PLAYER_HEROS.SPIDER_MAN:
                prefabPlayer = Instantiate(dataCampaign.LoadPlayerSpiderMan(ID), controlMap.listPositionCell[pos], Quaternion.identity);
                prefabPlayer.AddComponent<SpiderManOffline>();
                playerOffline = prefabPlayer.GetComponent<SpiderManOffline>();
                break;

            case TYPE_PLAYER_HEROS.LOKI:
                prefabPlayer = Instantiate(dataCampaign.LoadPlayerLoki(ID), controlMap.listPositionCell[pos], Quaternion.identity);
                prefabPlayer.AddComponent<LokiOffline>();
                playerOffline = prefabPlayer.GetComponent<LokiOffline>();
                break;

            default:
                // Hero types without their own case ignore the skin and load the default model
                // indexed by the numeric value of the hero type.
                ID = (int)typePlayer;
                prefabPlayer = Instantiate(dataCampaign.LoadPlayerDefault(ID), controlMap.listPositionCell[pos], Quaternion.identity);
                prefabPlayer.AddComponent<DefaultOffline>();
                playerOffline = prefabPlayer.GetComponent<DefaultOffline>();
                break;
        }

        // The hero type and fresh stats are assigned after the component is added, and the player
        // is appended to ListPlayerPVE; in PVE, CreateBatlePVE calls this first, so the local
        // player sits at index 0.
        playerOffline.publicController.typePlayer = typePlayer;
        playerOffline.characterInfo = new CharacterInfo(typePlayer, TYPE_MODE.NONE);
        ListPlayerPVE.Add(playerOffline);
    }
    /// <summary>
    /// Spawns one other PVE participant from server data at its own cell. Some hero ids get a
    /// dedicated PVE controller and the rest get the generic PlayerPVEController, and every one
    /// also gets a PlayerPVEMove component.
    /// </summary>
    public void InitPlayerPVE(InfoPVE infoPlayerPVE, int id)
    {
        PlayerPVEController player;
        PlayerPVEMove playerMove;
        PublicControllerPlayer publicControllerPlayerPVE;
        GameObject prefabPlayer;
        int ID = Config.ConvertIdSkinToIdModel(infoPlayerPVE.skinheroID);
        if (ID < 0)
        {
            ID = 0;
        }
        switch ((TypeHeroServer)infoPlayerPVE.heroID)
        {
            case TypeHeroServer.HULK:
                prefabPlayer = Instantiate(dataCampaign.LoadPlayerHulk(ID), controlMap.listPositionCell[infoPlayerPVE.position], Quaternion.identity);
                player = prefabPlayer.AddComponent<HulkPVEController>();
                playerMove = prefabPlayer.AddComponent<PlayerPVEMove>();
                break;
            case TypeHeroServer.HUMAN_TORCH:
                prefabPlayer = Instantiate(dataCampaign.LoadPlayerHulkHummanTouch(ID), controlMap.listPositionCell[infoPlayerPVE.position], Quaternion.identity);
                player = prefabPlayer.AddComponent<FirePVEController>();
                playerMove = prefabPlayer.AddComponent<PlayerPVEMove>();
                break;
            case TypeHeroServer.IRON_MAN:
                prefabPlayer = Instantiate(dataCampaign.LoadPlayerIronMan(ID), controlMap.listPositionCell[infoPlayerPVE.position], Quaternion.identity);

                player = prefabPlayer.AddComponent<IronPVEController>();
                playerMove = prefabPlayer.AddComponent<PlayerPVEMove>();
                break;
            case TypeHeroServer.CAPTAIN_AMERICA:
                prefabPlayer = Instantiate(dataCampaign.LoadPlayerCaptain(ID), controlMap.listPositionCell[infoPlayerPVE.position], Quaternion.identity);
                player = prefabPlayer.AddComponent<CaptainPVEController>();
                playerMove = prefabPlayer.AddComponent<PlayerPVEMove>();
                break;
            case TypeHeroServer.WOLVERINE:
                prefabPlayer = Instantiate(dataCampaign.LoadPlayerWolverin(ID), controlMap.listPositionCell[infoPlayerPVE.position], Quaternion.identity);
                player = prefabPlayer.AddComponent<WolfPVEController>();
                playerMove = prefabPlayer.AddComponent<PlayerPVEMove>();
                break;

            case TypeHeroServer.WONDERWOMAN:
                prefabPlayer = Instantiate(dataCampaign.LoadPlayerWonderWoman(ID), controlMap.listPositionCell[infoPlayerPVE.position], Quaternion.identity);
                player = prefabPlayer.AddComponent<PlayerPVEController>();
                playerMove = prefabPlayer.AddComponent<PlayerPVEMove>();
                break;

            case TypeHeroServer.SPIDERMAN:
                prefabPlayer = Instantiate(dataCampaign.LoadPlayerSpiderMan(ID), controlMap.listPositionCell[infoPlayerPVE.position], Quaternion.identity);
                player = prefabPlayer.AddComponent<PlayerPVEController>();
                playerMove = prefabPlayer.AddComponent<PlayerPVEMove>();
                break;

            case TypeHeroServer.LOKI:
                prefabPlayer = Instantiate(dataCampaign.LoadPlayerLoki(ID), controlMap.listPositionCell[infoPlayerPVE.position], Quaternion.identity);
                player = prefabPlayer.AddComponent<PlayerPVEController>();
                playerMove = prefabPlayer.AddComponent<PlayerPVEMove>();
                break;

            case TypeHeroServer.HAWKEYE:
                prefabPlayer = Instantiate(dataCampaign.LoadPlayerHawkeyes(ID), controlMap.listPositionCell[infoPlayerPVE.position], Quaternion.identity);
                player = prefabPlayer.AddComponent<PlayerPVEController>();
                playerMove = prefabPlayer.AddComponent<PlayerPVEMove>();
                break;

            default:
                // Unknown hero ids ignore the skin and pick the default model by gender: any value
                // of 1 or more loads model 1, anything else loads model 0.
                if (infoPlayerPVE.gender >= 1)
                {
                    ID = 1;
                }
                else
                {
                    ID = 0;
                }
                prefabPlayer = Instantiate(dataCampaign.LoadPlayerDefault(ID), controlMap.listPositionCell[infoPlayerPVE.position], Quaternion.identity);
                player = prefabPlayer.AddComponent<PlayerPVEController>();
                playerMove = prefabPlayer.AddComponent<PlayerPVEMove>();
                break;
        }
        player.characterInfo = new CharacterInfo(GameManager.instance.typePlayer, TYPE_MODE.PVE);
        publicControllerPlayerPVE = prefabPlayer.GetComponent<PublicControllerPlayer>();
        // The caller supplies this id; CreateBatlePVE passes 1, 2, 3 and so on in list order.
        publicControllerPlayerPVE.idPlayer = id;
        ListPlayerPVE.Add(player);
    }
    /// <summary>
    /// Spawns one PVP participant and gives it the local controller when isMine is true, or the
    /// remote one otherwise. The model choice follows InitPlayerPVE, with negative model ids
    /// clamped to 0.
    /// </summary>
    public void InitPlayerPVP(InfoPVP infoPlayerPVP, bool isMine)
    {
        PublicControllerPlayer publicControllerPlayerPVP;
        PlayerBehavior player;
        GameObject prefabPlayer;
        int ID = Config.ConvertIdSkinToIdModel(infoPlayerPVP.skinheroID);
        if (ID < 0)
        {
            ID = 0;
        }
        switch ((TypeHeroServer)infoPlayerPVP.heroID)
        {
            case TypeHeroServer.HULK:
                prefabPlayer = Instantiate(dataCampaign.LoadPlayerHulk(ID), controlMap.listPositionCell[infoPlayerPVP.position], Quaternion.identity);
                if (isMine)
                {
                    player = prefabPlayer.AddComponent<PlayerMineController>();
                }
                else
                {
                    player = prefabPlayer.AddComponent<PlayerThierController>();
                }
                break;
            case TypeHeroServer.HUMAN_TORCH:
                prefabPlayer = Instantiate(dataCampaign.LoadPlayerHulkHummanTouch(ID), controlMap.listPositionCell[infoPlayerPVP.position], Quaternion.identity);
                if (isMine)
                {
                    player = prefabPlayer.AddComponent<PlayerMineController>();
                }
                else
                {
                    player = prefabPlayer.AddComponent<PlayerThierController>();
                }
                break;
            case TypeHeroServer.IRON_MAN:
                prefabPlayer = Instantiate(dataCampaign.LoadPlayerIronMan(ID), controlMap.listPositionCell[infoPlayerPVP.position], Quaternion.identity);
                if (isMine)
                {
                    player = prefabPlayer.AddComponent<PlayerMineController>();
                }
                else
                {
                    player = prefabPlayer.AddComponent<PlayerThierController>();
                }
                break;
            case TypeHeroServer.CAPTAIN_AMERICA:
                prefabPlayer = Instantiate(dataCampaign.LoadPlayerCaptain(ID), controlMap.listPositionCell[infoPlayerPVP.position], Quaternion.identity);
                if (isMine)
                {
                    player = prefabPlayer.AddComponent<PlayerMineController>();
                }
                else
                {
                    player = prefabPlayer.AddComponent<PlayerThierController>();
                }
                break;
            case TypeHeroServer.WOLVERINE:
                prefabPlayer = Instantiate(dataCampaign.LoadPlayerWolverin(ID), controlMap.listPositionCell[infoPlayerPVP.position], Quaternion.identity);
                if (isMine)
                {
                    player = prefabPlayer.AddComponent<PlayerMineController>();
                }
                else
                {
                    player = prefabPlayer.AddComponent<PlayerThierController>();
                }
                break;

            case TypeHeroServer.WONDERWOMAN:
                prefabPlayer = Instantiate(dataCampaign.LoadPlayerWonderWoman(ID), controlMap.listPositionCell[infoPlayerPVP.position], Quaternion.identity);
                if (isMine)
                {
                    player = prefabPlayer.AddComponent<PlayerMineController>();
                }
                else
                {
                    player = prefabPlayer.AddComponent<PlayerThierController>();
                }
                break;

            case TypeHeroServer.SPIDERMAN:
                prefabPlayer = Instantiate(dataCampaign.LoadPlayerSpiderMan(ID), controlMap.listPositionCell[infoPlayerPVP.position], Quaternion.identity);
                if (isMine)
                {
                    player = prefabPlayer.AddComponent<PlayerMineController>();
                }
                else
                {
                    player = prefabPlayer.AddComponent<PlayerThierController>();
                }
                break;
            // Hero ids with no case in this switch, including some that InitPlayerPVE handles, use
            // the default model chosen by gender.
            default:
                if (infoPlayerPVP.gender >= 1)
                {
                    ID = 1;
                }
                else
                {
                    ID = 0;
                }
                prefabPlayer = Instantiate(dataCampaign.LoadPlayerDefault(ID), controlMap.listPositionCell[infoPlayerPVP.position], Quaternion.identity);
                if (isMine)
                {
                    player = prefabPlayer.AddComponent<PlayerMineController>();
                }
                else
                {
                    player = prefabPlayer.AddComponent<PlayerThierController>();
                }
                break;
        }
        player.characterInfo = new CharacterInfo(GameManager.instance.typePlayer, TYPE_MODE.PVP);
        publicControllerPlayerPVP = prefabPlayer.GetComponent<PublicControllerPlayer>();
        // Unlike PVE, the player id comes straight from the server entry.
        publicControllerPlayerPVP.idPlayer = infoPlayerPVP.idPlayer;
        listPlayerPVP.Add(player);
    }

    public void InitMine()
    {
    }
    public void InitTheir()
    {
    }

    /// <summary>
    /// Turns on time trial, picks music and the map prefab from the element, and builds the grid
    /// from the server map. It spawns the local player at inbound.position before the listed
    /// players.
    /// </summary>
    void CreateBatlePVE(PVEInbound inbound)
    {
        uiCampaignController.isTimeTrial = true;
        TypeMap typeMap = (TypeMap)inbound.element;
        if (typeMap == TypeMap.THUY)
        {
            SoundManager.instance.PlayMusic("BgMap1", true);
        }
        else
        {
            SoundManager.instance.PlayMusic("BgMap2", true);
        }
        controlMap.IntializeMap(typeMap, inbound.map);
        GameObject prefabMap = Instantiate(dataCampaign.LoadMap(inbound.element));
        prefabMap.transform.SetParent(map, false);
        List<InfoPVE> listInfoPlayer = inbound.listPlayer;
        int count = listInfoPlayer.Count;
        InitPlayer(inbound.position, GameManager.instance.typePlayer, GameManager.instance.idSkinHero);
        for (int i = 0; i < count; i++)
        {
            // Ids start at 1 because the local player, added just before, is not part of
            // listPlayer.
            int j = i + 1;
            InitPlayerPVE(listInfoPlayer[i], j);
        }
    }

    void CreateBatlePVP(PVPInbound inbound)
    {
        uiCampaignController.isTimeTrial = true;
        TypeMap typeMap = (TypeMap)inbound.element;
        if (typeMap == TypeMap.THUY)
        {
            SoundManager.instance.PlayMusic("BgMap1", true);
        }
        else
        {
            SoundManager.instance.PlayMusic("BgMap2", true);
        }
        controlMap.IntializeMap(typeMap, inbound.map);
        GameObject prefabMap = Instantiate(dataCampaign.LoadMap(inbound.element));
        prefabMap.transform.SetParent(map, false);
        List<InfoPVP> listInfoPlayer = inbound.listPlayer;
        int count = listInfoPlayer.Count;
        for (int i = 0; i < count; i++)
        {
            // The first server entry is treated as the local player and every later one as remote;
            // the bomb button in Start relies on this order through listPlayerPVP[0].
            if (i == 0)
            {
                InitPlayerPVP(listInfoPlayer[i], true);
                Helper.ShowDebug(listInfoPlayer[i].position, "Mine");
            }
            else
            {
                InitPlayerPVP(listInfoPlayer[i], false);
                Helper.ShowDebug(listInfoPlayer[i].position, "Their");
            }
        }
    }
    /// <summary>
    /// In the online tutorial, the skill is blocked while the active tutorial hero sets
    /// isDontSkill; the iron tutorial object is checked if present, otherwise the default one.
    /// Otherwise it fires the skill, counts it for the result message and locks the button until
    /// ReloadSkill finishes.
    /// </summary>
    void UseSkill(PlayerOffline playerOffline)
    {
        if (GameManager.instance.isSceneTutorial)
        {
            if (TutorialController.instance.ironManTutorial != null)
            {
                if (TutorialController.instance.ironManTutorial.isDontSkill)
                {
                    return;
                }
            }
            else
            {
                if (TutorialController.instance.defaultTutorial.isDontSkill)
                {
                    return;
                }
            }
        }
        playerOffline.Skill();
        campaignCompleteOutbound.usedSkillNum++;
        btSkill.interactable = false;
        StartCoroutine(ReloadSkill(imgSkill));
    }

    /// <summary>
    /// Drains the cooldown image in 0.1 second steps. With timeReloadSkill 3, time is 30, so 30
    /// steps each remove 1/30 of the fill and take about three seconds. A time of 0 or less skips
    /// the loop and re-enables the button at once.
    /// </summary>
    IEnumerator ReloadSkill(Image image)
    {
        float time = playerOffline.characterInfo.timeReloadSkill * 10.0f;
        image.fillAmount = 1.0f;
        for (int i = 0; i < time; i++)
        {
            image.fillAmount = image.fillAmount - (1.0f / time);
            yield return new WaitForSeconds(0.1f);
        }
        // Forced to 0 so float rounding over the steps leaves no sliver of fill behind.
        image.fillAmount = 0;
        btSkill.interactable = true;
        SoundManager.instance.PlayFxSound("SkillReady", false);
    }

    /// <summary>
    /// Detonates the player's timed bombs and swaps the buttons back so that place-bomb is visible
    /// and the timer button hidden.
    /// </summary>
    void ExplosionBombTimer()
    {
        if (GameManager.instance.isSceneTutorial)
        {
            // The tutorial is told about the click before the block check, so a blocked press
            // still counts as a click for the tutorial.
            TutorialController.instance.ClickBtActiveBomberTimer();
            if (TutorialController.instance.ironManTutorial != null)
            {
                if (TutorialController.instance.ironManTutorial.isDontUseItem)
                {
                    return;
                }
            }
            else
            {
                if (TutorialController.instance.defaultTutorial.isDontUseItem)
                {
                    return;
                }
            }
        }
        btPlaceBomb.gameObject.SetActive(true);
        btActiveBombTimer.gameObject.SetActive(false);
        playerOffline.ExplosionBombTimer();
    }


    /// <summary>
    /// Resends the complete message for the current mode without checking whether a reply already
    /// arrived.
    /// </summary>
    public void RequestWinReconnect()
    {
        if (GameManager.instance.type_Mode == TYPE_MODE.PVE)
        {
            GameManager.instance.gameConnector.requestServer.RequestPVEComplete(pveCompleteOutbound);
        }
        else
        {
            GameManager.instance.gameConnector.requestServer.CampaignComplete(campaignCompleteOutbound);
        }
    }

    /// <summary>
    /// Resends the complete message only while no result callback has arrived, so a late reconnect
    /// does not report the match twice.
    /// </summary>
    public void RequestCompleteReconnect()
    {
        if (isCallBackComplete)
        {
            return;
        }
        if (GameManager.instance.type_Mode == TYPE_MODE.PVE)
        {
            GameManager.instance.gameConnector.requestServer.RequestPVEComplete(pveCompleteOutbound);
        }
        else
        {
            GameManager.instance.gameConnector.requestServer.CampaignComplete(campaignCompleteOutbound);
        }
    }
    public void RequestDraw()
    {
        if (!isDraw)
        {
        }
    }

    /// <summary>
    /// In PVE this does nothing here. In the other modes, isWin makes the win run only once, and
    /// the tutorial hooks run before the result is processed.
    /// </summary>
    public void RequestWin()
    {
        if (GameManager.instance.type_Mode == TYPE_MODE.PVE)
        {
            if (!CheckStopGame() )
            {
            }
        }
        else
        {
            if (!isWin)
            {
                isWin = true;
                if (GameManager.instance.isSceneTutorial)
                {
                    TutorialController.instance.SetTutEndMap02();
                }
                // An online tutorial win runs both SetTutEndMap02 and ProcessWin, since only the
                // offline tutorial skips ProcessWin.
                if (GameManager.instance.isSceneTutorialOffline)
                {
                    TutorialController.instance.SetTut11Map01(null);
                }
                else
                {
                    ProcessWin();
                }
            }
        }
    }

    /// <summary>
    /// The offline tutorial builds a fixed reward locally and shows the win panel without any
    /// server call. It also sets isCallBackComplete so that a reconnect request sends nothing.
    /// </summary>
    public void ProcessWin()
    {
        if (GameManager.instance.isSceneTutorialOffline)
        {
            CampaignCompleteInbound inbound = new CampaignCompleteInbound();
            inbound.coin = 120;
            inbound.diamond = 0;
            inbound.experience = 7;
            inbound.listGift = new List<RewardItem>(1);
            RewardItem item = new RewardItem();
            item.id = 18;
            item.quantity = 1;
            inbound.listGift.Add(item);
            uiCampaignController.panelJoystick.SetActive(false);
            uiCampaignController.panelListButton.SetActive(false);
            StartCoroutine(uiCampaignController.Win(inbound));
            isCallBackComplete = true;
            return;
        }
        // The outbound is filled before it is sent, and the interstitial counter advances only on
        // this online win path.
        DataCampaignComplete();
        GameManager.instance.gameConnector.requestServer.CampaignComplete(campaignCompleteOutbound);
        ShowInterstitialAds();
    }

    /// <summary>
    /// Runs once per match and never after a win. It logs the lose reason, then sends the campaign
    /// result, where DataCampaignComplete gives 0 stars because isWin is false.
    /// </summary>
    public void ProcessLose()
    {
        if (!isWin && !isLose)
        {
            isLose = true;
            // Builds the label from the 1-based level, so levelCamp 2 gives "Map_03" and a
            // time-out sends "Map_03_TimeOut".
            string map = "Map_0" + (GameManager.instance.levelCamp + 1).ToString();
            switch (loseReason)
            {
                case LoseReason.TimeOut:
                    GAManager.TrackEvent("LoseReasons", map + "_TimeOut");
                    break;
                case LoseReason.EmptyHP:
                    GAManager.TrackEvent("LoseReasons", map + "_EmptyHP");
                    break;
                case LoseReason.TowerDestroyed:
                    GAManager.TrackEvent("LoseReasons", map + "_TowerDestroyed");
                    break;
                default:
                    break;
            }
            DataCampaignComplete();
            GameManager.instance.gameConnector.requestServer.CampaignComplete(campaignCompleteOutbound);
        }
    }

    void DataPVEComplete()
    {
    }

    /// <summary>
    /// Fills the kill count and the star rating. On a win, the mode type picks which value is rated
    /// against which maximum and sets the boss, fortress or clear flags; on a loss, the rating is 0
    /// stars.
    /// </summary>
    void DataCampaignComplete()
    {
        float hp = 0;
        float hpmax = 0;
        // This is the configured entry count minus the current value of numMonster, as it stands
        // when the match ends.
        campaignCompleteOutbound.killedBotNum = campaignBase.enemy.Count - numMonster;
        if (isWin)
        {
            switch (campaignBase.type)
            {
                case 0:
                    hp = playerOffline.characterInfo.hp;
                    hpmax = playerOffline.characterInfo.GetHPMax();
                    break;
                case 1:
                    // Time-trial maps rate the remaining time: 2 minutes 30 seconds gives 150,
                    // measured against timeMax.
                    hp = (uiCampaignController.tmp_Minute_TimeTrial * 60 + uiCampaignController.tmp_Second_TimeTrial);
                    hpmax = uiCampaignController.timeMax;
                    break;
                case 2:
                    hp = towerPlayer.hp;
                    hpmax = campaignBase.hpTowerPlayer;
                    campaignCompleteOutbound.destroyedFortressNum = 1;
                    break;
                case 3:
                    hp = playerOffline.characterInfo.hp;
                    hpmax = playerOffline.characterInfo.GetHPMax();
                    campaignCompleteOutbound.killedBossNum = 1;
                    break;
                case 4:
                    hp = playerOffline.characterInfo.hp;
                    hpmax = playerOffline.characterInfo.GetHPMax();
                    campaignCompleteOutbound.killedBossNum = 1;
                    campaignCompleteOutbound.isMapClear = true;
                    break;
                default:
                    break;
            }
            // The thresholds are strict: with hpmax 100, hp 81 gives 3 stars, hp exactly 80 or 61
            // gives 2, and hp 60 gives 1.
            if (hp > hpmax * 0.8f)
            {
                campaignCompleteOutbound.star = 3;
            }
            else if (hp > hpmax * 0.6f)
            {
                campaignCompleteOutbound.star = 2;
            }
            else
            {
                campaignCompleteOutbound.star = 1;
            }
        }
        else
        {
            campaignCompleteOutbound.star = 0;
        }
    }

    void UpdateMissionPVE(PVECompleteOutbound outbound, PVECompleteInbound inbound)
    {
    }

    /// <summary>
    /// Applies the sent counters and the received rewards to the profile's missions and statistics.
    /// Campaign progress and first-clear statistics change only when at least one star was earned.
    /// </summary>
    void UpdateMissionCampaign(CampaignCompleteOutbound outbound, CampaignCompleteInbound inbound)
    {
        GameManager.instance.data.profile.UpdateMission(14, outbound.usedSkillNum);
        GameManager.instance.data.profile.UpdateMission(15, outbound.usedItemNum);
        GameManager.instance.data.profile.UpdateMission(4, 1);//update hoan thanh chien dich
        if (outbound.star > 0)
        {
            if (campaignBase.type == 1)
            {
                GameManager.instance.data.profile.UpdateStatistic(4, 1);
            }
            // A level index past the stored campaign list is a first clear: statistic 1 always
            // rises, and statistic 2 also rises on 3 stars.
            if (GameManager.instance.levelCamp >= GameManager.instance.data.profile.listCampaign.Count)
            {
                GameManager.instance.data.profile.UpdateStatistic(1, 1);
                if (outbound.star == 3)
                {
                    GameManager.instance.data.profile.UpdateStatistic(2, 1);
                }
            }
            else
            {
                // On a replay, statistic 2 rises only when 3 stars improve a stored rating below
                // 3, so repeating a 3-star level adds nothing.
                if (outbound.star == 3 && GameManager.instance.data.profile.listCampaign[GameManager.instance.levelCamp].star < 3)
                {
                    GameManager.instance.data.profile.UpdateStatistic(2, 1);
                }
            }
            GameManager.instance.data.profile.UpdateCampaign(outbound.star, outbound.campainId);
        }

        GameManager.instance.data.profile.UpdateStatistic(15, inbound.coin);
        GameManager.instance.data.profile.UpdateStatistic(17, outbound.collectedItemNum);
        GameManager.instance.data.profile.UpdateStatistic(7, outbound.usedSkillNum);
        GameManager.instance.data.profile.UpdateStatistic(9, outbound.killedBossNum);
        GameManager.instance.data.profile.UpdateStatistic(8, outbound.killedBotNum);
        GameManager.instance.data.profile.UpdateStatistic(10, outbound.destroyedFortressNum);
    }

    /// <summary>
    /// Handles the PVE result from the server. It hides the controls, blocks resends, adds coins
    /// and experience, and consumes the group 3 power-ups recorded in the campaign outbound. It
    /// then starts the win, draw or lose panel.
    /// </summary>
    public void CallBackPVEComplete(PVECompleteInbound pveComplete)
    {
        uiCampaignController.panelJoystick.SetActive(false);
        uiCampaignController.panelListButton.SetActive(false);
        isCallBackComplete = true;
        UpdateMissionPVE(pveCompleteOutbound, pveComplete);
        GameManager.instance.data.profile.AddCoin(pveComplete.coin);
        GameManager.instance.data.profile.AddExp(pveComplete.experience);
        for (int i = 0; i < campaignCompleteOutbound.listItem.Count; i++)
        {
            if (GameManager.instance.listProduct[campaignCompleteOutbound.listItem[i]].group == 3)
            {
                GameManager.instance.data.profile.UpdateItemHero(campaignCompleteOutbound.listItem[i], -1);
            }
        }
        // isWin is checked before isDraw, so the draw branch runs only when isWin is false.
        if (isWin)
        {
            GameManager.instance.data.profile.UpdateStatistic(6, 1);
            StartCoroutine(uiCampaignController.WinPVE(pveComplete));
            RateAppControl.instance.pvePlayed++;
            GAManager.TrackEvent("PVE_Gameplay", "Userwin_gameplayPVE");
            // A win raises the stored AI level by one, up to the cap, and a loss lowers it by one;
            // a draw leaves it unchanged.
            CountWinCombo();
            CheckWinFisrtPve();
            GameManager.instance.data.profile.UpdateStatistic(24, 1);
            GameManager.instance.data.profile.UpdateStatistic(27, 1);
        }
        else if (isDraw)
        {
            StartCoroutine(uiCampaignController.DrawPVE(pveComplete));
            GAManager.TrackEvent("PVE_Gameplay", "Userdraw_gameplayPVE");
            GameManager.instance.data.profile.UpdateStatistic(25, 1);
        }
        else
        {
            GameManager.instance.data.profile.UpdateStatistic(26, 1);
            StartCoroutine(uiCampaignController.LosePVE(pveComplete));
            GAManager.TrackEvent("PVE_Gameplay", "Userlose_gameplayPVE");
            CountLoseCombo();
        }
        RateAppControl.instance.SetWinPVE();
    }

    /// <summary>
    /// Converts the server's reward list into a CampaignCompleteInbound, then updates missions,
    /// coins, experience and the consumed group 3 power-ups. It finishes by starting the win or
    /// lose panel depending on isWin.
    /// </summary>
    public void CallBackCampaignComplete(DailyGiftInbound inbound)
    {
        uiCampaignController.panelJoystick.SetActive(false);
        uiCampaignController.panelListButton.SetActive(false);
        isCallBackComplete = true;
        CampaignCompleteInbound campaignComplete = new CampaignCompleteInbound();
        campaignComplete.listGift = new List<RewardItem>();
        for (int i = 0; i < inbound.rewards.Count; i++)
        {
            // Experience, coin and diamond entries overwrite each other, so the last one of each
            // type wins; item entries are all appended, and unknown types are ignored.
            switch (inbound.rewards[i].type)
            {
                case TypeReward.EXP:
                    campaignComplete.experience = inbound.rewards[i].quantity;
                    break;
                case TypeReward.COIN:
                    campaignComplete.coin = inbound.rewards[i].quantity;
                    break;
                case TypeReward.DIAMOND:
                    campaignComplete.diamond = inbound.rewards[i].quantity;
                    break;
                case TypeReward.ITEM:
                    RewardItem item = new RewardItem();
                    item.id = inbound.rewards[i].id;
                    item.quantity = inbound.rewards[i].quantity;
                    campaignComplete.listGift.Add(item);
                    break;
                default:
                    break;
            }
        }
        UpdateMissionCampaign(campaignCompleteOutbound, campaignComplete);
        GameManager.instance.data.profile.coin += campaignComplete.coin;
        GameManager.instance.data.profile.AddExp(campaignComplete.experience);
        for (int i = 0; i < campaignCompleteOutbound.listItem.Count; i++)
        {
            if (GameManager.instance.listProduct[campaignCompleteOutbound.listItem[i]].group == 3)
            {
                GameManager.instance.data.profile.UpdateItemHero(campaignCompleteOutbound.listItem[i], -1);
            }
        }
        if (isWin)
        {
            FacebookManager.Instance.PostCurrentScore();
            StartCoroutine(uiCampaignController.Win(campaignComplete));
            RateAppControl.instance.campaignPlayed++;
        }
        else
        {
            StartCoroutine(uiCampaignController.Lose(campaignComplete));
        }
    }

    /// <summary>
    /// In the campaign, a lost life stops play once, hides the controls and offers save-me. The
    /// offer waits for Revive, which clears isStop.
    /// </summary>
    public void RequestLose()
    {
        if (GameManager.instance.type_Mode == TYPE_MODE.PVE)
        {
            if (!isWin && !isLose)
            {
            }
        }
        else
        {
            if (!isStop)
            {
                uiCampaignController.panelJoystick.SetActive(false);
                uiCampaignController.panelListButton.SetActive(false);
                isStop = true;
                uiCampaignController.ShowSaveMe();
            }
        }
    }

    /// <summary>
    /// Counts online campaign wins and shows the end-game interstitial when the count reaches the
    /// limit. With a limit of 3, the third win shows it; the count then resets to 0 and the limit
    /// becomes 6.
    /// </summary>
    void ShowInterstitialAds()
    {
        GameManager.instance.countCampaignBattle++;
        if (GameManager.instance.countCampaignBattle == GameManager.instance.countCampaignBattleMax)
        {
            if (AdsController.instance.IsInterstitialEndGameLoaded())
            {
                AdsController.instance.typeRewardAds = TYPE_REWARD_ADS.NONE;
                AdsController.instance.ShowInterstitialEndGameAds();
                GameManager.instance.countCampaignBattle = 0;
                GameManager.instance.countCampaignBattleMax += 3;
            }
            else
            {
                // If no ad is ready, the count steps back so the next win reaches the same limit
                // and tries again.
                GameManager.instance.countCampaignBattle--;
            }
        }
    }

    /// <summary>
    /// Applies the campaign type: 1 turns on time trial, 2 marks a defence map, and 3 builds the
    /// mini boss map itself. Type 3 therefore has CreateCampaign skip its own grid setup.
    /// </summary>
    void SwichMode(int type, TypeMap typeMap)
    {
        switch (type)
        {
            case 1:
                uiCampaignController.isTimeTrial = true;
                break;
            case 2:
                isMapDefence = true;
                break;
            case 3:
                isMapMiniBoss = true;
                controlMap.IntializeMap(typeMap, campaignBase.map);
                controlMap.IntializeMapMiniBoss(controlMap.listPositionCell, 11, 17);
                controlMap.UpdateMapMiniboss();
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// The group comes from the enemy's entry in the data table, so enemyID must be a valid index
    /// there.
    /// </summary>
    public int GetGroupEnemy(int enemyID)
    {
        return GameManager.instance.data.listEnemy[enemyID].type;
    }

    /// <summary>
    /// Builds a campaign level from GameManager.campaignBase. It shows the requirement dialog,
    /// chooses the map, applies the mode, sets up the towers and the player, then spawns each enemy
    /// entry according to its data group.
    /// </summary>
    public void CreateCampaign(int levelCampaign)
    {
        campaignBase = GameManager.instance.campaignBase;
        DialogBehaviour.Instance.ShowDialog1(Localization.Get(campaignBase.requirement), 0.5f, 3f);
        TypeMap typeMap;
        // Levels 0 to 19 use the THUY map and the first track, and level 20 and above use THO.
        if (levelCampaign < 20)
        {
            SoundManager.instance.PlayMusic("BgMap1", true);
            typeMap = TypeMap.THUY;
            GameObject prefabMap = Instantiate(dataCampaign.LoadMap((int)typeMap));
            prefabMap.transform.SetParent(map, false);
        }
        else
        {
            SoundManager.instance.PlayMusic("BgMap2", true);
            typeMap = TypeMap.THO;
            GameObject prefabMap = Instantiate(dataCampaign.LoadMap((int)typeMap));
            prefabMap.transform.SetParent(map, false);
        }
        // SwichMode must run first because it sets the flags read just below, and type 3 builds
        // the grid inside it.
        SwichMode(campaignBase.type, typeMap);
        if (!isMapMiniBoss)
        {
            controlMap.IntializeMap(typeMap, campaignBase.map);
        }
        // Defence maps start both towers at full health taken from the campaign data.
        if (isMapDefence)
        {
            towerPlayer.hp = campaignBase.hpTowerPlayer;
            towerPlayer.hpBase = campaignBase.hpTowerPlayer;
            towerEnemy.hp = campaignBase.hpTowerEnemy;
            towerEnemy.hpBase = campaignBase.hpTowerEnemy;
        }


        if (GameManager.instance.isSceneTutorial)
        {
            InitPlayerTutorial(campaignBase.position);
        }
        else
        {
            InitPlayer(campaignBase.position, GameManager.instance.typePlayer, GameManager.instance.idSkinHero);
        }
        // The area is copied in the order minX, maxX, minY, maxY. Groups 0, 1 and 2 spawn
        // monsters, dragons and features, group 3 picks the mini boss component by map, and group
        // 4 creates the boss. Other group values spawn nothing.
        for (int i = 0; i < campaignBase.enemy.Count; i++)
        {
            int groupEnemy = GetGroupEnemy(campaignBase.enemy[i].id);
            if (groupEnemy == 0)
            {
                int[] rangerArea = new int[4];
                rangerArea[0] = campaignBase.enemy[i].minX;
                rangerArea[1] = campaignBase.enemy[i].maxX;
                rangerArea[2] = campaignBase.enemy[i].minY;
                rangerArea[3] = campaignBase.enemy[i].maxY;
                // Monster ids above 2 are spawned as id 0 with AI type 0 but keep their own power:
                // an entry with id 4 and power 1 becomes a type-0 monster with power 1.
                if (campaignBase.enemy[i].id > 2)
                {
                    InitMonsterOnline(campaignBase.enemy[i].position, rangerArea, campaignBase.enemy[i].level, 0, 0, campaignBase.enemy[i].power);
                }
                else
                {
                    InitMonsterOnline(campaignBase.enemy[i].position, rangerArea, campaignBase.enemy[i].level, campaignBase.enemy[i].id, campaignBase.enemy[i].type, campaignBase.enemy[i].power);
                }
            }
            else if (groupEnemy == 2)
            {
                int[] rangerArea = new int[4];
                rangerArea[0] = campaignBase.enemy[i].minX;
                rangerArea[1] = campaignBase.enemy[i].maxX;
                rangerArea[2] = campaignBase.enemy[i].minY;
                rangerArea[3] = campaignBase.enemy[i].maxY;
                InitEnemyFeatureOnline(campaignBase.enemy[i].position, rangerArea, campaignBase.enemy[i].level, campaignBase.enemy[i].id, campaignBase.enemy[i].type, campaignBase.enemy[i].power);
            }
            else if (groupEnemy == 1)
            {
                int[] rangerArea = new int[4];
                rangerArea[0] = campaignBase.enemy[i].minX;
                rangerArea[1] = campaignBase.enemy[i].maxX;
                rangerArea[2] = campaignBase.enemy[i].minY;
                rangerArea[3] = campaignBase.enemy[i].maxY;
                InitDragonOnline(campaignBase.enemy[i].position, rangerArea, campaignBase.enemy[i].level, campaignBase.enemy[i].id, campaignBase.enemy[i].type, campaignBase.enemy[i].power);
            }
            else if (groupEnemy == 3)
            {
                if (typeMap == TypeMap.THUY)
                {
                    InitMiniBoss(campaignBase.enemy[i].position, ConvertMiniboss(campaignBase.enemy[i].id), campaignBase.enemy[i].id, campaignBase.enemy[i].power, campaignBase.enemy[i].level);
                }
                else
                {
                    InitMiniBossClay(campaignBase.enemy[i].position, ConvertMiniboss(campaignBase.enemy[i].id), campaignBase.enemy[i].id, campaignBase.enemy[i].power, campaignBase.enemy[i].level);
                }
            }
            else if (groupEnemy == 4)
            {
                // Group 4 also shows the boss health bar. Only ids 20 and 21 create a boss; any
                // other id in this group just shows the bar.
                barHpBoss.SetActive(true);
                if (campaignBase.enemy[i].id == 20)
                {
                    boss = Instantiate(dataCampaign.listPrefabBoss[0]).GetComponent<BossIce>();
                    boss.characterInfo = new CharacterInfo(20, 0);
                    boss.InitInfoSkill();
                }
                else if (campaignBase.enemy[i].id == 21)
                {
                    saturn = Instantiate(dataCampaign.listPrefabBoss[1]).GetComponent<Saturn>();
                    saturn.characterInfo = new CharacterInfo(21, 0);
                    saturn.InitInfoSkill();
                }
            }
        }
    }

    /// <summary>
    /// Builds the offline tutorial with a fixed map, the player at cell 38 and three weak monsters
    /// at fixed cells and areas. The first two monsters use enemy id 2 and the third uses id 1.
    /// </summary>
    public void CreateCampaignTutorial()
    {
        TypeMap typeMap = TypeMap.THUY;
        SoundManager.instance.PlayMusic("BgMap1", true);
        GameObject prefabMap = Instantiate(dataCampaign.LoadMap((int)typeMap));
        prefabMap.transform.SetParent(map, false);
        controlMap.IntializeMap(typeMap, Config.MAP_TUTORIAL);
        InitPlayerTutorial(38);
        int[] rangerArea1 = new int[4] { 9, 9, 5, 7 };
        InitMonsterTutorials(128, rangerArea1, 0, 2, 0, 0);
        int[] rangerArea2 = new int[4] { 11, 12, 7, 8 };
        InitMonsterTutorials(131, rangerArea2, 0, 2, 0, 0);
        int[] rangerArea3 = new int[4] { 11, 12, 2, 3 };
        InitMonsterTutorials(45, rangerArea3, 0, 1, 0, 0);
    }

    /// <summary>
    /// Translates enemy ids 0 to 4 to monster types; any other id returns NULL.
    /// </summary>
    TypeMonster ConvertMonster(int enemyid)
    {
        switch (enemyid)
        {
            case 0:
                return TypeMonster.ENEMY_BOMB_NORMAL1_PIG;
            case 1:
                return TypeMonster.ENEMY_MOVE2_SPIDER;
            case 2:
                return TypeMonster.ENEMY_MOVE1_GHOST;
            case 3:
                return TypeMonster.ENEMY_MOVE3_ABORRIGIES;
            case 4:
                return TypeMonster.ENEMY_MOVE3_ABORRIGIES_EGG;
            default:
                return TypeMonster.NULL;
        }
    }

    /// <summary>
    /// Translates enemy ids 5 to 9 to feature types; any other id returns NULL.
    /// </summary>
    TypeEnemyFeature ConvertEnemyFeature(int enemyid)
    {
        switch (enemyid)
        {
            case 5:
                return TypeEnemyFeature.FEATURE_WATER;
            case 6:
                return TypeEnemyFeature.FEATURE_ISLAND;
            case 7:
                return TypeEnemyFeature.FEATURE_WOOD;
            case 8:
                return TypeEnemyFeature.FEATURE_FIRE;
            case 9:
                return TypeEnemyFeature.FEATURE_IRON;
            default:
                return TypeEnemyFeature.NULL;
        }
    }

    /// <summary>
    /// Translates enemy ids 10 to 14 to dragon types; any other id returns NULL.
    /// </summary>
    TypeDragon ConvertDragon(int enemyid)
    {
        switch (enemyid)
        {
            case 10:
                return TypeDragon.DRAGON_IRON;
            case 11:
                return TypeDragon.DRAGON_WOOD;
            case 12:
                return TypeDragon.DRAGON_WATER;
            case 13:
                return TypeDragon.DRAGON_FIRE;
            case 14:
                return TypeDragon.DRAGON_LANE;
            default:
                return TypeDragon.NULL;
        }
    }

    /// <summary>
    /// Translates enemy ids 15 to 19 to mini boss types; any other id returns NULL.
    /// </summary>
    TypeMiniBoss ConvertMiniboss(int enemyid)
    {
        switch (enemyid)
        {
            case 15:
                return TypeMiniBoss.MINI_BOSS_WATER;
            case 16:
                return TypeMiniBoss.MINI_BOSS_LANE;
            case 17:
                return TypeMiniBoss.MINI_BOSS_WOOD;
            case 18:
                return TypeMiniBoss.MINI_BOSS_FIRE;
            case 19:
                return TypeMiniBoss.MINI_BOSS_IRON;
            default:
                return TypeMiniBoss.NULL;
        }
    }

    /// <summary>
    /// Captures a screenshot for the disconnect overlay only when that overlay is not already
    /// shown, so repeated disconnect calls do not capture again.
    /// </summary>
    public void GetBGDisconnect()
    {
        if (!uiCampaignController.imgDisconnect.gameObject.activeInHierarchy)
        {
            StartCoroutine(TakePhoto());
        }
    }

    IEnumerator TakePhoto()
    {
        // Waiting for the end of the frame lets ReadPixels copy the fully rendered screen.
        yield return new WaitForEndOfFrame();
        Texture2D texture = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);
        texture.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
        texture.Apply();
        yield return 0;
        // The capture becomes the overlay image, shown over the frozen game while the controls are
        // hidden; Reconnect reverses these steps.
        uiCampaignController.imgDisconnect.sprite = Sprite.Create(texture, new Rect(0.0f, 0.0f, texture.width, texture.height), new Vector2(0.5f, 0.5f));
        uiCampaignController.imgDisconnect.gameObject.SetActive(true);
        uiCampaignController.panelJoystick.SetActive(false);
        uiCampaignController.panelListButton.SetActive(false);
    }

    public void Reconnect()
    {
        uiCampaignController.imgDisconnect.gameObject.SetActive(false);
        uiCampaignController.panelJoystick.SetActive(true);
        uiCampaignController.panelListButton.SetActive(true);
    }

    public void Revive()
    {
        StartCoroutine(IERevive());
        uiCampaignController.saveMe.CloseSaveByRevive();
    }

    /// <summary>
    /// Restarts the countdown, revives the tower on defence maps, and restores the player to full
    /// health and idle. The player stays immune for about four seconds: play resumes after one
    /// second and immunity ends three seconds later.
    /// </summary>
    public IEnumerator IERevive()
    {
        uiCampaignController.ActiveTimeTrial(campaignBase.time);
        if (isMapDefence)
        {
            towerPlayer.Revive();
        }
        playerOffline.playerState.isDie = false;
        playerOffline.characterInfo.hp = playerOffline.characterInfo.GetHPMax();
        playerOffline.publicController.imgHp.fillAmount = 1;
        playerOffline.SetAniIdel();
        playerOffline.publicController.animator.Rebind();
        playerOffline.characterInfo.isNeverDie = true;
        yield return new WaitForSeconds(1);
        isStop = false;
        // Enemies are set moving again only after the one-second pause, together with the return
        // of the controls.
        for (int i = 0; i < listEnemy.Count; i++)
        {
            listEnemy[i].enemyState.isVictory = false;
            listEnemy[i].enemyState.isMove = true;
        }
        uiCampaignController.panelJoystick.SetActive(true);
        uiCampaignController.panelListButton.SetActive(true);
        yield return new WaitForSeconds(3);
        playerOffline.characterInfo.isNeverDie = false;
    }

    /// <summary>
    /// True once the match has ended by win, loss or draw, or while it is paused waiting on
    /// save-me.
    /// </summary>
    public bool CheckStopGame()
    {
        if (isLose || isWin || instance.isStop || instance.isDraw)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Stores a one-time flag under Config.saveWinFirst; it is written only when the stored value
    /// is still 0.
    /// </summary>
    void CheckWinFisrtPve()
    {
        if (PlayerPrefs.GetInt(Config.saveWinFirst, 0) == 0)
        {
            PlayerPrefs.SetInt(Config.saveWinFirst, 1);
        }
    }

    /// <summary>
    /// Raises the stored AI level by one per PVE win but never past Config.levelAIMax; a missing
    /// key reads as 0.
    /// </summary>
    void CountWinCombo()
    {
        int aiLevel = 0;
        aiLevel = PlayerPrefs.GetInt(Config.levelAI);
        if (aiLevel < Config.levelAIMax)
        {
            aiLevel++;
            PlayerPrefs.SetInt(Config.levelAI, aiLevel);
        }
    }

    /// <summary>
    /// Lowers the stored AI level by one per PVE loss but never below 0.
    /// </summary>
    void CountLoseCombo()
    {
        int aiLevel = 0;
        aiLevel = PlayerPrefs.GetInt(Config.levelAI);
        if (aiLevel > 0)
        {
            aiLevel--;
            PlayerPrefs.SetInt(Config.levelAI, aiLevel);
        }
    }

    void CountLose()
    {
    }
}
