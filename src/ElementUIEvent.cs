/*
 * Displays one sale event entry in the event list and prepares everything a purchase of it needs.
 * Init stores the event, and for shop-mode events ShowShop looks up the shop card. It hides the
 * entry when the card is missing, already owned or its schedule has ended, and otherwise works out
 * the price kind, price, level requirement and reward list. SetupLayerShop draws the purchase
 * counter and price color, and EventUIController calls it again after each purchase. ClickAction
 * hands the entry to EventUIController.SelectEvent, which reads the typePrice, price,
 * levelRequire, shopCard and rewards set here.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Linq;
using UnityEngine.Purchasing;
using System;

public class ElementUIEvent : MonoBehaviour {
    /// <summary>
    /// COIN and DIAMOND are passed as ints to the buy request in EventUIController.SelectEvent, so
    /// their values matter; IAP entries go through the store instead.
    /// </summary>
    public enum TypePrice {
        COIN = 1,
        DIAMOND = 2,
        IAP = 3
    }

    public Button btAction;

    [Space(10)]
    public Text txtTitle;
    public Text txtTime;
    public Text txtProgressBar;
    public Text txtSaleOff;
    public Text txtBtName;

    public Text txtLevelRequire;

    [Space(10)]
    public Image imgProgress;

    [Space(10)]
    public GameObject gSaleOff;
    public GameObject gProgressBar;
    [Space(10)]
    public GameObject gRewardContent;
    public GameObject gRewardPrefab;

    [Space(10)]
    public GameObject gIconCoin;
    public GameObject gIconDiamond;
    public GameObject gLevelRequire;

    [Space(10)]
    public ScrollRect scrollReward;

    [HideInInspector]
    public MEventData eventData;

    [HideInInspector]
    public List<ElementUIEventReward> uiRewards;

    /// <summary>
    /// Built by ShowShop; after a successful purchase EventUIController hands this list to the
    /// profile, the inventory and the reward screen.
    /// </summary>
    public List<RewardServer> rewards;

    [HideInInspector]
    public TypePrice typePrice;

    [HideInInspector]
    public int price;

    [HideInInspector]
    public int levelRequire;

    [HideInInspector]
    public BaseShop shopCard;

    void Start() {
        // The listener is added once in Start, so calling Init again on the same object adds no
        // extra click handler.
        btAction.onClick.AddListener(() => {
            ClickAction();
        });
    }

    public void Init(MEventData eventData) {
        this.eventData = eventData;
        ShowData();
    }

    public void ShowData() {
        // Only mode 0 (shop sale events) is drawn; other modes leave the entry as the prefab built
        // it.
        if (eventData.data.Mode == 0) {
            ShowShop();
        }
    }

    public void ShowShop() {
        Debug.LogWarning("eventData.itemId: " + eventData.itemId);
        // Chest item types skip the lookup, so shopCard keeps its earlier value, which is null on
        // a fresh entry, and the entry is then hidden just below.
        if (eventData.data.ItemType != (int) ItemType.TYPE_CHEST) {
            // The general product table is tried first; the diamond shop list, matched by _id, is
            // the fallback.
            if (GameManager.instance.listProduct.ContainsKey(eventData.itemId)) {
                shopCard = GameManager.instance.listProduct[eventData.itemId];
            } else {
                shopCard = GameManager.instance.data.listShopDaimond.FirstOrDefault(a => a._id == eventData.itemId);
            }
        }

        if (shopCard == null) {
            gameObject.SetActive(false);
            return;
        }

        // Starts empty so that non-combo cards fall through to the single-reward case near the
        // end.
        rewards = new List<RewardServer>();

        // The badge shows only for a positive percent change, e.g. Type DECREASE_PERCENT with
        // Value 20 gives "-20%".
        if (eventData.data.Value > 0) {
            if (eventData.data.Type == (int) TypeChange.DECREASE_PERCENT || eventData.data.Type == (int) TypeChange.INCREASE_PERCENT) {
                gSaleOff.SetActive(true);
                string opera = eventData.data.Type == (int) TypeChange.DECREASE_PERCENT ? "-" : eventData.data.Type == (int) TypeChange.INCREASE_PERCENT ? "+" : string.Empty;
                txtSaleOff.text = opera + eventData.data.Value + "%";
            }
        }

        int coin = 0;
        int diamond = 0;
        int quantity = 1;
        string priceIap = string.Empty;

        TypeReward typeReward = TypeReward.ITEM;

        // Combo cards carry their own reward list; an INCREASE_PERCENT event passes Value to the
        // conversion as a multiplier, and any other type passes 1.
        if (shopCard.group == (int) ShopGroup.COMBO) {
            ShopCombo shop = (ShopCombo) shopCard;
            coin = shop.coin;
            diamond = shop.diamond;
            levelRequire = shop.requirement;
            rewards = ConvertRewardHelper.ConvertToRewardServers(shop, eventData.data.Type == (int) TypeChange.INCREASE_PERCENT ? eventData.data.Value : 1);
        } else if (shopCard.group == (int) ShopGroup.COIN) {
            ShopCoin shop = (ShopCoin) shopCard;
            diamond = shop.diamond;
            quantity = shop.coin;
            levelRequire = 0;
            typeReward = TypeReward.COIN;
        } else if (shopCard.group == (int) ShopGroup.DIAMOND) {
            ShopDaimond shop = (ShopDaimond) shopCard;
            quantity = shop.diamond;
            levelRequire = 0;
            typeReward = TypeReward.DIAMOND;
            Product product = InAppPurchaseController.instance.GetProduct(shop.packageid);
            if (product != null) {
                priceIap = product.metadata.localizedPriceString;
            } else {
                priceIap = "XXX";
            }
        } else {
            // Cosmetic groups check the inventory: a hero skin, bomb style or bomb effect the
            // player already holds (quantity above 0) hides the entry. Chests never count as
            // owned, and an unknown group keeps zero costs and so becomes IAP.
            DataInventory dataInventory = SceneUIController.instance.dataInventory;
            bool haveItem = false;
            switch (shopCard.group) {
                case (int) ShopGroup.ITEM: {
                        ShopItem shop = (ShopItem) shopCard;
                        coin = shop.coin;
                        diamond = shop.diamond;
                        quantity = shop.quantity;
                        levelRequire = shop.requirement;
                        break;
                    }
                case (int) ShopGroup.HERO: {
                        ShopSkinHero shop = (ShopSkinHero) shopCard;
                        coin = shop.coin;
                        diamond = shop.diamond;
                        levelRequire = shop.requirement;
                        haveItem = dataInventory.listInfoDataSkinInventory[dataInventory.hashMapSkinHero[shop._id]].quantity > 0;
                        break;
                    }
                case (int) ShopGroup.BOMB: {
                        ShopBombStyle shop = (ShopBombStyle) shopCard;
                        coin = shop.coin;
                        diamond = shop.diamond;
                        levelRequire = shop.requirement;
                        haveItem = dataInventory.listInfoDataBombInventory[dataInventory.hashMapBomb[shop._id]].quantity > 0;
                        break;
                    }
                case (int) ShopGroup.EFFECT: {
                        ShopBombEffect shop = (ShopBombEffect) shopCard;
                        coin = shop.coin;
                        diamond = shop.diamond;
                        levelRequire = shop.requirement;
                        haveItem = dataInventory.listInfoDataBombFxInventory[dataInventory.hashMapBombFx[shop._id]].quantity > 0;
                        break;
                    }
                case (int) ShopGroup.CHEST: {
                        ShopChest shop = (ShopChest) shopCard;
                        coin = shop.coin;
                        diamond = shop.diamond;
                        levelRequire = shop.requirement;
                        haveItem = false;
                        break;
                    }
                case (int) ShopGroup.CHEST_2: {
                        ShopChestEvent shop = (ShopChestEvent) shopCard;
                        coin = shop.coin;
                        diamond = shop.diamond;
                        levelRequire = shop.requirement;
                        haveItem = false;
                        break;
                    }
                default:
                    break;
            }
            if (haveItem) {
                gameObject.SetActive(false);
                return;
            }
        }

        // Coin wins over diamond when a card has both, e.g. coin 100 and diamond 5 gives COIN with
        // price eventData.GetPrice(100). The price text moves 25 units right to make room for the
        // currency icon; IAP text stays centered and keeps the store price string.
        if (coin > 0) {
            typePrice = TypePrice.COIN;
            gIconCoin.SetActive(true);
            price = eventData.GetPrice(coin);
            priceIap = price.ToString();
            txtBtName.GetComponent<RectTransform>().anchoredPosition = new Vector3(25f, 5f, 0f);
        } else if (diamond > 0) {
            typePrice = TypePrice.DIAMOND;
            gIconDiamond.SetActive(true);
            price = eventData.GetPrice(diamond);
            priceIap = price.ToString();
            txtBtName.GetComponent<RectTransform>().anchoredPosition = new Vector3(25f, 5f, 0f);
        } else {
            txtBtName.GetComponent<RectTransform>().anchoredPosition = new Vector3(0, 5f, 0f);
            typePrice = TypePrice.IAP;
        }

        txtBtName.text = priceIap;

        // The requirement turns red when it is above the player's current levelExp; nothing is
        // shown for 0.
        if (levelRequire > 0) {
            gLevelRequire.SetActive(true);
            txtLevelRequire.text = "Lv." + levelRequire;
            if (levelRequire > SceneUIController.instance.dataInventory.levelExp) {
                txtLevelRequire.color = Color.red;
            } else {
                txtLevelRequire.color = Color.white;
            }
        }

        // An expired schedule hides the entry and returns before rewards are built or the counter
        // is drawn. A live schedule starts the countdown, which hides the entry when it reaches
        // zero.
        if (eventData.schedule != null) {
            DateTime now = DateTime.UtcNow;
            TimeSpan timeCountDown = eventData.schedule.EndTime - now;
            if (timeCountDown.TotalSeconds > 0)
                StartCoroutine(ShowCountDown(timeCountDown.TotalSeconds));
            else {
                gameObject.SetActive(false);
                return;
            }
        }

        // A card without its own reward list gets one reward: the card itself, typed ITEM, COIN or
        // DIAMOND as chosen above, with its quantity passed through eventData.GetQuantity.
        if (rewards.Count <= 0) {
            rewards.Add(new RewardServer() {
                type = typeReward,
                    id = shopCard._id,
                    quantity = eventData.GetQuantity(quantity)
            });
        }

        LoadReward(rewards);
        SetupLayerShop();
    }

    public void ShowQuest() {

    }

    /// <summary>
    /// Shows the purchase limit: with data.Time 5 and GetTimed 2 the title reads "Name (2/5)" and
    /// the button stays active; at 5/5 the button is disabled and the count takes the same color as
    /// "/5". A Time of 0 disables nothing and shows no counter. The price text turns red when the
    /// player's coins or diamonds are below it; IAP entries keep their color.
    /// </summary>
    public void SetupLayerShop() {
        int timed = eventData.GetTimed();
        bool checkCountTime = timed >= eventData.data.Time;
        if (eventData.data.Time > 0 && checkCountTime) {
            btAction.interactable = false;
        }
        txtTitle.text = Localization.Get(shopCard.name) + (eventData.data.Time > 0 ? " (" + Common.ColorString(timed.ToString(), !checkCountTime ? "#DB3409FF" : "#218127FF") + Common.ColorString("/" + eventData.data.Time, "#218127FF") + ")" : string.Empty);
        if (typePrice == TypePrice.COIN) {
            if (price > SceneUIController.instance.dataInventory.coin) {
                txtBtName.color = Color.red;
            } else {
                txtBtName.color = Color.white;
            }
        } else if (typePrice == TypePrice.DIAMOND) {
            if (price > SceneUIController.instance.dataInventory.diamond) {
                txtBtName.color = Color.red;
            } else {
                txtBtName.color = Color.white;
            }
        }
    }

    /// <summary>
    /// Adds one reward prefab per reward under gRewardContent; with fewer than 7 rewards scrolling
    /// is turned off. Earlier reward objects are not removed here.
    /// </summary>
    void LoadReward(List<RewardServer> rewards) {
        uiRewards = new List<ElementUIEventReward>();
        if (rewards.Count < 7) {
            scrollReward.enabled = false;
        }
        foreach (var reward in rewards) {
            GameObject gReward = Instantiate(gRewardPrefab);
            gReward.transform.SetParent(gRewardContent.transform, false);

            ElementUIEventReward uiReward = gReward.GetComponent<ElementUIEventReward>();
            uiReward.Init(reward);

            uiRewards.Add(uiReward);
        }
    }

    void ClearReward() {
        if (uiRewards != null)
            uiRewards.ForEach(a => Destroy(a.gameObject));
    }

    /// <summary>
    /// Counts down by frame time from the seconds left when ShowShop ran and redraws the text each
    /// frame; at zero it hides the timer text and the whole entry.
    /// </summary>
    IEnumerator ShowCountDown(double sTemp) {
        double s = sTemp;
        txtTime.gameObject.SetActive(true);
        while (s > 0) {
            s -= Time.deltaTime;
            txtTime.text = Common.SecondToHourString(s);
            yield return null;
        }
        txtTime.gameObject.SetActive(false);
        gameObject.SetActive(false);
    }

    /// <summary>
    /// EventUIController.SelectEvent handles the purchase flow, the checks and the server requests.
    /// </summary>
    public void ClickAction() {
        SceneUIController.instance.eventUIController.SelectEvent(this);
    }
}
