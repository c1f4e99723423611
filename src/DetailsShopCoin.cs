/*
 * Fills and runs a detail popup for one shop offer. SetLayout stores the InfoDataCoin and writes
 * its name, description, icon and price, the buy button sends the offer's index to the
 * IAPUIController, and the close button hides panelDetailsAll.
 */
using UnityEngine;
using UnityEngine.UI;

public class DetailsShopCoin : MonoBehaviour 
{
	public GameObject panelDetailsAll;
	public Button btClose;
	public Text txtName;
	public Image icon;
	public Text txtInfo;
	public Image imageCoin;
	public Sprite spriteDola;
	public Sprite spriteDiamond;
	public Text txtCoin;
	public Image bgBtBuy;
	public Sprite btDiable;
	public Sprite btOnable;
	public Button btBuy;
	private InfoDataCoin info;
	public IAPUIController iapController;
	void Start()
	{
		btClose.onClick.AddListener(() => 
		{
			ClosePanel();
		});
		btBuy.onClick.AddListener(() => 
		{
			Buy();
		});
	}
	public void ClosePanel()
	{
		panelDetailsAll.SetActive(false);
	}

	/// <summary>
	/// Relies on info stored by SetLayout; diamond-priced offers go through BuyCoin, all others
	/// through BuyDiamond, each with the offer's index.
	/// </summary>
	private void Buy()
	{
		if (info.isSpriteDiamond)
		{
			iapController.BuyCoin(info.index);
		}
		else
		{
			iapController.BuyDiamond(info.index);
		}
	}

	public void SetLayout(InfoDataCoin info)
	{
		this.info = info;
		txtName.text = info.name;
		txtInfo.text = info.discription;
		icon.sprite = info.icon;
		if(info.isSpriteDiamond)
		{
			imageCoin.enabled = true;
			imageCoin.sprite = spriteDiamond;
			txtCoin.text = info.GetPrice().ToString();
			// With the diamond icon shown, the price text sits 20 units left of centre to leave
			// room for it.
			txtCoin.GetComponent<RectTransform>().localPosition = new Vector3(-20,47.5f,0);
		}
		else
		{
			txtCoin.text = info.priceString;
			// No icon in this branch, so the text is centred at x 0.
			txtCoin.GetComponent<RectTransform>().localPosition = new Vector3(0,47.5f,0);
			imageCoin.enabled = false;
			
		}

	}
}
