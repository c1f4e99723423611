/*
 * Builds and runs the client side of an online PVP match. Init copies shared references from
 * MainManage, then CreateBatlePVP picks music, lays out the map and spawns one hero per entry in
 * the server's PVP data, registering each hero in dicPlayerPVP under its player id. The bomb and
 * effect spawn methods take pooled objects from MainManage.instance.poolManager, give them a
 * BombOnline or BombFx that is initialised only once, and place them on map cells. Normal and
 * reconnect bombs look their owner up in dicPlayerPVP, so players must exist before those bombs
 * spawn. ShowPVPResult closes the match UI, and the PutGA methods turn game enums and ids into
 * GAManager.TrackEvent calls.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using Security;
public class OnlineSceneManager : MonoBehaviour
{
    #region Properties
    /// <summary>
    /// Taken from MainManage.mapController in Init and cast to MapOnlineController, so the scene
    /// must supply that subtype or the cast throws. Its listPositionCell turns a cell index into a
    /// world position for both heroes and bombs.
    /// </summary>
    public MapOnlineController mapController { get; set; }
    /// <summary>
    /// Assigned in InitEventGeneral through AddComponent, so it stays null until Init has finished;
    /// UseItemShop depends on it.
    /// </summary>
    public EventGeneralController eventGeneral;

    /// <summary>
    /// Source of the map and hero prefabs used by CreateBatlePVP and InitPlayerPVP.
    /// </summary>
    public DataCampaign dataGame { get; set; }

    /// <summary>
    /// Parent transform for the instantiated map object; CreateBatlePVP attaches the map here with
    /// worldPositionStays false, so the map keeps its prefab-local transform.
    /// </summary>
    public Transform transMap { get; set; }

    //helper scale char and icon
    public CameraController cameraController { get; set; }

    // id character
    public int idMine { get; set; }

    //visit list object in scene online
    public Dictionary<int, PlayerBehavior> dicPlayerPVP = new Dictionary<int, PlayerBehavior>();
    /// <summary>
    /// The server's player list, kept as received. Index 0 is the local player, and every other
    /// entry is an opponent.
    /// </summary>
    public List<InfoPVP> listInfoPlayerPVP;

    public UIIngameOnline uiIngameOnline { get; set; }
    /// <summary>
    /// Reference passed to Init; it supplies the UI sprites and receives the local player in
    /// InitPlayerPVP.
    /// </summary>
    private MainManage mainManage;
    public bool isReady;

    #endregion Properties

    /// <summary>
    /// Entry point for the online scene and the only place that assigns the reference properties.
    /// It must run before any spawn or item method on this component.
    /// </summary>
    public void Init(MainManage mainManage)
    {
        // get scene controller
        this.mainManage = mainManage;
        dataGame = mainManage.dataInGame;
        mapController = (MapOnlineController)mainManage.mapController;
        transMap = mainManage.transMap;
        cameraController = mainManage.cameraController;

        // Builds the whole match from GameManager's pvpInfo. The map and all heroes exist when
        // this returns.
        CreateBatlePVP(GameManager.instance.data.pvpInfo);

        // Fetched after the battle is created; only WaitShowPVPResult uses it, and that runs
        // later.
        uiIngameOnline = mainManage.uiIngame.GetComponent<UIIngameOnline>();

        // INIT EVENT GENERAL
        InitEventGeneral();
    }

    private void InitEventGeneral()
    {
        // A new EventGeneralController is added on each call, so calling Init twice leaves two
        // such components on this GameObject.
        eventGeneral = gameObject.AddComponent<EventGeneralController>();
        eventGeneral.Init(mapController);
    }

    /// <summary>
    /// create battle PVP
    /// </summary>
    /// <param name="inbound"></param>
    private void CreateBatlePVP(PVPInbound inbound)
    {
        // The server's element number is cast straight to TypeMap. The same raw number is also
        // passed to LoadMap below to choose the map prefab.
        TypeMap typeMap = (TypeMap)inbound.element;

        // Only the THUY map plays BgMap1. Every other map type, including any value the enum does
        // not name, falls through to BgMap2.
        if (typeMap == TypeMap.THUY)
        {
            SoundManager.instance.PlayMusic("BgMap1", true);
        }
        else
        {
            SoundManager.instance.PlayMusic("BgMap2", true);
        }

        // The map controller has to be set up before the hero loop, because InitPlayerPVP places
        // each hero at mapController.listPositionCell[position].
        mapController.IntializeMap(typeMap, inbound.map, mainManage.itemMap, mainManage.transMap);

        GameObject objMap = Instantiate(dataGame.LoadMap(inbound.element));
        objMap.transform.SetParent(transMap, false);

        // The list is stored by reference, so later edits to the inbound data show up here too.
        listInfoPlayerPVP = inbound.listPlayer;

        for (int i = 0, cnt = listInfoPlayerPVP.Count; i < cnt; i++)
        {
            // Order matters: the first player is treated as the local player. It gets the Mine
            // controller and sets idMine. For example, with a list of ids [7, 3, 9], player 7 is
            // local and players 3 and 9 get Their controllers.
            if (i == 0)
            {
                InitPlayerPVP(listInfoPlayerPVP[i], true);
                idMine = listInfoPlayerPVP[i].idPlayer;
            }
            else
            {
                InitPlayerPVP(listInfoPlayerPVP[i], false);
            }
        }
    }

    /// <summary>
    /// init player pvp
    /// </summary>
    /// <param name="infoPlayerPVP"></param>
    /// <param name="isMine"></param>
    public void InitPlayerPVP(InfoPVP infoPlayerPVP, bool isMine)
    {
        PublicControllerPlayer publicController;
        GameObject objPlayerPVP;
        PlayerBehavior behaviorPlayer;
        // A skin that does not convert to a model gives a negative id, which is clamped to the
        // first model (0) so the prefab lookup still gets a usable index.
        int idSkin = Config.ConvertIdSkinToIdModel(infoPlayerPVP.skinheroID);
        if (idSkin < 0)
        {
            idSkin = 0;
        }

        switch ((TypeHeroServer)infoPlayerPVP.heroID)
        {
            case TypeHeroServer.HULK:
                // The position index comes from the server data and is used directly as a list
                // index, so a position outside listPositionCell throws
                // ArgumentOutOfRangeException.
                objPlayerPVP = Instantiate(dataGame.LoadPlayerHulk(idSkin), mapController.listPositionCell[infoPlayerPVP.position], Quaternion.identity);
                if (isMine)
                {
                    behaviorPlayer = objPlayerPVP.AddComponent<HulkMineController>();
                }
                else
                {
                    behaviorPlayer = objPlayerPVP.AddComponent<HulkTheirController>();
                }

                break;

            case TypeHeroServer.HUMAN_TORCH:
                objPlayerPVP = Instantiate(dataGame.LoadPlayerHulkHummanTouch(idSkin), mapController.listPositionCell[infoPlayerPVP.position], Quaternion.identity);
                if (isMine)
                {
                    behaviorPlayer = objPlayerPVP.AddComponent<FireMineController>();
                }
                else
                {
                    behaviorPlayer = objPlayerPVP.AddComponent<FireTheirController>();
                }
                break;

            case TypeHeroServer.IRON_MAN:
                objPlayerPVP = Instantiate(dataGame.LoadPlayerIronMan(idSkin), mapController.listPositionCell[infoPlayerPVP.position], Quaternion.identity);
                if (isMine)
                {
                    behaviorPlayer = objPlayerPVP.AddComponent<IronMineController>();
                }
                else
                {
                    behaviorPlayer = objPlayerPVP.AddComponent<IronTheirController>();
                }
                break;

            case TypeHeroServer.CAPTAIN_AMERICA:
                objPlayerPVP = Instantiate(dataGame.LoadPlayerCaptain(idSkin), mapController.listPositionCell[infoPlayerPVP.position], Quaternion.identity);
                if (isMine)
                {
                    behaviorPlayer = objPlayerPVP.AddComponent<CaptainMineController>();
                }
                else
                {
                    behaviorPlayer = objPlayerPVP.AddComponent<CaptainTheirController>();
                }
                break;

            case TypeHeroServer.WOLVERINE:
                objPlayerPVP = Instantiate(dataGame.LoadPlayerWolverin(idSkin), mapController.listPositionCell[infoPlayerPVP.position], Quaternion.identity);
                if (isMine)
                {
                    behaviorPlayer = objPlayerPVP.AddComponent<WolfMineController>();
                }
                else
                {
                    behaviorPlayer = objPlayerPVP.AddComponent<WolfTheirController>();
                }
                break;

            case TypeHeroServer.WONDERWOMAN:
                objPlayerPVP = Instantiate(dataGame.LoadPlayerWonderWoman(idSkin), mapController.listPositionCell[infoPlayerPVP.position], Quaternion.identity);
                if (isMine)
                {
                    behaviorPlayer = objPlayerPVP.AddComponent<WonderMineController>();
                }
                else
                {
                    behaviorPlayer = objPlayerPVP.AddComponent<WonderTheirController>();
                }
                break;

            case TypeHeroServer.SPIDERMAN:
                objPlayerPVP = Instantiate(dataGame.LoadPlayerSpiderMan(idSkin), mapController.listPositionCell[infoPlayerPVP.position], Quaternion.identity);

                if (isMine)
                {
                    behaviorPlayer = objPlayerPVP.AddComponent<SpiderMineController>();
                }
                else
                {
                    behaviorPlayer = objPlayerPVP.AddComponent<SpiderTheirController>();
                }
                break;

            case TypeHeroServer.LOKI:
                objPlayerPVP = Instantiate(dataGame.LoadPlayerLoki(idSkin), mapController.listPositionCell[infoPlayerPVP.position], Quaternion.identity);
                if (isMine)
                {
                    behaviorPlayer = objPlayerPVP.AddComponent<LokiMineController>();
                }
                else
                {
                    behaviorPlayer = objPlayerPVP.AddComponent<LokiTheirController>();
                }

                break;

            case TypeHeroServer.HAWKEYE:
                Helper.ShowDebug("Load Haweyes");
                objPlayerPVP = Instantiate(dataGame.LoadPlayerHawkeyes(idSkin), mapController.listPositionCell[infoPlayerPVP.position], Quaternion.identity);
                if (isMine)
                {
                    behaviorPlayer = objPlayerPVP.AddComponent<HawkeyesMineController>();
                }
                else
                {
                    behaviorPlayer = objPlayerPVP.AddComponent<HawkeyesTheirController>();
                }
                break;

            // Any hero id not named in the cases ends up here. The skin result from above is
            // discarded and gender picks one of two default models: 0 or less gives model 0, and 1
            // or more gives model 1. For example, gender 2 gives model 1.
            default:
                idSkin = infoPlayerPVP.gender;
                if (idSkin >= 1)
                {
                    idSkin = 1;
                }
                else
                {
                    idSkin = 0;
                }

                objPlayerPVP = Instantiate(dataGame.LoadPlayerDefault(idSkin), mapController.listPositionCell[infoPlayerPVP.position], Quaternion.identity);
                if (isMine)
                {
                    behaviorPlayer = objPlayerPVP.AddComponent<DefaultMineController>();
                }
                else
                {
                    behaviorPlayer = objPlayerPVP.AddComponent<DefaultTheirController>();
                }
                break;

        }

        // Every hero prefab is expected to carry a PublicControllerPlayer; if one does not, the
        // lines below throw NullReferenceException.
        publicController = objPlayerPVP.GetComponent<PublicControllerPlayer>();

        // Each hero gets a fresh CharacterInfo built from the server record, so heroes share no
        // stats object.
        behaviorPlayer.characterInfo = new CharacterInfo(infoPlayerPVP);

        publicController.idPlayer = infoPlayerPVP.idPlayer;

        // Skill skin visuals start hidden on every spawned hero.
        publicController.HideSkinSkill();
        // Dictionary.Add throws ArgumentException when the same idPlayer has already been
        // registered, so each player id may be spawned only once per match.
        dicPlayerPVP.Add(infoPlayerPVP.idPlayer, behaviorPlayer);
        if (isMine)
        {
            // Only the local hero becomes MainManage's player. Opponents instead get the enemy HP
            // bar and border sprites so the two sides look different.
            mainManage.player = behaviorPlayer;
        }
        else
        {
            publicController.imgBorderHp.sprite = mainManage.uiIngame.sprBorderHPEnemy;
            publicController.imgHp.sprite = mainManage.uiIngame.sprHPEnemy;
        }
    }

    /// <summary>
    /// Forwards to the controller created in InitEventGeneral, so calling this before Init throws
    /// NullReferenceException.
    /// </summary>
    public void UseItemShop(int id)
    {
        eventGeneral.UseItemShop(id);
    }

    /// <summary>
    /// Gets a bomb object from the pool for the given skin and owner, then makes it active before
    /// reading its components. BombOnline is added only when the pooled object lacks one, and Init
    /// runs only while isInit is false, so a reused object is not initialised again. The position
    /// comes from the bomb's cell index.
    /// </summary>
    public BombOnline SpawnBombNoraml(DataPlaceBombPVP data)
    {
        BombOnline bombBat;
        GameObject objBomb = MainManage.instance.poolManager.SpawnBombObj(data.typeSkinBomb, mainManage.onlineSceneManage.dicPlayerPVP[data.idPlayer]);
        objBomb.SetActive(true);

        bombBat = objBomb.GetComponent<BombOnline>();
        if (bombBat == null)
        {
            bombBat = objBomb.AddComponent<BombOnline>();
        }

        if (!bombBat.isInit)
        {
            bombBat.Init(mapController);
        }

        // The owner's slot in the pool's hashBomb table is stored on the bomb. hashBomb must
        // therefore already hold an entry for this idPlayer, or the lookup throws.
        bombBat.indexInArrHashMap = MainManage.instance.poolManager.hashBomb[data.idPlayer];
        bombBat.m_trans.position = mapController.listPositionCell[data.indexPlace];
        bombBat.typeBomb = TYPE_BOMB_SERVER.NORMAL;
        bombBat.indexCell = data.indexPlace;

        return bombBat;
    }

    /// <summary>
    /// Same pooled setup as the normal bomb, except the pool call takes no skin or owner and the
    /// type is set to TIMER.
    /// </summary>
    public BombOnline SpawnBombTimer(DataPlaceBombPVP data)
    {
        BombOnline bombBat;
        GameObject objBomb = MainManage.instance.poolManager.SpawnBombTimer();
        objBomb.SetActive(true);

        bombBat = objBomb.GetComponent<BombOnline>();
        if (bombBat == null)
        {
            bombBat = objBomb.AddComponent<BombOnline>();
        }

        if (!bombBat.isInit)
        {
            bombBat.Init(mapController);
        }

        bombBat.m_trans.position = mapController.listPositionCell[data.indexPlace];
        bombBat.typeBomb = TYPE_BOMB_SERVER.TIMER;
        bombBat.indexCell = data.indexPlace;

        return bombBat;
    }

    /// <summary>
    /// Same pooled setup as the timer bomb, with the type set to ROCKET.
    /// </summary>
    public BombOnline SpawnBombRocket(DataPlaceBombPVP data)
    {
        BombOnline bombBat;
        GameObject objBomb = MainManage.instance.poolManager.SpawnBombRocket();
        objBomb.SetActive(true);

        bombBat = objBomb.GetComponent<BombOnline>();
        if (bombBat == null)
        {
            bombBat = objBomb.AddComponent<BombOnline>();
        }

        if (!bombBat.isInit)
        {
            bombBat.Init(mapController);
        }

        bombBat.m_trans.position = mapController.listPositionCell[data.indexPlace];
        bombBat.typeBomb = TYPE_BOMB_SERVER.ROCKET;
        bombBat.indexCell = data.indexPlace;

        return bombBat;
    }

    /// <summary>
    /// Gets a pooled effect for typeFx at a world position. isMid set to true is the only field
    /// that separates it from SpawnFxAura's output. BombFx is added or initialised only when the
    /// pooled object does not already have one that is ready.
    /// </summary>
    public BombFx SpawnFxMid(int typeFx, Vector3 pos)
    {
        BombFx bombFx;
        GameObject objBomb = MainManage.instance.poolManager.SpawnFxMIdObj(typeFx);
        objBomb.SetActive(true);

        bombFx = objBomb.GetComponent<BombFx>();
        if (bombFx == null)
        {
            bombFx = objBomb.AddComponent<BombFx>();
        }

        if (!bombFx.isInit)
        {
            bombFx.Init();
        }

        // The index is read from hashBombFx by effect type, so typeFx must already be a key there.
        bombFx.indexInArr = MainManage.instance.poolManager.hashBombFx[typeFx];
        bombFx.m_trans.position = pos;
        bombFx.isMid = true;

        return bombFx;
    }

    /// <summary>
    /// Mirrors SpawnFxMid but pulls from the aura pool and sets isMid to false.
    /// </summary>
    public BombFx SpawnFxAura(int typeFx, Vector3 pos)
    {
        BombFx bombFx;
        GameObject objBomb = MainManage.instance.poolManager.SpawnFxAuraObj(typeFx);
        objBomb.SetActive(true);

        bombFx = objBomb.GetComponent<BombFx>();
        if (bombFx == null)
        {
            bombFx = objBomb.AddComponent<BombFx>();
        }

        if (!bombFx.isInit)
        {
            bombFx.Init();
        }

        bombFx.indexInArr = MainManage.instance.poolManager.hashBombFx[typeFx];
        bombFx.m_trans.position = pos;
        bombFx.isMid = false;
        return bombFx;
    }

    /// <summary>
    /// Rebuilds a bomb from reconnect data. The raw type picks the pool and the BombOnline type: 0
    /// gives normal, 1 timer and 2 rocket. Any other value is spawned as a normal bomb with that
    /// value passed as its skin, so type 5 calls SpawnBombObj(5, owner) and ends up NORMAL.
    /// </summary>
    public BombOnline SpawnBombReconnect(CurrentBomb data)
    {
        BombOnline bombBat;
        GameObject objBomb;
        switch (data.type)
        {
            case 0:
                // Normal bombs need their owner, so data.idPlayer must already be in dicPlayerPVP;
                // reconnecting therefore has to come after the players are spawned.
                objBomb = MainManage.instance.poolManager.SpawnBombObj(data.type, mainManage.onlineSceneManage.dicPlayerPVP[data.idPlayer]);
                break;

            case 1:
                objBomb = MainManage.instance.poolManager.SpawnBombTimer();
                break;

            case 2:
                objBomb = MainManage.instance.poolManager.SpawnBombRocket();
                break;

            default:
                objBomb = MainManage.instance.poolManager.SpawnBombObj(data.type, mainManage.onlineSceneManage.dicPlayerPVP[data.idPlayer]);
                break;
        }

        objBomb.SetActive(true);

        bombBat = objBomb.GetComponent<BombOnline>();
        if (bombBat == null)
        {
            bombBat = objBomb.AddComponent<BombOnline>();
        }

        if (!bombBat.isInit)
        {
            bombBat.Init(mapController);
        }

        // Unlike the timer and rocket spawners, this reads hashBomb for every bomb type, so the
        // owner id must be a key there whatever the type.
        bombBat.indexInArrHashMap = MainManage.instance.poolManager.hashBomb[data.idPlayer];
        // Reconnect data gives a world position rather than a cell: x and z come from the server
        // and y is kept at 0.
        Vector3 v3 = new Vector3(0, 0, 0);
        v3.x = data.posX;
        v3.z = data.posZ;
        bombBat.m_trans.position = v3;

        switch (data.type)
        {
            case 0:
                bombBat.typeBomb = TYPE_BOMB_SERVER.NORMAL;
                break;

            case 1:
                bombBat.typeBomb = TYPE_BOMB_SERVER.TIMER;
                break;

            case 2:
                bombBat.typeBomb = TYPE_BOMB_SERVER.ROCKET;
                break;

            default:
                bombBat.typeBomb = TYPE_BOMB_SERVER.NORMAL;
                break;
        }

        // The cell index is worked out from the rebuilt position through GetIndexCell, not taken
        // from the data, so indexCell matches wherever the bomb was placed.
        bombBat.indexCell = mapController.GetIndexCell(v3);

        return bombBat;
    }


    /// <summary>
    /// Ends the match on screen. Input panels are hidden at once, the result panel shows two
    /// seconds later, and consumable hero items used this match are deducted from the profile.
    /// </summary>
    public void ShowPVPResult()
    {
        // The coroutine belongs to this MonoBehaviour, so disabling or destroying it before the
        // two seconds pass means the result panel never appears.
        StartCoroutine(WaitShowPVPResult());
        MainManage.instance.uiIngame.panelJoystick.SetActive(false);
        MainManage.instance.uiIngame.panelListButton.SetActive(false);

        // Each entry of listItem is checked on its own, so an item id that appears twice is
        // deducted twice. Only products whose group is 3 are deducted, one unit per entry.
        for (int i = 0; i < mainManage.statisticDataIngame.listItem.Count; i++)
        {
            if (GameManager.instance.listProduct[mainManage.statisticDataIngame.listItem[i]].group == 3)
            {
                GameManager.instance.data.profile.UpdateItemHero(mainManage.statisticDataIngame.listItem[i], -1);
            }
        }
    }

    IEnumerator WaitShowPVPResult()
    {
        // WaitForSeconds counts scaled time, so a time scale of 0 would hold the result panel back
        // for as long as the game stays paused.
        yield return new WaitForSeconds(2);
        uiIngameOnline.ShowPVPResult();
    }

    /// <summary>
    /// Sends a BringItems event for the five item types listed. Any other TypeItemShop value sends
    /// nothing.
    /// </summary>
    public void PutGABringItem(TypeItemShop typeIem)
    {
        switch (typeIem)
        {
            case TypeItemShop.BOMB_ROCKET:
                GAManager.TrackEvent("PVP", "BringItems", "rocket");
                break;
            case TypeItemShop.BOMB_TIMER:
                GAManager.TrackEvent("PVP", "BringItems", "TimerBomb");
                break;
            case TypeItemShop.PUSH_BOMB:
                GAManager.TrackEvent("PVP", "BringItems", "PushBomb");
                break;
            case TypeItemShop.SHIELD:
                GAManager.TrackEvent("PVP", "BringItems", "Protect");
                break;

            case TypeItemShop.UP_HP:
                GAManager.TrackEvent("PVP", "BringItems", "IncreaseHp");
                break;
        }
    }

    /// <summary>
    /// Maps the same five item types to TrackEvent calls. Unlisted types send nothing.
    /// </summary>
    public void PutGAUseItem(TypeItemShop typeIem)
    {
        switch (typeIem)
        {
            case TypeItemShop.BOMB_ROCKET:
                GAManager.TrackEvent("PVP", "BringItems", "rocket");
                break;
            case TypeItemShop.BOMB_TIMER:
                GAManager.TrackEvent("PVP", "BringItems", "TimerBomb");
                break;
            case TypeItemShop.PUSH_BOMB:
                GAManager.TrackEvent("PVP", "BringItems", "PushBomb");
                break;
            case TypeItemShop.SHIELD:
                GAManager.TrackEvent("PVP", "BringItems", "Protect");
                break;
            case TypeItemShop.UP_HP:
                GAManager.TrackEvent("PVP", "BringItems", "IncreaseHp");
                break;
        }
    }

    /// <summary>
    /// Every power-up card in the list maps to a PowerUpCards label made of a stat name and its
    /// level from 1 to 3. For example, SPEED2 sends "Speed2". Values not listed send nothing.
    /// </summary>
    public void PutGaPowerUp(EnumIdPowerupCard typePowerUp)
    {
        switch (typePowerUp)
        {
            case EnumIdPowerupCard.BOMB_LENGTH1:
                GAManager.TrackEvent("PVP", "PowerUpCards", "Length1");
                break;
            case EnumIdPowerupCard.BOMB_LENGTH2:
                GAManager.TrackEvent("PVP", "PowerUpCards", "Length2");
                break;
            case EnumIdPowerupCard.BOMB_LENGTH3:
                GAManager.TrackEvent("PVP", "PowerUpCards", "Length3");
                break;
            case EnumIdPowerupCard.DAME_HERO1:
                GAManager.TrackEvent("PVP", "PowerUpCards", "Damage1");
                break;
            case EnumIdPowerupCard.DAME_HERO2:
                GAManager.TrackEvent("PVP", "PowerUpCards", "Damage2");
                break;
            case EnumIdPowerupCard.DAME_HERO3:
                GAManager.TrackEvent("PVP", "PowerUpCards", "Damage3");
                break;
            case EnumIdPowerupCard.DROP_ITEM1:
                GAManager.TrackEvent("PVP", "PowerUpCards", "Item1");
                break;
            case EnumIdPowerupCard.DROP_ITEM2:
                GAManager.TrackEvent("PVP", "PowerUpCards", "Item2");
                break;
            case EnumIdPowerupCard.DROP_ITEM3:
                GAManager.TrackEvent("PVP", "PowerUpCards", "Item3");
                break;
            case EnumIdPowerupCard.EXPERIENCE1:
                GAManager.TrackEvent("PVP", "PowerUpCards", "EXP1");
                break;
            case EnumIdPowerupCard.EXPERIENCE2:
                GAManager.TrackEvent("PVP", "PowerUpCards", "EXP2");
                break;
            case EnumIdPowerupCard.EXPERIENCE3:
                GAManager.TrackEvent("PVP", "PowerUpCards", "EXP3");
                break;
            case EnumIdPowerupCard.GOLD1:
                GAManager.TrackEvent("PVP", "PowerUpCards", "Gold1");
                break;
            case EnumIdPowerupCard.GOLD2:
                GAManager.TrackEvent("PVP", "PowerUpCards", "Gold2");
                break;
            case EnumIdPowerupCard.GOLD3:
                GAManager.TrackEvent("PVP", "PowerUpCards", "Gold3");
                break;
            case EnumIdPowerupCard.HP1:
                GAManager.TrackEvent("PVP", "PowerUpCards", "Hp1");
                break;
            case EnumIdPowerupCard.HP2:
                GAManager.TrackEvent("PVP", "PowerUpCards", "Hp2");
                break;
            case EnumIdPowerupCard.HP3:
                GAManager.TrackEvent("PVP", "PowerUpCards", "HP3");
                break;
            case EnumIdPowerupCard.QUANTITY_BOMB1:
                GAManager.TrackEvent("PVP", "PowerUpCards", "Quantity1");
                break;
            case EnumIdPowerupCard.QUANTITY_BOMB2:
                GAManager.TrackEvent("PVP", "PowerUpCards", "Quantity2");
                break;
            case EnumIdPowerupCard.QUANTITY_BOMB3:
                GAManager.TrackEvent("PVP", "PowerUpCards", "Quantity3");
                break;
            case EnumIdPowerupCard.SPEED1:
                GAManager.TrackEvent("PVP", "PowerUpCards", "Speed1");
                break;
            case EnumIdPowerupCard.SPEED2:
                GAManager.TrackEvent("PVP", "PowerUpCards", "Speed2");
                break;
            case EnumIdPowerupCard.SPEED3:
                GAManager.TrackEvent("PVP", "PowerUpCards", "Speed3");
                break;
            case EnumIdPowerupCard.TIME_BOMB1:
                GAManager.TrackEvent("PVP", "PowerUpCards", "Time1");
                break;
            case EnumIdPowerupCard.TIME_BOMB2:
                GAManager.TrackEvent("PVP", "PowerUpCards", "Time2");
                break;
            case EnumIdPowerupCard.TIME_BOMB3:
                GAManager.TrackEvent("PVP", "PowerUpCards", "Time3");
                break;
        }
    }

    /// <summary>
    /// Only the listed skin ids send a Costume event. Any other id, including the default 0, sends
    /// nothing.
    /// </summary>
    public void PutGASkin(int idSkin = 0)
    {
        switch (idSkin)
        {
            case 12:
                GAManager.TrackEvent("PVP", "Costume", "Cap1");
                break;
            case 13:
                GAManager.TrackEvent("PVP", "Costume", "Cap2");
                break;
            case 14:
                GAManager.TrackEvent("PVP", "Costume", "Cap3");
                break;
            case 9:
                GAManager.TrackEvent("PVP", "Costume", "Fire1");
                break;
            case 10:
                GAManager.TrackEvent("PVP", "Costume", "Fire2");
                break;
            case 11:
                GAManager.TrackEvent("PVP", "Costume", "Fire3");
                break;
            case 15:
                GAManager.TrackEvent("PVP", "Costume", "Hulk1");
                break;
            case 16:
                GAManager.TrackEvent("PVP", "Costume", "Hulk2");
                break;
            case 17:
                GAManager.TrackEvent("PVP", "Costume", "Hulk3");
                break;
            case 3:
                GAManager.TrackEvent("PVP", "Costume", "Iron1");
                break;
            case 4:
                GAManager.TrackEvent("PVP", "Costume", "Iron2");
                break;
            case 5:
                GAManager.TrackEvent("PVP", "Costume", "Iron3");
                break;
            case 6:
                GAManager.TrackEvent("PVP", "Costume", "Wolf1");
                break;
            case 7:
                GAManager.TrackEvent("PVP", "Costume", "Wolf2");
                break;
            case 8:
                GAManager.TrackEvent("PVP", "Costume", "Wolf3");
                break;
        }
    }

    /// <summary>
    /// Only the listed hero ids send a Character event; other ids send nothing.
    /// </summary>
    public void PutGATypeHero(int idTypeHero)
    {
        switch (idTypeHero)
        {
            case 13:
                GAManager.TrackEvent("PVP", "Character", "Captain");
                break;
            case 1:
                GAManager.TrackEvent("PVP", "Character", "Captain");
                break;

            case 19:
                GAManager.TrackEvent("PVP", "Character", "Captain");
                break;
            case 12:
                GAManager.TrackEvent("PVP", "Character", "Captain");
                break;
            case 11:
                GAManager.TrackEvent("PVP", "Character", "Captain");
                break;
            case 18:
                GAManager.TrackEvent("PVP", "Character", "Captain");
                break;
            case 17:
                GAManager.TrackEvent("PVP", "Character", "Captain");
                break;
            case 14:
                GAManager.TrackEvent("PVP", "Character", "Captain");
                break;
            case 15:
                GAManager.TrackEvent("PVP", "Character", "Captain");
                break;
            case 16:
                GAManager.TrackEvent("PVP", "Character", "Captain");
                break;
        }
    }

    /// <summary>
    /// Only the listed bomb skin ids send a BringBomb event, and the default argument 0 sends
    /// nothing.
    /// </summary>
    public void PutGaSkinBomb(int idTypeSkinBomb = 0)
    {
        switch (idTypeSkinBomb)
        {
            case 29:
                GAManager.TrackEvent("PVP", "BringBomb", "Bat");
                break;
            case 32:
                GAManager.TrackEvent("PVP", "BringBomb", "Bat");
                break;
            case 34:
                GAManager.TrackEvent("PVP", "BringBomb", "Bat");
                break;
            case 33:
                GAManager.TrackEvent("PVP", "BringBomb", "Bat");
                break;
            case 28:
                GAManager.TrackEvent("PVP", "BringBomb", "Bat");
                break;
            case 31:
                GAManager.TrackEvent("PVP", "BringBomb", "Bat");
                break;
            case 30:
                GAManager.TrackEvent("PVP", "BringBomb", "Bat");
                break;
        }
    }

    public void PutGAFxBomb()
    {
        switch (0)
        {
            case 39:
                GAManager.TrackEvent("PVP", "BringFx", "Heart");
                break;
            case 40:
                GAManager.TrackEvent("PVP", "BringFx", "Leaft");
                break;
            case 38:
                GAManager.TrackEvent("PVP", "BringFx", "Bat");
                break;
            case 41:
                GAManager.TrackEvent("PVP", "BringFx", "Bat");
                break;
            case 42:
                GAManager.TrackEvent("PVP", "BringFx", "Bat");
                break;
            case 43:
                GAManager.TrackEvent("PVP", "BringFx", "Bat");
                break;
        }
    }

    public void PutGaEndGameSolo()
    {
        switch (0)
        {
            case 0:
                GAManager.TrackEvent("PVP", "GamePlaySolo", "Draw");
                break;
            case 1:
                GAManager.TrackEvent("PVP", "GamePlaySolo", "Lose");
                break;
            case 2:
                GAManager.TrackEvent("PVP", "GamePlaySolo", "Win");
                break;
        }
    }

    public void PutGaEndGameFreeforall()
    {
        switch (0)
        {
            case 0:
                GAManager.TrackEvent("PVP", "GamePlaySolo", "Draw");
                break;
            case 1:
                GAManager.TrackEvent("PVP", "GamePlaySolo", "Lose");
                break;
            case 2:
                GAManager.TrackEvent("PVP", "GamePlaySolo", "Win");
                break;
        }
    }

    public void PutGaEndGameFriends()
    {
        switch (0)
        {
            case 0:
                GAManager.TrackEvent("PVP", "GamePlaySolo", "Draw");
                break;
            case 1:
                GAManager.TrackEvent("PVP", "GamePlaySolo", "Lose");
                break;
            case 2:
                GAManager.TrackEvent("PVP", "GamePlaySolo", "Win");
                break;
        }
    }
}
