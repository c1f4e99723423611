/*
 * Hands out reusable game objects for bombs, effects, emotes and map items, taking them from
 * per-kind ObjectPooling pools and instantiating a prefab from the shared game data whenever a
 * pool's New returns null. Init must run first: it caches the game data and builds only the pools
 * that the current mode (PVP, PVE or campaign) needs, then the item pools. Two dictionaries turn
 * player ids and bomb-effect ids into slots of the bomb and bomb-effect pool arrays. The Spawn
 * methods only fetch or create objects; callers own them afterwards.
 */
using System.Collections.Generic;
using UnityEngine;

public class PoolController : MonoBehaviour
{
    public ObjectPooling<ElementSubHp> subHP;
    public ObjectPooling<GameObject> effectBrokeDefenceIce;
    public ObjectPooling<GameObject> iceBoss;
    public ObjectPooling<GameObject> effectStorm;
    public ObjectPooling<GameObject> attack;
    public ObjectPooling<GameObject> attackEnd;
    public ObjectPooling<GameObject> meteorite;
    public ObjectPooling<GameObject> meteoriteEnd;
    public ObjectPooling<BombPlayer> bombPlayerDefault;
    public ObjectPooling<BombEnemy> bombEnemyNormal;
    public ObjectPooling<BombEnemy> bombEnemyIce;
    public ObjectPooling<BombEnemy> bombEnemyLand;
    public ObjectPooling<BombEnemy> bombEnemyWater;
    public ObjectPooling<GameObject> itemSpeed;
    public ObjectPooling<GameObject> itemFreeze;
    public ObjectPooling<GameObject> itemUpRangeEplosion;
    public ObjectPooling<GameObject> itemUpNumberBomb;
    public ObjectPooling<GameObject> itemMagic;
    public ObjectPooling<GameObject> itemCoin;
    public ObjectPooling<GameObject> fxShield;
    public ObjectPooling<GameObject> fxStunWonderWoman;
    public ObjectPooling<GameObject> bombRocket;
    public ObjectPooling<GameObject> bombTimer;
    public ObjectPooling<GameObject> handPush;
    public ObjectPooling<GameObject>[] bombObjs;
    public ObjectPooling<GameObject>[] bombFxMidObjs;
    public ObjectPooling<GameObject>[] bombFxAuraObjs;
    /// <summary>
    /// Player id to slot in bombObjs; only InitPVP fills it, with one slot per player in list
    /// order.
    /// </summary>
    public Dictionary<int, int> hashBomb;
    /// <summary>
    /// Bomb-effect id to the shared slot of bombFxMidObjs and bombFxAuraObjs; each mode's init
    /// decides which effect ids get slots.
    /// </summary>
    public Dictionary<int, int> hashBombFx;
    public ObjectPooling<GameObject>[] FxItemInMap;
    public ObjectPooling<EmotionController>[] motion;
    public ObjectPooling<GameObject> motionDie;
    public ObjectPooling<GameObject> fxStun;
    public ObjectPooling<BombInvisible> bombInvisible;
    /// <summary>
    /// Set by Init and read by every prefab fallback, so no Spawn method may run before Init.
    /// </summary>
    DataCampaign dataInGame;

    public void Init()
    {
        dataInGame = MainManage.instance.dataInGame;
        // Pools left unbuilt by the chosen branch stay null; for example, only InitCampaign
        // creates the motion and iceBoss pools and only InitPVP creates bombRocket, so the
        // matching Spawn methods need that mode.
        if (GameManager.instance.type_Mode == TYPE_MODE.PVP)
        {
            InitPVP();
        }
        else if (GameManager.instance.type_Mode == TYPE_MODE.PVE)
        {
            InitPVE();
        }
        else
        {
            InitCampaign();
        }
        // Built after the mode branch, so every mode gets the stun pool and the six item pools;
        // the item pools are constructed with the argument 2.
        fxStun =new ObjectPooling<GameObject>();
        itemSpeed = new ObjectPooling<GameObject>(2);
        itemFreeze = new ObjectPooling<GameObject>(2);
        itemUpRangeEplosion = new ObjectPooling<GameObject>(2);
        itemUpNumberBomb = new ObjectPooling<GameObject>(2);
        itemMagic = new ObjectPooling<GameObject>(2);
        itemCoin = new ObjectPooling<GameObject>(2);
    }

