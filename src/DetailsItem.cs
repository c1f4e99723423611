/*
 * Fills a shop detail panel for one InfoItemShop and handles its close and buy buttons. SetLayout
 * must run before Buy or UpdateLayout, because both read the stored info. While the panel is
 * enabled it keeps the shared scene mask on. Prices turn red when the player lacks coins or
 * diamonds, and the level requirement turns red when the item's level is below it.
 */
using UnityEngine;
using UnityEngine.UI;

public class DetailsItem : MonoBehaviour {

    public GameObject panelDetailsAll;
    public GameObject panelDetailsSkin;

    public Button btClose;
    public Text txtName;
    public Image icon;

    public Text txtInfo;

    public Image imageCoin;
    public Sprite spriteCoin;
    public Sprite spriteDiamond;
    public Text txtCoin;

    public GameObject objRequiteLevel;
    public Text txtRequire;

    public Image bgBtBuy;
    public Sprite btDiable;
    public Sprite btOnable;

    public Button btBuy;

    protected InfoItemShop info;

    GameObject objBuy;

    protected Color colorRed = Color.red;
    protected Color colorWhite = Color.white;

    void Start () {
        // Listeners are added once in Start, so the panel object should not be re-created for each
        // item.
        btClose.onClick.AddListener (() => {
            ClosePanel ();
        });

        btBuy.onClick.AddListener (() => {
            Buy ();
        });
    }

    private void OnEnable () {
        // The scene mask follows this panel's active state, turning off again in OnDisable.
        SceneUIController.instance.mask.SetActive (true);
    }

    private void OnDisable () {
        SceneUIController.instance.mask.SetActive (false);
    }

    public void ClosePanel () {
        panelDetailsSkin.SetActive (false);
        panelDetailsAll.SetActive (false);
        SoundManager.instance.PlayFxSound ("Button", false);
    }

    protected virtual void Buy () {
        // Buying is handed to the item's own controller; subclasses may override this.
        info.itemController.BuyItem (info);
        SoundManager.instance.PlayFxSound ("Button", false);
    }

    public virtual void SetLayout (InfoItemShop info) {
        this.info = info;

        txtName.text = info.name;

        // Only shop items use a format-string description; other shop types show the text as is.
        if(info.typeShop ==TypeShop.ITEMS){
            SetLayoutDescriptItem();
        }else{
            txtInfo.text = info.description;
        }

        icon.sprite = info.icon;

        // A one-time item already owned hides the buy button and returns early, so price and
        // requirement fields keep whatever the previous item set.
        if(info.isOnlyOne && info.isOwend){
            btBuy.gameObject.SetActive(false);
            return;
        }else{
            btBuy.gameObject.SetActive(true);
        }

        int price = info.GetPrice ();

        txtCoin.text = price.ToString ();
        // A gold price above zero means coins; otherwise the price is in diamonds. For example,
        // price 500 with 300 coins shows red.
        if (info.priceGold > 0) {
            imageCoin.sprite = spriteCoin;
            txtCoin.color = price>SceneUIController.instance.dataInventory.coin?Color.red : Color.white;
        } else {
            imageCoin.sprite = spriteDiamond;
            txtCoin.color = price>SceneUIController.instance.dataInventory.diamond ?Color.red : Color.white;
        }

        if (info.requirement > 0) {
            objRequiteLevel.SetActive (true);
            txtRequire.text = "Lv." + info.requirement.ToString ();
            // Red when the required level is above the item's level, for example requirement 5
            // against level 3.
            if (info.requirement > info.level) {
                txtRequire.color = colorRed;
            } else {
                txtRequire.color = colorWhite;
            }
        } else {
            objRequiteLevel.SetActive (false);
        }
    }

    public void UpdateLayout () {
        // Reloads the item's data and refreshes only the price display, such as after the player's
        // coins change.
        info.ReloadLocal ();
        int price = info.GetPrice ();

        txtCoin.text = price.ToString ();
        if (info.priceGold > 0) {
            imageCoin.sprite = spriteCoin;
            txtCoin.color = price>SceneUIController.instance.dataInventory.coin?Color.red : Color.white;
        } else {
            imageCoin.sprite = spriteDiamond;
            txtCoin.color = price>SceneUIController.instance.dataInventory.diamond ?Color.red : Color.white;
        }
    }

    void SetLayoutDescriptItem(){
        // The description is a format string: {0} takes the quantity, and {1} takes attribute1
        // when the item has two values. For example, "Get {0}" with quantity 3 becomes "Get 3".
        if(IsOneAttribute(info.id)){
             txtInfo.text = string.Format(info.description, info.quantityReciveItem);
        }else{
             txtInfo.text = string.Format(info.description, info.quantityReciveItem, info.attribute1);
        }
    }

    bool IsOneAttribute(int inputId){
        // The choice is made from info.index; indexes 0, 6 and 7 use only the quantity.
        switch(info.index){
            case 0:
            case 6:
            case 7:
                 return true;
            default:
                return false;
        }
    }
}
