/*
 * Builds the shop's display entries from the game data held by GameManager.instance.data. Loading
 * runs every loader in a fixed order. The card and skin lists are shared straight across by
 * reference. Skins, chests, event chests, bomb styles, bomb effects and items are each turned into
 * an InfoItemShop (or a chest subclass) with a localized name and description, then appended both
 * to a list here and to a matching id list in ShopConfig. ReloadEventDataShop runs last and
 * attaches any event record to each entry by its id; InfoItemShop then routes its price, discount
 * and countdown through that record while it is set.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using System.Collections.Generic;
using Stores;

/// <summary>
/// Display and pricing state for one shop entry; the event-aware getters below fall back to the
/// plain fields when eventData is null.
/// </summary>
public class InfoItemShop
{
    public Sprite icon;
    public GameObject gAmin;
    public int level;
    /// <summary>
    /// Set together with isOwend for entries that can be owned only once; owned one-off entries
    /// have their price and discount hidden by ElementItemShop.
    /// </summary>
    public bool isOnlyOne = false;
    public ItemBaseControllerShop itemController;
    /// <summary>
    /// Tab the entry belongs to; ElementItemShop picks its chest layout, countdown source and
    /// update routine from this value.
    /// </summary>
    public IDFunctionShop typeShop;
    public int id;
    public string name;
    public int sale;
    public int saleOff;
    public int priceGold;
    public int priceDiamond;
    public int requirement;
    public int index;
    public string description;
    public bool isOwend = false;
    public bool isNew = false;

    /// <summary>
    /// Raw description value from the data, kept beside the localized description text.
    /// </summary>
    public int intDescription;
    public int realPrice;
    public int dame;
    public int hp;
    public int speed;
    public int typeHero;
    public int indexInTypeSkin;

    public int quantityReciveItem;
	public float attribute1;
	/// <summary>
	/// When set, this overrides price, discount and countdown; ReloadLocal clears it and
	/// DataShop.ReloadEventDataShop assigns it again.
	/// </summary>
	public MEventData eventData;
    
    /// <summary>
    /// Drops an event that has ended or reached its maximum, so later price, sale and countdown
    /// reads fall back to the base values; nothing here re-attaches it.
    /// </summary>
    public void ReloadLocal()
    {
        if (eventData != null)
        {
            if (eventData.IsEnd() || eventData.IsMax())
            {
                eventData = null;
            }
        }
    }

    public int GetPrice()
    {
        // Gold wins whenever it is above zero: priceGold 100 with priceDiamond 50 gives 100, while
        // priceGold 0 with priceDiamond 50 gives 50. The chosen amount is then handed to the
        // event, if any, to adjust.
        int price = priceGold > 0 ? priceGold : priceDiamond;
        if (eventData != null)
        {
            return eventData.GetPrice(price);
        }
        return price;
    }

    public int GetSaleOff()
    {
        // The discount is read only from the event; the saleOff field is not consulted here, so
        // with no event this returns 0.
        if (eventData != null)
        {
            return eventData.GetSaleOff();
        }
        return 0;
    }

    public double GetCountDown()
    {
        if (eventData != null)
        {
            // Seconds left in the event; with no event this is 0, which keeps ElementItemShop from
            // starting a timer.
            return eventData.SecondsToEnd();
        }
        return 0;
    }
}

public class DataShop : MonoBehaviour
{
    [Header("DATA FUNCTION")]
    [Space(10)]
    public Sprite[] listIconTabFunc;
    public List<string> listNameTab;

    [Header("DATA Chest")]
    [Space(10)]
    public Sprite[] listIconChest;
    public Sprite[] listIconChestEvent;

    public GameObject[] iconAnimChestNormals;
    public GameObject[] iconAnimChestSpecials;

    /// <summary>
    /// The capacity of 3 only presizes the list; any further entries are still added.
    /// </summary>
    public List<InfoItemShop> listInfoSkinHeroCaptain = new List<InfoItemShop>(3);
    public List<InfoItemShop> listInfoSkinHeroIron = new List<InfoItemShop>(3);
    public List<InfoItemShop> listInfoSkinHeroFire = new List<InfoItemShop>(3);
    public List<InfoItemShop> listInfoSkinHeroHulk = new List<InfoItemShop>(3);
    public List<InfoItemShop> listInfoSkinHeroWolf = new List<InfoItemShop>(3);
    public List<InfoChestShop> listInfoChest = new List<InfoChestShop>();
    public List<InfoChestEventShop> listInfoChestEvent = new List<InfoChestEventShop>();

    [Header("DATA BOMB")]
    [Space(10)]
    public List<InfoItemShop> listInfoDataBomb = new List<InfoItemShop>();

    [Header("DATA BOMB")]
    [Space(10)]
    public List<InfoItemShop> listInfoDataBombFx = new List<InfoItemShop>();
    public int numberItem = 10;
    public List<InfoItemShop> listInfoDataItem = new List<InfoItemShop>();

	/// <summary>
	/// Assigned by reference from the game data in LoaddingFlag, as infoAvatar is in
	/// LoaddingAvatar.
	/// </summary>
	public Dictionary<int,int> infoFlag;
    public Dictionary<int, int> infoAvatar;
    public List<ShopHeroCard> listDataHeroCard;

    public List<ShopPowerUpCard> listDataPowerUpCard;

    public List<ShopSkinHero> listDataSkinHero;

    /// <summary>
    /// Order matters. LoadingDataSkinHero clears the ShopConfig id lists for skins, chests, items,
    /// bombs and bomb effects, so it must run before the chest, bomb, effect and item loaders that
    /// refill them. ReloadEventDataShop must run after every entry exists.
    /// </summary>
    public void Loading()
    {
        LoadingPowerUpcard();
        LoadingHeroCard();
        LoadingSkinHero();
        LoadingDataSkinHero();
        LoadingDataChest();
        LoadingDataChestEvent();
        LoadingDataBomb();
        LoadingDataBombFx();
        LoadingDataItem();
        LoaddingAvatar();
		LoaddingFlag();
        ReloadEventDataShop();
    }

    public void LoadingDataSkinHero()
    {

        // Only these ShopConfig id lists are emptied; the InfoItemShop lists on this component are
        // appended to without being cleared.
        ShopConfig.listIdSkinIron.Clear();
        ShopConfig.listIdSkinCaptain.Clear();
        ShopConfig.listIdSkinHulk.Clear();
        ShopConfig.listIdSkinFire.Clear();
        ShopConfig.listIdSkinWofl.Clear();
        ShopConfig.listIdChest.Clear();
        ShopConfig.listIdItem.Clear();
        ShopConfig.listIdBombFx.Clear();
        ShopConfig.listIdBombd.Clear();

        List<ShopSkinHero> list = GameManager.instance.data.listShopSkinHero;
        for (int i = 0; i < list.Count; i++)
        {
            InfoItemShop action = new InfoItemShop();
            // The cast truncates fractional bonuses toward zero, so 12.9 becomes 12.
            action.dame = (int)list[i].damageBonus;
            action.hp = (int)list[i].hpBonus;
            action.description = Localization.Get(list[i].description);
            action.sale = list[i].sale;
            action.saleOff = 0;
            action.priceGold = list[i].coin;
            action.priceDiamond = list[i].diamond;
            action.name = Localization.Get(list[i].name);
            action.id = list[i]._id;
            action.requirement = list[i].requirement;
            // The hero number selects the list: 13 captain, 12 hulk, 11 iron, 14 fire, 15 wolf. A
            // skin with any other hero number is built but lands in no list.
            if (list[i].hero == 13)
            {
                listInfoSkinHeroCaptain.Add(action);
                ShopConfig.listIdSkinCaptain.Add(action.id);
                continue;
            }
            if (list[i].hero == 12)
            {
                listInfoSkinHeroHulk.Add(action);
                ShopConfig.listIdSkinHulk.Add(action.id);
                continue;
            }
            if (list[i].hero == 11)
            {
                listInfoSkinHeroIron.Add(action);
                ShopConfig.listIdSkinIron.Add(action.id);
                continue;
            }
            if (list[i].hero == 14)
            {
                listInfoSkinHeroFire.Add(action);
                ShopConfig.listIdSkinFire.Add(action.id);
                continue;
            }
            if (list[i].hero == 15)
            {
                listInfoSkinHeroWolf.Add(action);
                ShopConfig.listIdSkinWofl.Add(action.id);
                continue;
            }
        }
    }

    public void LoadingDataChest()
    {
        List<ShopChest> list = GameManager.instance.data.listShopChest;
        for (int i = 0; i < list.Count; i++)
        {
            // Chest entries copy the min/max ranges for hero cards, three power-up card slots and
            // coins from the data. They are tagged with the chest tab so that ElementItemShop
            // shows their animated object instead of the icon.
            InfoChestShop action = new InfoChestShop();
            action.id = list[i]._id;
            action.sale = list[i].sale;
            action.saleOff = 0;
            action.priceGold = list[i].coin;
            action.priceDiamond = list[i].diamond;
            action.intDescription = list[i].description;
            action.min_hero_card = list[i].min_hero_card;
            action.max_hero_card = list[i].max_hero_card;
            action.min_powerupcard1 = list[i].min_powerupcard1;
            action.max_powerupcard1 = list[i].max_powerupcard1;
            action.min_powerupcard2 = list[i].min_powerupcard2;
            action.max_powerupcard2 = list[i].max_powerupcard2;
            action.min_powerupcard3 = list[i].min_powerupcard3;
            action.max_powerupcard3 = list[i].max_powerupcard3;
            action.min_coin = list[i].min_coin;
            action.max_coin = list[i].max_coin;
            action.description = Localization.Get(list[i].description);
            action.name = Localization.Get(list[i].name);
            action.typeShop = IDFunctionShop.INDEX_TAB_CHEST;
            listInfoChest.Add(action);
            ShopConfig.listIdChest.Add(action.id);
        }
    }

    public void LoadingDataChestEvent()
    {
        List<ShopChestEvent> list = GameManager.instance.data.listShopChestEvent;
        for (int i = 0; i < list.Count; i++)
        {
            // count_down_time is copied unchanged; ElementItemShop later subtracts
            // Time.realtimeSinceStartup from it to get the seconds left.
            InfoChestEventShop action = new InfoChestEventShop();
            action.id = list[i]._id;
            action.sale = list[i].sale;
            action.saleOff = 0;
            action.priceGold = list[i].coin;
            action.priceDiamond = list[i].diamond;
            action.intDescription = list[i].description;
            action.numberOpenReceiveCard = list[i].numberOpenReceiveCard;
            action.min_hero_card = list[i].min_hero_card;
            action.max_hero_card = list[i].max_hero_card;
            action.list_hero_id = list[i].list_hero_id;
            action.count_down_time = list[i].count_down_time;
            action.description = Localization.Get(list[i].description);
            action.name = Localization.Get(list[i].name);
            action.typeShop = IDFunctionShop.INDEX_TAB_CHEST_EVENT;
            listInfoChestEvent.Add(action);
            ShopConfig.listIdChestEvent.Add(action.id);
        }
    }

    /// <summary>
    /// Bomb styles, like bomb effects and items below, get no typeShop assigned here.
    /// </summary>
    public void LoadingDataBomb()
    {
        List<ShopBombStyle> list = GameManager.instance.data.listShopBombStyle;
        for (int i = 0; i < list.Count; i++)
        {
            InfoItemShop action = new InfoItemShop();
            action.id = list[i]._id;
            action.sale = list[i].sale;
            action.saleOff = 0;
            action.priceGold = list[i].coin;
            action.priceDiamond = list[i].diamond;
            action.requirement = list[i].requirement;
            action.intDescription = list[i].description;
            action.description = Localization.Get(list[i].description);
            action.name = Localization.Get(list[i].name);
            listInfoDataBomb.Add(action);
            ShopConfig.listIdBombd.Add(action.id);
        }
    }

    public void LoadingDataBombFx()
    {
        List<ShopBombEffect> list = GameManager.instance.data.listShopBombEffect;
        for (int i = 0; i < list.Count; i++)
        {
            InfoItemShop action = new InfoItemShop();
            action.id = list[i]._id;
            action.sale = list[i].sale;
            action.saleOff = 0;
            action.priceGold = list[i].coin;
            action.priceDiamond = list[i].diamond;
            action.requirement = list[i].requirement;
            action.description = Localization.Get(list[i].description);
            action.intDescription = list[i].description;
            action.name = Localization.Get(list[i].name);
            listInfoDataBombFx.Add(action);
            ShopConfig.listIdBombFx.Add(action.id);
        }
    }

    public void LoadingDataItem()
    {
        List<ShopItem> list = GameManager.instance.data.listShopItem;
        for (int i = 0; i < list.Count; i++)
        {
            InfoItemShop action = new InfoItemShop();
            action.id = list[i]._id;
            action.sale = list[i].sale;
            action.saleOff = 0;
            action.priceGold = list[i].coin;
            action.priceDiamond = list[i].diamond;
            action.requirement = list[i].requirement;
            // The data's quantity field is copied into quantityReciveItem.
            action.quantityReciveItem = list[i].quantity;
            action.description = Localization.Get(list[i].description);
            action.intDescription = list[i].description;
            action.name = Localization.Get(list[i].name);
            listInfoDataItem.Add(action);
            ShopConfig.listIdItem.Add(action.id);
            // The item's id is used directly as the key into listInfoItemShop to read value1. The
            // entry was already added to the list above, and because it is the same object, the
            // list sees this value too.
            action.attribute1 = GameManager.instance.data.listInfoItemShop[action.id].value1;
        }
    }

    /// <summary>
    /// Re-queries the event for every entry in all ten lists, replacing any previous eventData.
    /// This includes entries whose event ReloadLocal had cleared.
    /// </summary>
    public void ReloadEventDataShop()
    {
        listInfoSkinHeroCaptain.ForEach(a =>
        {
            a.eventData = GameManager.instance.data.GetEventDataByItemId(a.id);
        });
        listInfoSkinHeroHulk.ForEach(a =>
        {
            a.eventData = GameManager.instance.data.GetEventDataByItemId(a.id);
        });
        listInfoSkinHeroIron.ForEach(a =>
        {
            a.eventData = GameManager.instance.data.GetEventDataByItemId(a.id);
        });
        listInfoSkinHeroFire.ForEach(a =>
        {
            a.eventData = GameManager.instance.data.GetEventDataByItemId(a.id);
        });
        listInfoSkinHeroWolf.ForEach(a =>
        {
            a.eventData = GameManager.instance.data.GetEventDataByItemId(a.id);
        });

        listInfoChest.ForEach(a =>
        {
            a.eventData = GameManager.instance.data.GetEventDataByItemId(a.id);
        });

        listInfoChestEvent.ForEach(a =>
        {
            a.eventData = GameManager.instance.data.GetEventDataByItemId(a.id);
        });

        listInfoDataBomb.ForEach(a =>
        {
            a.eventData = GameManager.instance.data.GetEventDataByItemId(a.id);
        });

        listInfoDataBombFx.ForEach(a =>
        {
            a.eventData = GameManager.instance.data.GetEventDataByItemId(a.id);
        });

        listInfoDataItem.ForEach(a =>
        {
            a.eventData = GameManager.instance.data.GetEventDataByItemId(a.id);
        });
    }

    /// <summary>
    /// Stores the game data's dictionary itself, not a copy, so changes on either side are shared.
    /// </summary>
    public void LoaddingFlag()
    {
        infoFlag = GameManager.instance.data.flag;
    }

    public void LoaddingAvatar()
    {
        infoAvatar = GameManager.instance.data.avatar;
    }

    /// <summary>
    /// As with the flag and avatar maps, this loader and the two below share the game data's lists
    /// by reference.
    /// </summary>
    public void LoadingHeroCard()
    {
        listDataHeroCard = GameManager.instance.data.listShopHeroCard;
    }

    public void LoadingPowerUpcard()
    {
        listDataPowerUpCard = GameManager.instance.data.listlistShopPowerUpCard;
    }

    public void LoadingSkinHero()
    {
        listDataSkinHero = GameManager.instance.data.listShopSkinHero;
    }
}
