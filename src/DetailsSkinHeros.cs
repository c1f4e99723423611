/*
 * Shows a details panel for a hero skin, filled either from a shop item or from an inventory
 * entry. While the panel is enabled, it keeps a shared mask on SceneUIController active. The shop
 * layout stores the item so the buy button can pass it to that item's controller. The inventory
 * layout hides the buy button. Closing turns off both panel objects.
 */
using UnityEngine;
using UnityEngine.UI;
public class DetailsSkinHeros : MonoBehaviour {
	public GameObject panelDetailsAll;
	public GameObject panelDetails;
	public Button btClose;
	public Text txtName;
	public Image icon;
	public Text txtHp;
	public Text txtAttack;
	public Text txtSpeed;
	public Text txtRanger;
	public Text txtQuantity;
	public Text txtTime;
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
	InfoItemShop info;
    public Button btBuy;

	private void OnEnable(){
		SceneUIController.instance.mask.SetActive (true);
	}

	private void OnDisable(){
		SceneUIController.instance.mask.SetActive (false);
	}

	void Start () {
		btClose.onClick.AddListener (()=>ClosePanel ());
        btBuy.onClick.AddListener(() => Buy());
	}

	#region Layout Shop
	public void SetLayoutShop(InfoItemShop info){
		this.info = info;
		txtName.text = info.name;
		txtHp.text ="+" + info.hp.ToString();
		txtSpeed.text ="+" + info.speed.ToString();
		txtAttack.text ="+" + info.dame.ToString();
		txtInfo.text = info.description;
		icon.sprite = info.icon;
		// An item that can be owned only once and is already owned gets no buy button, and the
		// price and level fields below keep whatever they last showed.
		if (info.isOnlyOne && info.isOwend) {
            btBuy.gameObject.SetActive(false);
			return;
		}
        btBuy.gameObject.SetActive(true);
		// A positive diamond price wins: an item priced 5 diamonds and 100 gold shows 5 with the
		// diamond sprite.
		if (info.priceDiamond > 0) {
			txtCoin.text = info.priceDiamond.ToString();
			imageCoin.sprite = spriteDiamond;
		} else {
			txtCoin.text = info.priceGold.ToString();
			imageCoin.sprite = spriteCoin;
		}
		if (info.requirement > 0) {
			objRequiteLevel.SetActive(true);
			txtRequire.text = "Level " + info.requirement.ToString();
			// Only the button sprite follows the level check; the button stays active and its
			// click still calls Buy either way.
			if (info.requirement > info.level) {
				bgBtBuy.sprite = btDiable;
			} else {
				bgBtBuy.sprite = btOnable;
			}
		} else {
			objRequiteLevel.SetActive(false);
			bgBtBuy.sprite = btOnable;
		}
    }
	#endregion

	#region Layout Inventory
	public void SetLayoutInventory(DataElementSkinInventory info){
		txtName.text = info.name;
		txtHp.text ="+" + info.hp.ToString();
		txtSpeed.text ="+" + info.speed.ToString();
		txtAttack.text ="+" + info.dame.ToString();
		txtInfo.text = info.description;
		icon.sprite = info.icon;
        btBuy.gameObject.SetActive(false);
    }
	#endregion
	public void ClosePanel(){
		panelDetails.SetActive (false);
		panelDetailsAll.SetActive (false);
	}

	void Buy(){
		info.itemController.BuyItem (info);
	}
}