    /// <summary>
    /// Puts two instances of each item prefab into its pool, parented under this object; the
    /// ListPrefabsItem order used here (0 speed, 1 bomb count, 2 range, 3 freeze, 4 magic, 5 coin)
    /// is the same order both SpawnItem overloads rely on.
    /// </summary>
    void Pool()
    {
        GameObject obj;

        for (int i = 0; i < 2; i++)
        {
            obj = Instantiate(dataInGame.ListPrefabsItem[0]); obj.transform.parent = transform  ;
            itemSpeed.Store(obj);

            obj = Instantiate(dataInGame.ListPrefabsItem[1]); obj.transform.parent = transform;
            itemUpNumberBomb.Store(obj);

            obj = Instantiate(dataInGame.ListPrefabsItem[2]); obj.transform.parent = transform;
            itemUpRangeEplosion.Store(obj);

            obj = Instantiate(dataInGame.ListPrefabsItem[3]); obj.transform.parent = transform  ;
            itemFreeze.Store(obj);

            obj = Instantiate(dataInGame.ListPrefabsItem[4]); obj.transform.parent = transform ;
            itemMagic.Store(obj);

            obj = Instantiate(dataInGame.ListPrefabsItem[5]); obj.transform.parent = transform;
            itemCoin.Store(obj);
        }

    }

