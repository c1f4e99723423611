/*
 * Runs one PVE match from setup to result. Init caches the scene objects held by MainManage,
 * creates a single PVECompleteOutbound (mode 1, one message id) that lives for the whole match,
 * builds the map, spawns the local hero and then each remote player listed by the server, and
 * registers CallBackPVEComplete with the game connector. Win, Lose and Draw each write a result
 * code (1, 3 or 2) and the shared statistics into that same outbound and send it;
 * ReconnectComplete sends it again. The server's answer arrives in CallBackPVEComplete, which
 * updates the profile, consumes used items, shows the result screen and moves the stored AI level
 * up on a win or down on a loss. While the connection is lost, TakePhoto freezes the last frame as
 * an overlay and Reconnect removes it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// PVE相關
/// </summary>
public class PVESceneManager : MonoBehaviour
{
    /// <summary>
    /// Holds the local hero first, added by InitPlayer, then the remote players in server order,
    /// because CreateBatlePVE spawns them in that sequence.
    /// </summary>
    public List<PlayerBehavior> listPlayerPVE;

    private UIIngame uiIngame;
    public UIScenePVE uiScenePVE;
    private MapControl mapController;
    private DataCampaign dataIngame;
    private PlayerOffline player;
    private MainManage mainManager;
    /// <summary>
    /// One request object reused by every send, so a later send carries the latest result and
    /// statistics written into it.
    /// </summary>
    private PVECompleteOutbound pveCompleteOutbound;

    public void Init(MainManage mainManager)
    {
        this.mainManager = mainManager;
        // 關卡物件初始化
        listPlayerPVE = new List<PlayerBehavior>();
        // msgId is taken once here, so every later send of this object, including the resend in
        // ReconnectComplete, carries the same id.
        this.pveCompleteOutbound = new PVECompleteOutbound()
        {
            mode = 1,
            msgId = MsgIdGenerator.GetMsgId()
        };
        // These references must be cached before CreateBatlePVE runs, since spawning reads
        // mapController and dataIngame.
        uiIngame = this.mainManager.uiIngame;
        mapController = this.mainManager.mapController;
        dataIngame = this.mainManager.dataInGame;
        uiScenePVE = this.mainManager.uiIngame.GetComponent<UIScenePVE>();
        CreateBatlePVE(GameManager.instance.infoPVE);
        // Registered after the battle is built; this assignment replaces any callback stored on
        // the connector earlier.
        GameManager.instance.gameConnector.callbackPVEComplete = this.CallBackPVEComplete;
    }

    public void GetBGDisconnect()
    {
        // Skips the capture when the overlay is already showing, so the frozen image is not
        // replaced by a shot of the overlay itself.
        if (uiScenePVE.imgDisconnect.gameObject.activeInHierarchy == false)
            StartCoroutine(this.TakePhoto());
    }

    IEnumerator TakePhoto()
    {
        // ReadPixels must run after rendering has finished for the frame, otherwise it would copy
        // an incomplete image.
        yield return new WaitForEndOfFrame();
        // Full-screen RGB texture without mipmaps, sized to the current screen.
        Texture2D texture = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);
        texture.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
        // Apply uploads the copied pixels so the sprite built from this texture shows them.
        texture.Apply();
        yield return 0;

        // The sprite covers the whole texture with its pivot at the centre.
        uiScenePVE.imgDisconnect.sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));

        uiScenePVE.imgDisconnect.gameObject.SetActive(true);
        // Moving it to the last sibling draws it above every other element under the same parent.
        uiScenePVE.imgDisconnect.GetComponent<RectTransform>().SetAsLastSibling();

        // Hiding the joystick and buttons keeps input away from the game while the frame is
        // frozen.
        uiIngame.panelJoystick.SetActive(false);
        uiIngame.panelListButton.SetActive(false);

    }

    public void Reconnect()
    {
        // Reverses TakePhoto: overlay hidden, controls shown again.
        uiScenePVE.imgDisconnect.gameObject.SetActive(false);
        uiIngame.panelJoystick.SetActive(true);
        uiIngame.panelListButton.SetActive(true);
    }

    public void ReconnectComplete()
    {
        // Resends the shared outbound unchanged, so it holds whatever result and statistics Win,
        // Lose or Draw stored last.
        GameManager.instance.gameConnector.requestServer.RequestPVEComplete(this.pveCompleteOutbound);
    }

    /// <summary>
    /// Spawns the local hero on map cell pos, attaches the offline behaviour matching typePlayer
    /// and makes it MainManage's current player.
    /// </summary>
    public void InitPlayer(int pos, TYPE_PLAYER_HEROS typePlayer, int idSkin)
    {
        GameObject playerObj;
        //set model ID
        int idModel = Config.ConvertIdSkinToIdModel(idSkin);
        // A negative model id from the skin conversion falls back to model 0.
        if (idModel < 0)
        {
            idModel = 0;
        }

        switch (typePlayer)
        {
            case TYPE_PLAYER_HEROS.HULK:
                // Each case loads the prefab for this hero type and model id, places it on cell
                // pos and adds the matching offline component, which is then kept in player.
                playerObj = Instantiate(dataIngame.LoadPlayerHulk(idModel), mapController.listPositionCell[pos], Quaternion.identity);
                playerObj.AddComponent<HulkOffline>();
                player = playerObj.GetComponent<HulkOffline>();
                break;
            case TYPE_PLAYER_HEROS.HUMAN_TOURCH:
                playerObj = Instantiate(dataIngame.LoadPlayerHulkHummanTouch(idModel), mapController.listPositionCell[pos], Quaternion.identity);
                playerObj.AddComponent<HumanTouchOffline>();
                player = playerObj.GetComponent<HumanTouchOffline>();
                break;
            case TYPE_PLAYER_HEROS.IRON_MAN:
                playerObj = Instantiate(dataIngame.LoadPlayerIronMan(idModel), mapController.listPositionCell[pos], Quaternion.identity);
                playerObj.AddComponent<IronOffline>();
                player = playerObj.GetComponent<IronOffline>();
                break;
            case TYPE_PLAYER_HEROS.CAPTAIN_AMERICA:
                playerObj = Instantiate(dataIngame.LoadPlayerCaptain(idModel), mapController.listPositionCell[pos], Quaternion.identity);
                playerObj.AddComponent<CaptainOffline>();
                player = playerObj.GetComponent<CaptainOffline>();
                break;
            case TYPE_PLAYER_HEROS.WOLVERINE:
                playerObj = Instantiate(dataIngame.LoadPlayerWolverin(idModel), mapController.listPositionCell[pos], Quaternion.identity);
                playerObj.AddComponent<WolfOffline>();
                player = playerObj.GetComponent<WolfOffline>();
                break;
            case TYPE_PLAYER_HEROS.WONDER_WOMAN:
                playerObj = Instantiate(dataIngame.LoadPlayerWonderWoman(idModel), mapController.listPositionCell[pos], Quaternion.identity);
                playerObj.AddComponent<WonderWomanOffline>();
                player = playerObj.GetComponent<WonderWomanOffline>();
                break;
            case TYPE_PLAYER_HEROS.SPIDER_MAN:
                playerObj = Instantiate(dataIngame.LoadPlayerSpiderMan(idModel), mapController.listPositionCell[pos], Quaternion.identity);
                playerObj.AddComponent<SpiderManOffline>();
                player = playerObj.GetComponent<SpiderManOffline>();
                break;
            case TYPE_PLAYER_HEROS.LOKI:
                playerObj = Instantiate(dataIngame.LoadPlayerLoki(idModel), mapController.listPositionCell[pos], Quaternion.identity);
                playerObj.AddComponent<LokiOffline>();
                player = playerObj.GetComponent<LokiOffline>();
                break;
            case TYPE_PLAYER_HEROS.HAWKE:
                playerObj = Instantiate(dataIngame.LoadPlayerHawkeyes(idModel), mapController.listPositionCell[pos], Quaternion.identity);
                playerObj.AddComponent<HawkeyesOffline>();
                player = playerObj.GetComponent<HawkeyesOffline>();
                break;
            default:
                {
                    // Here the model id is replaced by the numeric value of typePlayer, so the
                    // skin plays no part for the default hero.
                    idModel = (int)typePlayer;
                    playerObj = Instantiate(dataIngame.LoadPlayerDefault(idModel), mapController.listPositionCell[pos], Quaternion.identity);
                    playerObj.AddComponent<DefaultOffline>();
                    player = playerObj.GetComponent<DefaultOffline>();
                    break;
                }
        }


        // Set after the switch so every branch gets the same type and character info; the local
        // hero uses mode NONE, while remote players get PVE.
        this.player.publicController.typePlayer = typePlayer;
        this.player.characterInfo = new CharacterInfo(typePlayer, TYPE_MODE.NONE);

        MainManage.instance.player = this.player;
        // The skill icon list is indexed by the numeric value of typePlayer.
        MainManage.instance.uiIngame.imgIconSkill.sprite = GameManager.instance.data.listIconSkillCampaign[(int)typePlayer];

        listPlayerPVE.Add(player);
    }

    /// <summary>
    /// Spawns one remote player from server data; id is written into the player's
    /// PublicControllerPlayer.
    /// </summary>
    public void InitPlayerPVE(InfoPVE infoPlayerPVE, int id)
    {
        PlayerPVEController playerController;
        PlayerPVEMove playerMove;

        //set model ID
        int idModel = Config.ConvertIdSkinToIdModel(infoPlayerPVE.skinheroID);
        if (idModel < 0)
        {
            idModel = 0;
        }

        GameObject playerObj;
        // heroID is read as a TypeHeroServer; five hero types get their own controller class, and
        // the rest use the generic PlayerPVEController.
        switch ((TypeHeroServer)infoPlayerPVE.heroID)
        {
            case TypeHeroServer.HULK:
                playerObj = Instantiate(dataIngame.LoadPlayerHulk(idModel), mapController.listPositionCell[infoPlayerPVE.position], Quaternion.identity);
                playerController = playerObj.AddComponent<HulkPVEController>();
                playerMove = playerObj.AddComponent<PlayerPVEMove>();
                break;         
            case TypeHeroServer.HUMAN_TORCH:
                playerObj = Instantiate(dataIngame.LoadPlayerHulkHummanTouch(idModel), mapController.listPositionCell[infoPlayerPVE.position], Quaternion.identity);
                playerController = playerObj.AddComponent<FirePVEController>();
                playerMove = playerObj.AddComponent<PlayerPVEMove>();
                break;
            case TypeHeroServer.IRON_MAN:
                playerObj = Instantiate(dataIngame.LoadPlayerIronMan(idModel), mapController.listPositionCell[infoPlayerPVE.position], Quaternion.identity);
                playerController = playerObj.AddComponent<IronPVEController>();
                playerMove = playerObj.AddComponent<PlayerPVEMove>();
                break;
            case TypeHeroServer.CAPTAIN_AMERICA:
                playerObj = Instantiate(dataIngame.LoadPlayerCaptain(idModel), mapController.listPositionCell[infoPlayerPVE.position], Quaternion.identity);
                playerController = playerObj.AddComponent<CaptainPVEController>();
                playerMove = playerObj.AddComponent<PlayerPVEMove>();
                break;
            case TypeHeroServer.WOLVERINE:
                playerObj = Instantiate(dataIngame.LoadPlayerWolverin(idModel), mapController.listPositionCell[infoPlayerPVE.position], Quaternion.identity);
                playerController = playerObj.AddComponent<WolfPVEController>();
                playerMove = playerObj.AddComponent<PlayerPVEMove>();
                break;
            case TypeHeroServer.WONDERWOMAN:
                playerObj = Instantiate(dataIngame.LoadPlayerWonderWoman(idModel), mapController.listPositionCell[infoPlayerPVE.position], Quaternion.identity);
                playerController = playerObj.AddComponent<PlayerPVEController>();
                playerMove = playerObj.AddComponent<PlayerPVEMove>();
                break;
            case TypeHeroServer.SPIDERMAN:
                playerObj = Instantiate(dataIngame.LoadPlayerSpiderMan(idModel), mapController.listPositionCell[infoPlayerPVE.position], Quaternion.identity);
                playerController = playerObj.AddComponent<PlayerPVEController>();
                playerMove = playerObj.AddComponent<PlayerPVEMove>();
                break;
            case TypeHeroServer.LOKI:
                playerObj = Instantiate(dataIngame.LoadPlayerLoki(idModel), mapController.listPositionCell[infoPlayerPVE.position], Quaternion.identity);
                playerController = playerObj.AddComponent<PlayerPVEController>();
                playerMove = playerObj.AddComponent<PlayerPVEMove>();
                break;
            case TypeHeroServer.HAWKEYE:
                playerObj = Instantiate(dataIngame.LoadPlayerHawkeyes(idModel), mapController.listPositionCell[infoPlayerPVE.position], Quaternion.identity);
                playerController = playerObj.AddComponent<PlayerPVEController>();
                playerMove = playerObj.AddComponent<PlayerPVEMove>();
                break;
            default:
                {
                    // Gender is folded to 0 or 1 to pick the default prefab: for example 2 becomes
                    // 1, and 0 or any negative value becomes 0.
                    int gender = infoPlayerPVE.gender;
                    if (gender >= 1)
                    {
                        gender = 1;
                    }
                    else
                    {
                        gender = 0;
                    }

                    playerObj = Instantiate(dataIngame.LoadPlayerDefault(gender), mapController.listPositionCell[infoPlayerPVE.position], Quaternion.identity);
                    playerController = playerObj.AddComponent<PlayerPVEController>();
                    playerMove = playerObj.AddComponent<PlayerPVEMove>();
                    break;
                }
        }

        // Character info is built from GameManager.instance.typePlayer, the local player's type,
        // not from this player's heroID.
        playerController.characterInfo = new CharacterInfo(GameManager.instance.typePlayer, TYPE_MODE.PVE);

        // The prefab must already carry PublicControllerPlayer; GetComponent returns null
        // otherwise and the next line throws.
        PublicControllerPlayer playerInfo = playerObj.GetComponent<PublicControllerPlayer>();
        playerInfo.idPlayer = id;

        listPlayerPVE.Add(playerController);
    }

    /// <summary>
    /// Plays the map music, builds the map, then spawns players; the local hero goes first so it
    /// sits at index 0 of the field list.
    /// </summary>
    private void CreateBatlePVE(PVEInbound inbound)
    {
        //set Stage play
        TypeMap typeMap = (TypeMap)inbound.element;
        // Map type THUY gets BgMap1, every other type BgMap2.
        if (typeMap == TypeMap.THUY)
        {
            SoundManager.instance.PlayMusic("BgMap1", true);
        }
        else
        {
            SoundManager.instance.PlayMusic("BgMap2", true);
        }

        // The map data goes to mapController, while the visual prefab for the same element is
        // instantiated separately and parented under transMap with its local transform kept.
        mapController.IntializeMap(typeMap, inbound.map);
        GameObject mapObj = Instantiate(dataIngame.LoadMap(inbound.element));
        mapObj.transform.SetParent(MainManage.instance.transMap, false);
        // This local list shadows the field of the same name; the field is still filled through
        // InitPlayer and InitPlayerPVE.
        List<InfoPVE> listPlayerPVE = inbound.listPlayer;
        int lengthPlayerPVE = listPlayerPVE.Count;
        InitPlayer(inbound.position, GameManager.instance.typePlayer, GameManager.instance.idSkinHero);
        for (int i = 0; i < lengthPlayerPVE; i++)
        {
            // Remote ids start at 1, so three server entries get ids 1, 2 and 3.
            int id = i + 1;
            InitPlayerPVE(listPlayerPVE[i], id);
        }
    }

    /// <summary>
    /// Win proceeds only when CheckStopGame returns false; the statistics object is attached by
    /// reference and sent with result code 1.
    /// </summary>
    public void Win()
    {
        if(mainManager.CheckStopGame() == false)
        {
            mainManager.isWin = true;
            this.pveCompleteOutbound.result = 1;
            pveCompleteOutbound.statisticDataIngame = mainManager.statisticDataIngame;
            GameManager.instance.gameConnector.requestServer.RequestPVEComplete(this.pveCompleteOutbound);
            uiIngame.panelJoystick.SetActive(false);
            uiIngame.panelListButton.SetActive(false);
            // The pause button is hidden along with the controls while the server answer is
            // awaited.
            uiIngame.btPause.gameObject.SetActive(false);
        }
    }
    public void Lose()
    {
        // Lose is blocked once either a win or a loss has been recorded, so it fires at most once
        // and never after a win.
        if (mainManager.isWin == false && mainManager.isLose == false)
        {
            SoundManager.instance.PlayFxSound("CharacterDie");
            mainManager.isLose = true;
            this.pveCompleteOutbound.result = 3;
            this.pveCompleteOutbound.statisticDataIngame = MainManage.instance.statisticDataIngame;
            GameManager.instance.gameConnector.requestServer.RequestPVEComplete(this.pveCompleteOutbound);
            uiIngame.panelJoystick.SetActive(false);
            uiIngame.panelListButton.SetActive(false);
            uiIngame.btPause.gameObject.SetActive(false);
        }
    }
    public void Draw()
    {
        // Draw checks only its own flag, not isWin or isLose.
        if(mainManager.isDraw == false)
        {
            mainManager.isDraw = true;
            this.pveCompleteOutbound.result = 2;
            pveCompleteOutbound.statisticDataIngame = mainManager.statisticDataIngame;
            GameManager.instance.gameConnector.requestServer.RequestPVEComplete(this.pveCompleteOutbound);
            uiIngame.panelJoystick.SetActive(false);
            uiIngame.panelListButton.SetActive(false);
            uiIngame.btPause.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Runs when the server answers the complete request. The outcome is chosen from the
    /// mainManager flags in the order win, draw, otherwise loss, so a callback with no flag set
    /// takes the loss branch.
    /// </summary>
    public void CallBackPVEComplete(PVECompleteInbound pveComplete)
    {
        mainManager.isCallBackComplete = true;
        uiIngame.panelJoystick.SetActive(false);
        uiIngame.panelListButton.SetActive(false);
        // Missions and shared statistics are updated for every outcome before the branch.
        UpdateMissionPVE(mainManager.statisticDataIngame, pveComplete);
        //xử dụng item
        for (int i = 0; i < mainManager.statisticDataIngame.listItem.Count; i++)
        {
            // Each entry in listItem is a product id; entries whose product group is ITEM lower
            // that hero item count by one, so an id listed twice is deducted twice.
            if (GameManager.instance.listProduct[mainManager.statisticDataIngame.listItem[i]].group == GroupProduct.ITEM)
            {
                GameManager.instance.data.profile.UpdateItemHero(mainManager.statisticDataIngame.listItem[i], -1);
            }
        }
        if (mainManager.isWin)
        {
            GameManager.instance.data.profile.UpdateStatistic(6, 1);
            uiScenePVE.WinPVE(pveComplete);
            RateAppControl.instance.pvePlayed++;
            GAManager.TrackEvent("PVE_Gameplay", "Userwin_gameplayPVE");

            // A win raises the stored AI level by one, capped inside CountWinCombo.
            CountWinCombo();
            CheckWinFisrtPve();

            GameManager.instance.data.profile.UpdateStatistic(24, 1);
            GameManager.instance.data.profile.UpdateStatistic(27, 1);
        }
        else if (mainManager.isDraw)
        {
            uiScenePVE.DrawPVE(pveComplete);
            GAManager.TrackEvent("PVE_Gameplay", "Userdraw_gameplayPVE");

            GameManager.instance.data.profile.UpdateStatistic(25, 1);
            // On a draw statistic 27 grows by the kill count, while a win adds 1 to it.
            GameManager.instance.data.profile.UpdateStatistic(27, mainManager.statisticDataIngame.kill);
        }
        else
        {
            GameManager.instance.data.profile.UpdateStatistic(26, 1);
            uiScenePVE.LosePVE(pveComplete);
            GAManager.TrackEvent("PVE_Gameplay", "Userlose_gameplayPVE");

            CountLoseCombo();
        }
        // Called after every outcome.
        RateAppControl.instance.SetWinPVE();
    }

    /// <summary>
    /// Mission and statistic ids are passed as plain numbers; every count comes from the match
    /// statistics.
    /// </summary>
    private void UpdateMissionPVE(StatisticDataIngame outbound, PVECompleteInbound inbound)
    {
        GameManager.instance.data.profile.UpdateMission(14, outbound.usedSkillNum);
        GameManager.instance.data.profile.UpdateMission(15, outbound.usedItemNum);
        GameManager.instance.data.profile.UpdateMission(1, 1);
        GameManager.instance.data.profile.UpdateStatistic(5, 1);
        GameManager.instance.data.profile.UpdateStatistic(17, outbound.collectedItemNum);
        GameManager.instance.data.profile.UpdateStatistic(7, outbound.usedSkillNum);
    }

    private void CheckWinFisrtPve()
    {
        // PlayerPrefs.GetInt returns the default 0 when the key is missing, so the flag is written
        // on the first win and left at 1 afterwards.
        if (PlayerPrefs.GetInt(Config.saveWinFirst, 0) == 0)
        {
            PlayerPrefs.SetInt(Config.saveWinFirst, 1);
        }
    }

    /// <summary>
    /// The stored level climbs by one per win until it reaches Config.levelAIMax; a missing key
    /// reads as 0, so the first win stores 1.
    /// </summary>
    private void CountWinCombo()
    {
        int countWinCombo = 0;
        countWinCombo = PlayerPrefs.GetInt(Config.levelAI);
        if (countWinCombo < Config.levelAIMax)
        {
            countWinCombo++;
            PlayerPrefs.SetInt(Config.levelAI, countWinCombo);
        }
    }
    /// <summary>
    /// Mirror of CountWinCombo: one step down per loss, never below 0, and a stored 0 is left
    /// unwritten.
    /// </summary>
    private void CountLoseCombo()
    {
        int countWinCombo = 0;
        countWinCombo = PlayerPrefs.GetInt(Config.levelAI);
        if (countWinCombo > 0)
        {
            countWinCombo--;
            PlayerPrefs.SetInt(Config.levelAI, countWinCombo);
        }
    }
}
