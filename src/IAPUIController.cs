/*
 * Builds and runs an in-game shop with three tabs: coin packages bought with diamonds through the
 * game server, diamond packages bought through the app store, and a tab bar that switches between
 * them. InitIAP loads package rows into InfoDataCoin lists, attaches any running event, then
 * creates one UI element per row and wires its button to a shared details panel. A coin purchase
 * goes from BuyCoin through a balance check and a confirmation dialog to a server request. The
 * reply reaches CallBackBuyItem, which credits the row held in tempSelectCoin.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine.Purchasing;

/// <summary>
/// One shop package row, used for both coin and diamond packages; while eventData is set, price,
/// quantity, discount, bonus and countdown come from the event instead of the base fields.
/// </summary>
[System.Serializable]
public class InfoDataCoin
{
	public int id;
	public string name;
	public string discription;
	public int sale;
	public int price;
	public int salleOff;
	public int numberRecieve;
	public bool isHot;
	public bool isActive;
	public Sprite icon;
	public string priceString;
	public int index;
	public string sku;
	public MEventData eventData;
	public bool isSpriteDiamond = true;

	/// <summary>
	/// Drops an event that has ended or reached its maximum, so every getter below falls back to
	/// the base values.
	/// </summary>
	public void ReloadLocal()
	{
		if(eventData != null)
		{
			if(eventData.IsEnd() || eventData.IsMax())
			{
				eventData = null;
			}
		}
	}

	public int GetPrice()
	{
		if(eventData != null)
		{
			// The event receives the base price and derives the adjusted one from it; GetQuantity
			// does the same with numberRecieve.
			return eventData.GetPrice(price);
		}
		return price;
	}

	public int GetQuantity()
	{
		if(eventData != null)
		{
			return eventData.GetQuantity(numberRecieve);
		}
		return numberRecieve;
	}

	public int GetSaleOff()
	{
		if(eventData != null)
		{			
			return eventData.GetSaleOff();
		}
		return 0;
	}

	public int GetBonus()
	{
		if(eventData != null)
		{			
			return eventData.GetBonus();
		}
		return 0;
	}

	public double GetCountDown()
	{
		if(eventData != null)
		{
			return eventData.SecondsToEnd();
		}
		return 0;
	}

	public bool IsHot()
	{
		// A HOTSALE event always marks the row hot; otherwise the row is hot only with a positive
		// discount or bonus, and both are 0 without an event, so an event-free row returns false.
		if(eventData != null && eventData.data.Type == MEventType.HOTSALE)
		{
			return true;
		}
		return GetSaleOff() > 0 || GetBonus() > 0;
	}

	public bool IsActiveByEvent()
	{
		// An attached event overrides the stored flag: a HOTSALE event activates the row, and any
		// other event type deactivates it even when isActive is true.
		if(eventData != null)
		{
			return eventData.data.Type == MEventType.HOTSALE;
		}
		return isActive;
	}
}

public class IAPUIController : MonoBehaviour
{
	[Header("DATA Coin")]
	public List<InfoDataCoin> listInfoDataCoin = new List<InfoDataCoin>();
	public List<Button> listBtChoseCoin = new List<Button>();
	public List<ElementIAP> listElementCoin = new List<ElementIAP>();
	public Sprite[] listIconCoin ;

	public Transform parentContentElementCoin;
	public GameObject prefabElementCoin;

	[Header("DATA Diamond")]
	public List<InfoDataCoin> listInfoDataDiamond = new List<InfoDataCoin>();
	public List<Button> listBtChoseDiamond = new List<Button>();
	public List<ElementIAP> listElementDiamond = new List<ElementIAP>();
	public Sprite[] listIconDiamond ;

	public Transform parentContentElementDiamond;
	public GameObject prefabElementDiamond;

	[Header("DATA Function")]
	public int numberFunc = 2;
	public List<InfoElementFunc> listInfoDataFunction = new List<InfoElementFunc>();
	public List<Button> listBtChoseFunction = new List<Button>();
	public List<ElementFunctionShop> listElementFunction = new List<ElementFunctionShop>();

	public Transform parentContentElementFunc;
	public GameObject prefabElementFunc;
	public Sprite[] listIconFucn;

	public List<GameObject> listMain;

	public Button btCloseIAP;


	public GameObject objIAP;
	public GameObject objDetails;
	public DetailsShopCoin detailsController;
	GameObject tempObj;
	ElementIAP tempElement;
	ElementFunctionShop tempElementFunc;




	void Start()
	{
		btCloseIAP.onClick.AddListener(() => {
			ClickCloseIAP();
		});
	}


	void OnEnable()
	{
		// The reply handler is registered under key 6 only while this panel is enabled and is
		// removed again in OnDisable.
		GameManager.instance.gameConnector.callBackBuyProduct.Add(6,CallBackBuyItem);
		objDetails.SetActive(false);
	}


	void OnDisable()
	{
		GameManager.instance.gameConnector.callBackBuyProduct.Remove(6);
	}

	public void InitIAP()
	{
		// Order matters: the lists must be filled before ReloadEventData attaches events, and
		// events must be attached before the spawn steps pass each row to its element's SetLayout.
		LoadingDataCoin();
		LoadingDataDiamond();
		LoadingDataFunction();
		ReloadEventData ();
		SpawnElementCoin();
		SpawnElementDiamond();
		SpawnFunction();
	}

	//Data COin
	public void LoadingDataCoin()
	{
		List<ShopCoin> list = GameManager.instance.data.listShopCoin;
		for(int i = 0; i < list.Count; i++)
		{
			InfoDataCoin info = new InfoDataCoin();
			info.id = list[i]._id;
			info.index = i;
			info.sale = 0;
			info.numberRecieve = list[i].coin;
			info.name = Localization.Get(list[i].name);
			info.discription = Localization.Get(list[i].description);
			info.isHot = false;
			// With sale fixed at 0, the price equals the package's diamond cost; for example, 100
			// diamonds at sale 20 would give 100 - 20 = 80.
			info.price = list[i].diamond - (int)(list[i].diamond * info.sale / 100f);
			// Rows are appended without clearing the list, so a second InitIAP call would add a
			// duplicate set.
			listInfoDataCoin.Add(info);
		}
	}

	public void ReloadEventData()
	{
		listInfoDataCoin.ForEach(a => a.eventData = GameManager.instance.data.GetEventDataByItemId(a.id));
		listInfoDataDiamond.ForEach(a => a.eventData = GameManager.instance.data.GetEventDataByIAPId(a.id));
	}
	//Spawn Element
	public void SpawnElementCoin()
	{
		for(int i = 0; i < listInfoDataCoin.Count; i++)
		{
			tempObj = Instantiate(prefabElementCoin);
			tempObj.transform.SetParent(parentContentElementCoin,false);
			tempElement = tempObj.GetComponent<ElementIAP>();
			listElementCoin.Add(tempElement);
			listBtChoseCoin.Add(tempElement.btSelect);
		}

		SetLayoutCoin();
		AddEventCoin();
	}


	public void SetLayoutCoin()
	{
		for(int i = 0; i < listElementCoin.Count; i++)
		{
			listInfoDataCoin[i].isSpriteDiamond = true;
			// listIconCoin needs at least as many sprites as there are coin packages, because each
			// icon is taken by the same index.
			listInfoDataCoin[i].icon = listIconCoin[i];
			listElementCoin[i].SetLayout(listInfoDataCoin[i]);
		}
	}

	void AddEventCoin()
	{
		for(int i = 0; i < listElementCoin.Count; i++)
		{
			// Copies the loop index so each listener keeps its own package index instead of
			// sharing the loop variable.
			int j = i;
			listElementCoin[i].btSelect.onClick.AddListener(() => {
				listElementCoin[j].ClickSelect();
				ShowDetailsCoin(j);
			});
		}
	}


	//Details Show
	public void ShowDetailsCoin(int index)
	{
		objDetails.SetActive(true);
		detailsController.iapController = this;
		detailsController.SetLayout(listInfoDataCoin[index]);
	}


	private DataInventory dataInventory;
	/// <summary>
	/// Caches the scene inventory on first use, and BuySucces later relies on that cached
	/// reference. When the balance is short, it returns false and offers to open the diamond shop:
	/// a price of 50 with 30 diamonds shows the dialog, while a price of 0 skips the check.
	/// </summary>
	bool IsBuyItem(InfoDataCoin data)
	{
		if(dataInventory == null)
		{
			dataInventory = SceneUIController.instance.dataInventory;
		}

		int curentGold = dataInventory.coin;
		int curentDia = dataInventory.diamond;
		if(data.price > 0 && curentDia < data.price)
		{
			DialogBehaviour.Instance.ShowDialog("FAILED","Not enough diamond! Get more?",()=>{
				objDetails.SetActive(false);
				SceneUIController.instance.shopController.OpenShopDiamond(); },null);
			return false;
		}
		return true;
	}

	private InfoDataCoin tempSelectCoin;
	public void BuyCoin(int index)
	{
		// The selected row is stored in a field because the server reply arrives later, and
		// CallBackBuyItem credits whichever row is stored when that reply comes.
		tempSelectCoin = listInfoDataCoin[index];
		if(IsBuyItem(tempSelectCoin))
		{
			DialogBehaviour.Instance.ShowDialog("MESSAGE","Do you want to buy coin package?",()=>{
				GameManager.instance.gameConnector.requestServer.GetDataBuyProduct(tempSelectCoin.id,2);
			},null);
		}
		SoundManager.instance.PlayFxSound("Button", false);
	}
	void BuyFailed()
	{
		DialogBehaviour.Instance.ShowDialog("MESSAGE","Buy coin failed!");
	}
	void BuySucces(InfoDataCoin data)
	{
		if(data.eventData != null)
		{
			// Counts this purchase on the event's per-player Time counter before the balances
			// change.
			data.eventData.playerData.Time++;
		}
		SoundManager.instance.PlayFxSound("Coin", false);
		DialogBehaviour.Instance.ShowDialog("MESSAGE","Buy coin successful!");
		// Balances use the event-aware GetPrice and GetQuantity, so discounted or bonus packages
		// change diamonds and coins by the adjusted amounts.
		dataInventory.diamond -= data.GetPrice();
		dataInventory.coin += data.GetQuantity();

		GameManager.instance.data.profile.UpdateMission(5, data.numberRecieve);
		GameManager.instance.data.profile.UpdateMission(8, data.numberRecieve);
		GameManager.instance.data.profile.UpdateStatistic(10, 1);
		GameManager.instance.data.profile.UpdateStatistic(15, data.numberRecieve);

		dataInventory.UpdateCoinAll();
		dataInventory.UpdateDiamondAll();
		SceneUIController.instance.lobbyController.SetDiamond(dataInventory.diamond);
		SceneUIController.instance.lobbyController.SetCoin(dataInventory.coin);
		PutGAPriceGold(data.index);
		UpdateLayout();
	}

	public void CallBackBuyItem(BuyProductInbound buyProductInbound)
	{
		// A returnCode of 0 means success and any other code shows the failure dialog; the details
		// panel closes in both cases.
		if(buyProductInbound.returnCode == 0)
		{
			BuySucces(tempSelectCoin);
			if(GameManager.instance.gameConnector.callBackUpdateData != null)
			{
				GameManager.instance.gameConnector.callBackUpdateData();
			}
		}
		else
		{
			BuyFailed();
		}
		detailsController.ClosePanel();
	}
	//END Data COin


	//Data Diamond
	public void LoadingDataDiamond()
	{
		List<ShopDaimond> list = GameManager.instance.data.listShopDaimond;
		Helper.ShowDebugColor(list.Count + "Diamond Number2");
		for(int i = 0; i < list.Count; i++)
		{
			InfoDataCoin info = new InfoDataCoin();
			info.id = list[i]._id;
			info.sale = 0;
			info.numberRecieve = list[i].diamond;
			info.name = Localization.Get(list[i].name);
			info.discription = Localization.Get(list[i].description);
			info.isActive = list[i].isActive;
			Product product = InAppPurchaseController.instance.GetProduct(list[i].packageid);
			info.sku = list[i].packageid;
			if(product != null)
			{
				// Shows the store's localized price; when the store has no product for the package
				// id, a placeholder string is shown instead.
				info.priceString = product.metadata.localizedPriceString;
			}
			else
			{
				info.priceString = "XXX";
			}
			listInfoDataDiamond.Add(info);
		}
	}

	public void SpawnElementDiamond()
	{
		for(int i = 0; i < listInfoDataDiamond.Count; i++)
		{
			tempObj = Instantiate(prefabElementCoin);
			tempObj.transform.SetParent(parentContentElementDiamond,false);
			tempElement = tempObj.GetComponent<ElementIAP>();
			listElementDiamond.Add(tempElement);
			listBtChoseDiamond.Add(tempElement.btSelect);
		}

		SetLayoutDiamond();
		AddEventDiamond();
	}


	public void SetLayoutDiamond()
	{
		for(int i = 0; i < listElementDiamond.Count; i++)
		{
			listInfoDataDiamond[i].isSpriteDiamond = false;
			listInfoDataDiamond[i].icon = listIconDiamond[i];
			// Diamond rows get their index here at layout time, while coin rows get theirs in
			// LoadingDataCoin.
			listInfoDataDiamond[i].index = i;
			listElementDiamond[i].SetLayout(listInfoDataDiamond[i]);
		}
	}

	void AddEventDiamond()
	{
		for(int i = 0; i <listBtChoseDiamond.Count; i++)
		{
			int j = i;
			listBtChoseDiamond[j].onClick.AddListener(()=>{
				listElementDiamond[j].ClickSelect();
				ShowDetailsDiamond(j);
			});
		}
	}

	public void ShowDetailsDiamond(int index)
	{
		objDetails.SetActive(true);
		detailsController.iapController = this;
		detailsController.SetLayout(listInfoDataDiamond[index]);
	}

	public void BuyDiamond(int index)
	{		
		// Starts the app-store purchase for the package's sku, and the coin elements refresh right
		// away, before any purchase result arrives.
		InAppPurchaseController.instance.BuyDiamond(listInfoDataDiamond[index].sku);
		UpdateLayout();
	}
	//END Data Diamond


	//Data Function
	public void LoadingDataFunction()
	{
		for(int i = 0; i < numberFunc; i++)
		{
			InfoElementFunc info = new InfoElementFunc();

			// listIconFucn needs numberFunc sprites; tab 0 is named COIN and every later tab
			// DIAMOND.
			info.icon = listIconFucn[i];
			info.name = i == 0 ? "COIN" : "DIAMOND";
			listInfoDataFunction.Add(info);
		}
	}

	public void SpawnFunction()
	{
		for(int i = 0; i < numberFunc; i++)
		{
			tempObj = Instantiate(prefabElementFunc);
			tempObj.transform.SetParent(parentContentElementFunc,false);
			tempElementFunc = tempObj.GetComponent<ElementFunctionShop>();
			tempElementFunc.index = i;
			listElementFunction.Add(tempElementFunc);
			listBtChoseCoin.Add(tempElementFunc.btNormal);
		}
		SetLayoutFunction();
		AddEventFunc();
	}


	public void SetLayoutFunction()
	{
		for(int i = 0; i < listElementFunction.Count; i++)
		{
			listElementFunction[i].SetLayoutElement(listInfoDataFunction[i]);
			listElementFunction[i].iconActive.transform.parent.localScale = new Vector3(0.8f,0.8f,1);
		}
	}

	public void AddEventFunc()
	{
		for(int i = 0; i < listElementFunction.Count;i++)
		{
			int j = i;
			listElementFunction[i].btNormal.onClick.AddListener(()=>{
				ShowFunc(j);
			});
		}
	}

	public void ShowFunc(int index)
	{
		// The panel and tab element at index are switched on and all others off; listMain needs
		// numberFunc entries, and an index outside 0..numberFunc-1 hides every panel.
		for(int i = 0; i < numberFunc; i++)
		{
			if(i == index)
			{
				listMain[i].SetActive(true);
				listElementFunction[i].SetChangeElement(true);
			}
			else
			{
				listMain[i].SetActive(false);
				listElementFunction[i].SetChangeElement(false);
			}
		}
	}
	//END Data Function


	void ClickCloseIAP()
	{
		SceneUIController.instance.CloseShopIAP();
	}

	public void OpenPanelCoin()
	{
		// The coin panel is tab 0 and the diamond panel is tab 1, matching the names set in
		// LoadingDataFunction.
		ShowFunc(0);
	}

	public void OpenPanelDiamond()
	{
		ShowFunc(1);
	}

	public void PutGAPriceGold(int index)
	{
		// Only indexes 0 to 3 send an analytics event; purchases of any later package are not
		// tracked.
		switch(index)
		{
		case 0:
			GAManager.TrackEvent("Shop", "Buy_Coin1");
			break;
		case 1:
			GAManager.TrackEvent("Shop", "Buy_Coin2");
			break;
		case 2:
			GAManager.TrackEvent("Shop", "Buy_Coin3");
			break;
		case 3:
			GAManager.TrackEvent("Shop", "Buy_Coin4");
			break;
		}
	}

	void UpdateLayout()
	{
		// Only coin elements are refreshed; diamond and tab elements keep their current layout.
		for(int i = 0; i < listElementCoin.Count;i++)
		{
			listElementCoin[i].UpdateLayout();
		}
	}
}
