/*
 * Holds profile settings as keyed PlayerPrefsHelper entries: integer version counters for data
 * bundles, the chosen player and control ids, per-hero loadout slots and string blobs of game
 * data. The constructor creates every fixed-key entry and sizes the per-hero arrays from
 * ShopConfig.listIdCardHero, but leaves their elements null. Init then fills those elements with
 * keys built from the current profile name, so it has to run after that name is set and before
 * anything reads a per-hero slot. The two private reset methods write 0 into groups of entries.
 */
using ALLATRO.Sdk;

public class UserProfile {
  /// <summary>
  /// Version counters all start from a default of 0, and ResetVersionData writes 0 back into all
  /// eleven of them.
  /// </summary>
  public PlayerPrefsHelper.IntProfileData bundleVersionHero;
  public PlayerPrefsHelper.IntProfileData bundleVersionEnemy;
  public PlayerPrefsHelper.IntProfileData bundleVersionShop;

  public PlayerPrefsHelper.IntProfileData bundleLevelData;
  public PlayerPrefsHelper.IntProfileData bundleItemData;
  public PlayerPrefsHelper.IntProfileData bundleSpinData;
  public PlayerPrefsHelper.IntProfileData bundleAchievementData;
  public PlayerPrefsHelper.IntProfileData bundleDailyGiftData;
  public PlayerPrefsHelper.IntProfileData versionFreeChestData;
  public PlayerPrefsHelper.IntProfileData versionWinChestData;
  public PlayerPrefsHelper.IntProfileData versionCampaignData;

  public PlayerPrefsHelper.IntProfileData idPlayer;
  public PlayerPrefsHelper.IntProfileData idControl;

  /// <summary>
  /// One entry per hero index, all null until Init runs; index i matches the i built into that
  /// entry's key.
  /// </summary>
  public PlayerPrefsHelper.IntProfileData[] idSkinHero;
  public PlayerPrefsHelper.IntProfileData[] idBombFx;
  public PlayerPrefsHelper.IntProfileData[] idBombStyle;
  public PlayerPrefsHelper.IntProfileData[] idItem1;
  public PlayerPrefsHelper.IntProfileData[] idItem2;
  public PlayerPrefsHelper.IntProfileData[] idItem3;
  public PlayerPrefsHelper.IntProfileData[] idPowerupCard1;
  public PlayerPrefsHelper.IntProfileData[] idPowerupCard2;
  public PlayerPrefsHelper.IntProfileData[] idPowerupCard3;

  public PlayerPrefsHelper.StringProfileData dataEnemy;
  public PlayerPrefsHelper.StringProfileData dataShop;
  public PlayerPrefsHelper.StringProfileData dataHero;
  public PlayerPrefsHelper.StringProfileData dataLevelData;
  public PlayerPrefsHelper.StringProfileData dataItemData;
  public PlayerPrefsHelper.StringProfileData dataDailyGift;
  public PlayerPrefsHelper.StringProfileData dataEnergy;
  public PlayerPrefsHelper.StringProfileData dataAchievement;
  public PlayerPrefsHelper.StringProfileData dataSpinData;
  public PlayerPrefsHelper.StringProfileData dataFreeChestData;
  public PlayerPrefsHelper.StringProfileData dataWinChestData;
  public PlayerPrefsHelper.StringProfileData dataCampaignData;

