/*
 * Runs the event window, where two tabs list events of mode 0 (sale) and mode 1 (quest), with one
 * ElementUIEvent per event. A click on a sale entry goes through SelectEvent, which sends store
 * purchases to InAppPurchaseController. If CanBuyProduct passes, chests go to OpenChess and other
 * goods go to the buy request. The server answers arrive in CallBackBuyItem or CallBackOpenChest,
 * which grant rewards, take the price from local currency and raise the entry's purchase count.
 * These handlers are hooked up only while the window is enabled.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class EventUIController : MonoBehaviour {
    public enum EventTab {
        SaleOff,
        Quest
    }

    public Button btClose;

    public List<Button> btTabs;

    [Space(10)]
    public List<GameObject> gTabOpens;

    [Space(10)]
    public GameObject gEventContent;
    public GameObject gEventPrefab;

    /// <summary>
    /// Events of the current tab's mode, refreshed by LoadEventTab.
    /// </summary>
    List<MEventData> eventDatas;

    List<ElementUIEvent> uiEvents;

    EventTab currentTab = EventTab.SaleOff;

    /// <summary>
    /// The entry of the last purchase attempt. The server callbacks read its rewards, price and
    /// shop card, so it must be set before any request goes out.
    /// </summary>
    ElementUIEvent uiEventSelected;

    void Awake() {

    }

    void Start() {
        btClose.onClick.AddListener(() => {
            ClickBack();
        });

        btTabs.ForEach(a => {
            a.onClick.AddListener(() => {
                ClickTab(a);
            });
        });
    }

    void OnEnable() {
        // Assigning with = replaces any other handler on callbackOpenchess, while the two other
        // callbacks are added alongside existing handlers. A server data update rebuilds the
        // current tab.
        GameManager.instance.gameConnector.callBackBuyProductFromEvent += CallBackBuyItem;
        GameManager.instance.gameConnector.callbackOpenchess = CallBackOpenChest;
        GameManager.instance.gameConnector.callBackUpdateData += LoadEventTab;
    }

    void OnDisable() {
        GameManager.instance.gameConnector.callBackBuyProductFromEvent -= CallBackBuyItem;
        GameManager.instance.gameConnector.callbackOpenchess -= CallBackOpenChest;
        GameManager.instance.gameConnector.callBackUpdateData -= LoadEventTab;
        // Entries are destroyed on close, so each opening needs Init or LoadEventTab to rebuild
        // the list.
        ClearData();
    }

    public void CallBackBuyItem(BuyProductInbound buyProductInbound) {
        // Only return code 0 counts as success; other codes are ignored with no message.
        if (buyProductInbound.returnCode == 0) {
            GameManager.instance.data.profile.AddRewards(uiEventSelected.rewards);

            SceneUIController.instance.dataInventory.UpdateCardByReward(uiEventSelected.rewards);

            SceneUIController.instance.OpenCanvasReward(uiEventSelected.rewards, 0);

            BuyItemSuccess();
            Common.PushGABuyShop(uiEventSelected.eventData.itemId);
            SceneUIController.instance.lobbyController.SetCoin();
            SceneUIController.instance.lobbyController.SetDiamond();
            // The local purchase count is raised before SetupLayerShop so the counter and button
            // reflect the new total. Init then rebuilds the whole list on the first tab.
            uiEventSelected.eventData.playerData.Time++;
            uiEventSelected.SetupLayerShop();
            Init();
        }
    }

    void CallBackOpenChest(OpenChessInbound data) {
        if (data.returnCode == 0) {
            SoundManager.instance.PlayFxSound("Reward");
            GameManager.instance.data.profile.AddRewards(data.rewards);
            SceneUIController.instance.dataInventory.UpdateCardByReward(data.rewards);
            // A normal chest opens with an index taken from the card id; any other chest card,
            // which from SelectEvent can only be CHEST_2, opens as a special chest.
            if (uiEventSelected.shopCard.group == (int) ShopGroup.CHEST) {

                SceneUIController.instance.OpenCanvasOpenChest(
                    data.rewards,
                    OpenChestController.TypeChest.Normal,
                    ConvertId.IndexChest(uiEventSelected.shopCard._id),
                    isOpenFirst: true
                );
            } else {
                SceneUIController.instance.OpenCanvasOpenChest(data.rewards, OpenChestController.TypeChest.Special, 0, isOpenFirst: true);

                GAManager.TrackEvent("Shop", "BoxBuy", "Buy_Box4");
            }
            BuyItemSuccess();
            GameManager.instance.data.profile.UpdateStatistic((int)StatisticId.STATISTIC_BUY_GOODS, 1);
            Common.PushGABuyShop(uiEventSelected.eventData.itemId);
            SceneUIController.instance.lobbyController.SetCoin();
            SceneUIController.instance.lobbyController.SetDiamond();
            uiEventSelected.eventData.playerData.Time++;
            uiEventSelected.SetupLayerShop();
        }
    }

    void ClickBack() {
        SceneUIController.instance.CloseCanvasEvent();
    }

    /// <summary>
    /// btTabs and gTabOpens must line up with the EventTab order, since the button's index becomes
    /// the tab. For example, clicking btTabs[1] shows gTabOpens[1], hides that button, brings back
    /// button 0 and sets Quest.
    /// </summary>
    void ClickTab(Button btTab) {
        int index = btTabs.IndexOf(btTab);
        gTabOpens[((int) currentTab)].SetActive(false);
        btTabs[((int) currentTab)].gameObject.SetActive(true);

        gTabOpens[index].SetActive(true);
        btTab.gameObject.SetActive(false);

        currentTab = (EventTab) index;
        LoadEventTab();
    }

    /// <summary>
    /// Opens the sale tab and loads its events.
    /// </summary>
    public void Init() {
        ClickTab(btTabs[0]);
    }

    public void LoadEventTab() {
        switch (currentTab) {
            case EventTab.SaleOff:
                eventDatas = GameManager.instance.data.GetEventByMode(0);
                break;
            case EventTab.Quest:
                eventDatas = GameManager.instance.data.GetEventByMode(1);
                break;
            default:
                break;
        }

        CreateListEvent();
    }

    /// <summary>
    /// Destroy takes effect at the end of the frame, so old entries still sit under gEventContent
    /// while the new ones are created.
    /// </summary>
    void CreateListEvent() {
        ClearData();
        uiEvents = new List<ElementUIEvent>();
        foreach (var eventData in eventDatas) {
            GameObject gEventData = Instantiate(gEventPrefab);
            gEventData.transform.SetParent(gEventContent.transform, false);

            ElementUIEvent uiReward = gEventData.GetComponent<ElementUIEvent>();
            uiReward.Init(eventData);

            uiEvents.Add(uiReward);
        }
    }

    void ClearData() {
        foreach (Transform item in gEventContent.transform) {
            Destroy(item.gameObject);
        }
    }

    /// <summary>
    /// Only the sale tab starts purchases. IAP entries go to the store with the diamond card's
    /// packageid. Coin and diamond entries must pass CanBuyProduct, and then either chest group
    /// requests a chest open while other goods request a buy with the price kind as an int.
    /// </summary>
    public void SelectEvent(ElementUIEvent uiItem) {
        uiEventSelected = uiItem;
        if (currentTab == EventTab.SaleOff) {
            if (uiItem.typePrice == ElementUIEvent.TypePrice.IAP) {
                InAppPurchaseController.instance.BuyDiamond((uiItem.shopCard as ShopDaimond).packageid);
            } else {
                if (CanBuyProduct(uiItem)) {
                    if (uiItem.shopCard.group == (int) ShopGroup.CHEST || uiItem.shopCard.group == (int) ShopGroup.CHEST_2) {
                        GameManager.instance.gameConnector.requestServer.OpenChess(uiItem.eventData.itemId);
                    } else {
                        GameManager.instance.gameConnector.requestServer.GetDataBuyProduct(uiItem.eventData.itemId, (int) uiItem.typePrice);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Checks run in the order coin, diamond, level; the first failure shows a dialog and returns
    /// false. The currency dialogs offer to open the matching shop page.
    /// </summary>
    bool CanBuyProduct(ElementUIEvent uiItem) {
        int level = SceneUIController.instance.dataInventory.levelExp;
        int coin = SceneUIController.instance.dataInventory.coin;
        int diamond = SceneUIController.instance.dataInventory.diamond;
        if (uiItem.typePrice == ElementUIEvent.TypePrice.COIN && coin < uiItem.price) {
            DialogBehaviour.Instance.ShowDialog("FAILED", "Not enough coin! Get more?", () => {
                SceneUIController.instance.shopController.OpenShopCoin();
            }, null);
            return false;
        }

        if (uiItem.typePrice == ElementUIEvent.TypePrice.DIAMOND && diamond < uiItem.price) {
            DialogBehaviour.Instance.ShowDialog("FAILED", "Not enough diamond! Get more?", () => {
                SceneUIController.instance.shopController.OpenShopDiamond();
            }, null);
            return false;
        }

        if (uiItem.levelRequire > level) {
            DialogBehaviour.Instance.ShowDialog("FAILED", "Level requirement " + uiItem.levelRequire);
            return false;
        }
        return true;
    }

    /// <summary>
    /// Takes the price from local currency and refreshes the currency displays; IAP purchases
    /// change nothing here.
    /// </summary>
    void BuyItemSuccess() {
        if (uiEventSelected.typePrice == ElementUIEvent.TypePrice.DIAMOND) {
            SceneUIController.instance.dataInventory.diamond -= uiEventSelected.price;
            SceneUIController.instance.dataInventory.UpdateDiamondAll();
        } else if (uiEventSelected.typePrice == ElementUIEvent.TypePrice.COIN) {
            SceneUIController.instance.dataInventory.coin -= uiEventSelected.price;
            SceneUIController.instance.dataInventory.UpdateCoinAll();
        }
    }

}