    /// <summary>
    /// Takes a zero-based item type but records it one-based in the cell note, e.g. typeIndex 2
    /// stores idItem 3, which is the numbering the online overload takes as its typeItem.
    /// </summary>
    public void SpawnItem(Vector3 pos, int typeIndex)
    {
        MapControl mapController = MainManage.instance.mapController;
        int indexTmp = mapController.GetIndexCell(pos);
        mapController.listNoteMap[indexTmp].idItem = typeIndex + 1;
        GameObject item = null;
        switch (typeIndex)
        {
            //{ Speed, NumberBomb, RangeEplosion, FreeZen, Magic, Coin }
            case 0:
                item = itemSpeed.New();
                break;
            case 1:
                item = itemUpNumberBomb.New();
                break;
            case 2:
                // Spawning the range item during the tutorial advances the tutorial step before
                // the item appears.
                if (GameManager.instance.isSceneTutorial)
                {
                    TutorialController.instance.Step0Map2();
                }
                item = itemUpRangeEplosion.New();
                break;
            case 3:
                item = itemFreeze.New();
                break;
            case 4:
                item = itemMagic.New();
                break;
            case 5:
                item = itemCoin.New();
                break;
            default:
                break;
        }
        // An empty pool, or a typeIndex with no case, falls back to ListPrefabsItem[typeIndex],
        // the same zero-based index as the switch.
        if (item == null)
        {
            item = Instantiate(dataInGame.ListPrefabsItem[typeIndex]);
        }
        // Turning the object off first means the SetActive(true) below always counts as an
        // activation, so Unity's enable callbacks run after the move to the new position even if
        // the pooled object came back active.
        item.gameObject.SetActive(false);
        item.transform.parent = transform;
        item.transform.position = pos;
        item.SetActive(true);
        // The item is tracked twice: its transform in listObjItem and its ControlItem in the
        // per-cell array at the same cell index as the note.
        MainManage.instance.mapController.listObjItem.Add(item.transform);
        ControlItem controlItem = item.GetComponent<ControlItem>();
        MainManage.instance.mapController.listItemAppearMapPVE[indexTmp] = controlItem;
        // Freeze (3) and magic (4) mark the cell as holding a bad item; the other types leave the
        // flag untouched.
        switch (typeIndex)
        {
            //{ Speed, NumberBomb, RangeEplosion, FreeZen, Magic, Coin }
            case 3:
                MainManage.instance.mapController.listNoteMap[indexTmp].isItemBad = true;
                break;
            case 4:
                MainManage.instance.mapController.listNoteMap[indexTmp].isItemBad = true;
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// One-based counterpart of the method above (1 speed to 6 coin); it places the item at the
    /// cell's stored position and returns it, without writing any cell note or item list.
    /// </summary>
    public GameObject SpawnItem(int index, int typeItem, MapOnlineController mapController)
    {
        GameObject item = null;
        switch (typeItem)
        {
            //{ Speed, NumberBomb, RangeEplosion, FreeZen, Magic, Coin }
            case 1:
                item = itemSpeed.New();
                break;
            case 2:
                item = itemUpNumberBomb.New();
                break;
            case 3:
                item = itemUpRangeEplosion.New();
                break;
            case 4:
                item = itemFreeze.New();
                break;
            case 5:
                item = itemMagic.New();
                break;
            case 6:
                item = itemCoin.New();
                break;
            default:
                break;
        }

        if (item == null)
        {
            // The minus one maps back to the zero-based prefab list, e.g. typeItem 4 (freeze)
            // instantiates ListPrefabsItem[3].
            item = Instantiate(dataInGame.ListPrefabsItem[typeItem - 1]);
        }
        item.gameObject.SetActive(false);
        item.transform.parent = transform;
        item.transform.position = mapController.listPositionCell[index];
        item.SetActive(true);
        return item;
    }

    /// <summary>
    /// The caller's effect prefab is used only when the pool is empty; unlike the item spawns, the
    /// object is not switched off before it is moved.
    /// </summary>
    public void SpawnEffectBrokeDefenceIce(GameObject effect, Vector3 pos)
    {
        GameObject item = null;
        item = effectBrokeDefenceIce.New();

        if (item == null)
        {
            item = Instantiate(effect);
        }

        item.transform.parent = transform;
        item.transform.position = pos;
        item.SetActive(true);
    }

    /// <summary>
    /// idMotion indexes both the motion pool array and listMotion; the result is re-parented but
    /// keeps its current position and active state.
    /// </summary>
    public EmotionController SpawnMotion(int idMotion, Transform parent)
    {
        EmotionController motionController = null;
        motionController = motion[idMotion].New();
        if(motionController == null)
        {
            GameObject obj = Instantiate(dataInGame.listMotion[idMotion]);
            motionController = obj.GetComponent<EmotionController>();
        }
        motionController.transform.parent = parent;
        return motionController;
    }

    /// <summary>
    /// The prefab argument matters only when the pool is empty; the object is returned without
    /// parent, position or activation changes.
    /// </summary>
    public GameObject SpawnMotionDie(GameObject prefab)
    {
        GameObject motionDieObj = null;
        motionDieObj = motionDie.New();
        if (motionDieObj == null)
        {
            motionDieObj = Instantiate(prefab);
        }
        return motionDieObj;
    }

    public GameObject SpawnFxStun()
    {
        GameObject fxStunObj = null;
        fxStunObj = fxStun.New();
        if (fxStunObj == null)
        {
            fxStunObj = Instantiate(dataInGame.LoadEffectUseItem(Typeitem.Stun02));
           
        }
        // Both pooled and new stun effects have their HideObjPool component disabled before the
        // caller gets them.
        fxStunObj.GetComponent<HideObjPool>().enabled = false;
        return fxStunObj;
    }

    public GameObject SpawnFxShield()
    {
        GameObject shield = null;
        shield = fxShield.New();
        if (shield == null)
        {
            shield = Instantiate(MainManage.instance.dataInGame.LoadEffectUseItemShop(Config.FX_SHIELD));
        }
        return shield;
    }

    /// <summary>
    /// One pool per slot; InitPVP passes the player count, so every value in hashBomb is a valid
    /// index.
    /// </summary>
    public void InitPoolBombStyle(int size)
    {
        bombObjs = new ObjectPooling<GameObject>[size];
        for (int i = 0; i < size; i++)
        {
            bombObjs[i] = new ObjectPooling<GameObject>();
        }
    }

    /// <summary>
    /// Mid and aura arrays get the same size because one hashBombFx value indexes both.
    /// </summary>
    public void InitPoolBombFX(int size)
    {
        bombFxMidObjs = new ObjectPooling<GameObject>[size];
        bombFxAuraObjs = new ObjectPooling<GameObject>[size];
        for (int i = 0; i < size; i++)
        {
            bombFxMidObjs[i] = new ObjectPooling<GameObject>();
            bombFxAuraObjs[i] = new ObjectPooling<GameObject>();
        }
    }

    public GameObject SpawnFxStunWonderwoman(Transform parentTransform)
    {
        GameObject fxStunWonderwomanObj = null;
        fxStunWonderwomanObj = fxStunWonderWoman.New();
        if (fxStunWonderwomanObj == null)
        {
            fxStunWonderwomanObj = Instantiate(MainManage.instance.dataInGame.fxStunWonderWoman);
        }
        // Attaching it and zeroing the local position puts the effect at the parent's origin, and
        // it then follows the parent.
        fxStunWonderwomanObj.transform.parent = parentTransform;
        fxStunWonderwomanObj.transform.localPosition = Vector3.zero;
        return fxStunWonderwomanObj;
    }

    /// <summary>
    /// Builds the PVP pools from the online player list; for example, two players with ids 7 and 3
    /// and effect ids 5 and 5 give hashBomb {7:0, 3:1} with two bomb pools and hashBombFx {5:0}
    /// with one effect pool.
    /// </summary>
    public void InitPVP()
    {
        bombInvisible = new ObjectPooling<BombInvisible>();
        bombRocket = new ObjectPooling<GameObject>();
        bombTimer = new ObjectPooling<GameObject>();
        handPush = new ObjectPooling<GameObject>();
        fxShield = new ObjectPooling<GameObject>();
        fxStunWonderWoman = new ObjectPooling<GameObject>();
        List<InfoPVP> listInfoPvp = MainManage.instance.onlineSceneManage.listInfoPlayerPVP;
        int Length = listInfoPvp.Count;
        hashBomb = new Dictionary<int, int>();
        hashBombFx = new Dictionary<int, int>();
        int i = 0;
        for (int j = 0; j < Length; j++)
        {
            int temp = j;
            // Dictionary.Add throws on a repeated key, so every idPlayer in the list must be
            // unique.
            hashBomb.Add(listInfoPvp[j].idPlayer, temp);
        }
        InitPoolBombStyle(Length);
        i = 0;
        for (int j = 0; j < Length; j++)
        {
            // Players sharing an effect id share one slot, so i counts distinct effect ids and
            // becomes the effect pool count.
            if (hashBombFx.ContainsKey(listInfoPvp[j].bombfxID))
            {
                continue;
            }
            hashBombFx.Add(listInfoPvp[j].bombfxID, i);
            i++;
        }
        InitPoolBombFX(i);
        InitItemInMapPVP();
    }

    /// <summary>
    /// Always six pools, one per index of listPrefabItemInMap used in SpawnFxItemInMap; despite the
    /// name, campaign and PVE setup call it too.
    /// </summary>
    public void InitItemInMapPVP()
    {
        int length = 6;
        FxItemInMap = new ObjectPooling<GameObject>[length];
        for (int i = 0; i < length; i++)
        {
            FxItemInMap[i] = new ObjectPooling<GameObject>();
        }
    }

    public GameObject SpawnBombRocket()
    {
        GameObject bombRocketObj = bombRocket.New();
        if (bombRocketObj == null)
        {
            // Falls back to the shop effect prefab stored under the rocket-bomb key; the timer and
            // push spawns below do the same with their own keys.
            bombRocketObj = Instantiate(dataInGame.LoadEffectUseItemShop(Config.FX_ROCKET_BOMB));
        }
        return bombRocketObj;
    }

    public GameObject SpawnBombTimer()
    {
        GameObject bombTimerObj = bombTimer.New();
        if (bombTimerObj == null)
        {
            bombTimerObj = Instantiate(dataInGame.LoadEffectUseItemShop(Config.FX_TIME_BOMB));
        }
        return bombTimerObj;
    }

    public GameObject SpawnHandPush()
    {
        GameObject handPushObj = handPush.New();
        if (handPushObj == null)
        {
            handPushObj = Instantiate(dataInGame.LoadEffectUseItemShop(Config.FX_PUSH_BOMB));
        }
        return handPushObj;
    }

    /// <summary>
    /// The pool slot comes from the player's id, not from idBomb: the player's id must be a key in
    /// hashBomb, which only InitPVP fills, or the indexer throws KeyNotFoundException.
    /// </summary>
    public GameObject SpawnBombObj(int idBomb, PlayerBehavior player)
    {
        int idIndex = hashBomb[player.publicController.idPlayer];
        GameObject bomb = bombObjs[idIndex].New();
        if (bomb == null)
        {
            // Bomb id 0 means the player's own default prefab; any other id is converted by Config
            // before indexing the bomb prefab list.
            if (idBomb == 0)
            {
                bomb = Instantiate(player.publicController.prefabsBombDefault);
            }
            else { bomb = Instantiate(dataInGame.listPrefabBombPlayerObj[Config.ConvertIdBombPlayerToIdModel(idBomb)]); }
        }
        return bomb;
    }

    public GameObject SpawnFxMIdObj(int idBombFx)
    {
        // idBombFx must be a key that the mode's init put into hashBombFx; the prefab index is a
        // separate conversion of the same id.
        int idIndex = hashBombFx[idBombFx];
        GameObject fxMidObj = bombFxMidObjs[idIndex].New();
        if (fxMidObj == null)
        {
            fxMidObj = Instantiate(dataInGame.listPrefabEffectBombMid[Config.ConvertIdFXBombPlayerToIdFX(idBombFx)]);
        }
        return fxMidObj;
    }

    public GameObject SpawnFxAuraObj(int idBombFx)
    {
        // Same slot lookup as the mid effect, so the mid and aura effects of one bomb effect come
        // from matching pools.
        int idIndex = hashBombFx[idBombFx];
        GameObject fxAuraObj = bombFxAuraObjs[idIndex].New();
        if (fxAuraObj == null)
        {
            fxAuraObj = Instantiate(dataInGame.listPrefabEffectBombAura[Config.ConvertIdFXBombPlayerToIdFX(idBombFx)]);
        }
        return fxAuraObj;
    }

    public GameObject SpawnFxItemInMap(int indexTypeFx)
    {
        GameObject objFx = FxItemInMap[indexTypeFx].New();
        if (objFx == null)
        {
            objFx = Instantiate(dataInGame.listPrefabItemInMap[indexTypeFx]);
        }
        return objFx;
    }

    public BombInvisible SpawnBombInvisible()
    {
        // Only a newly instantiated invisible bomb has Init called; a pooled one is returned as it
        // is.
        BombInvisible bombInvisibleCache = bombInvisible.New();
        if(bombInvisibleCache == null)
        {
            GameObject bombInvisibleObj = Instantiate(dataInGame.bombInvisible);
            bombInvisibleCache = bombInvisibleObj.GetComponent<BombInvisible>();
            bombInvisibleCache.Init();
        }
        return bombInvisibleCache;
    }

    /// <summary>
    /// Effect slot 0 is reserved for effect id 0 and the owned hero effect takes slot 1, giving one
    /// or two effect pools.
    /// </summary>
    public void InitCampaign()
    {
        int Length = 1;
        hashBombFx = new Dictionary<int, int>();
        hashBombFx.Add(0, 0);
        if(GameManager.instance.data.profile.CheckContainItem(GameManager.instance.idFXbombHero) == true)
        {
            hashBombFx.Add(GameManager.instance.idFXbombHero, Length);
            Length++;
        }
        InitPoolBombFX(Length);
        InitItemInMapPVP();
        effectBrokeDefenceIce = new ObjectPooling<GameObject>();
        iceBoss = new ObjectPooling<GameObject>();
        effectStorm = new ObjectPooling<GameObject>();
        attack = new ObjectPooling<GameObject>();
        attackEnd = new ObjectPooling<GameObject>();
        meteorite = new ObjectPooling<GameObject>();
        meteoriteEnd = new ObjectPooling<GameObject>();
        bombPlayerDefault = new ObjectPooling<BombPlayer>();
        bombEnemyNormal = new ObjectPooling<BombEnemy>();
        bombEnemyIce = new ObjectPooling<BombEnemy>();
        bombEnemyLand = new ObjectPooling<BombEnemy>();
        bombEnemyWater = new ObjectPooling<BombEnemy>();
        motion = new ObjectPooling<EmotionController>[(int)Emotion.NumberMotion];
        for (int i = 0; i < (int)Emotion.NumberMotion; i++)
        {
            motion[i] = new ObjectPooling<EmotionController>();
        }
        motionDie= new ObjectPooling<GameObject>();
        // One Die emote is created up front and stored in its pool, so the first die emote needs
        // no instantiation.
        GameObject motionCache = Instantiate(dataInGame.listMotion[(int)Emotion.Die]);
        motion[(int)Emotion.Die].Store(motionCache.GetComponent<EmotionController>());
        // Two death objects are created, parented here and stored switched off, ready for
        // SpawnMotionDie.
        for (int i = 0; i < 2; i++)
        {
            motionCache = Instantiate(dataInGame.objMotionDie);
            motionCache.transform.parent = transform;
            motionDie.Store(motionCache);
            motionCache.SetActive(false);
        }
    }

    public void InitPVE()
    {
        // Slots run 0 for the default effect, then the owned hero effect, then the first player's
        // effect when it is not 0 and has no slot yet. This gives one to three effect pools.
        int Length = 1;
        hashBombFx = new Dictionary<int, int>();
        hashBombFx.Add(0, 0);
        fxShield = new ObjectPooling<GameObject>();
        InitItemInMapPVP();
        if (GameManager.instance.data.profile.CheckContainItem(GameManager.instance.idFXbombHero) == true)
        {
            hashBombFx.Add(GameManager.instance.idFXbombHero, Length);
            Length++;
        }
        if (GameManager.instance.infoPVE.listPlayer[0].bombfxID != 0 && !hashBombFx.ContainsKey(GameManager.instance.infoPVE.listPlayer[0].bombfxID))
        {
            hashBombFx.Add(GameManager.instance.infoPVE.listPlayer[0].bombfxID, Length);
            Length++;
        }
        InitPoolBombFX(Length);
        // PVE keeps a single bomb pool in slot 0 of bombObjs.
        bombObjs = new ObjectPooling<GameObject>[1];
        bombObjs[0] = new ObjectPooling<GameObject>();
        bombPlayerDefault = new ObjectPooling<BombPlayer>();
    }
}
