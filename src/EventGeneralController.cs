/*
 * Applies server PVP events to the local match each frame. Update drains
 * DataPVPController.dataQueue under a lock and routes each message by opCode to a handler that
 * edits shared state. That state is four dictionaries (bombs by bomb id, item objects by cell
 * index, skill traps by trap id, invisible bombs by placement index) plus the
 * mapController.listNoteMap values and listElement objects. Init must run before any message is
 * dequeued, because the handlers read mapController, poolManager and onlineScene, which Init
 * assigns. On reconnect, CallBackCurrentPVPData rebuilds the map, items, bombs, players and traps
 * from one snapshot, in that order.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;


public class EventGeneralController : MonoBehaviour
{
    /// <summary>
    /// Bombs on the map, keyed by server bomb id. An entry is added when a bomb is placed or
    /// restored on reconnect, and removed when its explosion is shown or when BombReconnected
    /// clears everything. On explosion, the stored indexCell and idPlayerPlaceBomb are read to
    /// clear the cell and to restore the owner's buttons or bomb count.
    /// </summary>
    public Dictionary<int, BombOnline> dicBombInMap = new Dictionary<int, BombOnline>();//danh sách số lượng bom tại map
    /// <summary>
    /// Visible item objects keyed by map cell index. Add throws on a duplicate key, so a cell can
    /// hold at most one item. Every removal path here deactivates the GameObject first and then
    /// removes the key.
    /// </summary>
    public Dictionary<int, GameObject> dicObjItem = new Dictionary<int, GameObject>();
    /// <summary>
    /// Trap id to owner player id and direction. SetInfoSkill and SkillReconnect fill it; the trap
    /// removal handlers read the owner from it and then drop the entry.
    /// </summary>
    public Dictionary<int, InfoTrapSkill> dictTrapSkill = new Dictionary<int, InfoTrapSkill>();
    /// <summary>
    /// Keyed by the placement index passed to RemoveBombInvisible. An entry is disabled and dropped
    /// when a real bomb is placed at that index, and all entries are dropped in OnDisconnected.
    /// </summary>
    public Dictionary<int, BombInvisible> dicBombInvisiable = new Dictionary<int, BombInvisible>();
    /// <summary>
    /// One request object reused for every shop-item request. UseItemShop overwrites idItem just
    /// before each send.
    /// </summary>
    UseItemOutbound useItemOutBomb = new UseItemOutbound();
    /// <summary>
    /// Scratch list for explosion cells. ShowEFExplosive clears it and has the helper refill it for
    /// each explosion, so no new list is allocated per blast.
    /// </summary>
    List<InfoFx> listPosExplosive = new List<InfoFx>();
    OnlineHelper helper = new OnlineHelper();
    /// <summary>
    /// Assigned in Init and read by nearly every handler; null until Init runs.
    /// </summary>
    MapOnlineController mapController;
    PublicControllerPlayer publicController;
    PoolController poolManager;
    DataCampaign dataIngame;
    OnlineSceneManager onlineScene;
    /// <summary>
    /// Set true in OnDisconnected. Set false after a snapshot is handled, even when rebuilding from
    /// that snapshot failed.
    /// </summary>
    public bool isDisconnect;
    void OnEnable()
    {
        GameManager.instance.gameConnector.callBackPlayerDisconect += CallBackPlayerDisconnect;
        GameManager.instance.gameConnector.callBackCurrentPVPData += this.CallBackCurrentPVPData;
    }
    void OnDisable()
    {
        GameManager.instance.gameConnector.callBackPlayerDisconect -= CallBackPlayerDisconnect;
        GameManager.instance.gameConnector.callBackCurrentPVPData -= this.CallBackCurrentPVPData;
    }
    void Update()
    {
        GetDataQueue();
    }
    public void Init(MapOnlineController mapController)
    {
        this.mapController = mapController;
        poolManager = MainManage.instance.poolManager;
        dataIngame = MainManage.instance.dataInGame;
        onlineScene = MainManage.instance.onlineSceneManage;
        // The same reset runs again in OnDisconnected.
        DataPVPController.ResetData();
        Helper.ShowDebugColor(dicObjItem.Count, "So luong Item Map Sstart");
    }
    void GetDataQueue()
    {
        lock (DataPVPController.dataQueue)
        {
            while (DataPVPController.dataQueue.Count > 0)
            {
                var d1 = DataPVPController.dataQueue.Dequeue();
                // The opCode picks the concrete message class, and each case casts d1 to that
                // class. A message whose opCode and class disagree throws InvalidCastException.
                switch (d1.opCode)
                {
                    case 130:
                        {
                            DataMovePVP data = (DataMovePVP)d1;
                            // Movement goes straight to the sender's move controller. idPlayer
                            // must be a key of dicPlayerPVP, or the indexer throws.
                            onlineScene.dicPlayerPVP[data.idPlayer].moveController.OnMove(data);
                            break;
                        }
                    case 131:
                        {

                            DataPlaceBombPVP data = (DataPlaceBombPVP)d1;
                            PlaceBomb(data);
                            break;
                        }
                    case 135:
                        {

                            DataEatItemPVP data = (DataEatItemPVP)d1;
                            EatItem(data);
                            break;
                        }
                    case 134:
                        {
                            DataBombExplosivePVP data = (DataBombExplosivePVP)d1;
                            CallBackExplosive(data);
                            break;
                        }
                    case 136:
                        {
                            DataUseItemShopPVP data = (DataUseItemShopPVP)d1;
                            CallBackUseItemShop(data);
                            break;
                        }
                    case 145:
                        {
                            DataFinishThroughWall data = (DataFinishThroughWall)d1;
                            BlinkFinishThroughWall(data);
                            break;
                        }
                    case 133:
                        {
                            DataUpdatePosBomb data = (DataUpdatePosBomb)d1;
                            CallBackPosBomb(data);
                            break;
                        }
                    case 132:
                        {
                            DataPushBombPVP data = (DataPushBombPVP)d1;
                            PushBomb(data);
                            break;
                        }
                    case 137:
                        {
                            DataBlinkPVP data = (DataBlinkPVP)d1;
                            CallBackBlink(data);
                            break;
                        }

                    case 138:
                        {
                            DataActiveSkillPVP data = (DataActiveSkillPVP)d1;
                            // The skill plays first. Then every trap it created is recorded with
                            // its caster and direction, so later trap messages that carry only a
                            // trap id can find the owner.
                            onlineScene.dicPlayerPVP[data.idPlayer].Skill(data);
                            if (data.listInfoTrap.Count > 0)
                                for (int i = 0; i < data.listInfoTrap.Count; i++)
                                {
                                    SetInfoSkill(data, data.listInfoTrap[i]);
                                }
                            break;
                        }
                    case 139:
                        {
                            DataDestroyElementPVP data = (DataDestroyElementPVP)d1;
                            DestroyElement(data);
                            break;
                        }
                    case 141:
                        {
                            DataRemoveItem data = (DataRemoveItem)d1;
                            // Unlike EatItem and DestroyItem, this path does not check the key
                            // first, so the index must be present in dicObjItem.
                            dicObjItem[data.indexItem].SetActive(false);
                            dicObjItem.Remove(data.indexItem);
                            break;
                        }
                    case 140:
                        {
                            DataUpdatePosTrap data = (DataUpdatePosTrap)d1;
                            UpdatePosTrap(data);
                            break;
                        }
                    case 142:
                        {
                            DataRemoveTrapElement data = (DataRemoveTrapElement)d1;
                            RemoveTrapElement(data);
                            break;
                        }
                    case 143:
                        {
                            DataTouchTrapRemove data = (DataTouchTrapRemove)d1;
                            TouchTrapRomove(data);
                            break;
                        }
                    case 144:
                        {
                            DataRemoveTrapTimeUp data = (DataRemoveTrapTimeUp)d1;
                            RemoveTrapTimeUp(data);
                            break;
                        }
                    case 146:
                        {
                            DataPlayerDead data = (DataPlayerDead)d1;
                            // data.idPlayer is an array here, so one message can kill several
                            // players.
                            PlayerDead(data.idPlayer);
                            break;
                        }
                    case 148:
                        {
                            DataFinishSkill data = (DataFinishSkill)d1;
                            FinishSkill(data);
                            break;
                        }
                }
            }
        }

    }
    void CallBackExplosive(DataBombExplosivePVP data)
    {
        RemoveTempQuantityBomb(data.listBombInfo);//giảm số lượng bomb khi phát nổ
        UpdataHpHero(data.listHeroInfo);//cập nhật lại hp khi dính bomb nổ
        ShowEFExplosive(data.listBombInfo);//show hiệu ứng nổ
        DestroyElement(data.listElementInfo);//phá hủy element
        DestroyItem(data.listInfoItemDestroy);//Remove  item trên map
        SpawnListItem(data.listInfoItemSpawn);//Spawn item trên map
        RemoveTrapExplosiveBomb(data.listIdTrap);
        SoundManager.instance.PlayFxSound("DfExplode", false);
    }


    void ShowEFExplosive(List<BombExplosiveInbound> listBombExplosion)
    {
        listPosExplosive.Clear();
        helper.GetListExplosives(listPosExplosive, listBombExplosion, dicBombInMap, mapController);
        for (int i = 0; i < listPosExplosive.Count; i++)
        {
            SpawnEffectAura(mapController.listPositionCell[listPosExplosive[i].indexExplosive], listPosExplosive[i].typeFX);
        }
        for (int i = 0; i < listBombExplosion.Count; i++)
        {
            int objectBombIndex = listBombExplosion[i].pos;
            // Clears both the reported pos and the stored indexCell of the bomb, so the cell is
            // freed even if the two differ.
            UpdateMap(objectBombIndex, 0);
            // An id of 0, or an id not in dicBombInMap, skips the stored-cell reset and the
            // despawn. The effect at pos still plays.
            if (listBombExplosion[i].id != 0 && dicBombInMap.ContainsKey(listBombExplosion[i].id))
            {
                UpdateMap(dicBombInMap[listBombExplosion[i].id].indexCell, 0);
            }
            else
            {
                Helper.ShowDebugColor("Không có bomb trong map");
            }
            SpawnEffectMid(mapController.listPositionCell[objectBombIndex], listBombExplosion[i].typeFX);
            if (listBombExplosion[i].id != 0 && dicBombInMap.ContainsKey(listBombExplosion[i].id))
            {
                // When the local player's timer bomb explodes, the place-bomb button returns and
                // the trigger button hides, undoing the swap made in PlaceBomb.
                if (dicBombInMap[listBombExplosion[i].id].typeBomb == TYPE_BOMB_SERVER.TIMER && dicBombInMap[listBombExplosion[i].id].idPlayerPlaceBomb == onlineScene.idMine)
                {
                    MainManage.instance.uiIngame.btPlaceBomb.gameObject.SetActive(true);
                    MainManage.instance.uiIngame.btActiveBombTimer.gameObject.SetActive(false);
                }
                // Despawn and removal happen together, so a bomb id that appears again in a later
                // explosion is reported as missing and ignored.
                dicBombInMap[listBombExplosion[i].id].DesSpawn();
                dicBombInMap.Remove(listBombExplosion[i].id);
            }
            else
            {
                Helper.ShowDebugColor("Không có bomb trong map 2");
            }
        }
    }
    void DestroyElement(List<ElementExplosiveInbound> listElementExplosion)
    {
        // A null element slot is skipped, so the cell value changes only where an element object
        // exists; that cell is then set to 0.
        for (int i = 0; i < listElementExplosion.Count; i++)
        {
            if (mapController.listElement[listElementExplosion[i].pos] != null)
            {
                mapController.listElement[listElementExplosion[i].pos].SetActive(false);
                UpdateMap(listElementExplosion[i].pos, 0);
            }
        }
    }
    void UpdataHpHero(List<HeroExplosiveInbound> listHerosExplosion)
    {
        for (int i = 0; i < listHerosExplosion.Count; i++)
        {
            // The server sends absolute HP values, not damage, so each call replaces the hero's
            // HP. Every hero id must be a key of dicPlayerPVP.
            onlineScene.dicPlayerPVP[listHerosExplosion[i].id].HP(listHerosExplosion[i].hp);
        }
    }

    void SpawnListItem(List<ItemSpawnExplosiveInbound> listItemSpawn)//spawn item
    {
        // Items are spawned from the pool at the given cell. A cell that still holds an item makes
        // Add throw, which is why CallBackExplosive destroys items before spawning new ones.
        for (int i = 0; i < listItemSpawn.Count; i++)
        {
            GameObject itembjc;
            itembjc = poolManager.SpawnItem(listItemSpawn[i].pos, listItemSpawn[i].typeItem, mapController);
            dicObjItem.Add(listItemSpawn[i].pos, itembjc);
            Helper.ShowDebugColor((TypeItemIngameServer)listItemSpawn[i].typeItem, "Spawn Item by Explosive Bomb");
        }
    }
    void DestroyItem(List<ItemDestroyExplosiveInbound> listItemDestroy)
    {
        // Missing cells are ignored, so destroying an item that was already eaten or removed has
        // no effect.
        for (int i = 0; i < listItemDestroy.Count; i++)
        {
            if (dicObjItem.ContainsKey(listItemDestroy[i].pos))
            {
                dicObjItem[listItemDestroy[i].pos].SetActive(false);
                dicObjItem.Remove(listItemDestroy[i].pos);
            }
        }
    }
    void RemoveTempQuantityBomb(List<BombExplosiveInbound> listBombExplosion)
    {
        for (int i = 0; i < listBombExplosion.Count; i++)
        {
            if (!dicBombInMap.ContainsKey(listBombExplosion[i].id))
            {
                Helper.ShowDebugColor("Không tồn tại bomb Invisible");
                continue;
            }
            int idPlayer = dicBombInMap[listBombExplosion[i].id].idPlayerPlaceBomb;
            if (dicBombInMap[listBombExplosion[i].id].typeBomb == TYPE_BOMB_SERVER.NORMAL)
            {
                onlineScene.dicPlayerPVP[idPlayer].RemoveTempQuantityBomb();
            }
        }
    }

    /// <summary>
    /// Both spawn helpers hand the effect type and position straight to onlineScene.
    /// </summary>
    void SpawnEffectAura(Vector3 pos, int typeFx)//spawn
    {
        onlineScene.SpawnFxAura(typeFx, pos);
    }
    void SpawnEffectMid(Vector3 pos, int typeFx)//spawn
    {
        onlineScene.SpawnFxMid(typeFx, pos);
    }
    void PlaceBomb(DataPlaceBombPVP data)
    {
        RemoveBombInvisible(data.indexPlace);
        onlineScene.dicPlayerPVP[data.idPlayer].PlaceBomb();
        switch (data.typeBomb)
        {
            case (int)TYPE_BOMB_SERVER.TIMER:
                Helper.ShowDebugColor("Spawn Bomb Timer");
                var bombTimer = onlineScene.SpawnBombTimer(data);
                bombTimer.idPlayerPlaceBomb = data.idPlayer;
                dicBombInMap.Add(data.idBomb, bombTimer);
                UpdateMap(data.indexPlace, -9);
                Helper.ShowDebug("Why don't call PlaceBomb");
                if (data.idPlayer == MainManage.instance.onlineSceneManage.idMine)
                {
                    MainManage.instance.uiIngame.btPlaceBomb.gameObject.SetActive(false);
                    MainManage.instance.uiIngame.btActiveBombTimer.gameObject.SetActive(true);
                    MainManage.instance.uiIngame.uiControllerItem.TimeCountDownBombTimer();
                }
                break;
            case (int)TYPE_BOMB_SERVER.ROCKET:
                Helper.ShowDebugColor("Spawn Bomb Rocket");
                var bombRocket = onlineScene.SpawnBombRocket(data);
                bombRocket.idPlayerPlaceBomb = data.idPlayer;
                dicBombInMap.Add(data.idBomb, bombRocket);
                UpdateMap(data.indexPlace, -9);
                // The rocket is registered and its cell marked before it starts moving, using the
                // server's direction and speed.
                bombRocket.StartBombRocket(data.direct, data.speed);
                break;
            case (int)TYPE_BOMB_SERVER.NORMAL:
                var bomb = onlineScene.SpawnBombNoraml(data);
                bomb.idPlayerPlaceBomb = data.idPlayer;
                dicBombInMap.Add(data.idBomb, bomb);
                UpdateMap(data.indexPlace, -9);
                break;

        }
        SoundManager.instance.PlayFxSound("BombPlant", false);
    }
    /// <summary>
    /// Public so that code outside the queue can clear an invisible bomb. Unknown indexes are only
    /// logged.
    /// </summary>
    public void RemoveBombInvisible(int indexBomb)
    {
        Helper.ShowDebugColor("Request Remove Bomb", indexBomb);
        if (dicBombInvisiable.ContainsKey(indexBomb))
        {
            Helper.ShowDebugColor("Remove Bomb Invisible", indexBomb);
            dicBombInvisiable[indexBomb].DisableBomb();
            dicBombInvisiable.Remove(indexBomb);
        }
    }
    void UpdateMap(int indexMap, int value)//Update lại map để chắc rằng quái player ko đi qua
    {
        mapController.listNoteMap[indexMap].value = value;
    }
    void EatItem(DataEatItemPVP data)//player ăn Item trong map 
    {
        if (dicObjItem.ContainsKey(data.pos))
        {
            dicObjItem[data.pos].SetActive(false);
            dicObjItem.Remove(data.pos);
            UseItemInMap(data, onlineScene.dicPlayerPVP[data.idPlayer]);
            Helper.ShowDebug((TypeItemIngame)data.typeItem, "ate Item In Map");
        }
    }
    void UseItemInMap(DataEatItemPVP data, PlayerBehavior player)
    {//ItemTypeServer là id/ItemType dùng cho ingame
        // For POISON and MAGIC, a nonzero data.value enables the effect, but the bad-item sound
        // plays either way. The freeze time comes from value1 of the shop table entry for POISON,
        // not from the message. Unknown item types do nothing.
        switch (data.typeItem)
        {
            case (int)ItemTypeServer.GOLD:
                SoundManager.instance.PlayFxSound("Coin", false);
                break;
            case (int)ItemTypeServer.POISON:
                if (data.value != 0)
                {
                    int valueTimeFreeze = GameManager.instance.data.listInfoItemShop[(int)PublicConstant.AUTO_INGAME_ITEM_ID.POISON].value1;
                    player.FreezeInMap(player, valueTimeFreeze);
                }
                SoundManager.instance.PlayFxSound("BadItem", false);
                break;
            case (int)ItemTypeServer.MAGIC:
                if (data.value != 0)
                {
                    player.MagicInMap(player);
                }
                SoundManager.instance.PlayFxSound("BadItem", false);
                break;
            case (int)ItemTypeServer.SPEED:
                player.UpSpeedInMap(player);
                SoundManager.instance.PlayFxSound("GoodItem", false);
                break;
            case (int)ItemTypeServer.BOMB:
                player.MoreBombInMap(player);
                SoundManager.instance.PlayFxSound("GoodItem", false);
                break;
            case (int)ItemTypeServer.RANGE:
                player.UpRangeItemInMap(player);
                SoundManager.instance.PlayFxSound("GoodItem", false);
                break;
        }
    }
    public void UseItemShop(int id)
    {
        bool detectActive = true;
        switch (id)
        {
            case (int)PublicConstant.AUTO_INGAME_ITEM_ID.ROCKET:
                if (onlineScene.dicPlayerPVP[onlineScene.idMine].playerState.isShootingRocket)
                {
                    detectActive = false;
                }
                break;
            case (int)PublicConstant.AUTO_INGAME_ITEM_ID.BOMB:
                if (onlineScene.dicPlayerPVP[onlineScene.idMine].playerState.isBombTimer)
                {
                    detectActive = false;
                }
                break;
        }
        if (detectActive == false)
        {
            return;
        }
        useItemOutBomb.idItem = id;
        GameManager.instance.gameConnector.pvpProtocol.UesItemShopRequset(useItemOutBomb);
    }
    void CallBackUseItemShop(DataUseItemShopPVP data)
    {
        Helper.ShowDebug("Active Item", data.idItem);
        ActiveItemShop(data.idItem, onlineScene.dicPlayerPVP[data.idPlayer]);
        if (data.idPlayer == onlineScene.idMine)
        {
            int idPlayer = onlineScene.dicPlayerPVP[data.idPlayer].characterInfo.quantityBomb;
            MainManage.instance.uiIngame.uiControllerItem.HideIconItem(data.idItem, idPlayer);
        }
    }
    void ActiveItemShop(int id, PlayerBehavior player)//player dùng item ở shop
    {//ItemTypeServer là id/ItemType dùng cho ingame
        switch (id)
        {
            case (int)ItemTypeServer.BOMB_TIMER:
                player.ActiveBombTimer(player);
                break;
            case (int)ItemTypeServer.SHIELD:
                player.Shield(player);
                SoundManager.instance.PlayFxSound("Armor", false);
                break;
            case (int)ItemTypeServer.THROUGHWALL:
                player.ThroughWall(player);
                SoundManager.instance.PlayFxSound("ThroughWall", false);
                break;
            case (int)ItemTypeServer.ROCKET_BOMB:
                player.ShootRocketBomb(player);
                SoundManager.instance.PlayFxSound("RocketLaunch", false);
                break;
            case (int)ItemTypeServer.PUSH_BOMB:
                player.PushBomb(player);
                MainManage.instance.statisticDataIngame.listItem.Add((int)ItemTypeServer.BOMB_TIMER);
                break;
            case (int)ItemTypeServer.HP:
                player.UpHp(player);
                SoundManager.instance.PlayFxSound("HpRecover", false);
                break;
        }
    }
    public void ActiveBombTimer()//Kích quả bom
    {
        GameManager.instance.gameConnector.pvpProtocol.ActiveBombRequest();
    }
    public void PushBomb(DataPushBombPVP data)
    {
        dicBombInMap[data.idBomb].StartMovePushBomb(data);
    }
    public void CallBackPosBomb(DataUpdatePosBomb data)
    {
        dicBombInMap[data.idBomb].ReceivePosBomb(data);
    }
    void CallBackBlink(DataBlinkPVP data)
    {
        Helper.ShowDebugColor("Show ");
        // Moves the player to the given cell index through the move controller.
        onlineScene.dicPlayerPVP[data.idPlayer].moveController.OnForceMove(data.index);

    }
    void BlinkFinishThroughWall(DataFinishThroughWall data)
    {
        Helper.ShowDebugColor("Blink Through Wall");
        // The move controller handles the end of a through-wall move from the message data.
        onlineScene.dicPlayerPVP[data.idPlayer].moveController.FinishThroughWall(data);
    }

    void PlayerDead(int[] listId)
    {
        for (int i = 0; i < listId.Length; i++)
        {
            var player = onlineScene.dicPlayerPVP[listId[i]];
            Helper.ShowDebugColor(player.publicController.typePlayer.ToString(), "Player Dead");
            player.Dead();
        }
    }
    void DestroyElement(DataDestroyElementPVP data)
    {
        if (mapController.listElement[data.indexElement] != null)
        {
            mapController.listElement[data.indexElement].SetActive(false);
            UpdateMap(data.indexElement, 0);
        }
        if (data.typeItem != (int)TypeItemIngameServer.Defauld)
        {
            GameObject itembjc;
            itembjc = poolManager.SpawnItem(data.indexElement, data.typeItem, mapController);
            dicObjItem.Add(data.indexElement, itembjc);
            Helper.ShowDebug((TypeItemIngameServer)data.typeItem, "Spawn Item by Destroy Elemt");
        }
        SoundManager.instance.PlayFxSound("BreakObstacle", false);
    }
    void SetInfoSkill(DataActiveSkillPVP data, InfoTrapPVP info)
    {
        InfoTrapSkill infoTrap = new InfoTrapSkill();
        infoTrap.dir = info.dirSkill;
        infoTrap.idPlayer = data.idPlayer;
        dictTrapSkill.Add(info.idTrap, infoTrap);
        MainManage.instance.statisticDataIngame.usedSkillNum++;
        Helper.ShowDebug(info.idTrap + " Luu id trap", info.dirSkill + "Luu dir Trap");
    }

    void RemoveTrapElement(DataRemoveTrapElement data)
    {
        Helper.ShowDebug("Trap remove Element");
        mapController.listElement[data.indexElement].SetActive(false);
        mapController.listNoteMap[data.indexElement].value = 0;
        if (data.typeItem != (int)TypeItemIngameServer.Defauld)
        {
            Helper.ShowDebugColor("SpawnItem by Skill", data.typeItem);
            GameObject itembjc;
            itembjc = poolManager.SpawnItem(data.indexElement, data.typeItem, mapController);
            dicObjItem.Add(data.indexElement, itembjc);
            Helper.ShowDebugColor((TypeItemIngameServer)data.typeItem, "Spawn Item by Explosive Bomb");
        }
        int idPlayer = dictTrapSkill[data.idTrap].idPlayer;
        TYPE_PLAYER_HEROS typePlayer = onlineScene.dicPlayerPVP[idPlayer].publicController.typePlayer;
        var player = onlineScene.dicPlayerPVP[idPlayer];

        player.CompleteSkill();
        dictTrapSkill.Remove(data.idTrap);
    }
    void TouchTrapRomove(DataTouchTrapRemove data)
    {
        Helper.ShowDebug(data.idTrap, "id Trap Touch Player");
        if (!dictTrapSkill.ContainsKey(data.idTrap))
        {
            Helper.ShowDebugColor("Don't exist Trap in Map, Touch Trap");
            return;
        }
        var idPlayer = dictTrapSkill[data.idTrap].idPlayer;
        TYPE_PLAYER_HEROS typePlayer = onlineScene.dicPlayerPVP[idPlayer].publicController.typePlayer;
        var player = onlineScene.dicPlayerPVP[idPlayer];
        if (data.isRemoveTrap)
        {
            player.CompleteSkill();

            switch (typePlayer)
            {
                case TYPE_PLAYER_HEROS.HAWKE:
                    {
                        Helper.ShowDebugColor("Number Player being Attack", data.listInfoPlayerBeingAttacked.Count + " Hawkeyes");
                        for (int i = 0; i < data.listInfoPlayerBeingAttacked.Count; i++)
                        {
                            var playerBeingAttacked = onlineScene.dicPlayerPVP[data.listInfoPlayerBeingAttacked[i].idPlayer];
                            var infoPlayerBeingAttacked = data.listInfoPlayerBeingAttacked[i];
                            Helper.ShowDebugColor("Number Player being Attack", infoPlayerBeingAttacked.listEffectTrap.Count + " Trap");
                            for (int j = 0; j < infoPlayerBeingAttacked.listEffectTrap.Count; j++)
                            {
                                if (infoPlayerBeingAttacked.listEffectTrap[j].typeEffect == (int)EFFECT_TYPE_PLAYER_TOUCH.DAMAGE)
                                {
                                    // The message carries the hit player's new HP, which replaces
                                    // the old value before the HP bar is redrawn.
                                    playerBeingAttacked.characterInfo.hp = infoPlayerBeingAttacked.listEffectTrap[j].value;
                                    playerBeingAttacked.publicController.SetUiHp(playerBeingAttacked.characterInfo.hp, playerBeingAttacked.characterInfo.GetHPMax());
                                    Helper.ShowDebug(playerBeingAttacked.characterInfo.hp, "Hawke Attack Dame");
                                }

                            }
                        }
                    }
                    break;
                case TYPE_PLAYER_HEROS.WONDER_WOMAN:

                    {
                        Helper.ShowDebugColor("Number Player being Attack", data.listInfoPlayerBeingAttacked.Count + " wonder");
                        for (int i = 0; i < data.listInfoPlayerBeingAttacked.Count; i++)
                        {
                            var playerBeingAttacked = onlineScene.dicPlayerPVP[data.listInfoPlayerBeingAttacked[i].idPlayer];
                            var infoPlayerBeingAttacked = data.listInfoPlayerBeingAttacked[i];
                            Helper.ShowDebugColor("Number Effect trap Wonder", infoPlayerBeingAttacked.listEffectTrap.Count + " Trap");
                            for (int j = 0; j < infoPlayerBeingAttacked.listEffectTrap.Count; j++)
                            {
                                Helper.ShowDebugColor("Skill Wonder Wonman", infoPlayerBeingAttacked.listEffectTrap[j].typeEffect + " Type Trap");
                                if (infoPlayerBeingAttacked.listEffectTrap[j].typeEffect == (int)EFFECT_TYPE_PLAYER_TOUCH.STUN)
                                {
                                    // The stun length comes from the WONDER_WOMAN skill config,
                                    // not from the message.
                                    float timeStunWonder = GameManager.instance.data.infoWonderWoman.skill.duration;
                                    playerBeingAttacked.StunByWonder(playerBeingAttacked, timeStunWonder);
                                }
                            }
                        }

                    }
                    break;
                case TYPE_PLAYER_HEROS.LOKI:
                    {
                        for (int i = 0; i < data.listInfoPlayerBeingAttacked.Count; i++)
                        {
                            Helper.ShowDebugColor("Number Player being Attack", data.listInfoPlayerBeingAttacked.Count + " Loki Dame");
                            var playerBeingAttacked = onlineScene.dicPlayerPVP[data.listInfoPlayerBeingAttacked[i].idPlayer];
                            var infoPlayerBeingAttacked = data.listInfoPlayerBeingAttacked[i];
                            Helper.ShowDebugColor("Number Effect trap Loki", infoPlayerBeingAttacked.listEffectTrap.Count + " Trap");
                            for (int j = 0; j < infoPlayerBeingAttacked.listEffectTrap.Count; j++)
                            {
                                if (infoPlayerBeingAttacked.listEffectTrap[j].typeEffect == (int)EFFECT_TYPE_PLAYER_TOUCH.DAMAGE)
                                {
                                    Helper.ShowDebugColor("Mất máu vì loki tấn công");
                                    // The damage path calls StunByLoki with false and 0, while the
                                    // non-removing branch below passes true and the configured
                                    // stunTime.
                                    playerBeingAttacked.StunByLoki(player, false, 0);
                                }
                            }
                        }
                    }
                    break;
                case TYPE_PLAYER_HEROS.SPIDER_MAN:
                    {
                        // Reads the trap's direction while the entry still exists. The removal
                        // after the switch would make this lookup throw if the two were swapped.
                        player.RemoveTrapTimeUp(dictTrapSkill[data.idTrap].dir);
                        for (int i = 0; i < data.listInfoPlayerBeingAttacked.Count; i++)
                        {
                            Helper.ShowDebugColor("Number Player being Attack", data.listInfoPlayerBeingAttacked.Count + " spider Dame");
                            var playerBeingAttacked = onlineScene.dicPlayerPVP[data.listInfoPlayerBeingAttacked[i].idPlayer];
                            var infoPlayerBeingAttacked = data.listInfoPlayerBeingAttacked[i];
                            Helper.ShowDebugColor("Number Effect trap Spider", infoPlayerBeingAttacked.listEffectTrap.Count + " Trap");
                            for (int j = 0; j < infoPlayerBeingAttacked.listEffectTrap.Count; j++)
                            {
                                if (infoPlayerBeingAttacked.listEffectTrap[j].typeEffect == (int)EFFECT_TYPE_PLAYER_TOUCH.DAMAGE)
                                {
                                    playerBeingAttacked.characterInfo.hp = infoPlayerBeingAttacked.listEffectTrap[j].value;
                                    Helper.ShowDebugColor(infoPlayerBeingAttacked.listEffectTrap[j].value, "Damage by Spider");
                                    playerBeingAttacked.publicController.SetUiHp(playerBeingAttacked.characterInfo.hp, playerBeingAttacked.characterInfo.GetHPMax());
                                }
                            }
                        }

                    }
                    break;
            }
            dictTrapSkill.Remove(data.idTrap);
        }
        if (!data.isRemoveTrap && player.publicController.typePlayer == TYPE_PLAYER_HEROS.LOKI)
        {//stun player caused by trap, not include stun caused by loki skill
            for (int i = 0; i < data.listInfoPlayerBeingAttacked.Count; i++)
            {
                Helper.ShowDebugColor("Number Player being Attack", data.listInfoPlayerBeingAttacked.Count + " Loki Stun");
                var playerBeingAttacked = onlineScene.dicPlayerPVP[data.listInfoPlayerBeingAttacked[i].idPlayer];
                var infoPlayerBeingAttacked = data.listInfoPlayerBeingAttacked[i];
                for (int j = 0; j < infoPlayerBeingAttacked.listEffectTrap.Count; j++)
                {
                    if (infoPlayerBeingAttacked.listEffectTrap[j].typeEffect == (int)EFFECT_TYPE_PLAYER_TOUCH.STUN)
                    {
                        Helper.ShowDebugColor("Stun by loki");
                        float timStunLoki = GameManager.instance.data.infoLoki.skill.stunTime;
                        playerBeingAttacked.StunByLoki(player, true, timStunLoki);
                    }

                }
            }
        }
    }
    void UpdatePosTrap(DataUpdatePosTrap data)
    {
        int idPlayer = 0;
        if (dictTrapSkill.ContainsKey(data.idtrap))
        {
            idPlayer = dictTrapSkill[data.idtrap].idPlayer;
        }
        else
        {
            Helper.ShowDebugColor("Khong ton tai trap");
            return;
        }
        var player = onlineScene.dicPlayerPVP[idPlayer];
        if (!data.isMoving && player.publicController.typePlayer == TYPE_PLAYER_HEROS.SPIDER_MAN)
        {
            Helper.ShowDebugColor("Stop Trap", dictTrapSkill[data.idtrap].dir + "Dir");
            player.SetPosTrapStop(dictTrapSkill[data.idtrap].dir, data.posX, data.posZ);
        }
    }

    void RemoveTrapTimeUp(DataRemoveTrapTimeUp data)
    {
        Helper.ShowDebugColor("Remove Trap Time Up");
        for (int i = 0; i < data.trapNumber; i++)
        {
            if (!dictTrapSkill.ContainsKey(data.listIdTrap[i]))
            {
                Helper.ShowDebugColor("Remove Trap Time Up but not exit trap");
                continue;
            }
            var player = onlineScene.dicPlayerPVP[dictTrapSkill[data.listIdTrap[i]].idPlayer];
            if (player.publicController.typePlayer == TYPE_PLAYER_HEROS.SPIDER_MAN)
            {
                Helper.ShowDebugColor("Remove Trap Time Up Spider");
                player.RemoveTrapTimeUp(dictTrapSkill[data.listIdTrap[i]].dir);
            }
            dictTrapSkill.Remove(data.listIdTrap[i]);
        }
    }
    void RemoveTrapExplosiveBomb(List<int> listIdTrap)
    {
        for (int i = 0; i < listIdTrap.Count; i++)
        {
            if (!dictTrapSkill.ContainsKey(listIdTrap[i]))
            {
                Helper.ShowDebugColor("Remove Trap explosion Bomb but not exit trap");
                continue;
            }
            var player = onlineScene.dicPlayerPVP[dictTrapSkill[listIdTrap[i]].idPlayer];
            if (player.publicController.typePlayer == TYPE_PLAYER_HEROS.SPIDER_MAN)
            {
                Helper.ShowDebugColor("Remove Trap explosion Bomb Spider");
                player.RemoveTrapTimeUp(dictTrapSkill[listIdTrap[i]].dir);
            }
            dictTrapSkill.Remove(listIdTrap[i]);
        }
    }

    void FinishSkill(DataFinishSkill data)
    {
        Helper.ShowDebugColor("Thuc thi het Skill HULK");
        onlineScene.dicPlayerPVP[data.idPlayer].FinishSkill(data);
    }
    public void OnDisconnected()
    {
        isDisconnect = true;
        onlineScene.dicPlayerPVP[onlineScene.listInfoPlayerPVP[0].idPlayer].Disconnected(true);
        //reset all Data
        DataPVPController.ResetData();
        foreach (var item in dicBombInvisiable)
        {
            item.Value.DisableBomb();
        }
        dicBombInvisiable.Clear();
        Helper.ShowDebugColor(dicObjItem.Count + "So luong item disconnect");
    }
    void CallBackPlayerDisconnect(PVPLeaveInbound data)
    {
        if (data.playerId == MainManage.instance.onlineSceneManage.idMine)
        {
            DialogBehaviour.Instance.ShowDialog("System", "Error", new UnityAction(() =>
            {
                SceneManager.LoadScene("UILobbyLanII");
            }));
        }
    }
    void CallBackCurrentPVPData(PVPCurrentDataInbound data)
    {
        try
        {
            Helper.ShowDebugColor("Reconnected PVP");
            MapReconnected(data);
            Helper.ShowDebugColor("Reconnected Map Done");

            ItemReconnected(data);
            Helper.ShowDebugColor("Reconnected Item Done");

            BombReconnected(data.listBomb);
            Helper.ShowDebugColor("Reconnected Bomb Done");

            PlayerReconnected(data);
            Helper.ShowDebugColor("Reconnected Player Done");

            SkillReconnect(data);
            Helper.ShowDebugColor("reconnect success!");
        }
        catch
        {
            Helper.ShowDebugColor("Reconnect failer");
        }
        isDisconnect = false;
        onlineScene.dicPlayerPVP[onlineScene.listInfoPlayerPVP[0].idPlayer].Disconnected(false);
    }


    void ItemReconnected(PVPCurrentDataInbound data)
    {

        var listItem = data.listItemGames;
        Helper.ShowDebug(dicObjItem.Count, "so luong Item Con lai");
        foreach (var item in dicObjItem)
        {
            Helper.ShowDebugColor(item.Key, "Index Item remove In Map");
            try
            {
                item.Value.SetActive(false);
            }
            catch
            {
                Helper.ShowDebugColor("Không tồn tại item");
            }
        }
        Helper.ShowDebugColor("Remove Done Item In Map");
        dicObjItem.Clear();
        Helper.ShowDebug(dicObjItem.Count, "so luong Item Con lai");

        for (int i = 0; i < listItem.Count; i++)
        {
            SpawnItemReconneted(listItem[i]);

        }


    }
    void SpawnItemReconneted(ItemGames infoItem)
    {
        Helper.ShowDebugColor((TypeItemIngameServer)infoItem.typeItem, "Spawn Item Reconnect_______________");
        GameObject itembjc;
        itembjc = poolManager.SpawnItem(infoItem.indexItem, infoItem.typeItem, mapController);
        dicObjItem.Add(infoItem.indexItem, itembjc);
        Helper.ShowDebugColor((TypeItemIngameServer)infoItem.typeItem, "Spawn Item by Reconnect");
    }

    void MapReconnected(PVPCurrentDataInbound data)
    {
        int numCell = mapController.columns * mapController.rows;

        for (int i = 0; i < numCell; i++)
        {
            if (data.map[i] != mapController.listNoteMap[i].value && data.map[i] == (int)ObjectType.Space)
            {
                if (mapController.listElement[i] != null)
                {
                    mapController.listElement[i].SetActive(false);
                }

                mapController.listNoteMap[i].value = (int)ObjectType.Space;
            }
        }
    }
    bool IsElement(int value)
    {
        if (value == (int)ObjectType.Block || value == (int)ObjectType.Brick)
        {
            return true;
        }
        return false;
    }

    void BombReconnected(List<CurrentBomb> listBomb)
    {
        foreach (var item in dicBombInMap)
        {
            item.Value.m_gameObj.SetActive(false);
            if (item.Value.typeBomb == TYPE_BOMB_SERVER.TIMER && item.Value.idPlayerPlaceBomb == onlineScene.idMine)
            {
                MainManage.instance.uiIngame.btPlaceBomb.gameObject.SetActive(true);
                MainManage.instance.uiIngame.btActiveBombTimer.gameObject.SetActive(false);
            }
            item.Value.DesSpawn();
            UpdateMap(item.Value.indexCell, 0);
        }


        dicBombInMap.Clear();
        for (int i = 0; i < listBomb.Count; i++)
        {
            PlaceBombReconnect(listBomb[i]);
        }
    }

    void PlaceBombReconnect(CurrentBomb data)
    {
        BombOnline bomb;
        Vector3 pos = new Vector3(0, 0, 0);
        pos.x = data.posX;
        pos.z = data.posZ;
        var indexBomb = mapController.GetIndexCell(pos);
        switch (data.type)
        {
            case (int)TYPE_BOMB_SERVER.TIMER:
                Helper.ShowDebugColor("Reconnect Spawn Bomb Timer");
                bomb = onlineScene.SpawnBombReconnect(data);
                dicBombInMap.Add(data.id, bomb);
                UpdateMap(indexBomb, -9);
                if (data.idPlayer == MainManage.instance.onlineSceneManage.idMine)
                {

                    MainManage.instance.uiIngame.btPlaceBomb.gameObject.SetActive(false);
                    MainManage.instance.uiIngame.btActiveBombTimer.gameObject.SetActive(true);
                }

                break;
            case (int)TYPE_BOMB_SERVER.ROCKET:
                Helper.ShowDebugColor("Spawn Bomb Rocket");
                bomb = onlineScene.SpawnBombReconnect(data);
                dicBombInMap.Add(data.id, bomb);
                UpdateMap(indexBomb, -9);
                onlineScene.dicPlayerPVP[data.idPlayer].PlaceBomb();
                bomb.StartBombRocket(data.direction, data.speed);
                break;
            case (int)TYPE_BOMB_SERVER.NORMAL:
                bomb = onlineScene.SpawnBombReconnect(data);
                dicBombInMap.Add(data.id, bomb);
                UpdateMap(indexBomb, -9);
                onlineScene.dicPlayerPVP[data.idPlayer].PlaceBomb();
                break;
        }
    }
    void PlayerReconnected(PVPCurrentDataInbound data)
    {
        for (int i = 0; i < data.listPlayer.Count; i++)
        {
            var player = onlineScene.dicPlayerPVP[data.listPlayer[i].id];
            Vector3 pos = new Vector3(0, 0, 0);
            pos.x = data.listPlayer[i].posX;
            pos.z = data.listPlayer[i].posZ;
            pos.y = player.transform.position.y;
            player.moveController.OnforceMove(pos);
            Helper.ShowDebug(pos, "Pos new Reconnect");
            StunReconnect(data.listPlayer[i].reasonStun, data.listPlayer[i].timeStunCountDown, player);
            player.characterInfo.hp = data.listPlayer[i].hp;
            player.publicController.SetUiHp(player.characterInfo.hp, player.characterInfo.GetHPMax());

            switch (player.publicController.typePlayer)
            {
                case TYPE_PLAYER_HEROS.CAPTAIN_AMERICA:
                    float valueImune = GameManager.instance.data.infoCaptainAmerica.skill.immuneTime;

                    player.SkillReconnet(data.listPlayer[i].remainReloadSkin, valueImune);
                    break;
                case TYPE_PLAYER_HEROS.HULK:
                    float valuessss = GameManager.instance.data.infoHulk.skill.duration;
                    player.SkillReconnet(data.listPlayer[i].remainReloadSkin, valuessss);
                    break;

                case TYPE_PLAYER_HEROS.IRON_MAN:
                    Helper.ShowDebugColor("Reconnect IronMan");
                    float skillDuration = GameManager.instance.data.infoIronMan.skill.duration;
                    player.SkillReconnet(data.listPlayer[i].remainReloadSkin, skillDuration);
                    Helper.ShowDebugColor(data.listPlayer[i].remainReloadSkin, "RemainSkill Ironman");
                    break;
                case TYPE_PLAYER_HEROS.DEFAULT_GIRL:
                case TYPE_PLAYER_HEROS.DEFAULT_BOY:
                    Helper.ShowDebugColor("Reconnect Default");
                    float skillDurationCaptain = GameManager.instance.data.infoDefault.skill.duration;
                    player.SkillReconnet(data.listPlayer[i].remainReloadSkin, skillDurationCaptain);
                    Helper.ShowDebugColor(data.listPlayer[i].remainReloadSkin, "RemainSkill Default");
                    break;
                case TYPE_PLAYER_HEROS.WOLVERINE:
                    float skillImuneTimeWoverine = GameManager.instance.data.infoWolverine.skill.immuneTime;
                    player.SkillReconnet(data.listPlayer[i].remainReloadSkin, skillImuneTimeWoverine);
                    break;
                default:
                    player.SkillReconnet(data.listPlayer[i].remainReloadSkin, 0);
                    break;
            }
        }
    }

    void StunReconnect(int reasonStun, float timeStun, PlayerBehavior player)
    {
        if (timeStun <= 0)
        {
            return;
        }
        Helper.ShowDebugColor(timeStun, "Thoi gian stun reconnect");
        Helper.ShowDebugColor((TYPE_STUN)reasonStun, "TypeStun reconnect");
        switch (reasonStun)
        {
            case (int)TYPE_STUN.FREEZE:
                player.FreezeInMap(player, timeStun);
                break;
            case (int)TYPE_STUN.LOKI:
                player.StunByLoki(player, true, timeStun);
                break;
            case (int)TYPE_STUN.WONDERWOMAN:
                player.StunByWonder(player, timeStun);
                break;
        }

    }

    void SkillReconnect(PVPCurrentDataInbound data)
    {
        dictTrapSkill.Clear();
        for (int i = 0; i < data.listTrap.Count; i++)
        {
            InfoTrapSkill infoTrap = new InfoTrapSkill();
            infoTrap.dir = data.listTrap[i].dir;
            infoTrap.idPlayer = data.listTrap[i].idOwnTrap;
            dictTrapSkill.Add(data.listTrap[i].idTrap, infoTrap);
        }
    }
}