  /// <summary>
  /// Hero count captured once in the constructor; later changes to ShopConfig.listIdCardHero do not
  /// resize the arrays.
  /// </summary>
  private int numHero;
  //--------------------------------------------------------------------------UserProfile
  public UserProfile() {
    // ShopConfig.listIdCardHero must already be populated, since its count fixes the size of all
    // nine per-hero arrays.
    numHero = ShopConfig.listIdCardHero.Count;

    bundleVersionHero = new PlayerPrefsHelper.IntProfileData("version_hero", 0);
    bundleVersionEnemy = new PlayerPrefsHelper.IntProfileData("version_enemy", 0);
    bundleVersionShop = new PlayerPrefsHelper.IntProfileData("version_shop", 0);

    bundleLevelData = new PlayerPrefsHelper.IntProfileData("bundleLevelData", 0);
    bundleItemData = new PlayerPrefsHelper.IntProfileData("bundleItemData", 0);
    bundleSpinData = new PlayerPrefsHelper.IntProfileData("bundleSpinData", 0);
    bundleAchievementData = new PlayerPrefsHelper.IntProfileData("bundleAchievementData", 0);
    bundleDailyGiftData = new PlayerPrefsHelper.IntProfileData("bundleDailyGiftData", 0);
    versionFreeChestData = new PlayerPrefsHelper.IntProfileData("versionFreeChestData", 0);
    versionWinChestData = new PlayerPrefsHelper.IntProfileData("versionWinChestData", 0);
    versionCampaignData = new PlayerPrefsHelper.IntProfileData("versionCampaignData", 0);

    // The key for idControl is control, not the field name.
    idControl = new PlayerPrefsHelper.IntProfileData("control", 0);
    idPlayer = new PlayerPrefsHelper.IntProfileData("idPlayer", 0);

    // Only the arrays are allocated here; their elements stay null until Init, so ResetItem or any
    // read before Init meets a null element.
    idSkinHero = new PlayerPrefsHelper.IntProfileData[numHero];
    idBombFx = new PlayerPrefsHelper.IntProfileData[numHero];
    idBombStyle = new PlayerPrefsHelper.IntProfileData[numHero];
    idItem1 = new PlayerPrefsHelper.IntProfileData[numHero];
    idItem2 = new PlayerPrefsHelper.IntProfileData[numHero];
    idItem3 = new PlayerPrefsHelper.IntProfileData[numHero];
    idPowerupCard1 = new PlayerPrefsHelper.IntProfileData[numHero];
    idPowerupCard2 = new PlayerPrefsHelper.IntProfileData[numHero];
    idPowerupCard3 = new PlayerPrefsHelper.IntProfileData[numHero];

    // Enemy, Shop and Hero use short keys, while the other string entries reuse their field names.
    dataEnemy = new PlayerPrefsHelper.StringProfileData("Enemy", string.Empty);
    dataShop = new PlayerPrefsHelper.StringProfileData("Shop", string.Empty);
    dataHero = new PlayerPrefsHelper.StringProfileData("Hero", string.Empty);
    dataLevelData = new PlayerPrefsHelper.StringProfileData("dataLevelData", string.Empty);
    dataItemData = new PlayerPrefsHelper.StringProfileData("dataItemData", string.Empty);
    dataDailyGift = new PlayerPrefsHelper.StringProfileData("dataDailyGift", string.Empty);
    // Stored under the key dataCampaign, while dataCampaignData uses the separate key
    // dataCampaignData, so the two do not share a value.
    dataEnergy = new PlayerPrefsHelper.StringProfileData("dataCampaign", string.Empty);
    dataAchievement = new PlayerPrefsHelper.StringProfileData("dataAchievement", string.Empty);
    dataSpinData = new PlayerPrefsHelper.StringProfileData("dataSpinData", string.Empty);
    dataFreeChestData = new PlayerPrefsHelper.StringProfileData("dataFreeChestData", string.Empty);
    dataWinChestData = new PlayerPrefsHelper.StringProfileData("dataWinChestData", string.Empty);
    dataCampaignData = new PlayerPrefsHelper.StringProfileData("dataCampaignData", string.Empty);
  }

