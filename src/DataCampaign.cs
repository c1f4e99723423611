/*
 * Central store of prefabs, sprites and effect assets for a match. Init fills most prefab arrays
 * from Resources folders in one pass and replaces anything they held before. The Load methods
 * instead fetch single prefabs by id or path each time they are called, and only the storm effect
 * is cached. Icons, alerts, motions and a few single objects are not assigned in this class, so
 * they hold whatever was set outside it, such as in the inspector. The sprite getters and alert
 * toggles index straight into those arrays, while flag and avatar sprites come from
 * GameManager.instance.data.
 */
using UnityEngine;

public class DataCampaign : MonoBehaviour {
  //-------------------------------------------------------------------------- prefabs
  public GameObject[] listPrefabBombPlayerObj;
  /// <summary>
  /// Typed bomb prefabs; LoadPrefabsPlayer fills only the GameObject array above, so Init never
  /// sets this one.
  /// </summary>
  public BombPlayer[] listPrefabBombPlayer;

  public GameObject[] listPrefabEffectBombAura;
  public GameObject[] listPrefabEffectBombMid; 

  public GameObject[] listPrefabEffect;

  public GameObject[] ListPrefabsItem;
  public GameObject[] listPrefabMonster;

  public GameObject[] listPrefabDragon;

  public GameObject[] listPrefabFeature;

  public GameObject[] listPrefabMiniBoss;
  public GameObject[] listPrefabBoss;

  public BombEnemy[] listPrefabBombEnemy;

  public GameObject[] listMotion;

  public GameObject objMotionDie;

  /// <summary>
  /// Indexed by the hero type cast to int or by the client hero id from Config, so entry order must
  /// follow those ids.
  /// </summary>
  public Sprite[] listIconHeroPVE;

  /// <summary>
  /// OpenAlert activates one entry by index, and CloseAlert expects at least three entries.
  /// </summary>
  public GameObject[] alertBoss;

  public GameObject fxStunWonderWoman;

  /// <summary>
  /// Filled by LoadingPrefabItemInMap with six entries, index i holding the same asset
  /// LoadEffectUseItem(i) returns.
  /// </summary>
  public GameObject[] listPrefabItemInMap;

  public GameObject bombInvisible;
  //--------------------------------------------------------------------------Init
  public void Init() {
    // Shared prefab arrays load first in every mode; only PVP gets an extra step, and other modes
    // fall through the switch.
    LoadPrefabsPlayer();

    switch(GameManager.instance.type_Mode) {
      case TYPE_MODE.PVP:
        InitPVP();
        break;
    }
  }

  //--------------------------------------------------------------------------load prefabs
  private void LoadPrefabsPlayer() {
    //-------------------------------------------------------------------------- bombs
    listPrefabBombPlayerObj = Resources.LoadAll<GameObject>("Prefabs/Bombs/BombPlayer");
    listPrefabEffectBombAura = Resources.LoadAll<GameObject>("Prefabs/FXBomb/BombAura");
    listPrefabEffectBombMid = Resources.LoadAll<GameObject>("Prefabs/FXBomb/BombMid");

    //-------------------------------------------------------------------------- effects
    listPrefabEffect = Resources.LoadAll<GameObject>("Prefabs/FX");

    //-------------------------------------------------------------------------- item
    ListPrefabsItem = Resources.LoadAll<GameObject>("Prefabs/ItemIngame");

    //-------------------------------------------------------------------------- enemy
    listPrefabMonster = Resources.LoadAll<GameObject>("Prefabs/Enemy/Monster");
    listPrefabDragon = Resources.LoadAll<GameObject>("Prefabs/Enemy/Dragon");
    listPrefabFeature = Resources.LoadAll<GameObject>("Prefabs/Enemy/Feature");
    listPrefabMiniBoss = Resources.LoadAll<GameObject>("Prefabs/Enemy/MimiBoss");
    listPrefabBoss = Resources.LoadAll<GameObject>("Prefabs/Enemy/Boss");
    // Loaded as BombEnemy components, so only prefabs in that folder carrying the component end up
    // here.
    listPrefabBombEnemy = Resources.LoadAll<BombEnemy>("Prefabs/Bombs/BombEnemy");

    //-------------------------------------------------------------------------- item in map
    LoadingPrefabItemInMap();
  }

  //--------------------------------------------------------------------------effect item
  public GameObject LoadEffectUseItem(int id) {
    // The prefab name is the decimal id, e.g. id 3 loads Prefabs/FXUseItemIngame/3; Resources.Load
    // returns null when nothing matches, and nothing is cached.
    return Resources.Load<GameObject>("Prefabs/FXUseItemIngame/" + id.ToString());
  }

  //--------------------------------------------------------------------------effect item shop
  public GameObject LoadEffectUseItemShop(string path) {
    // path is appended as given, so it can name a subfolder below FXUseItemShop.
    return Resources.Load<GameObject>("Prefabs/FXUseItemShop/" + path);
  }

  //--------------------------------------------------------------------------ice
  public GameObject LoadFXIce() {
    return Resources.Load<GameObject>("Prefabs/FXIce/Ice");
  }

  //--------------------------------------------------------------------------break ice
  public GameObject LoadFXBreakIce() {
    return Resources.Load<GameObject>("Prefabs/FXIce/BreakIce");
  }

