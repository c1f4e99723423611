/*
 * Builds the bomb FX tab of the shop, with one element for each entry of listRecieveIDBombFx; each
 * entry's value picks a shop record, a preview model and an analytics case. SpawnElement creates
 * the elements, fills them from the shop and inventory data, then wires their buttons so that a
 * click shows the preview model and scrolls to that element. A purchase is checked locally in
 * BuyItem, sent to the server, and finished in CallBackBuyBombFx, which is registered only while
 * the component is enabled. selectItem carries the chosen item from BuyItem to the server reply.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BombFxControllerShop : ItemBaseControllerShop
{
	/// <summary>
	/// Each value is a position in dataShop.listInfoDataBombFx and in modelBombFx, while the
	/// value's own position in this list is the position of its element in listElementShop.
	/// </summary>
	public List<int> listRecieveIDBombFx = new List<int>();
	/// <summary>
	/// Indexed by the values of listRecieveIDBombFx, not by element position, so it needs an entry
	/// at the largest value.
	/// </summary>
	public List<GameObject> modelBombFx;

    //TEMP
    int tempInt;
    /// <summary>
    /// Scratch reference reused by SpawnElement for the element being created.
    /// </summary>
    ElementItemShop tempElementBombFX;
    ElementItemShop tempInfoElementBombFX = new ElementItemShop();

	private void OnEnable()
	{
		// The reply handler is keyed by the command id, so buy replies reach this tab only between
		// OnEnable and OnDisable.
		GameManager.instance.gameConnector.callBackBuyProduct.Add((int)IDFunctionCmd.BUY_BOMB_FX, CallBackBuyBombFx);
	}

	private void OnDisable()
	{
		GameManager.instance.gameConnector.callBackBuyProduct.Remove((int)IDFunctionCmd.BUY_BOMB_FX);
	}

    public void SpawnElement()
    {
        for (int i = 0; i < listRecieveIDBombFx.Count; i++)
        {
            // The element created in step i is the one that SetLayoutListItem and ShowModelBombFx
            // pair with entry i, as long as listElementShop starts empty.
            tempObj = Instantiate(prefabElement);
            tempObj.transform.SetParent(parentContentElement, false);
            tempElementBombFX = tempObj.GetComponent<ElementItemShop>();
            listElementShop.Add(tempElementBombFX);
            listBtChoseItem.Add(tempElementBombFX.btNormal);
        }
        // Layout must come after the loop, because it indexes listElementShop by the same
        // positions.
        SetLayoutListItem();
        AddEventBtChoseBombfx();
    }

    public void SetLayoutListItem()
    {
        // Shop and inventory data are fetched lazily from the scene on first use.
        if(dataShop == null)
            dataShop = SceneUIController.instance.shopController.dataShop;
		if(dataInventory == null)
			dataInventory = SceneUIController.instance.dataInventory;

        for (int i = 0; i < listRecieveIDBombFx.Count; i++)
        {
            tempInt = listRecieveIDBombFx[i];
            tempInfoItem = dataShop.listInfoDataBombFx[tempInt];
            // index keeps the shop list position, and PutGA and PlaySoundEffect switch on it.
            tempInfoItem.index = tempInt;
            tempInfoItem.icon = GameManager.instance.data.listIconBombFX[ConvertId.BombFX(tempInfoItem.id)];
            tempInfoItem.level = dataInventory.levelExp;
			// This only ever sets the flag to true; a flag that is already set is not cleared
			// here.
			if(IsCheckOwned(tempInfoItem.id))
			{
				tempInfoItem.isOwend = true;
			}
			tempInfoItem.isOnlyOne = true;
			tempInfoItem.itemController = this;
            tempInfoItem.typeShop = IDFunctionShop.INDEX_TAB_FXBOMB;
            listElementShop[i].SetLayoutGeneral(tempInfoItem);
        }
    }

	bool IsCheckOwned(int id)
	{
		// hashMapBombFx maps an item id to its position in listInfoDataBombFxInventory, and an
		// item counts as owned when its quantity there is above zero.
		int index = dataInventory.hashMapBombFx[id];
		if (dataInventory.listInfoDataBombFxInventory[index].quantity > 0)
		{
			return true;
		}
		return false;
	}

    public void AddEventBtChoseBombfx()
    {
        for (int i = 0; i < listBtChoseItem.Count; i++)
        {
            // The copy gives each closure its own value; capturing i directly would give every
            // listener the loop's final value.
            int j = i;
            listBtChoseItem[i].onClick.AddListener(() => ShowModelBombFx(j));
            listBtChoseItem[i].onClick.AddListener(() => scrollController.CheckAutoMove(j));
        }
    }

    public void ShowModelBombFx(int index)
    {
        // The first call only increments the counter and leaves contentSize and gridLayout
        // running; every later call switches both off so they stop rearranging the list.
        if (checkActiveFisrt > 0)
        {
            if (this.contentSize.enabled || this.gridLayout.enabled)
            {
                this.contentSize.enabled = false;
                this.gridLayout.enabled = false;
            }
        }
        else
        {
            checkActiveFisrt = checkActiveFisrt + 1;
        }

        for (int i = 0; i < listRecieveIDBombFx.Count; i++)
        {
            tempInt = listRecieveIDBombFx[i];
            // An entry is selected when its position equals index. The model is addressed by
            // the entry value, the element by the loop position.
            if(i == index)
            {
                modelBombFx[tempInt].SetActive(true);
            }
            else
            {
                modelBombFx[tempInt].SetActive(false);
                listElementShop[i].NoneClick();
            }
        }
        SoundManager.instance.PlayFxSound("Button");
        // The selected element's info is passed on, so index must be a valid element position.
        PlaySoundEffect(listElementShop[index].info);
    }

	public override void SetLayoutDetails(InfoItemShop info)
	{
        details.SetLayout(info);
	}


	public override void BuyItem(InfoItemShop info)
	{
        // selectItem must be set before the request goes out, because BuySucces reads it when the
        // server replies.
        selectItem = info;
        int methodID = 0;
		// An item with any diamond price is paid in diamonds; otherwise it is paid in coin.
		if (info.priceDiamond > 0)
		{
            methodID = (int)IDMoneyType.DIAMOND;
		}
		else
		{
            methodID = (int)IDMoneyType.COIN;
		}
		
		// The request is sent only when every local check passes.
		if (IsBuyBombFx(info))
		{
            GameManager.instance.gameConnector.requestServer.GetDataBuyProduct(info.id, methodID);
		}
	}


	/// <summary>
	/// Checks run in a fixed order (ownership, coin, diamond, then level), and the first failure
	/// shows its dialog and returns false; an owned item priced 100 gold with 50 coin gets only the
	/// ownership message.
	/// </summary>
	bool IsBuyBombFx(InfoItemShop data)
	{
        if (dataInventory == null)
			dataInventory = SceneUIController.instance.shopController.dataInventory;

		int level = dataInventory.levelExp;
		int gold = dataInventory.coin;
		int diamond = dataInventory.diamond;

		if (dataInventory.listInfoDataBombFxInventory[dataInventory.hashMapBombFx[data.id]].quantity > 0)
		{
			DialogBehaviour.Instance.ShowDialog("FAILED", "You owned this Bomb FX. Please buy other Bomb FX!");
			return false;
		}
		// Both currency checks compare the balance against GetPrice, not against the raw price
		// fields.
		if (data.priceGold > 0 && gold < data.GetPrice())
		{
			DialogBehaviour.Instance.ShowDialog("FAILED", "Not enough coin! Get more?", 
				() => 
				{
				    SceneUIController.instance.shopController.OpenShopCoin();
                        
				});
			return false;
		}
		if (data.priceDiamond > 0 && diamond < data.GetPrice())
		{
			DialogBehaviour.Instance.ShowDialog("FAILED", "Not enough diamond! Get more?", 
			    ()=>
			    {
			    SceneUIController.instance.shopController.OpenShopDiamond();
			    });
			return false;
		}
		if (data.requirement > level)
		{
			DialogBehaviour.Instance.ShowDialog("FAILED", "Level requirement " + data.requirement);
			return false;
		}

		return true;
	}


	void BuyFailed () 
	{
		DialogBehaviour.Instance.ShowDialog("MESSAGE", "Buy bomb Fx failed!");
	}


	void BuySucces () 
	{
        // The base handler runs before the local balance and inventory change.
        base.BuyEventSuccess();
        DialogBehaviour.Instance.ShowDialog("MESSAGE", "Buy bomb Fx successful!");

		if (dataInventory == null)
			dataInventory = SceneUIController.instance.shopController.dataInventory;
		
		if(selectItem.priceDiamond > 0)
		{
			dataInventory.diamond -= selectItem.GetPrice();
			dataInventory.UpdateDiamondAll();
		}
		else
		{
			dataInventory.coin -= selectItem.GetPrice();
			dataInventory.UpdateCoinAll();
		}

		// With a quantity below 1 the item goes through AddItemAll; otherwise it goes through
		// UpdateItemAll, both with a count of 1.
		if (dataInventory.listInfoDataBombFxInventory[dataInventory.hashMapBombFx[selectItem.id]].quantity < 1)
		{
			dataInventory.AddItemAll(selectItem.id, 1);
		}
		else
		{
			dataInventory.UpdateItemAll(selectItem.id, 1);
		}

		// The local count is raised too, for example from 0 to 1, so IsCheckOwned and IsBuyBombFx
		// treat the item as owned from now on.
		dataInventory.listInfoDataBombFxInventory[dataInventory.hashMapBombFx[selectItem.id]].quantity ++;

		SceneUIController.instance.lobbyController.SetDiamond();
		SceneUIController.instance.lobbyController.SetCoin();
		// The layout is refreshed after the balances and counts have changed.
		UpdateLayout();			
		details.ClosePanel();
		PutGA(selectItem);
	}

	public void CallBackBuyBombFx(BuyProductInbound buyProductInbound) 
	{
		// Any return code other than SUCCESS is reported as a failure.
		if (buyProductInbound.returnCode == (int)ResponseCode.SUCCESS) 
		{
			BuySucces();
		}
		else 
		{
			BuyFailed();
		}   
	}

	void PutGA(InfoItemShop info)
	{
        // info.index is the shop list position set in SetLayoutListItem; any value without a case
        // sends no event.
        switch ((IDBombFxCard)info.index)
        {
            case  IDBombFxCard.ID_BOMB_FX1_LIGHT :
                GAManager.TrackEvent("Shop", "Buy_LightingFX");
                break;
            case  IDBombFxCard.ID_BOMB_FX2_HEART :
                GAManager.TrackEvent("Shop", "Buy_HeartFX");
                break;
            case  IDBombFxCard.ID_BOMB_FX3_LEAF :
                GAManager.TrackEvent("Shop", "Buy_LeafFX");
                break;
            case  IDBombFxCard.ID_BOMB_FX4_PURPLE :
                GAManager.TrackEvent("Shop", "Buy_PurpleFX");
                break;
            case  IDBombFxCard.ID_BOMB_FX5_SKULL :
                GAManager.TrackEvent("Shop", "Buy_SkullFX");
                break;
            case  IDBombFxCard.ID_BOMB_FX6_STAR :
                GAManager.TrackEvent("Shop", "Buy_StarFX");
                break;
        }
	}

    void PlaySoundEffect(InfoItemShop info)
    {
        switch ((IDBombFxCard)info.index)
        {
            case  IDBombFxCard.ID_BOMB_FX1_LIGHT :
                break;
            case  IDBombFxCard.ID_BOMB_FX2_HEART :
                break;
            case  IDBombFxCard.ID_BOMB_FX3_LEAF :
                break;
            case  IDBombFxCard.ID_BOMB_FX4_PURPLE :
                break;
            case  IDBombFxCard.ID_BOMB_FX5_SKULL :
                break;
            case  IDBombFxCard.ID_BOMB_FX6_STAR :
                break;
        }
    }
}