  //--------------------------------------------------------------------------init
  public void Init() {
    // Builds each hero's key as profile name, then index, then suffix, e.g. name abc and i 2 give
    // abc2skin, with -1 as the default. The eight loops below repeat this with their own suffix,
    // so each profile name gets its own loadout slots.
    for(int i = 0 ; i < numHero ; i ++) {
      // The name is read again on each pass, so calling Init again after the name changes rebinds
      // every slot to keys for the new name.
      var name = GameManager.instance.data.profile.name;
      var str = new System.Text.StringBuilder();
      str.Append(name);
      str.Append(i);
      str.Append("skin");
      idSkinHero[i] = new PlayerPrefsHelper.IntProfileData(str.ToString(), -1);
    }
    for(int i = 0 ; i < numHero ; i ++) {
      var name = GameManager.instance.data.profile.name;
      var str = new System.Text.StringBuilder();
      str.Append(name);
      str.Append(i);
      str.Append("bombFX");
      idBombFx[i] = new PlayerPrefsHelper.IntProfileData(str.ToString(), -1);
    }
    for(int i = 0 ; i < numHero ; i ++) {
      var name = GameManager.instance.data.profile.name;
      var str = new System.Text.StringBuilder();
      str.Append(name);
      str.Append(i);
      str.Append("bombStyle");
      idBombStyle[i] = new PlayerPrefsHelper.IntProfileData(str.ToString(), -1);
    }
    for(int i = 0 ; i < numHero ; i ++) {
      var name = GameManager.instance.data.profile.name;
      var str = new System.Text.StringBuilder();
      str.Append(name);
      str.Append(i);
      str.Append("item1");
      idItem1[i] = new PlayerPrefsHelper.IntProfileData(str.ToString(), -1);
    }
    for(int i = 0 ; i < numHero ; i ++) {
      var name = GameManager.instance.data.profile.name;
      var str = new System.Text.StringBuilder();
      str.Append(name);
      str.Append(i);
      str.Append("item2");
      idItem2[i] = new PlayerPrefsHelper.IntProfileData(str.ToString(), -1);
    }
    for(int i = 0 ; i < numHero ; i ++) {
      var name = GameManager.instance.data.profile.name;
      var str = new System.Text.StringBuilder();
      str.Append(name);
      str.Append(i);
      str.Append("item3");
      idItem3[i] = new PlayerPrefsHelper.IntProfileData(str.ToString(), -1);
    }
    for(int i = 0 ; i < numHero ; i ++) {
      var name = GameManager.instance.data.profile.name;
      var str = new System.Text.StringBuilder();
      str.Append(name);
      str.Append(i);
      // The suffixes are lowercase powerupcard1 to powerupcard3, giving keys such as
      // abc0powerupcard1 for hero 0.
      str.Append("powerupcard1");
      idPowerupCard1[i] = new PlayerPrefsHelper.IntProfileData(str.ToString(), -1);
    }
    for(int i = 0 ; i < numHero ; i ++) {
      var name = GameManager.instance.data.profile.name;
      var str = new System.Text.StringBuilder();
      str.Append(name);
      str.Append(i);
      str.Append("powerupcard2");
      idPowerupCard2[i] = new PlayerPrefsHelper.IntProfileData(str.ToString(), -1);
    }
    for(int i = 0 ; i < numHero ; i ++) {
      var name = GameManager.instance.data.profile.name;
      var str = new System.Text.StringBuilder();
      str.Append(name);
      str.Append(i);
      str.Append("powerupcard3");
      idPowerupCard3[i] = new PlayerPrefsHelper.IntProfileData(str.ToString(), -1);
    }
  }

  //--------------------------------------------------------------------------item
  private void ResetItem() {
    // Sets the item and power-up card slots of every hero to 0, unlike Init's default of -1. Skin,
    // bomb effect and bomb style slots are left unchanged, and Init must have run first.
    for(int i = 0 ; i < numHero ; i ++) {
      idItem1[i].Set(0);
      idItem2[i].Set(0);
      idItem3[i].Set(0);
      idPowerupCard1[i].Set(0);
      idPowerupCard2[i].Set(0);
      idPowerupCard3[i].Set(0);
    }
  }

  //--------------------------------------------------------------------------version data
  private void ResetVersionData() {
    // Returns every bundle and data version counter to 0, the same value the constructor uses as
    // each entry's default.
    bundleVersionHero.Set(0);
    bundleVersionEnemy.Set(0);
    bundleVersionShop.Set(0);
    bundleLevelData.Set(0);
    bundleItemData.Set(0);
    bundleSpinData.Set(0);
    bundleAchievementData.Set(0);
    bundleDailyGiftData.Set(0);
    versionFreeChestData.Set(0);
    versionWinChestData.Set(0);
    versionCampaignData.Set(0);
  }

}