  //--------------------------------------------------------------------------storm
  private GameObject storm;
  public GameObject LoadStorm() {
    // Loads on the first call and returns the cached prefab afterwards; if the load yields null,
    // the next call tries again.
    if(storm == null) {
      storm = Resources.Load<GameObject>("Prefabs/FXStorm/Storm");
    }
    return storm;
  }

  //--------------------------------------------------------------------------alert
  public void OpenAlert(int id) {
    // id indexes alertBoss directly and must lie within it; other alerts keep their current state.
    alertBoss[id].SetActive(true);
  }

  public void CloseAlert() {
    // Hides entries 0 to 2 only; any alert past index 2 stays as it is.
    for(int i = 0 ; i < 3 ; i ++) {
      alertBoss[i].SetActive(false);
    }
  }

  //--------------------------------------------------------------------------players1
  public GameObject LoadPlayerDefault(int id) {
    // Each hero loader below reads a prefab named by id from that hero's numbered folder, e.g. id
    // 2 here loads Prefabs/Player/00 Default/2.
    return Resources.Load<GameObject>("Prefabs/Player/00 Default/" + id.ToString());
  }

  public GameObject LoadPlayerCaptain(int id) {
    return Resources.Load<GameObject>("Prefabs/Player/01 Captain/" + id.ToString());
  }

  public GameObject LoadPlayerIronMan(int id) {
    return Resources.Load<GameObject>("Prefabs/Player/02 IronMan/" + id.ToString());
  }

  public GameObject LoadPlayerHulk(int id) {
    return Resources.Load<GameObject>("Prefabs/Player/03 Hulk/" + id.ToString());
  }

  public GameObject LoadPlayerWolverin(int id) {
    return Resources.Load<GameObject>("Prefabs/Player/04 Wolverin/" + id.ToString());
  }

  public GameObject LoadPlayerHulkHummanTouch(int id) {
    return Resources.Load<GameObject>("Prefabs/Player/05 HumanTouch/" + id.ToString());
  }

  public GameObject LoadPlayerWonderWoman(int id) {
    return Resources.Load<GameObject>("Prefabs/Player/06 WonderWoman/" + id.ToString());
  }

  public GameObject LoadPlayerSpiderMan(int id) {
    return Resources.Load<GameObject>("Prefabs/Player/07 SpiderMan/" + id.ToString());
  }

  public GameObject LoadPlayerLoki(int id) {
    return Resources.Load<GameObject>("Prefabs/Player/08 Loki/" + id.ToString());
  }

  public GameObject LoadPlayerHawkeyes(int id) {
    return Resources.Load<GameObject>("Prefabs/Player/09 Hawkeye/" + id.ToString());
  }

  public GameObject LoadPlayerTutorials(int id) {
    // Tutorial prefabs sit in their own folder with no numbered prefix.
    return Resources.Load<GameObject>("Prefabs/PlayerTutorials/" + id.ToString());
  }

  //--------------------------------------------------------------------------Players2
  public GameObject LoadPlayerDefaultComplete(int id) {
    return null;
  }

  public GameObject LoadPlayerHulkComplete(int id) {
    return null;
  }

  public GameObject LoadPlayerHulkHummanTouchComplete(int id) {
    return null;
  }

  public GameObject LoadPlayerIronManComplete(int id) {
    return null;
  }

  public GameObject LoadPlayerWolverinComplete(int id) {
    return null;
  }

  public GameObject LoadPlayerCaptainComplete(int id) {
    return null;
  }

  //--------------------------------------------------------------------------Map
  public GameObject LoadMap(int idMap) {
    // The map prefab is named by its id, e.g. idMap 4 loads Prefabs/Map/4, or null if absent.
    return Resources.Load<GameObject>("Prefabs/Map/" + idMap.ToString());
  }

  //--------------------------------------------------------------------------flag and avatar
  public Sprite GetSpriteFlag(int idFlag) {
    // Flag ids start at 1: idFlag 1 reads listFlag[0], and 0 or a value past the list length is
    // out of range.
    return GameManager.instance.data.listFlag[idFlag - 1];
  }

  public Sprite GetSpriteAvatar(int idAvatar) {
    // Avatar ids are 1-based the same way, so idAvatar 1 maps to index 0.
    return GameManager.instance.data.listAvatarPlayer[idAvatar - 1];
  }

  //--------------------------------------------------------------------------icon player------------------------
  public Sprite GetSpriteHero() {
    // The hero type enum value is the index, e.g. the member with value 2 selects the third icon.
    return listIconHeroPVE[(int)GameManager.instance.typePlayer];
  }

  public Sprite GetSpriteHeroPVE(InfoPVE playerPVE) {
    // The server hero id is converted to the client index first, so server and client numbering
    // may differ.
    return listIconHeroPVE[Config.ConvertIdHeroServerToClient(playerPVE.heroID)];
  }

  //--------------------------------------------------------------------------InitPVP
  private void InitPVP() {

  }

  //--------------------------------------------------------------------------loading prefab Item
  private void LoadingPrefabItemInMap() {
    // The count is fixed at six: ids 0 to 5 are loaded, and any id without an asset is stored as
    // null.
    int maxItem = 6;
    listPrefabItemInMap = new GameObject[maxItem];
    for(int i = 0 ; i < maxItem ; i ++) {
      listPrefabItemInMap[i] = Resources.Load<GameObject>("Prefabs/FXUseItemIngame/" + i.ToString());
    }
  }
}
