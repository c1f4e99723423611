/*
 * Lets the player pick which owned item, power-up card, hero skin, bomb effect or bomb style to
 * equip for the current hero, from a scrolling list of pooled InfoItem elements. A public Active*
 * method sets the tab type and the currently equipped id. Open then re-enables layout, shows the
 * panel, sorts the profile's owned products by group (GetInfo) and hides every pooled element
 * (SetInfo). The matching SetInfo* method fills elements from index 0 and appends a go-to-shop
 * button, and Disablelayout freezes the layout. Clicking an element runs CheckSellectItem, which
 * sets idChoose and indexChoose and wires that element to Equip and UnEquip. Those write the
 * choice to the per-hero profile slots, to GameManager and to the slot widgets on the campaign
 * hero screen.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One panel serves all five tabs; the type field decides the header text, the shop that GotoShop
/// opens, the preview lookup and which equip path runs.
/// </summary>
public class ChooseCard : MonoBehaviour
{
    /// <summary>
    /// Asked through CheckAutoMove in CheckSellectItem to scroll toward the clicked element.
    /// </summary>
    public CrollViewController crollViewController;

    /// <summary>
    /// Both are switched on in Open so rebuilt elements get sized and placed, and switched off by
    /// Disablelayout shortly after, so later sibling reordering does not move elements.
    /// </summary>
    public ContentSizeFitter contentSizeFitter;
    public LayoutGroup layoutGroup;

    /// <summary>
    /// Border sprite for skin elements; sprBorderCard below is used on every other tab.
    /// </summary>
    public Sprite sprBorderHero;
    public Sprite sprBorderCard;
    /// <summary>
    /// Instantiated only when a fill needs more elements than the pool held when SetInfo ran.
    /// </summary>
    public GameObject prefabElement;
    /// <summary>
    /// Pool of element views shared by all tabs, created in SetInfo if null and grown on demand;
    /// nothing in this class removes entries, so elements past what the current tab needs stay
    /// hidden.
    /// </summary>
    public List<InfoItem> listElement { get; set; }
    public Text txtNameTap;
    public Image imgIcon;
    public Text txtName;
    public Text txtDes;

    /// <summary>
    /// Parent that newly instantiated elements are attached to, keeping their local layout values
    /// rather than world position.
    /// </summary>
    public Transform content;

    /// <summary>
    /// Placeholder icon shown in the preview while nothing on the tab is marked as equipped.
    /// </summary>
    public Sprite noneItem;
    public Sprite iconGotoShop;
    /// <summary>
    /// Made visible and pointed at by the tutorial in CheckSellectItem, and pointed at again from
    /// Equip during the item tutorial.
    /// </summary>
    public Button btConfirm;

    /// <summary>
    /// Pool size captured in SetInfo before a fill; the SetInfo* methods and AddButtonShop reuse an
    /// element only below this index and instantiate at or above it, even if the pool grew during
    /// the same fill.
    /// </summary>
    private int numberElement = 0;

    /// <summary>
    /// Owned products of each kind keyed by product id, rebuilt on every Open by GetInfo. Skins are
    /// split per hero so each hero's tab lists only its own.
    /// </summary>
    Dictionary<int, ShopPowerUpCard> listPowerUpCardShop;
    Dictionary<int, ShopItem> listItemShop;
    Dictionary<int, ShopBombEffect> listBombEffectShop;
    Dictionary<int, ShopSkinHero> listSkinCaptainShop;
    Dictionary<int, ShopSkinHero> listSkinIronManShop;
    Dictionary<int, ShopSkinHero> listSkinHummanTouchShop;
    Dictionary<int, ShopSkinHero> listSkinHulkShop;
    Dictionary<int, ShopSkinHero> listSkinWolverinShop;
    Dictionary<int, ShopBombStyle> listBombStyleShop;
    /// <summary>
    /// Id the panel treats as the current choice: set to the equipped id by each Active* method,
    /// then to the clicked element's id by CheckSellectItem. The unequip paths write -1 for an
    /// empty slot, which Equip refuses.
    /// </summary>
    int idChoose = 0;

    /// <summary>
    /// Index into listElement of the last clicked element; Equip and UnEquip change the border and
    /// label of this element.
    /// </summary>
    int indexChoose = 0;

    /// <summary>
    /// Shared opening step for every Active* method, which must set type and idChoose first because
    /// SetInfo reads type. Layout is enabled before the rebuild so the elements shown next are
    /// arranged; the SetInfo* fill runs after this call returns.
    /// </summary>
    public void Open(int index, InfoItemSelect card)
    {
        Enablelayout();
        this.gameObject.SetActive(true);
        GetInfo();
        SetInfo();
    }

    /// <summary>
    /// Hides the panel and hands control back to the campaign hero screen.
    /// </summary>
    public void Close()
    {
        // During the item tutorial, closing advances the tutorial to point at the play button and
        // marks the scene as a tutorial scene.
        if (Tutorials.instance.isTutorialUseItem)
        {
            GAManager.TrackEvent("Tutorial", "Map2", "Choose_Item_Close");
            Tutorials.instance.Step7TutMap2(SceneUIController.instance.chooseHeroCampaign.btPlay);
            GameManager.instance.isSceneTutorial = true;

        }
        // The flag is cleared and the panel hidden before CheckNewCard runs on the campaign
        // screen.
        SceneUIController.instance.chooseHeroCampaign.isChooseCard = false;
        this.gameObject.SetActive(false);
        SceneUIController.instance.chooseHeroCampaign.CheckNewCard();
    }
    /// <summary>
    /// Tab shown now; set by the Active* methods and read by SetInfo, GotoShop, CheckSellectItem,
    /// Equip and UnEquip.
    /// </summary>
    TypeTab type;
    /// <summary>
    /// Rebuilds the per-kind dictionaries from the profile's owned list. Each owned id is looked up
    /// in GameManager's product table and routed by its group; groups with no case are skipped.
    /// Dictionary.Add throws if the profile lists the same id twice within one group.
    /// </summary>
    void GetInfo()
    {
        listPowerUpCardShop = new Dictionary<int, ShopPowerUpCard>();
        listItemShop = new Dictionary<int, ShopItem>();
        listBombStyleShop = new Dictionary<int, ShopBombStyle>();
        listSkinCaptainShop = new Dictionary<int, ShopSkinHero>();
        listSkinHulkShop = new Dictionary<int, ShopSkinHero>();
        listSkinHummanTouchShop = new Dictionary<int, ShopSkinHero>();
        listSkinIronManShop = new Dictionary<int, ShopSkinHero>();
        listSkinWolverinShop = new Dictionary<int, ShopSkinHero>();
        listBombEffectShop = new Dictionary<int, ShopBombEffect>();
        // Owned entries; only their ids are used here, to index the product table.
        List<ItemHeroProfile> listProfile = GameManager.instance.data.profile.listItem;

        for (int i = 0; i < listProfile.Count; i++)
        {
            // The cast in each case relies on a product's group matching its concrete class.
            switch (GameManager.instance.listProduct[listProfile[i].id].group)
            {
                case ProductGroup.POWER_UP_CARD:
                    ShopPowerUpCard powerUp = (ShopPowerUpCard)GameManager.instance.listProduct[listProfile[i].id];
                    listPowerUpCardShop.Add(listProfile[i].id, powerUp);
                    break;
                case ProductGroup.ITEM:
                    ShopItem item = (ShopItem)GameManager.instance.listProduct[listProfile[i].id];
                    listItemShop.Add(listProfile[i].id, item);
                    break;
                case ProductGroup.TANK:
                    ShopSkinHero skin = (ShopSkinHero)GameManager.instance.listProduct[listProfile[i].id];
                    // Skins are sorted by their hero number 11 to 15; a skin with any other hero
                    // value lands in no dictionary and shows on no tab.
                    if (skin.hero == 13)
                    {// CAPTIN
                        listSkinCaptainShop.Add(listProfile[i].id, skin);
                    }
                    else if (skin.hero == 12)
                    {//HULK
                        listSkinHulkShop.Add(listProfile[i].id, skin);

                    }
                    else if (skin.hero == 14)
                    {//HUMMANTOUCH
                        listSkinHummanTouchShop.Add(listProfile[i].id, skin);

                    }
                    else if (skin.hero == 11)
                    {//IRONMAN
                        listSkinIronManShop.Add(listProfile[i].id, skin);

                    }
                    else if (skin.hero == 15)
                    {//WOLVERIN
                        listSkinWolverinShop.Add(listProfile[i].id, skin);

                    }
                    break;
                case ProductGroup.BOMB_FX:
                    ShopBombEffect bombEffect = (ShopBombEffect)GameManager.instance.listProduct[listProfile[i].id];
                    listBombEffectShop.Add(listProfile[i].id, bombEffect);
                    break;
                case ProductGroup.BOMB_STYLE:
                    ShopBombStyle style = (ShopBombStyle)GameManager.instance.listProduct[listProfile[i].id];
                    listBombStyleShop.Add(listProfile[i].id, style);
                    break;
                default:
                    break;
            }

        }

        // The power-up dictionary is rebuilt by inserting its pairs in ascending id order, which
        // the positional ElementAt walk in SetInfoPowerupCard then reads; the other dictionaries
        // are not re-ordered.
        listPowerUpCardShop = listPowerUpCardShop.OrderBy(key => key.Key).ToDictionary(x => x.Key, y => y.Value);


    }

    /// <summary>
    /// Resets the panel before a fill: hides every pooled element, puts the preview in the
    /// not-equipped state and sets the header from type. The preview seen afterwards is whatever
    /// the SetInfo* fill writes when it meets an equipped id.
    /// </summary>
    public void SetInfo()
    {
        if (listElement == null)
        {
            listElement = new List<InfoItem>();
        }
        // Snapshot of the pool size; for example with 8 pooled elements, a fill of 10 entries
        // reuses indexes 0 to 7, instantiates two more, and the shop button at index 10 is
        // instantiated as well.
        numberElement = listElement.Count;
        for (int i = 0; i < numberElement; i++)
        {
            // Moving each element last in list order puts them back into list order among the
            // content's children, undoing earlier SetAsLastSibling moves from clicks and the shop
            // button.
            listElement[i].rec.SetAsLastSibling();
            listElement[i].SetActive(false);

        }
        // Default preview; a fill overwrites it only when an element matches the equipped slots or
        // idChoose.
        imgIcon.sprite = noneItem;
        txtName.text = "Not equip";
        txtDes.text = "Choose item below";
        switch (type)
        {
            case TypeTab.ITEM:
                txtNameTap.text = "CHOOSE ITEM";
                break;
            case TypeTab.POWERUP_CARD:
                txtNameTap.text = "CHOOSE POWERUP CARD";
                break;
            case TypeTab.BOMB_FX:
                txtNameTap.text = "CHOOSE BURST";
                break;
            case TypeTab.BOMB_STYLE:
                txtNameTap.text = "CHOOSE BOMB";
                break;
            case TypeTab.SKIN:
                txtNameTap.text = "CHOOSE COSTUME";
                break;
        }
    }

    /// <summary>
    /// Click handler of the plus element. Does nothing during the item tutorial; otherwise closes
    /// the campaign hero screen and this panel and opens the shop for the current tab.
    /// </summary>
    void GotoShop()
    {
        if (Tutorials.instance.isTutorialUseItem)
        {
            return;
        }
        SceneUIController.instance.CloseChooseHeroCampain();
        this.gameObject.SetActive(false);
        switch (type)
        {
            case TypeTab.BOMB_FX:
                SceneUIController.instance.OpenShopBombFx();
                break;
            case TypeTab.BOMB_STYLE:
                SceneUIController.instance.OpenShopBombStyle();
                break;
            case TypeTab.SKIN:
                SceneUIController.instance.OpenShopSkin();
                break;
            case TypeTab.ITEM:
                SceneUIController.instance.OpenShopItem();
                break;
            case TypeTab.POWERUP_CARD:
                SceneUIController.instance.OpenShopBox();
                break;
        }
    }
    /// <summary>
    /// Places the go-to-shop button at listElement index indexAdd, which callers pass as one past
    /// the last filled index, for example 5 after entries at 0 to 4; with no entries shown they
    /// pass 1. Id -1 marks the element as the shop button, and its click goes to GotoShop instead
    /// of CheckSellectItem.
    /// </summary>
    void AddButtonShop(int indexAdd)
    {
        // Below the pool size an existing element is reused, so its old click listener must be
        // removed before GotoShop is added; otherwise a new element is instantiated and appended.
        if (indexAdd < numberElement)
        {
            listElement[indexAdd].g_new.SetActive(false);
            listElement[indexAdd].SetActive(true);
            listElement[indexAdd].icon.enabled = false;
            listElement[indexAdd].border.enabled = false;
            listElement[indexAdd].g_plus.SetActive(true);
            listElement[indexAdd].id = -1;
            listElement[indexAdd].bt.onClick.RemoveAllListeners();
            listElement[indexAdd].bt.onClick.AddListener(GotoShop);
            // Moved last so the button follows the filled elements among the content's children.
            listElement[indexAdd].rec.SetAsLastSibling();
        }
        else
        {
            // A fresh element has no listeners to remove; it is appended at the end of
            // listElement, which equals indexAdd only when every lower index already exists.
            GameObject go = Instantiate(prefabElement);
            InfoItem infoAdd = go.GetComponent<InfoItem>();
            infoAdd.icon.enabled = false;
            infoAdd.g_plus.SetActive(true);
            infoAdd.icon.sprite = noneItem;
            infoAdd.border.enabled = false;
            infoAdd.id = -1;
            infoAdd.bt.onClick.AddListener(GotoShop);
            go.transform.SetParent(content, false);
            listElement.Add(infoAdd);
            infoAdd.g_new.SetActive(false);
            infoAdd.rec.SetAsLastSibling();
        }
    }

    /// <summary>
    /// Marks an item element as equipped when its id sits in any of the three item slots in
    /// GameManager.listIndexItemPlayer, and fills the top preview with that item. The description's
    /// placeholder is filled with value1 from the item's shop info. With several equipped items on
    /// the list, the preview ends on the last one the fill reaches.
    /// </summary>
    void CheckItemSelected(InfoItem infoItem, ShopItem shopItem)
    {
        for (int i = 0; i < 3; i++)
        {
            if (shopItem._id == GameManager.instance.listIndexItemPlayer[i])
            {
                infoItem.EquipText();
                infoItem.border.enabled = true;
                infoItem.border.sprite = sprBorderCard;
                imgIcon.sprite = GameManager.instance.data.listIconItem[ConvertId.Item(shopItem._id)];
                txtName.text = Localization.Get(shopItem.name);
                txtDes.text = string.Format(Localization.Get(shopItem.shortDescription), GameManager.instance.data.listInfoItemShop[shopItem._id].value1);
            }
        }
    }
    /// <summary>
    /// Fills the list with owned items. In PVP and play-with-AI modes items rejected by
    /// CheckItemPVE are skipped, and index counts only shown entries so the elements stay
    /// contiguous. For example with owned items A, B, C where B is rejected, A goes to 0, C to 1
    /// and the shop button to 2.
    /// </summary>
    void SetInfoItem()
    {
        int index = 0;
        int indexStop = 0;
        for (int i = 0; i < listItemShop.Count; i++)
        {
            ShopItem shopItem = listItemShop.ElementAt(i).Value;

            if (GameManager.instance.type_Mode == TYPE_MODE.PVP || GameManager.instance.type_Mode == TYPE_MODE.PLAY_WITH_AI)
            {
                if (!SceneUIController.instance.chooseHeroCampaign.CheckItemPVE(shopItem._id))
                {
                    continue;
                }

            }
            // indexChange is declared inside the loop, so each click lambda below captures its own
            // value rather than the loop's last one.
            int indexChange = index;
            indexStop = indexChange;
            index++;

            // A reused element may have been the shop button or another tab's entry last time, so
            // g_plus is hidden and its listeners removed before the new one is added.
            if (indexChange < numberElement)
            {
                listElement[indexChange].SetActive(true);
                listElement[indexChange].g_plus.SetActive(false);
                listElement[indexChange].id = shopItem._id;
                listElement[indexChange].border.enabled = false;
                // ResetEquip runs before CheckItemSelected so a reused element drops any old
                // equipped state before the slots are checked again.
                listElement[indexChange].ResetEquip();
                CheckItemSelected(listElement[indexChange], shopItem);
                listElement[indexChange].description = Localization.Get(shopItem.name);
                listElement[indexChange].icon.enabled = true;
                listElement[indexChange].icon.sprite = GameManager.instance.data.listIconItem[ConvertId.Item(shopItem._id)];
                listElement[indexChange].bt.onClick.RemoveAllListeners();
                listElement[indexChange].bt.onClick.AddListener(() =>
                {
                    CheckSellectItem(indexChange);
                });
                if (Config.ChestIsNewCard_ChooseCampaign(listElement[indexChange].id))
                {
                    listElement[indexChange].g_new.SetActive(true);
                }
                else
                {
                    listElement[indexChange].g_new.SetActive(false);
                }
            }
            else
            {
                // The pool is too small here: a new element is made, and because entries fill
                // indexes in order it is appended at listElement index indexChange, the index its
                // click passes on.
                GameObject go = Instantiate(prefabElement);
                InfoItem infoItem = go.GetComponent<InfoItem>();
                infoItem.id = shopItem._id;
                infoItem.description = Localization.Get(shopItem.name);
                infoItem.border.enabled = false;
                infoItem.ResetEquip();
                CheckItemSelected(infoItem, shopItem);
                infoItem.icon.sprite = GameManager.instance.data.listIconItem[ConvertId.Item(shopItem._id)];
                infoItem.icon.enabled = true;
                infoItem.bt.onClick.AddListener(() =>
                {
                    CheckSellectItem(indexChange);
                });
                go.transform.SetParent(content, false);
                listElement.Add(infoItem);
                if (Config.ChestIsNewCard_ChooseCampaign(infoItem.id))
                {
                    infoItem.g_new.SetActive(true);
                }
                else
                {
                    infoItem.g_new.SetActive(false);
                }

            }
        }
        // indexStop is the last filled index, so the button goes right after it.
        AddButtonShop(indexStop + 1);
        // Advances the item tutorial; among the fills, only the item tab calls this.
        Tutorials.instance.Step6TutMap2();
    }
    /// <summary>
    /// Power-up counterpart of CheckItemSelected, matching against the three slots in
    /// GameManager.listIndexPowerup.
    /// </summary>
    void CheckPowerupSelected(InfoItem infoItem, ShopPowerUpCard shopPowerUpCard)
    {
        for (int i = 0; i < 3; i++)
        {
            if (shopPowerUpCard._id == GameManager.instance.listIndexPowerup[i])
            {
                infoItem.EquipText();
                infoItem.border.enabled = true;
                infoItem.border.sprite = sprBorderCard;
                imgIcon.sprite = GameManager.instance.data.listIconPowerUpcard[ConvertId.Powerup(shopPowerUpCard._id)];
                txtName.text = Localization.Get(shopPowerUpCard.name);
                // For ids 73, 74 and 75 the attribute is shown divided by 100 as a float, so 150
                // shows as 1.5; other cards show the whole-number attribute. The first format
                // argument is the rarity word from ConvertTypePowerup.
                if (shopPowerUpCard._id == 73 || shopPowerUpCard._id == 74 || shopPowerUpCard._id == 75)
                {
                    txtDes.text = string.Format(Localization.Get(shopPowerUpCard.shortDescription), ConvertTypePowerup(shopPowerUpCard.type), (float)shopPowerUpCard.attribute / 100);
                }
                else
                {
                    txtDes.text = string.Format(Localization.Get(shopPowerUpCard.shortDescription), ConvertTypePowerup(shopPowerUpCard.type), shopPowerUpCard.attribute);
                }

            }
        }
    }
    /// <summary>
    /// Same fill as SetInfoItem for power-up cards, filtered in PVP and play-with-AI modes by
    /// CheckPowerupPVE and read in the ascending id order GetInfo inserted. It does not advance the
    /// tutorial.
    /// </summary>
    void SetInfoPowerupCard()
    {
        int index = 0;
        int indexStop = 0;
        for (int i = 0; i < listPowerUpCardShop.Count; i++)
        {
            ShopPowerUpCard shopPowerCard = listPowerUpCardShop.ElementAt(i).Value;

            if (GameManager.instance.type_Mode == TYPE_MODE.PVP || GameManager.instance.type_Mode == TYPE_MODE.PLAY_WITH_AI)
            {
                if (!SceneUIController.instance.chooseHeroCampaign.CheckPowerupPVE(shopPowerCard._id))
                {
                    continue;
                }

            }

            int indexChange = index;
            indexStop = indexChange;
            index++;
            if (indexChange < numberElement)
            {
                listElement[indexChange].SetActive(true);
                listElement[indexChange].g_plus.SetActive(false);
                listElement[indexChange].id = shopPowerCard._id;
                listElement[indexChange].border.enabled = false;
                listElement[indexChange].ResetEquip();
                CheckPowerupSelected(listElement[indexChange], shopPowerCard);
                listElement[indexChange].description = Localization.Get(shopPowerCard.name);
                listElement[indexChange].icon.enabled = true;
                listElement[indexChange].icon.sprite = GameManager.instance.data.listIconPowerUpcard[ConvertId.Powerup(shopPowerCard._id)];
                listElement[indexChange].bt.onClick.RemoveAllListeners();
                listElement[indexChange].bt.onClick.AddListener(() =>
                {
                    CheckSellectItem(indexChange);
                });
                if (Config.ChestIsNewCard_ChooseCampaign(listElement[indexChange].id))
                {
                    listElement[indexChange].g_new.SetActive(true);
                }
                else
                {
                    listElement[indexChange].g_new.SetActive(false);
                }
            }
            else
            {
                GameObject go = Instantiate(prefabElement);
                InfoItem infoItem = go.GetComponent<InfoItem>();
                infoItem.id = shopPowerCard._id;
                infoItem.description = Localization.Get(shopPowerCard.name);
                infoItem.border.enabled = false;
                infoItem.ResetEquip();
                CheckPowerupSelected(infoItem, shopPowerCard);
                infoItem.icon.enabled = true;
                infoItem.icon.sprite = GameManager.instance.data.listIconPowerUpcard[ConvertId.Powerup(shopPowerCard._id)];
                infoItem.bt.onClick.AddListener(() =>
                {
                    CheckSellectItem(indexChange);
                });
                go.transform.SetParent(content, false);
                listElement.Add(infoItem);
                if (Config.ChestIsNewCard_ChooseCampaign(infoItem.id))
                {
                    infoItem.g_new.SetActive(true);
                }
                else
                {
                    infoItem.g_new.SetActive(false);
                }
            }
        }
        AddButtonShop(indexStop + 1);
    }

    /// <summary>
    /// Fills the list with one hero's skins. There is no mode filter, so positions follow i
    /// directly. The equipped skin is the one whose id equals idChoose, marked with the hero
    /// border; with an empty dictionary index stays 0 and the shop button goes to index 1.
    /// </summary>
    void SetInfoSkin(Dictionary<int, ShopSkinHero> listSkinShop)
    {
        int index = 0;
        for (int i = 0; i < listSkinShop.Count; i++)
        {
            ShopSkinHero shopSkinHero = listSkinShop.ElementAt(i).Value;
            int indexChange = i;
            index = indexChange;
            if (indexChange < numberElement)
            {
                listElement[indexChange].SetActive(true);
                listElement[indexChange].g_plus.SetActive(false);
                listElement[indexChange].id = shopSkinHero._id;
                listElement[indexChange].ResetEquip();
                // Only the skin equal to idChoose is marked; if the hero's equipped skin is -1 or
                // not owned, the preview keeps the not-equipped text from SetInfo.
                if (shopSkinHero._id == idChoose)
                {
                    listElement[indexChange].EquipText();
                    listElement[indexChange].border.enabled = true;
                    listElement[indexChange].border.sprite = sprBorderHero;
                    listElement[indexChange].icon.enabled = true;
                    imgIcon.sprite = GameManager.instance.data.GetIconHero(idChoose);
                    txtName.text = Localization.Get(shopSkinHero.name);
                    txtDes.text = Localization.Get(shopSkinHero.shortDescription).ToString();
                }
                else
                {
                    listElement[indexChange].border.enabled = false;
                }
                listElement[indexChange].description = Localization.Get(shopSkinHero.name);
                listElement[indexChange].icon.enabled = true;
                listElement[indexChange].icon.sprite = GameManager.instance.data.GetIconHero(shopSkinHero._id);
                listElement[indexChange].bt.onClick.RemoveAllListeners();
                listElement[indexChange].bt.onClick.AddListener(() =>
                {
                    CheckSellectItem(indexChange);
                });
                if (Config.ChestIsNewCard_ChooseCampaign(listElement[indexChange].id))
                {
                    listElement[indexChange].g_new.SetActive(true);
                }
                else
                {
                    listElement[indexChange].g_new.SetActive(false);
                }
            }
            else
            {
                GameObject go = Instantiate(prefabElement);
                InfoItem infoItem = go.GetComponent<InfoItem>();
                infoItem.id = shopSkinHero._id;
                infoItem.description = Localization.Get(shopSkinHero.name);
                infoItem.ResetEquip();
                if (shopSkinHero._id == idChoose)
                {
                    infoItem.EquipText();
                    infoItem.border.enabled = true;
                    infoItem.border.sprite = sprBorderHero;
                    imgIcon.sprite = GameManager.instance.data.GetIconHero(idChoose);
                    txtName.text = Localization.Get(shopSkinHero.name);
                    txtDes.text = Localization.Get(shopSkinHero.shortDescription).ToString();
                }
                else
                {
                    infoItem.border.enabled = false;
                }
                infoItem.icon.enabled = true;
                infoItem.icon.sprite = GameManager.instance.data.GetIconHero(shopSkinHero._id);
                infoItem.bt.onClick.AddListener(() =>
                {
                    CheckSellectItem(indexChange);
                });
                go.transform.SetParent(content, false);
                listElement.Add(infoItem);
                if (Config.ChestIsNewCard_ChooseCampaign(infoItem.id))
                {
                    infoItem.g_new.SetActive(true);
                }
                else
                {
                    infoItem.g_new.SetActive(false);
                }

            }


        }
        // index holds the last filled position, or 0 when the hero has no owned skins.
        AddButtonShop(index + 1);
    }

    /// <summary>
    /// Same fill as SetInfoSkin for bomb styles, using the card border and the bomb style icon
    /// table; the equipped style is the one matching idChoose.
    /// </summary>
    void SetInfoBombStyle()
    {
        int index = 0;
        for (int i = 0; i < listBombStyleShop.Count; i++)
        {
            ShopBombStyle shopBombStyle = listBombStyleShop.ElementAt(i).Value;
            int indexChange = i;
            index = indexChange;
            if (indexChange < numberElement)
            {
                listElement[indexChange].SetActive(true);
                listElement[indexChange].id = shopBombStyle._id;
                listElement[indexChange].g_plus.SetActive(false);
                listElement[indexChange].ResetEquip();
                if (shopBombStyle._id == idChoose)
                {
                    listElement[indexChange].EquipText();
                    listElement[indexChange].border.enabled = true;
                    listElement[indexChange].border.sprite = sprBorderCard;
                    imgIcon.sprite = GameManager.instance.data.listIconBombStyle[ConvertId.BombStyle(idChoose)];
                    txtName.text = Localization.Get(shopBombStyle.name);
                    txtDes.text = Localization.Get(shopBombStyle.shortDescription).ToString();
                }
                else
                {
                    listElement[indexChange].border.enabled = false;
                }
                listElement[indexChange].description = Localization.Get(shopBombStyle.name);
                listElement[indexChange].icon.enabled = true;
                listElement[indexChange].icon.sprite = GameManager.instance.data.listIconBombStyle[ConvertId.BombStyle(shopBombStyle._id)];
                listElement[indexChange].bt.onClick.RemoveAllListeners();
                listElement[indexChange].bt.onClick.AddListener(() =>
                {
                    CheckSellectItem(indexChange);
                });
                if (Config.ChestIsNewCard_ChooseCampaign(listElement[indexChange].id))
                {
                    listElement[indexChange].g_new.SetActive(true);
                }
                else
                {
                    listElement[indexChange].g_new.SetActive(false);
                }
            }
            else
            {
                GameObject go = Instantiate(prefabElement);
                InfoItem infoItem = go.GetComponent<InfoItem>();
                infoItem.id = shopBombStyle._id;
                infoItem.description = Localization.Get(shopBombStyle.name);
                infoItem.ResetEquip();
                if (shopBombStyle._id == idChoose)
                {
                    infoItem.EquipText();
                    infoItem.border.enabled = true;
                    infoItem.border.sprite = sprBorderCard;
                    imgIcon.sprite = GameManager.instance.data.listIconBombStyle[ConvertId.BombStyle(idChoose)];
                    txtName.text = Localization.Get(shopBombStyle.name);
                    txtDes.text = Localization.Get(shopBombStyle.shortDescription).ToString();
                }
                else
                {
                    infoItem.border.enabled = false;
                }
                infoItem.icon.enabled = true;
                infoItem.icon.sprite = GameManager.instance.data.listIconBombStyle[ConvertId.BombStyle(shopBombStyle._id)];
                infoItem.bt.onClick.AddListener(() =>
                {
                    CheckSellectItem(indexChange);
                });
                go.transform.SetParent(content, false);
                listElement.Add(infoItem);
                if (Config.ChestIsNewCard_ChooseCampaign(infoItem.id))
                {
                    infoItem.g_new.SetActive(true);
                }
                else
                {
                    infoItem.g_new.SetActive(false);
                }

            }
        }
        AddButtonShop(index + 1);
    }

    /// <summary>
    /// Bomb effect version of SetInfoBombStyle, reading icons from the bomb effect table.
    /// </summary>
    void SetInfoBombFx()
    {
        int index = 0;
        for (int i = 0; i < listBombEffectShop.Count; i++)
        {
            ShopBombEffect shopBombEffect = listBombEffectShop.ElementAt(i).Value;
            int indexChange = i;
            index = indexChange;
            if (indexChange < numberElement)
            {
                listElement[indexChange].SetActive(true);
                listElement[indexChange].id = shopBombEffect._id;
                listElement[indexChange].g_plus.SetActive(false);
                listElement[indexChange].ResetEquip();
                if (shopBombEffect._id == idChoose)
                {
                    listElement[indexChange].EquipText();
                    listElement[indexChange].border.enabled = true;
                    listElement[indexChange].border.sprite = sprBorderCard;
                    imgIcon.sprite = GameManager.instance.data.listIconBombFX[ConvertId.BombFX(idChoose)];
                    txtName.text = Localization.Get(shopBombEffect.name);
                    txtDes.text = Localization.Get(shopBombEffect.shortDescription).ToString();
                }
                else
                {
                    listElement[indexChange].border.enabled = false;
                }
                listElement[indexChange].description = Localization.Get(shopBombEffect.name);
                listElement[indexChange].icon.enabled = true;
                listElement[indexChange].icon.sprite = GameManager.instance.data.listIconBombFX[ConvertId.BombFX(shopBombEffect._id)];
                listElement[indexChange].bt.onClick.RemoveAllListeners();
                listElement[indexChange].bt.onClick.AddListener(() =>
                {
                    CheckSellectItem(indexChange);
                });
                if (Config.ChestIsNewCard_ChooseCampaign(listElement[indexChange].id))
                {
                    listElement[indexChange].g_new.SetActive(true);
                }
                else
                {
                    listElement[indexChange].g_new.SetActive(false);
                }
            }
            else
            {
                GameObject go = Instantiate(prefabElement);
                InfoItem infoItem = go.GetComponent<InfoItem>();
                infoItem.id = shopBombEffect._id;
                infoItem.description = Localization.Get(shopBombEffect.name);
                infoItem.ResetEquip();
                if (shopBombEffect._id == idChoose)
                {
                    infoItem.EquipText();
                    infoItem.border.enabled = true;
                    infoItem.border.sprite = sprBorderCard;
                    imgIcon.sprite = GameManager.instance.data.listIconBombFX[ConvertId.BombFX(idChoose)];
                    txtName.text = Localization.Get(shopBombEffect.name);
                    txtDes.text = Localization.Get(shopBombEffect.shortDescription).ToString();
                }
                else
                {
                    infoItem.border.enabled = false;
                }
                infoItem.icon.enabled = true;
                infoItem.icon.sprite = GameManager.instance.data.listIconBombFX[ConvertId.BombFX(shopBombEffect._id)];
                infoItem.bt.onClick.AddListener(() =>
                {
                    CheckSellectItem(indexChange);
                });
                go.transform.SetParent(content, false);
                listElement.Add(infoItem);
                if (Config.ChestIsNewCard_ChooseCampaign(infoItem.id))
                {
                    infoItem.g_new.SetActive(true);
                }
                else
                {
                    infoItem.g_new.SetActive(false);
                }
            }
        }
        AddButtonShop(index + 1);
    }

    /// <summary>
    /// Opens the item tab for slot index: idChoose starts as the id in that slot, which may be -1
    /// when the slot is empty. type is set before Open because SetInfo reads it, and Open runs
    /// before SetInfoItem so the pool is hidden and counted first.
    /// </summary>
    public void ActiveItem(int index, InfoItemSelect card)
    {
        type = TypeTab.ITEM;
        idChoose = GameManager.instance.listIndexItemPlayer[index];
        Open(index, card);
        SetInfoItem();
        // Started last so the layout freeze comes after the fill has placed every element.
        StartCoroutine(Disablelayout());
    }

    /// <summary>
    /// Hides every element's equip control, waits 0.1 seconds of scaled time so the enabled
    /// ContentSizeFitter and LayoutGroup can size and place the new children, then turns both off.
    /// With layout off, later SetAsLastSibling calls change only draw order, not positions.
    /// </summary>
    IEnumerator Disablelayout()
    {
        for (int i = 0; i < listElement.Count; i++)
        {
            listElement[i].SetActiveEquip(false);
        }
        yield return new WaitForSeconds(0.1f);

        contentSizeFitter.enabled = false;
        layoutGroup.enabled = false;
    }

    /// <summary>
    /// Counterpart of Disablelayout, run at the start of Open.
    /// </summary>
    void Enablelayout()
    {
        contentSizeFitter.enabled = true;
        layoutGroup.enabled = true;
    }

    /// <summary>
    /// Power-up card version of ActiveItem, starting from the id in power-up slot index.
    /// </summary>
    public void ActivePowerupCard(int index, InfoItemSelect card)
    {
        type = TypeTab.POWERUP_CARD;
        idChoose = GameManager.instance.listIndexPowerup[index];
        Open(index, card);
        SetInfoPowerupCard();
        StartCoroutine(Disablelayout());
    }

    /// <summary>
    /// Opens the skin tab for the current hero with that hero's dictionary; idChoose starts as
    /// GameManager.idSkinHero. For a hero type without a case here, the panel is neither opened nor
    /// filled.
    /// </summary>
    public void ActiveSkin(InfoItemSelect card)
    {
        switch (GameManager.instance.typePlayer)
        {
            case TYPE_PLAYER_HEROS.CAPTAIN_AMERICA:
                type = TypeTab.SKIN;
                idChoose = GameManager.instance.idSkinHero;
                Open(0, card);
                SetInfoSkin(listSkinCaptainShop);
                break;
            case TYPE_PLAYER_HEROS.IRON_MAN:
                type = TypeTab.SKIN;
                idChoose = GameManager.instance.idSkinHero;
                Open(0, card);
                SetInfoSkin(listSkinIronManShop);
                break;
            case TYPE_PLAYER_HEROS.HULK:
                type = TypeTab.SKIN;
                idChoose = GameManager.instance.idSkinHero;
                Open(0, card);
                SetInfoSkin(listSkinHulkShop);
                break;
            case TYPE_PLAYER_HEROS.HUMAN_TOURCH:
                type = TypeTab.SKIN;
                idChoose = GameManager.instance.idSkinHero;
                Open(0, card);
                SetInfoSkin(listSkinHummanTouchShop);
                break;
            case TYPE_PLAYER_HEROS.WOLVERINE:
                type = TypeTab.SKIN;
                idChoose = GameManager.instance.idSkinHero;
                Open(0, card);
                SetInfoSkin(listSkinWolverinShop);
                break;
            default:
                break;
        }
        StartCoroutine(Disablelayout());
    }

    /// <summary>
    /// Opens the bomb effect tab with the equipped effect id as the starting choice.
    /// </summary>
    public void ActiveBombFX(InfoItemSelect card)
    {
        type = TypeTab.BOMB_FX;
        idChoose = GameManager.instance.idFXbombHero;
        Open(0, card);
        SetInfoBombFx();
        StartCoroutine(Disablelayout());
    }

    /// <summary>
    /// Opens the bomb style tab with the equipped style id as the starting choice.
    /// </summary>
    public void ActiveBombStyle(InfoItemSelect card)
    {
        type = TypeTab.BOMB_STYLE;
        idChoose = GameManager.instance.idStyleBombHero;
        Open(0, card);
        SetInfoBombStyle();
        StartCoroutine(Disablelayout());
    }
    /// <summary>
    /// Set once the item tutorial's selection step has run; while set, clicks during the tutorial
    /// are ignored. Nothing in this class clears it.
    /// </summary>
    bool isCheckSelectTut = false;
    /// <summary>
    /// Click handler for a filled element at listElement index indexChoose. It previews the
    /// product, stores it as the current choice, shows the element's equip control wired to Equip
    /// and UnEquip, and clears its new badge through Config. The parameter hides the field of the
    /// same name, so the field is assigned through this.
    /// </summary>
    void CheckSellectItem(int indexChoose)
    {
        // During the item tutorial only one path goes on: if an item slot already holds id 18 the
        // confirm button is shown and pointed at instead, otherwise only the element with id 18
        // can be selected.
        if (Tutorials.instance.isTutorialUseItem)
        {
            if (isCheckSelectTut)
            {
                return;
            }
            for (int i = 0; i < 3; i++)
            {
                if (GameManager.instance.listIndexItemPlayer[i] == 18)
                {
                    GAManager.TrackEvent("Tutorial", "Map2", "Choose_Time bomber");
                    btConfirm.gameObject.SetActive(true);
                    Tutorials.instance.ShowHand(btConfirm.gameObject);
                    isCheckSelectTut = true;
                    return;

                }
            }
            if (listElement[indexChoose].id != 18)
            {
                return;
            }
        }

        // All equip controls are hidden first so only the clicked element shows one.
        crollViewController.CheckAutoMove(indexChoose);
        for (int j = 0; j < listElement.Count; j++)
        {
            listElement[j].SetActiveEquip(false);
        }
        // Moved last among its siblings so it draws above the others; with layout frozen by
        // Disablelayout its position stays put.
        listElement[indexChoose].rec.SetAsLastSibling();
        listElement[indexChoose].SetActiveEquip(true);
        idChoose = listElement[indexChoose].id;
        this.indexChoose = indexChoose;
        listElement[indexChoose].border.sprite = sprBorderCard;
        // The element's equip control calls back into Equip and UnEquip, which act on idChoose and
        // indexChoose assigned just above.
        listElement[indexChoose].SetEquip(Equip, UnEquip);
        // Each case re-reads the product from GameManager.listProduct by idChoose and casts it to
        // the current tab's class, so the clicked element's id must belong to that tab.
        switch (type)
        {
            case TypeTab.ITEM:
                if (Tutorials.instance.isTutorialUseItem)
                {
                    GAManager.TrackEvent("Tutorial", "Map2", "Choose_Time bomber");
                    Tutorials.instance.Step7TutMap2(listElement[indexChoose].btEquip.gameObject);
                    isCheckSelectTut = true;
                }
                txtNameTap.text = "CHOOSE ITEM";
                ShopItem shopItem = (ShopItem)GameManager.instance.listProduct[idChoose];
                imgIcon.sprite = GameManager.instance.data.listIconItem[ConvertId.Item(idChoose)];
                txtName.text = Localization.Get(shopItem.name);
                txtDes.text = string.Format(Localization.Get(shopItem.shortDescription), GameManager.instance.data.listInfoItemShop[shopItem._id].value1);
                // Clearing the new badge hides it here and records the id as seen through the
                // item-specific Config call; each tab below uses its own call.
                if (Config.ChestIsNewCard_ChooseCampaign(listElement[indexChoose].id))
                {
                    listElement[indexChoose].g_new.SetActive(false);
                    Config.SetOldItem__ChooseCampaign(listElement[indexChoose].id);
                }
                break;
            case TypeTab.POWERUP_CARD:
                txtNameTap.text = "CHOOSE POWERUP CARD";
                ShopPowerUpCard shopPowerUp = (ShopPowerUpCard)GameManager.instance.listProduct[idChoose];
                imgIcon.sprite = GameManager.instance.data.listIconPowerUpcard[ConvertId.Powerup(idChoose)];
                txtName.text = Localization.Get(shopPowerUp.name);
                if (idChoose == 73 || idChoose == 74 || idChoose == 75)
                {
                    txtDes.text = string.Format(Localization.Get(shopPowerUp.shortDescription), ConvertTypePowerup(shopPowerUp.type), (float)shopPowerUp.attribute / 100);
                }
                else
                {
                    txtDes.text = string.Format(Localization.Get(shopPowerUp.shortDescription), ConvertTypePowerup(shopPowerUp.type), shopPowerUp.attribute);
                }
                if (Config.ChestIsNewCard_ChooseCampaign(listElement[indexChoose].id))
                {
                    listElement[indexChoose].g_new.SetActive(false);
                    Config.SetOldPowerupCard__ChooseCampaign(listElement[indexChoose].id);
                }
                break;
            case TypeTab.BOMB_FX:
                txtNameTap.text = "CHOOSE BOMB EFFECT";
                ShopBombEffect shopBombFx = (ShopBombEffect)GameManager.instance.listProduct[idChoose];
                imgIcon.sprite = GameManager.instance.data.listIconBombFX[ConvertId.BombFX(idChoose)];
                txtName.text = Localization.Get(shopBombFx.name);
                txtDes.text = Localization.Get(shopBombFx.shortDescription).ToString();
                if (Config.ChestIsNewCard_ChooseCampaign(listElement[indexChoose].id))
                {
                    listElement[indexChoose].g_new.SetActive(false);
                    Config.SetOldBombFx__ChooseCampaign(listElement[indexChoose].id);
                }
                break;
            case TypeTab.BOMB_STYLE:
                txtNameTap.text = "CHOOSE BOMB STYLE";
                ShopBombStyle shopBombStyle = (ShopBombStyle)GameManager.instance.listProduct[idChoose];
                imgIcon.sprite = GameManager.instance.data.listIconBombStyle[ConvertId.BombStyle(idChoose)];
                txtName.text = Localization.Get(shopBombStyle.name);
                txtDes.text = Localization.Get(shopBombStyle.shortDescription).ToString();
                if (Config.ChestIsNewCard_ChooseCampaign(listElement[indexChoose].id))
                {
                    listElement[indexChoose].g_new.SetActive(false);
                    Config.SetOldBombStyle__ChooseCampaign(listElement[indexChoose].id);
                }
                break;
            case TypeTab.SKIN:
                // Skins swap to the hero border after the card border set above.
                listElement[indexChoose].border.sprite = sprBorderHero;
                txtNameTap.text = "CHOOSE SKIN HERO";
                ShopSkinHero shopSkinHero = (ShopSkinHero)GameManager.instance.listProduct[idChoose];
                imgIcon.sprite = GameManager.instance.data.GetIconHero(idChoose);
                txtName.text = Localization.Get(shopSkinHero.name);
                // Unlike the list fill, the skin description here is formatted with the damage and
                // HP bonuses.
                txtDes.text = string.Format(Localization.Get(shopSkinHero.shortDescription), shopSkinHero.damageBonus, shopSkinHero.hpBonus);
                if (Config.ChestIsNewCard_ChooseCampaign(listElement[indexChoose].id))
                {
                    listElement[indexChoose].g_new.SetActive(false);
                    Config.SetOldSkin__ChooseCampaign(listElement[indexChoose].id, shopSkinHero.hero);
                }
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// Maps a power-up rarity number to its display word: 1 Common, 2 Rare, 3 Mythical; any other
    /// value also gives Common.
    /// </summary>
    string ConvertTypePowerup(int type)
    {
        switch (type)
        {
            case 1:
                return "Common";
            case 2:
                return "Rare";
            case 3:
                return "Mythical";
        }
        return "Common";
    }

    /// <summary>
    /// Converts the current hero type to the index used by the per-hero arrays in the user profile,
    /// so every profile write below stores the choice for the hero now selected.
    /// </summary>
    int Convert()
    {
        return Config.ConvertIdHeroClientToHeroSave((int)GameManager.instance.typePlayer);
    }
    /// <summary>
    /// Puts idChoose into the first free one of the three item slots on the campaign screen, into
    /// the matching profile slot and into GameManager.listIndexItemPlayer. For example with slot 0
    /// taken and slots 1 and 2 free, slot 1 is filled and idItem2 is written. With all three taken
    /// nothing changes.
    /// </summary>
    void EquipItem()
    {
        InfoItemSelect[] items = SceneUIController.instance.chooseHeroCampaign.listInfoItemSelect;
        bool equipSuccess = true;
        for (int i = 0; i < 3; i++)
        {

            if (!items[i].isSelected)
            {
                items[i].idItem = idChoose;
                items[i].panelIcon.SetActive(true);
                items[i].icon.sprite = GameManager.instance.data.listIconItem[ConvertId.Item(idChoose)];
                items[i].isSelected = true;
                equipSuccess = false;

                // Slot number i picks the profile field: 0 writes idItem1, 1 writes idItem2, 2
                // writes idItem3.
                if (i == 0)
                {
                    ProfileManager.userProfile.idItem1[Convert()].Set(idChoose);
                }
                else if (i == 1)
                {
                    ProfileManager.userProfile.idItem2[Convert()].Set(idChoose);
                }
                else
                {
                    ProfileManager.userProfile.idItem3[Convert()].Set(idChoose);
                }

                listElement[indexChoose].border.enabled = true;
                listElement[indexChoose].EquipText();
                GameManager.instance.listIndexItemPlayer[i] = idChoose;
                // Stops after the first free slot, so one equip fills one slot.
                break;
            }
        }

    }

    /// <summary>
    /// Power-up version of EquipItem, writing idPowerupCard1 to idPowerupCard3 and
    /// GameManager.listIndexPowerup.
    /// </summary>
    void EquipPowerup()
    {
        InfoItemSelect[] powerups = SceneUIController.instance.chooseHeroCampaign.listInfoPowerupCardSelect;
        bool equipSuccess = true;

        for (int i = 0; i < 3; i++)
        {
            if (!powerups[i].isSelected)
            {
                powerups[i].idItem = idChoose;
                powerups[i].panelIcon.SetActive(true);
                powerups[i].icon.sprite = GameManager.instance.data.listIconPowerUpcard[ConvertId.Powerup(idChoose)];
                powerups[i].isSelected = true;
                equipSuccess = false;

                if (i == 0)
                {
                    ProfileManager.userProfile.idPowerupCard1[Convert()].Set(idChoose);
                }
                else if (i == 1)
                {
                    ProfileManager.userProfile.idPowerupCard2[Convert()].Set(idChoose);
                }
                else
                {
                    ProfileManager.userProfile.idPowerupCard3[Convert()].Set(idChoose);
                }
                listElement[indexChoose].border.enabled = true;
                listElement[indexChoose].EquipText();
                GameManager.instance.listIndexPowerup[i] = idChoose;
                break;

            }
        }
    }

    /// <summary>
    /// Bomb style has one slot, so every element's equipped mark is cleared before the chosen one
    /// is marked; the new id replaces the old one in GameManager and the profile.
    /// </summary>
    void EquipBombStyle()
    {
        for (int i = 0; i < listElement.Count; i++)
        {
            listElement[i].ResetEquip();
            listElement[i].border.enabled = false;
        }
        InfoItemSelect style = SceneUIController.instance.chooseHeroCampaign.bombStyleSelect;
        style.panelIcon.SetActive(true);
        style.icon.sprite = GameManager.instance.data.listIconBombStyle[ConvertId.BombStyle(idChoose)];
        GameManager.instance.idStyleBombHero = idChoose;
        ProfileManager.userProfile.idBombStyle[Convert()].Set(idChoose);
        listElement[indexChoose].border.enabled = true;
        listElement[indexChoose].EquipText();
    }
    /// <summary>
    /// Single-slot equip like EquipBombStyle, for bomb effects.
    /// </summary>
    void EquipBombFx()
    {
        for (int i = 0; i < listElement.Count; i++)
        {
            listElement[i].ResetEquip();
            listElement[i].border.enabled = false;
        }

        InfoItemSelect bombFx = SceneUIController.instance.chooseHeroCampaign.bombFxSelect;
        bombFx.panelIcon.SetActive(true);
        bombFx.icon.sprite = GameManager.instance.data.listIconBombFX[ConvertId.BombFX(idChoose)];
        GameManager.instance.idFXbombHero = idChoose;
        ProfileManager.userProfile.idBombFx[Convert()].Set(idChoose);
        listElement[indexChoose].border.enabled = true;
        listElement[indexChoose].EquipText();
    }
    /// <summary>
    /// Single-slot equip for the current hero's skin; Equip then rebuilds the hero display from the
    /// new idSkinHero.
    /// </summary>
    void EquipSkin()
    {
        for (int i = 0; i < listElement.Count; i++)
        {
            listElement[i].ResetEquip();
            listElement[i].border.enabled = false;
        }

        InfoItemSelect skin = SceneUIController.instance.chooseHeroCampaign.skinSelect;
        skin.panelIcon.SetActive(true);
        skin.icon.sprite = GameManager.instance.data.GetIconHero(idChoose);
        GameManager.instance.idSkinHero = idChoose;
        ProfileManager.userProfile.idSkinHero[Convert()].Set(idChoose);
        listElement[indexChoose].border.enabled = true;
        listElement[indexChoose].EquipText();
    }
    /// <summary>
    /// Equip callback wired in CheckSellectItem. Does nothing when idChoose is -1 or the profile
    /// does not own it per CheckContainItem; otherwise runs the tab's equip path and refreshes the
    /// parts of the campaign screen it affects.
    /// </summary>
    public void Equip()
    {
        if (idChoose != -1)
        {
            if (GameManager.instance.data.profile.CheckContainItem(idChoose))
            {
                switch (type)
                {
                    case TypeTab.ITEM:
                        EquipItem();
                        if (Tutorials.instance.isTutorialUseItem)
                        {
                            Tutorials.instance.Step7TutMap2(btConfirm.gameObject);
                        }
                        break;
                    case TypeTab.POWERUP_CARD:
                        EquipPowerup();
                        // Power-up cards and skins change hero stats, so the hero info is
                        // recomputed after the equip.
                        SceneUIController.instance.chooseHeroCampaign.infoHero.SetInfoHeroWithPowerup();
                        break;
                    case TypeTab.SKIN:
                        EquipSkin();
                        // Reads GameManager.idSkinHero just written by EquipSkin, so it must
                        // follow that call.
                        SceneUIController.instance.chooseHeroCampaign.ShowHero(GameManager.instance.typePlayer, GameManager.instance.idSkinHero);
                        SceneUIController.instance.chooseHeroCampaign.infoHero.SetInfoHeroWithPowerup();
                        break;
                    case TypeTab.BOMB_FX:
                        EquipBombFx();
                        break;
                    case TypeTab.BOMB_STYLE:
                        EquipBombStyle();
                        break;
                }

            }
        }
    }
    /// <summary>
    /// Clears the first item slot that is selected and holds idChoose, writing -1 to that profile
    /// slot and to GameManager.listIndexItemPlayer. If no slot holds it, nothing changes.
    /// </summary>
    void UnEquipItem()
    {
        InfoItemSelect[] items = SceneUIController.instance.chooseHeroCampaign.listInfoItemSelect;
        for (int i = 0; i < 3; i++)
        {

            if (items[i].isSelected && items[i].idItem == idChoose)
            {
                items[i].panelIcon.SetActive(false);
                items[i].isSelected = false;
                if (i == 0)
                {
                    ProfileManager.userProfile.idItem1[Convert()].Set(-1);
                }
                else if (i == 1)
                {
                    ProfileManager.userProfile.idItem2[Convert()].Set(-1);
                }
                else
                {
                    ProfileManager.userProfile.idItem3[Convert()].Set(-1);
                }
                // Only the clicked element's border is cleared here; other elements keep theirs.
                listElement[indexChoose].border.enabled = false;
                listElement[indexChoose].EquipText();
                GameManager.instance.listIndexItemPlayer[i] = -1;
                break;
            }
        }

    }

    /// <summary>
    /// Power-up counterpart of UnEquipItem, clearing idPowerupCard1 to idPowerupCard3 and
    /// GameManager.listIndexPowerup.
    /// </summary>
    void UnEquipPowerup()
    {
        InfoItemSelect[] powerups = SceneUIController.instance.chooseHeroCampaign.listInfoPowerupCardSelect;

        for (int i = 0; i < 3; i++)
        {
            if (powerups[i].isSelected && powerups[i].idItem == idChoose)
            {
                powerups[i].panelIcon.SetActive(false);
                powerups[i].isSelected = false;
                if (i == 0)
                {
                    ProfileManager.userProfile.idPowerupCard1[Convert()].Set(-1);
                }
                else if (i == 1)
                {
                    ProfileManager.userProfile.idPowerupCard2[Convert()].Set(-1);
                }
                else
                {
                    ProfileManager.userProfile.idPowerupCard3[Convert()].Set(-1);
                }

                listElement[indexChoose].border.enabled = false;
                listElement[indexChoose].EquipText();
                GameManager.instance.listIndexPowerup[i] = -1;
                break;
            }
        }

    }

    /// <summary>
    /// Empties the single bomb style slot whatever it held: -1 goes to GameManager and the profile,
    /// and every element's border is cleared since none is equipped now.
    /// </summary>
    void UnEquipBombStyle()
    {
        InfoItemSelect style = SceneUIController.instance.chooseHeroCampaign.bombStyleSelect;
        style.panelIcon.SetActive(false);
        style.isSelected = false;
        GameManager.instance.idStyleBombHero = -1;
        ProfileManager.userProfile.idBombStyle[Convert()].Set(-1);
        for (int i = 0; i < listElement.Count; i++)
        {
            listElement[i].border.enabled = false;

        }
        listElement[indexChoose].EquipText();
    }
    /// <summary>
    /// Same clearing as UnEquipBombStyle for the bomb effect slot.
    /// </summary>
    void UnEquipBombFx()
    {
        InfoItemSelect bombFx = SceneUIController.instance.chooseHeroCampaign.bombFxSelect;
        bombFx.panelIcon.SetActive(false);
        bombFx.isSelected = false;
        GameManager.instance.idFXbombHero = -1;
        ProfileManager.userProfile.idBombFx[Convert()].Set(-1);
        for (int i = 0; i < listElement.Count; i++)
        {
            listElement[i].border.enabled = false;

        }
        listElement[indexChoose].EquipText();
    }
    /// <summary>
    /// Same single-slot clearing for the skin; UnEquip then redraws the hero with idSkinHero at -1.
    /// </summary>
    void UnEquipSkin()
    {
        InfoItemSelect skin = SceneUIController.instance.chooseHeroCampaign.skinSelect;
        skin.panelIcon.SetActive(false);
        skin.isSelected = false;
        GameManager.instance.idSkinHero = -1;
        ProfileManager.userProfile.idSkinHero[Convert()].Set(-1);
        for (int i = 0; i < listElement.Count; i++)
        {
            listElement[i].border.enabled = false;

        }
        listElement[indexChoose].EquipText();
    }
    /// <summary>
    /// UnEquip callback wired in CheckSellectItem; ignored while the item tutorial runs, otherwise
    /// it dispatches by type like Equip and refreshes hero stats for power-up cards and skins.
    /// </summary>
    void UnEquip()
    {
        if (Tutorials.instance.isTutorialUseItem)
        {
            return;
        }
        switch (type)
        {
            case TypeTab.ITEM:
                UnEquipItem();
                break;
            case TypeTab.POWERUP_CARD:
                UnEquipPowerup();
                SceneUIController.instance.chooseHeroCampaign.infoHero.SetInfoHeroWithPowerup();
                break;
            case TypeTab.SKIN:
                UnEquipSkin();
                SceneUIController.instance.chooseHeroCampaign.ShowHero(GameManager.instance.typePlayer, GameManager.instance.idSkinHero);
                SceneUIController.instance.chooseHeroCampaign.infoHero.SetInfoHeroWithPowerup();
                break;
            case TypeTab.BOMB_FX:
                UnEquipBombFx();
                break;
            case TypeTab.BOMB_STYLE:
                UnEquipBombStyle();
                break;
            default:
                break;
        }
    }

}
