/*
 * Drives one tile of the shop grid. SetLayoutGeneral binds an InfoItemShop and draws its name,
 * icon, price, owned/new/level badges and discount, then SetCountDown starts a once-a-second
 * coroutine while time remains. A first tap selects the tile and reveals its BUY or INFO button,
 * and tapping that button opens the owning controller's details panel. UpdateLayout re-reads the
 * event, price and ownership and redraws the tile. When time runs out, the timer calls
 * UpdateLayout, or hides the tile for event chests. Pausing the app stops the timer, and resuming
 * recomputes it.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using UnityEngine.EventSystems;

public class ElementItemShop : MonoBehaviour
{
    public Image imageIcon;
    public Text txtName;
    public Text txtTimeCountDown;
    public GameObject objTimeCountDowm;
    public GameObject objPrice;
    public Text txtPrice;
    public Image iconGold;
    public Sprite spriteGold;
    public Sprite spriteDiamond;
    public Sprite spriteBtDisable;
    public Sprite spriteBtOnable;

    public GameObject objSaleOff;
    public Text numberSaleOff;

    public Button btNormal;
    public Button btActive;
    public GameObject objBGActive;
    public GameObject objBtBuy;
    public Text txtBuy;

    public GameObject objNew;
    public GameObject objOwned;
    public GameObject objRequireLevel;
    public Text txtRequireLevel;
    public Image imgBtBuy;
    public Animator aniController;
    /// <summary>
    /// Animator trigger names used by the press effect.
    /// </summary>
    string strDown = "triggerDown";
    string strUp = "triggerUp";
    public int index
    { set; get; }

    EventTrigger.Entry entry;
    EventTrigger.Entry entry2;
    RectTransform rectTrans;
    /// <summary>
    /// Guards ClickNormal so that a second tap on a selected tile does nothing until NoneClick
    /// resets it.
    /// </summary>
    bool isClick = false;

    public InfoItemShop info;
    public ItemBaseControllerShop itemController
    { get; set; }

    public int typeSkinHero
    { get; set; }
    public int indexInTypeSkinHero
    { get; set; }

    /// <summary>
    /// Seconds left; CountDownTimer lowers it by one on each tick.
    /// </summary>
    public double timeCountDown = 0;
    WaitForSeconds timeWaitSeconds;

    void Start()
    {

        rectTrans = this.transform.GetComponent<RectTransform>();

        btNormal.onClick.AddListener(() => { ClickNormal(); });
        btActive.onClick.AddListener(() => { ClickBuy(); });
    }

    /// <summary>
    /// The timer counts ticks rather than clock time, so it is stopped on pause and recomputed from
    /// its source on resume, which accounts for the time spent away.
    /// </summary>
    void OnApplicationPause(bool isPauseGame)
    {
        if (isPauseGame)
        {
            StopAllCoroutines();
        }
        else
        {
            SetTimeAgain();
            SetCountDown();
        }
    }

    void OnEnable()
    {
        SetTimeAgain();
    }

    void SetTimeAgain()
    {
        if (info == null) return;
    }

    void OnDisable()
    {
        if (info == null) return;
        // Only event chest tiles stop their coroutines here.
        if (info.typeShop == IDFunctionShop.INDEX_TAB_CHEST_EVENT)
        {
            StopAllCoroutines();
        }
    }

    public void SetLayoutGeneral(InfoItemShop info)
    {
        this.info = info;

        // Done first so that an event that has ended or hit its maximum no longer affects the
        // price drawn just below.
        info.ReloadLocal();
        objBtBuy.SetActive(false);
        objTimeCountDowm.SetActive(false);

        itemController = info.itemController;
        imageIcon.sprite = info.icon;

        txtName.text = info.name;

        SetPrice();

        if (info.typeShop == IDFunctionShop.INDEX_TAB_CHEST || info.typeShop == IDFunctionShop.INDEX_TAB_CHEST_EVENT)
        {
            imageIcon.enabled = false;
            // Chests show their animated object instead of the static icon. SetParent with
            // worldPositionStays false keeps the object's local values, and it is then placed at a
            // fixed offset inside the icon.
            info.gAmin.transform.SetParent(imageIcon.transform, false);
            info.gAmin.transform.localPosition = new Vector3(-5, -130, 0);
        }

        SetLayoutDetails();
    }

    private void SetLayoutDetails()
    {
        // Every redraw also deselects the tile, hiding the buy button and the highlight.
        NoneClick();
        if (info.isOwend)
        {
            info.isNew = false;
            SetOnOwned(true);
            // An owned one-off item also loses its price display and its stored saleOff.
            if (info.isOnlyOne)
            {
                info.saleOff = 0;
                objPrice.SetActive(false);
            }
        }
        else
        {
            SetOnOwned(false);
        }

        if (info.isNew)
        {
            SetOnNew(true);
        }
        else
        {
            SetOnNew(false);
        }

        SetRequireLevel(info.requirement);
        // The level text turns red only when a requirement exists and exceeds info.level.
        // Requirement 5 with level 3 is red; requirement 0 stays white, and SetRequireLevel hides
        // the badge anyway.
        if (info.requirement > 0 && info.requirement > info.level)
        {
            txtRequireLevel.color = Color.red;
        }
        else
        {
            txtRequireLevel.color = Color.white;
        }

        SetSaleOff(info.GetSaleOff());

        SetCountDown();
    }

    void SetCountDown()
    {
        // Stops any running timer first, so a redraw never leaves two coroutines ticking the same
        // value.
        StopAllCoroutines();
        objTimeCountDowm.SetActive(false);
        if (info.typeShop == IDFunctionShop.INDEX_TAB_CHEST_EVENT)
        {
            InfoChestEventShop infoGift = (InfoChestEventShop)info;
            // Event chests are measured against the realtime clock: count_down_time 600 at
            // realtime 150 gives 450 seconds.
            timeCountDown = infoGift.count_down_time - Time.realtimeSinceStartup;
        }
        else
        {
            timeCountDown = info.GetCountDown();
        }

        if (info.isOwend && info.isOnlyOne)
        {
        }
        else
        {
            // A coroutine cannot be started on an inactive object, and a zero or negative time
            // leaves nothing to show. Owned one-off items never get a timer.
            if (gameObject.activeInHierarchy && timeCountDown > 0)
            {
                StartCoroutine(CountDownTimer());
            }
        }
    }

    public void SetSaleOff(int saleOff)
    {
        // Owned one-off items never show a discount, whatever value is passed in.
        if (info.isOwend && info.isOnlyOne)
        {
            saleOff = 0;
        }

        if (saleOff > 0)
        {
            objSaleOff.SetActive(true);
            numberSaleOff.text = saleOff + "%";
        }
        else
        {
            objSaleOff.SetActive(false);
        }
    }

    public void OnAbleBtBuy(bool isOn)
    {
        if (isOn)
        {
            imgBtBuy.sprite = spriteBtOnable;
        }
        else
        {
            imgBtBuy.sprite = spriteBtDisable;
        }
    }

    public void SetOnNew(bool isOn)
    {
        if (isOn)
        {
            objNew.SetActive(true);
        }
        else
        {
            objNew.SetActive(false);
        }
    }

    public void SetRequireLevel(int requireLevel)
    {
        if (requireLevel > 0)
        {
            objRequireLevel.SetActive(true);
            txtRequireLevel.text = "Lv." + requireLevel;
        }
        else
        {
            objRequireLevel.SetActive(false);
        }
    }

    public void SetOnOwned(bool isOn)
    {
        if (isOn)
        {
            objOwned.SetActive(true);
        }
        else
        {
            objOwned.SetActive(false);
        }
    }

    public void SetPrice()
    {
        int price = info.GetPrice();
        txtPrice.text = price.ToString();
        // The currency is chosen from priceGold alone, matching GetPrice. The text turns red when
        // the possibly event-adjusted price exceeds the player's coin or diamond balance.
        if (info.priceGold > 0)
        {
            iconGold.sprite = spriteGold;
            txtPrice.color = price > SceneUIController.instance.dataInventory.coin ? Color.red : Color.white;
        }
        else
        {
            iconGold.sprite = spriteDiamond;
            txtPrice.color = price > SceneUIController.instance.dataInventory.diamond ? Color.red : Color.white;
        }

    }

    #region Click

    public void ClickNormal()
    {

        if (!isClick)
        {
            isClick = true;
            if (info.isOwend && info.isOnlyOne)
            {
                objBtBuy.SetActive(true);
                objBGActive.SetActive(true);
                txtBuy.text = "INFO";
                objRequireLevel.SetActive(false);
            }
            else
            {
                objBtBuy.SetActive(true);
                objBGActive.SetActive(true);
                txtBuy.text = "BUY";
            }
            // Moves the tile to the end of its parent, so it is drawn above its siblings.
            rectTrans.SetAsLastSibling();

            Tutorials.instance.Step4TutOpenBox(this.btActive.gameObject);
        }

    }

    public void NoneClick()
    {
        isClick = false;
        objBtBuy.SetActive(false);
        objBGActive.SetActive(false);
    }

    void ClickBuy()
    {
        // The panel is activated before it is filled; the tutorial step is then pointed at the
        // details panel's buy button.
        itemController.OpenDetails();
        itemController.SetLayoutDetails(info);
        Tutorials.instance.Step4TutOpenBox(itemController.details.btBuy.gameObject);
    }

    #endregion

    #region Update

    public void UpdateLayout()
    {
        info.ReloadLocal();
        SetPrice();
        // Hero, bomb and bomb-effect tiles re-check ownership, while chest and item tiles only
        // redraw. Other tabs, such as event chests, get only the price refresh above.
        if (info.typeShop == IDFunctionShop.INDEX_TAB_HERO)
        {
            UpdateLayoutHero();
        }
        else if (info.typeShop == IDFunctionShop.INDEX_TAB_BOMB)
        {
            UpdateLayoutBomb();
        }
        else if (info.typeShop == IDFunctionShop.INDEX_TAB_FXBOMB)
        {
            UpdateLayoutBombFx();
        }
        else if (info.typeShop == IDFunctionShop.INDEX_TAB_CHEST)
        {
            UpdateLayoutItem();
        }
        else if (info.typeShop == IDFunctionShop.INDEX_TAB_ITEM)
        {
            UpdateLayoutItem();
        }
    }

    private void UpdateLayoutHero()
    {
        if (IsCheckOwnedHero(info.id))
        {
            // Ownership is only ever set here, never cleared.
            info.isOnlyOne = true;
            info.isOwend = true;
        }
        SetLayoutDetails();
    }
    private void UpdateLayoutBomb()
    {
        if (IsCheckOwnedBomb(info.id))
        {
            info.isOnlyOne = true;
            info.isOwend = true;
        }
        SetLayoutDetails();
    }
    private void UpdateLayoutBombFx()
    {
        if (IsCheckOwnedBomberFx(info.id))
        {
            info.isOnlyOne = true;
            info.isOwend = true;
        }
        SetLayoutDetails();
    }

    private void UpdateLayoutItem()
    {
        SetLayoutDetails();
    }

    #endregion

    #region Update
    public bool IsCheckOwnedHero(int id)
    {
        int index;
        DataInventory data = SceneUIController.instance.dataInventory;
        // Maps the item id to its slot in the inventory list; the item counts as owned when that
        // slot's quantity is above zero.
        index = data.hashMapSkinHero[id];
        if (data.listInfoDataSkinInventory[index].quantity > 0)
        {
            return true;
        }
        return false;
    }
    public bool IsCheckOwnedBomb(int id)
    {
        int index;
        DataInventory data = SceneUIController.instance.dataInventory;
        index = data.hashMapBomb[id];
        if (data.listInfoDataBombInventory[index].quantity > 0)
        {
            return true;
        }
        return false;
    }
    public bool IsCheckOwnedBomberFx(int id)
    {
        int index;
        DataInventory data = SceneUIController.instance.dataInventory;
        index = data.hashMapBombFx[id];
        if (data.listInfoDataBombFxInventory[index].quantity > 0)
        {
            return true;
        }
        return false;
    }
    #endregion

    #region Effect Press
    public void ClickDown()
    {
        // Clears both triggers first so that a pending opposite trigger cannot fire after this
        // one.
        ResetAni();
        aniController.SetTrigger(strDown);
    }

    public void clickUp()
    {
        ResetAni();
        aniController.SetTrigger(strUp);
    }

    public void ResetAni()
    {
        aniController.ResetTrigger(strDown);
        aniController.ResetTrigger(strUp);
    }
    #endregion

    #region Count Down
    IEnumerator CountDownTimer()
    {
        objTimeCountDowm.SetActive(true);
        txtTimeCountDown.text = Common.SecondToHourString(timeCountDown);
        // Starting from 3.4 seconds, the loop shows 2.4, 1.4, 0.4 and then -0.6, ending after four
        // one-second waits.
        while (timeCountDown > 0)
        {
            yield return new WaitForSeconds(1);
            timeCountDown -= 1;
            txtTimeCountDown.text = Common.SecondToHourString(timeCountDown);
        }
        objTimeCountDowm.SetActive(false);
        // At zero, an event chest tile hides itself. Other tiles redraw, which drops the finished
        // event through ReloadLocal and recomputes the countdown.
        if (info.typeShop == IDFunctionShop.INDEX_TAB_CHEST_EVENT)
        {
            this.gameObject.SetActive(false);
        }
        else
        {
            UpdateLayout();
        }
    }
    #endregion
}
