/*
 * Builds and holds the player's inventory view. It keeps slot lists for hero cards, power-up
 * cards, items, skins, bombs, bomb effects and chests, and pairs each list with a dictionary from
 * shop id to slot position. LoadingDataInventory runs the setup in a fixed order: it sizes the
 * card arrays, builds the id maps and empty slots from ShopConfig, copies owned quantities from
 * the profile's item list, then fills prices, text and upgrade data from the shop controller's
 * DataShop. Later calls such as UpdateHeroCard and UpdateCardByReward find a slot through the same
 * maps and add to its quantity, and the count methods scan the slots for upgradable or new cards.
 * Player stats are not stored here; the properties and the update methods pass straight through to
 * GameManager.instance.data.profile.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Every id lookup through the maps below throws KeyNotFoundException when the id is missing, so
/// the ids in ShopConfig, in the profile's item list and in DataShop must agree.
/// </summary>
public class DataInventory : MonoBehaviour
{
    [Header("DATA HERO")]
    [Space(10)]
    public Dictionary<int, int> hashMapTypeHero = new Dictionary<int, int>();
    /// <summary>
    /// Maps a hero card's shop id to its slot in listDataHeroCard, numbered in
    /// ShopConfig.listIdCardHero order.
    /// </summary>
    public Dictionary<int, int> hashMapCardHero = new Dictionary<int, int>();
    [Header("DATA HERO CARD")]
    [Space(10)]
    public List<Sprite> iconCardHeroLock;
    /// <summary>
    /// Replaced in LoadingDataInventory by one entry per id in ShopConfig.listIdCardHero; each
    /// element's index is its own array position.
    /// </summary>
    public DataElementHeroCardInventory[] listDataHeroCard;
    //DATA POWERUP
    public string[] listNameAttritute = new string[] {"Dame", "QuantityBomb", "TimerBomer", "Experien", "Gold", "HP", "Ranger", "Speed"};

    [Header("DATA FUNCTION")]
    [Space(10)]
    public List<Sprite> iconBtNormalFunc;
    public List<string> listNameInventory;

    [Header("DATA POWERUP CARD")]
    [Space(10)]
    public List<Sprite> iconPowerUpCardLock;
    public List<Sprite> iconAttribute;
    public List<Sprite> framePowerup;
    public string[] listNameTypePowerUpCard = new string[] { "Common", "Rare", "Mythical" };
    /// <summary>
    /// Replaced in LoadingDataInventory by one entry per id in ShopConfig.listIdPowerUP, found by
    /// shop id through hashMapPowerup.
    /// </summary>
    public DataElementPowerUpInventory[] listDataPowerupCard;
    public Dictionary<int, int> hashMapPowerup = new Dictionary<int, int>();

    [Header("DATA ITEM CARD")]
    [Space(10)]
    public List<Sprite> listIconItemCardLock;
    /// <summary>
    /// Gets one empty entry per ShopConfig.listIdItem id in SetHashMapItem; hashMapItem gives each
    /// id's position here.
    /// </summary>
    public List<InfoDataItemInventory> listDataItemInventory = new List<InfoDataItemInventory>();
    public Dictionary<int, int> hashMapItem = new Dictionary<int, int>();

    //DATA SKIN
    [Header("DATA SKIN CARD")]
    [Space(10)]
    public Sprite[] listIconSkinCaptainLock;
    public Sprite[] listIconSkinIronLock;
    public Sprite[] listIconSkinHulkLock;
    public Sprite[] listIconSkinWolfLock;
    public Sprite[] listIconSkinFireLock;
    /// <summary>
    /// Holds the skins of all five heroes back to back, in the order SetHashMapSkinHero walks the
    /// id lists.
    /// </summary>
    public List<DataElementSkinInventory> listInfoDataSkinInventory = new List<DataElementSkinInventory>();
    /// <summary>
    /// Shop id of a skin to its slot in listInfoDataSkinInventory; the numbering runs on across
    /// heroes and does not restart for each hero.
    /// </summary>
    public Dictionary<int, int> hashMapSkinHero = new Dictionary<int, int>();
    
    //DATA BOMB
    [Header("DATA BOMB CARD")]
    [Space(10)]
    public List<InfoDataBombInventory> listInfoDataBombInventory = new List<InfoDataBombInventory>();
    /// <summary>
    /// Shop id of a bomb to its slot in listInfoDataBombInventory. Like the other maps, it is
    /// filled with Dictionary.Add, so a repeated id throws ArgumentException.
    /// </summary>
    public Dictionary<int, int> hashMapBomb = new Dictionary<int, int>();
    
    //DATA BOMB_FX
    [Header("DATA BOMBFX CARD")]
    [Space(10)]
    public List<InfoDataBombFxInventory> listInfoDataBombFxInventory = new List<InfoDataBombFxInventory>();
    /// <summary>
    /// Shop id of a bomb effect to its slot in listInfoDataBombFxInventory.
    /// </summary>
    public Dictionary<int, int> hashMapBombFx = new Dictionary<int, int>();

    //DATA CHEST
    [Header("DATA CHEST CARD")]
    [Space(10)]
    public List<InfoDataChestInventory> listInfoDataChestInventory = new List<InfoDataChestInventory>();
    /// <summary>
    /// Shop id of a chest to its slot in listInfoDataChestInventory.
    /// </summary>
    public Dictionary<int, int> hashMapChest = new Dictionary<int, int>();

    /// <summary>
    /// Each of these holds the entry just created in a SetHashMap method until it is added to its
    /// list.
    /// </summary>
    InfoDataBombInventory tempBomb;
    InfoDataBombFxInventory tempBombFx;
    InfoDataChestInventory tempChest;
    InfoDataItemInventory tempItem;
    DataElementSkinInventory tempSkin;
    /// <summary>
    /// Scratch slot position shared by nearly every method; it is overwritten on each lookup and
    /// carries nothing from one call to the next.
    /// </summary>
    int tempInt;
    #region info user


    /// <summary>
    /// This property and the others in this region read and write the profile on
    /// GameManager.instance.data directly, so this component caches none of these values.
    /// </summary>
    public long userId
    {
        get
        {

            return GameManager.instance.data.profile.userId;
        }
        set
        {
            GameManager.instance.data.profile.userId = value;
        }
    }

    public string name
    {
        get
        {

            return GameManager.instance.data.profile.name;
        }
        set
        {
            GameManager.instance.data.profile.name = value;
        }
    }

    public int coin
    {
        get
        {

            return GameManager.instance.data.profile.coin;
        }
        set
        {
            GameManager.instance.data.profile.coin = value;
        }
    }

    public int diamond
    {
        get
        {

            return GameManager.instance.data.profile.diamond;
        }
        set
        {
            GameManager.instance.data.profile.diamond = value;
        }
    }

    public int levelExp
    {
        get
        {
            return GameManager.instance.data.profile.level;
        }
        set
        {
            GameManager.instance.data.profile.level = value;
        }
    }

    public int expCurent
    {
        get
        {

            return GameManager.instance.data.profile.experience;
        }
        set
        {
            GameManager.instance.data.profile.experience = value;
        }
    }

    public int expNext
    {
        get
        {

            // Level counts from 1 while the requirement list counts from 0: at level 3 this
            // returns element 2. A level of 0, or one past the list's end, throws
            // ArgumentOutOfRangeException.
            return GameManager.instance.data.profile.listExpRequimentLevelup[GameManager.instance.data.profile.level - 1];
        }
    }
    #endregion


    #region LOADING INVENTORY



    /// <summary>
    /// Reads each field from the profile and assigns it through the matching property, which writes
    /// it back into that same profile object.
    /// </summary>
    public void LoadingInfoUser()
    {
        Profile temp;
        temp = GameManager.instance.data.profile;
        userId = temp.userId;
        name = temp.name;
        coin = temp.coin;
        diamond = temp.diamond;
        levelExp = temp.level;
        expCurent = temp.experience;
    }
    /// <summary>
    /// Must run once per instance, after ShopConfig, GameManager.instance.listProduct and the shop
    /// controller's DataShop are ready. The maps are never cleared, so a second run would call
    /// Dictionary.Add with keys already present and throw, and the slot lists would keep growing.
    /// </summary>
    public void LoadingDataInventory()
    {
        // Both arrays are sized from the same id lists that SetHashMapHero and SetHashMapPowerUp
        // number, so every map position has a matching array slot.
        listDataPowerupCard = new DataElementPowerUpInventory[ShopConfig.listIdPowerUP.Count];
        listDataHeroCard = new DataElementHeroCardInventory[ShopConfig.listIdCardHero.Count];
        for (int i = 0; i < listDataPowerupCard.Length; i++)
        {
            listDataPowerupCard[i] = new DataElementPowerUpInventory();
            listDataPowerupCard[i].index = i;
        }
        for (int i = 0; i < listDataHeroCard.Length; i++)
        {
            listDataHeroCard[i] = new DataElementHeroCardInventory();
            listDataHeroCard[i].index = i;
        }
        // The maps and the empty slots must exist before the profile loop below, because that loop
        // reaches every list through them.
        LoadingInfoUser();
        SetHashMapSkinHero();
        SetHashMapItem();
        SetHashMapBomb();
        SetHashMapBombFx();
        SetHashMapHero();
        SetHashMapPowerUp();
        SetHashMapTypeHero();
        SetHashMapChest();
        // Copies owned quantities from the profile. Ids missing from listProduct are skipped, but
        // an id found there and missing from its category's map throws. Product groups that the
        // switch does not list are ignored.
        List<ItemHeroProfile> listItemTemp = GameManager.instance.data.profile.listItem;
        Dictionary<int, BaseShop> listProductTemp = GameManager.instance.listProduct;
        for (int i = 0; i < listItemTemp.Count; i++)
        {
            if (!listProductTemp.ContainsKey(listItemTemp[i].id)) continue;
            switch (listProductTemp[listItemTemp[i].id].group)
            {
                case TypeProductShop.SKIN_HERO:
                    {
                        ShopSkinHero tempSkinHero = (ShopSkinHero)listProductTemp[listItemTemp[i].id];
                        // The sell value set here is written again by LoadingSkin afterwards.
                        tempInt = hashMapSkinHero[listItemTemp[i].id];
                        listInfoDataSkinInventory[tempInt].sell = tempSkinHero.sale;
                        listInfoDataSkinInventory[tempInt].quantity = listItemTemp[i].quantity;
                        break;
                    }
                case TypeProductShop.ITEM:
                    {
                        ShopItem tempItem = (ShopItem)listProductTemp[listItemTemp[i].id];
                        tempInt = hashMapItem[listItemTemp[i].id];
                        listDataItemInventory[tempInt].quantity = listItemTemp[i].quantity;
                        break;
                    }
                case TypeProductShop.BOMB:
                    {
                        ShopBombStyle tempBombStyle = (ShopBombStyle)listProductTemp[listItemTemp[i].id];
                        tempInt = hashMapBomb[listItemTemp[i].id];
                        listInfoDataBombInventory[tempInt].quantity = listItemTemp[i].quantity;
                        break;
                    }
                case TypeProductShop.BOMB_EFFECT:
                    {
                        ShopBombEffect tempBombEfect = (ShopBombEffect)listProductTemp[listItemTemp[i].id];
                        tempInt = hashMapBombFx[listItemTemp[i].id];
                        listInfoDataBombFxInventory[tempInt].sell = tempBombEfect.sale;
                        listInfoDataBombFxInventory[tempInt].quantity = listItemTemp[i].quantity;
                        // This is the only place a bomb effect gets a name, so effects the player
                        // does not hold keep whatever name their entry was created with.
                        listInfoDataBombFxInventory[tempInt].name = Localization.Get(tempBombEfect.name);
                        break;
                    }
                case TypeProductShop.CARD_HERO:
                    {
                        ShopHeroCard tempHeroCard = (ShopHeroCard)listProductTemp[listItemTemp[i].id];
                        tempInt = hashMapCardHero[listItemTemp[i].id];
                        listDataHeroCard[tempInt].quantity = listItemTemp[i].quantity;
                        break;
                    }

                case TypeProductShop.CARD_POWER_UP:
                    {
                        ShopPowerUpCard tempPowerUpCard = (ShopPowerUpCard)listProductTemp[listItemTemp[i].id];
                        tempInt = hashMapPowerup[listItemTemp[i].id];
                        listDataPowerupCard[tempInt].quantity = listItemTemp[i].quantity;
                        break;
                    }
                case TypeProductShop.TYPE_IMAGE_CHEST:
                    {
                        ShopChest tempChest = (ShopChest)listProductTemp[listItemTemp[i].id];
                        tempInt = hashMapChest[listItemTemp[i].id];
                        listInfoDataChestInventory[tempInt].quantity = listItemTemp[i].quantity;
                        break;
                    }
            }
        }

        // Shop data is filled after the quantities. These methods write id, price, text and
        // upgrade fields but never quantity, so the counts copied above stay as they are.
        LoadingHeroCard();
        LoaddingPowerUpCard();
        LoadingSkin();
        LoadingItem();
        LoadingBomb();
        LoadingBombFx();
        LoadingChest();

    }



    public void ReloadSaleOff()
    {

    }
    /// <summary>
    /// Fills each hero card slot from DataShop's hero card list through hashMapCardHero; a shop
    /// card id missing from the map throws. The gold and card requirement lists come from the shop
    /// card, and name and description are localization lookups.
    /// </summary>
    void LoadingHeroCard()
    {
        DataShop dataShopTemp = SceneUIController.instance.shopController.dataShop;
        ShopHeroCard temp;

        for (int i = 0; i < dataShopTemp.listDataHeroCard.Count; i++)
        {
            temp = dataShopTemp.listDataHeroCard[i];
            tempInt = hashMapCardHero[temp._id];
            listDataHeroCard[tempInt].id = temp._id;
            listDataHeroCard[tempInt].idHero = temp.heroId;
            listDataHeroCard[tempInt].sell = temp.sale;
            listDataHeroCard[tempInt].listCoinUnlock = temp.GetGoldRequireUpgrade();
            listDataHeroCard[tempInt].listQuantityUpgradesCard = temp.GetCardRequireUpgrade();
            listDataHeroCard[tempInt].name = Localization.Get(temp.name);
            listDataHeroCard[tempInt].description = Localization.Get(temp.description);
            listDataHeroCard[tempInt].TypeFunctionCard = IDFuncInventory.INDEX_HERO_CARD;


        }
    }
    void LoaddingPowerUpCard()
    {
        DataShop dataShopTemp = SceneUIController.instance.shopController.dataShop;
        ShopPowerUpCard temp;

        for (int i = 0; i < dataShopTemp.listDataPowerUpCard.Count; i++)
        {
            temp = dataShopTemp.listDataPowerUpCard[i];
            // The first card with id 88, 89 or 90 ends the whole loop, not just that card, so
            // every card after it in the shop list keeps its empty fields.
            if (temp._id == 88 || temp._id == 89 || temp._id == 90)
            {
                break;
            }
            tempInt = hashMapPowerup[temp._id];
            listDataPowerupCard[tempInt].id = temp._id;
            listDataPowerupCard[tempInt].sell = temp.sale;
            listDataPowerupCard[tempInt].goldUpgradeCard = temp.requireGold;
            listDataPowerupCard[tempInt].quantityUpgradesCard = temp.requireCard;
            listDataPowerupCard[tempInt].typeCard = temp.type;
            listDataPowerupCard[tempInt].name = Localization.Get(temp.name);
            listDataPowerupCard[tempInt].description = Localization.Get(temp.description);
            listDataPowerupCard[tempInt].TypeFunctionCard = IDFuncInventory.INDEX_POWER_UP_CARD;
            // For ids that IsDownTime accepts, the stored attribute is divided by 100, so 250
            // becomes 2.5; every other card keeps the raw value.
            if (IsDownTime(temp._id))
            {
                listDataPowerupCard[tempInt].attribute = temp.attribute / 100.0f;
            }
            else
            {
                listDataPowerupCard[tempInt].attribute = temp.attribute;
            }

        }
    }

    /// <summary>
    /// Fills id, price, name and description for each shop skin through hashMapSkinHero; quantity
    /// comes only from the profile loop or from rewards.
    /// </summary>
    void LoadingSkin()
    {
        DataShop dataShopTemp = SceneUIController.instance.shopController.dataShop;
        ShopSkinHero temp;
        for (int i = 0; i < dataShopTemp.listDataSkinHero.Count; i++)
        {
            temp = dataShopTemp.listDataSkinHero[i];
            tempInt = hashMapSkinHero[temp._id];
            listInfoDataSkinInventory[tempInt].id = temp._id;
            listInfoDataSkinInventory[tempInt].sell = temp.sale;
            listInfoDataSkinInventory[tempInt].name = Localization.Get(temp.name);
            // The description key is the stored number times 1000, so a value of 4 looks up key
            // 4000. Items, bombs, bomb effects and chests scale their keys the same way.
            listInfoDataSkinInventory[tempInt].description = Localization.Get(temp.description * 1000);
        }
    }
    void LoadingItem()
    {

        DataShop dataShopTemp = SceneUIController.instance.shopController.dataShop;
        for (int i = 0; i < dataShopTemp.listInfoDataItem.Count; i++)
        {
            tempInt = hashMapItem[dataShopTemp.listInfoDataItem[i].id];
            listDataItemInventory[tempInt].id = dataShopTemp.listInfoDataItem[i].id;
            listDataItemInventory[tempInt].sell = dataShopTemp.listInfoDataItem[i].sale;
            // index takes the position in the shop list, not the slot tempInt, so the two differ
            // when the shop order differs from ShopConfig.listIdItem.
            listDataItemInventory[tempInt].index = i;
            listDataItemInventory[tempInt].TypeFunctionCard = IDFuncInventory.INDEX_ITEM;
            listDataItemInventory[tempInt].name = dataShopTemp.listInfoDataItem[i].name;
            listDataItemInventory[tempInt].description = Localization.Get(dataShopTemp.listInfoDataItem[i].intDescription * 1000);
            // IsOneAttribute is passed the slot position, not the shop id. Slots that pass take
            // value1 from GameManager's item info, looked up by shop id; every other slot gets -1.
            if (IsOneAttribute(tempInt))
            {
                listDataItemInventory[tempInt].attribute = GameManager.instance.data.listInfoItemShop[dataShopTemp.listInfoDataItem[i].id].value1;
            }
            else
            {
                listDataItemInventory[tempInt].attribute = -1;
            }
        }
    }
    /// <summary>
    /// True only for the slot positions 1 to 5, 8 and 9.
    /// </summary>
    bool IsOneAttribute(int index)
    {
        if (index == 1 || index == 2 || index == 3 || index == 4 || index == 5 || index == 9 || index == 8)
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// True only for ids 73, 74 and 75. LoaddingPowerUpCard uses it to choose the divide-by-100
    /// case.
    /// </summary>
    bool IsDownTime(int id)
    {
        if (id == 73 || id == 74 || id == 75)
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// Fills id, price, name and description for each shop bomb; a bomb id missing from hashMapBomb
    /// throws.
    /// </summary>
    void LoadingBomb()
    {
        DataShop dataShopTemp = SceneUIController.instance.shopController.dataShop;
        for (int i = 0; i < dataShopTemp.listInfoDataBomb.Count; i++)
        {
            tempInt = hashMapBomb[dataShopTemp.listInfoDataBomb[i].id];
            listInfoDataBombInventory[tempInt].id = dataShopTemp.listInfoDataBomb[i].id;
            listInfoDataBombInventory[tempInt].sell = dataShopTemp.listInfoDataBomb[i].sale;
            listInfoDataBombInventory[tempInt].name = dataShopTemp.listInfoDataBomb[i].name;
            listInfoDataBombInventory[tempInt].description = Localization.Get(dataShopTemp.listInfoDataBomb[i].intDescription * 1000);
        }
    }
    /// <summary>
    /// Fills id, price and description only. The name is not set here.
    /// </summary>
    void LoadingBombFx()
    {
        DataShop dataShopTemp = SceneUIController.instance.shopController.dataShop;
        for (int i = 0; i < dataShopTemp.listInfoDataBombFx.Count; i++)
        {
            tempInt = hashMapBombFx[dataShopTemp.listInfoDataBombFx[i].id];
            listInfoDataBombFxInventory[tempInt].id = dataShopTemp.listInfoDataBombFx[i].id;
            listInfoDataBombFxInventory[tempInt].sell = dataShopTemp.listInfoDataBombFx[i].sale;
            listInfoDataBombFxInventory[tempInt].description = Localization.Get(dataShopTemp.listInfoDataBombFx[i].intDescription * 1000);
        }
    }
    /// <summary>
    /// Fills id, price, name and description for each shop chest found through hashMapChest.
    /// </summary>
    void LoadingChest()
    {
        DataShop dataShopTemp = SceneUIController.instance.shopController.dataShop;
        for (int i = 0; i < dataShopTemp.listInfoChest.Count; i++)
        {
            tempInt = hashMapChest[dataShopTemp.listInfoChest[i].id];
            listInfoDataChestInventory[tempInt].id = dataShopTemp.listInfoChest[i].id;
            listInfoDataChestInventory[tempInt].sell = dataShopTemp.listInfoChest[i].sale;
            listInfoDataChestInventory[tempInt].name = dataShopTemp.listInfoChest[i].name;
            listInfoDataChestInventory[tempInt].description = Localization.Get(dataShopTemp.listInfoChest[i].intDescription * 1000);
        }
    }

    /// <summary>
    /// Adds no slots. It only records each hero type id's position, which UpdateHeroCardByIdHero
    /// treats as a hero card slot.
    /// </summary>
    void SetHashMapTypeHero()
    {
        for (int i = 0; i < ShopConfig.listIdTypeHero.Count; i++)
        {
            hashMapTypeHero.Add(ShopConfig.listIdTypeHero[i], i);
        }
    }
    /// <summary>
    /// Numbers skins with one running counter across listIdSkinCaptain, listIdSkinIron,
    /// listIdSkinHulk, listIdSkinWofl and listIdSkinFire, adding an empty entry for each id. With 3
    /// Captain and 2 Iron skins, the Iron ids get slots 3 and 4 and the first Hulk id gets slot 5.
    /// An id that appears in two of the lists throws in Dictionary.Add.
    /// </summary>
    void SetHashMapSkinHero()
    {
        int count = 0;
        for (int i = 0; i < ShopConfig.listIdSkinCaptain.Count; i++)
        {
            hashMapSkinHero.Add(ShopConfig.listIdSkinCaptain[i], count);
            tempSkin = new DataElementSkinInventory();
            listInfoDataSkinInventory.Add(tempSkin);
            count++;
        }
        for (int i = 0; i < ShopConfig.listIdSkinIron.Count; i++)
        {
            hashMapSkinHero.Add(ShopConfig.listIdSkinIron[i], count);
            tempSkin = new DataElementSkinInventory();
            listInfoDataSkinInventory.Add(tempSkin);
            count++;
        }
        for (int i = 0; i < ShopConfig.listIdSkinHulk.Count; i++)
        {
            hashMapSkinHero.Add(ShopConfig.listIdSkinHulk[i], count);
            tempSkin = new DataElementSkinInventory();
            listInfoDataSkinInventory.Add(tempSkin);
            count++;
        }
        for (int i = 0; i < ShopConfig.listIdSkinWofl.Count; i++)
        {
            hashMapSkinHero.Add(ShopConfig.listIdSkinWofl[i], count);
            tempSkin = new DataElementSkinInventory();
            listInfoDataSkinInventory.Add(tempSkin);
            count++;
        }
        for (int i = 0; i < ShopConfig.listIdSkinFire.Count; i++)
        {
            hashMapSkinHero.Add(ShopConfig.listIdSkinFire[i], count);
            tempSkin = new DataElementSkinInventory();
            listInfoDataSkinInventory.Add(tempSkin);
            count++;
        }
    }
    /// <summary>
    /// Map value i matches the list position only when listDataItemInventory is empty before this
    /// runs; any entries already in it would shift every slot. The same holds for bombs, bomb
    /// effects and chests below.
    /// </summary>
    void SetHashMapItem()
    {
        for (int i = 0; i < ShopConfig.listIdItem.Count; i++)
        {
            hashMapItem.Add(ShopConfig.listIdItem[i], i);
            tempItem = new InfoDataItemInventory();
            listDataItemInventory.Add(tempItem);
        }
    }
    void SetHashMapBomb()
    {
        for (int i = 0; i < ShopConfig.listIdBombd.Count; i++)
        {
            hashMapBomb.Add(ShopConfig.listIdBombd[i], i);
            tempBomb = new InfoDataBombInventory();
            listInfoDataBombInventory.Add(tempBomb);
        }
    }
    void SetHashMapBombFx()
    {
        for (int i = 0; i < ShopConfig.listIdBombFx.Count; i++)
        {
            hashMapBombFx.Add(ShopConfig.listIdBombFx[i], i);
            tempBombFx = new InfoDataBombFxInventory();
            listInfoDataBombFxInventory.Add(tempBombFx);
        }
    }
    /// <summary>
    /// Adds no slots, because listDataHeroCard was already sized from this same id list.
    /// </summary>
    void SetHashMapHero()
    {
        for (int i = 0; i < ShopConfig.listIdCardHero.Count; i++)
        {
            hashMapCardHero.Add(ShopConfig.listIdCardHero[i], i);
        }
    }
    /// <summary>
    /// Adds no slots, because listDataPowerupCard was already sized from this same id list.
    /// </summary>
    void SetHashMapPowerUp()
    {
        for (int i = 0; i < ShopConfig.listIdPowerUP.Count; i++)
        {
            hashMapPowerup.Add(ShopConfig.listIdPowerUP[i], i);
        }
    }
    void SetHashMapChest()
    {
        for (int i = 0; i < ShopConfig.listIdChest.Count; i++)
        {
            hashMapChest.Add(ShopConfig.listIdChest[i], i);
            tempChest = new InfoDataChestInventory();
            listInfoDataChestInventory.Add(tempChest);
        }
    }
    /// <summary>
    /// Numbers event chest ids from 0 in hashMapChest, so they share position numbers with the ids
    /// added by SetHashMapChest. It adds no list entries.
    /// </summary>
    void SetHashMapChestEvent()
    {
        for (int i = 0; i < ShopConfig.listIdChestEvent.Count; i++)
        {
            hashMapChest.Add(ShopConfig.listIdChestEvent[i], i);
        }
    }
    #endregion

    #region UPDATE DATA
    /// <summary>
    /// Passes the profile's current coin value, read through the coin property, to the profile's
    /// own UpdateCoin.
    /// </summary>
    public void UpdateCoinAll()
    {
        GameManager.instance.data.profile.UpdateCoin(coin);
    }
    public void UpdateDiamondAll()
    {

        GameManager.instance.data.profile.UpdateDiamond(diamond);
    }
    /// <summary>
    /// This method and AddItemAll only forward the id and amount to the profile. Neither changes
    /// the quantities held in this component's lists.
    /// </summary>
    public void UpdateItemAll(int id, int quantityBonus)
    {
        GameManager.instance.data.profile.UpdateItemHero(id, quantityBonus);
    }
    public void AddItemAll(int id, int quantityBonus)
    {
        GameManager.instance.data.profile.AddItemHero(id, quantityBonus);
    }
    public void UpdateIdFlag(int id)
    {
        GameManager.instance.data.profile.UpdateFlag(id);
    }
    public void UpdateIdAvatar(int id)
    {
        GameManager.instance.data.profile.UpdateAvatar(id);
    }
    public void UpdateName(string name)
    {
        GameManager.instance.data.profile.UpdateName(name);
    }
    public void AddHero(int id)
    {
        GameManager.instance.data.profile.AddHero(id);
    }
    #endregion

    #region UPDATE CARD

    /// <summary>
    /// Adds to the slot's current quantity. A negative amount subtracts, no lower bound is applied,
    /// and an unknown id throws.
    /// </summary>
    public void UpdateHeroCard(int id, int inputQuantity)
    {
        tempInt = hashMapCardHero[id];
        listDataHeroCard[tempInt].quantity += inputQuantity;

    }
    /// <summary>
    /// Takes a hero type id, not a card id. Its position in ShopConfig.listIdTypeHero is used as
    /// the card slot, so that list must follow the order of listIdCardHero.
    /// </summary>
    public void UpdateHeroCardByIdHero(int id, int inputQuantity)
    {
        tempInt = hashMapTypeHero[id];
        listDataHeroCard[tempInt].quantity += inputQuantity;

    }
    
    /// <summary>
    /// Adds the amount to the item slot found through hashMapItem; an unknown id throws.
    /// </summary>
    public void UpdateItemCard(int id, int inputQuantity)
    {
        tempInt = hashMapItem[id];
        listDataItemInventory[tempInt].quantity += inputQuantity;
    }
    /// <summary>
    /// Adds the amount to the power-up card slot found through hashMapPowerup; an unknown id
    /// throws.
    /// </summary>
    public void UpdatePowerUpdateCard(int id, int inputQuantity)
    {
        tempInt = hashMapPowerup[id];
        listDataPowerupCard[tempInt].quantity += inputQuantity;
    }
    //UPDATE CARD BY INPUT
    public void UpdateCardByReward(List<RewardServer> rewards)
    {
        // A null or empty list does nothing. Each reward goes through the single-reward overload
        // below.
        if (rewards != null && rewards.Count > 0)
        {
            rewards.ForEach(
            a =>
                    {
                        UpdateCardByReward(a);
                    }
            );
        }
    }
    public void UpdateCardByReward(RewardServer reward)
    {
        // Only rewards of type ITEM change quantities; a null reward and every other type are
        // ignored. The id must exist in GameManager.instance.listProduct, because the indexer
        // throws otherwise, and groups the switch does not list are skipped.
        if (reward != null && reward.type == TypeReward.ITEM)
        {
            Dictionary<int, BaseShop> listProductTemp = GameManager.instance.listProduct;
            switch (listProductTemp[reward.id].group)
            {
                case TypeProductShop.SKIN_HERO:
                    {
                        tempInt = hashMapSkinHero[reward.id];
                        listInfoDataSkinInventory[tempInt].quantity += reward.quantity;
                        break;
                    }
                case TypeProductShop.ITEM:
                    {
                        tempInt = hashMapItem[reward.id];
                        listDataItemInventory[tempInt].quantity += reward.quantity;
                        break;
                    }
                case TypeProductShop.BOMB:
                    {
                        tempInt = hashMapBomb[reward.id];
                        listInfoDataBombInventory[tempInt].quantity += reward.quantity;
                        break;
                    }
                case TypeProductShop.BOMB_EFFECT:
                    {
                        tempInt = hashMapBombFx[reward.id];
                        listInfoDataBombFxInventory[tempInt].quantity += reward.quantity;
                        break;
                    }
                case TypeProductShop.CARD_HERO:
                    {
                        tempInt = hashMapCardHero[reward.id];
                        listDataHeroCard[tempInt].quantity += reward.quantity;
                        break;
                    }

                case TypeProductShop.CARD_POWER_UP:
                    {
                        tempInt = hashMapPowerup[reward.id];
                        listDataPowerupCard[tempInt].quantity += reward.quantity;
                        break;
                    }
                case TypeProductShop.TYPE_IMAGE_CHEST:
                    {
                        tempInt = hashMapChest[reward.id];
                        listInfoDataChestInventory[tempInt].quantity += reward.quantity;
                        break;
                    }
            }

        }
    }
    #endregion

    #region TOOL

    public int GetStarHeroes(int idHero)
    {
        return GameManager.instance.data.profile.GetStarHero(idHero);
    }
    /// <summary>
    /// The gold requirement is looked up for the hero's current star count, which comes from the
    /// profile.
    /// </summary>
    public int GetCoinUpdate(int idHero)
    {
        int temp = GameManager.instance.data.profile.GetStarHero(idHero);
        return GameManager.instance.data.profile.GetCoinHeroUnlock(idHero, temp);
    }
    /// <summary>
    /// The card requirement is looked up for the hero's current star count, in the same way as
    /// GetCoinUpdate.
    /// </summary>
    public int GetQuantityUpgrades(int idHero)
    {
        int temp = GameManager.instance.data.profile.GetStarHero(idHero);
        return GameManager.instance.data.profile.GetCardHeroUnlock(idHero, temp);
    }

    /// <summary>
    /// True when at least one power-up card or hero card passes the checks in the two count methods
    /// below.
    /// </summary>
    public bool CheckNewUpgrades()
    {
        int count = 0;
        count = CountNewUpgradesPowerup() + CountUpgradesHeroCard();
        
        if (count > 0)
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// Heroes at 5 stars are skipped. Otherwise a card counts when its quantity reaches the
    /// requirement for the current star count: with 20 cards needed at 2 stars, holding 25 counts
    /// and holding 19 does not.
    /// </summary>
    public int CountUpgradesHeroCard()
    {
        int count = 0;
        int star;
        int temp;
        for (int i = 0; i < listDataHeroCard.Length; i++)
        {
            temp = i;
            star = GameManager.instance.data.profile.GetStarHero(listDataHeroCard[i].idHero);
            if (star == 5)
                continue;
            if (listDataHeroCard[temp].quantity >= GameManager.instance.data.profile.GetCardHeroUnlock(listDataHeroCard[temp].idHero, star))
            {
                count++;
            }
        }
        return count;
    }
    /// <summary>
    /// Cards whose typeCard equals Config.MAX_LEVEL_CARD_POWER_UP are skipped. Every other card
    /// counts when its quantity is at least quantityUpgradesCard.
    /// </summary>
    public int CountNewUpgradesPowerup()
    {
        int count = 0;
        for (int i = 0; i < listDataPowerupCard.Length; i++)
        {
            if (listDataPowerupCard[i].typeCard == Config.MAX_LEVEL_CARD_POWER_UP)
                continue;
            if (listDataPowerupCard[i].quantity >= listDataPowerupCard[i].quantityUpgradesCard)
            {

                count++;
            }
        }
        return count;
    }
    /// <summary>
    /// Counts the power-up card, hero card and item entries whose id Config.ChestIsNewCard accepts.
    /// Skins, bombs, bomb effects and chests are not checked.
    /// </summary>
    public int CountNewCard()
    {
        int count = 0;
        for (int i = 0; i < listDataPowerupCard.Length; i++)
        {
            if (Config.ChestIsNewCard(listDataPowerupCard[i].id))
            {
                count++;
            }
        }
        for (int i = 0; i < listDataHeroCard.Length; i++)
        {
            if (Config.ChestIsNewCard(listDataHeroCard[i].id))
            {
                count++;
            }
        }

        for (int i = 0; i < listDataItemInventory.Count; i++)
        {
            if (Config.ChestIsNewCard(listDataItemInventory[i].id))
            {
                count++;
            }
        }
        return count;
    }
    #endregion
}
