/*
 * Builds the shop's item list and handles item purchases paid in coin or diamond. SpawnElement
 * creates one element per id in listRecieveIDItem, SetLayoutListItem fills each one from
 * listInfoDataItem by that id, and AddEventBtChoseItem wires each button to show the item's model
 * and scroll to it. BuyItem checks funds and level, then sends a buy request. The reply comes back
 * through the handler registered under key 3 on callBackBuyProduct, reaches CallBackBuyItem and,
 * on success, deducts the price and adds the item to the inventory.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.UI;

// All script about item in shop
public class ItemControllerShop : ItemBaseControllerShop {

	// Data item recieve from server
	public List<int> listRecieveIDItem = new List<int>();

	// Temp variable
	private int tempInt;
	private int tempIndex;
	private RectTransform tempRecttras;
	private bool isClick;

	// Temp string
	private string tempString;

	// Temp class
    private ElementItemShop tempInfoElementItem = new ElementItemShop(); 


    private static event UnityAction actionBuyItem;
    private static event UnityAction actionBuyItemSucces;


	void OnEnable(){
		// Registered under key 3 and removed by the same key in OnDisable.
		GameManager.instance.gameConnector.callBackBuyProduct.Add(3,CallBackBuyItem);
	}

	void OnDisable(){
		GameManager.instance.gameConnector.callBackBuyProduct.Remove(3);
	}
	// Spawn element item
	public void SpawnElement(){
		// One element per received id, in the order that SetLayoutListItem and ShowModelItem also
		// use.
		for (int i = 0; i < listRecieveIDItem.Count; ++i) {
			// Create object
			tempObj = Instantiate (prefabElement);
			tempObj.transform.SetParent (parentContentElement, false);
            tempElementItem = tempObj.GetComponent<ElementItemShop>();

			// Add temp Element list
			listElementShop.Add (tempElementItem);
            listBtChoseItem.Add(tempElementItem.btNormal);

		}
		SetLayoutListItem ();
		AddEventBtChoseItem ();
        
	}

	//Init lobby virtual;
	public void SetLayoutListItem(){
		// Falls back to the shop controller's data when no value is assigned, so this method can
		// run before anything sets these fields.
		if (dataInventory == null) {
			dataInventory = SceneUIController.instance.shopController.dataInventory;
		}

		if (dataShop == null) {
			dataShop = SceneUIController.instance.shopController.dataShop;
		}

		for (int i = 0; i < listRecieveIDItem.Count; ++i) {
			// Cache
			tempInt = listRecieveIDItem [i];

			// Get data info item in list data
			tempInfoItem = dataShop.listInfoDataItem [tempInt];

			// Convert Id to Icon card
			tempInfoItem.icon = GameManager.instance.data.listIconItem[ConvertId.Item(tempInfoItem.id)];

			// Give value to data item
			tempInfoItem.index = i;
			tempInfoItem.level = dataInventory.levelExp;
			tempInfoItem.isOnlyOne = false;
			tempInfoItem.itemController = this;

			// List element Item out game
			listElementShop[i].SetLayoutGeneral(tempInfoItem);
		}
	}

	// Add event to button choose item
	public void AddEventBtChoseItem(){
		for (int i = 0; i < listBtChoseItem.Count; ++i) {
            // A per-iteration copy, so each listener keeps its own position.
            int j = i;
			listBtChoseItem [i].onClick.AddListener (
					() => {
                        SoundManager.instance.PlayFxSound("Button");
						// Action Out Fog
						ShowModelItem(j);

                        scrollController.CheckAutoMove(j);

                        // Runs after the scroll request, on every selection.
                        OffLayoutGrid();
					}
				);
		}
	}

    private void OffLayoutGrid()
    {
        // At zero or above the layout components are switched off at once; the increment runs only
        // while checkActiveFisrt is negative.
        if (checkActiveFisrt >= 0)
        {
            if (contentSize.enabled || gridLayout.enabled)
            {
                contentSize.enabled = false;
                gridLayout.enabled = false;
            }
        }
        else
            checkActiveFisrt++;
    }
    
	// Show model item
	public void ShowModelItem(int index){

		isClick = false;
		// Each element position is used to read listRecieveIDItem, so the two lists must be the
		// same length. The selected id's model is shown, every other model is hidden, and those
		// elements get NoneClick.
		for (int i = 0; i < listElementShop.Count; ++i) {
			tempInt = listRecieveIDItem [i];
			if(i == index){
				SceneUIController.instance.dataModelItem.listObjItem [tempInt].SetActive (true);
			}else{
				SceneUIController.instance.dataModelItem.listObjItem [tempInt].SetActive (false);
				listElementShop [i].NoneClick ();
			}
		}
	}

	// Bool check item shop only one
	private bool IsOneValue(int index){
		if (index == (int)IndexItemCard.ID_ICE_PROTECT 
			|| index == (int)IndexItemCard.ID_ICE_HAMMER
			||index == (int)IndexItemCard.ID_PREEZE_POWER
			)
			return true;
		else
			return false;
	}

	// Set datatils 0 lost value
	public override void SetLayoutDetails(InfoItemShop info){
		details.SetLayout (info);
	}

	// Bool check buy
	private bool IsBuyItem(InfoItemShop info){
		// Cache level and money
		int level = SceneUIController.instance.dataInventory.levelExp;
		int coin  = SceneUIController.instance.dataInventory.coin;
		int diamond = SceneUIController.instance.dataInventory.diamond;
		

		// Checks run in order: coin, diamond, then the level requirement, and the first failure
		// returns false. A dialog appears only when isClick is true. Example: requirement 5 at
		// level 4 fails the last check.
		if (info.priceGold > 0 && coin < info.GetPrice()) {

			if (isClick) {
				DialogBehaviour.Instance.ShowDialog ("FAILED", "Not enough coin! Get more?" , () => {
					SceneUIController.instance.shopController.OpenShopCoin();
				});
				return false;
			} else {
				return false;
			}
		}

		if (info.priceDiamond > 0 && diamond < info.GetPrice()) {
			if (isClick) {
				DialogBehaviour.Instance.ShowDialog ("FAILED", "Not enough diamond! Get more?", () => {
					SceneUIController.instance.shopController.OpenShopDiamond();
				});
				return false;
			} else {
				return false;
			}
		} 
		
		if (info.requirement > level) {
			if (isClick) {
				DialogBehaviour.Instance.ShowDialog ("FAILED", "Level requirement " + info.requirement);
			}
			return false;
		}

		return true;


	}

	// Buy item
	public override void BuyItem(InfoItemShop info){
        SoundManager.instance.PlayFxSound("Button");
		isClick = true;
		selectItem = info;
		if (IsBuyItem (info)) {
			// COIN whenever there is any gold price, otherwise DIAMOND; the server receives it as
			// an int.
			TypeMoney money ;
			if (info.priceGold > 0)
				money = TypeMoney.COIN;
			else
				money = TypeMoney.DIAMOND;
			GameManager.instance.gameConnector.requestServer.GetDataBuyProduct (info.id, (int)money);
		}
	}

	private void BuyFailed(){
		DialogBehaviour.Instance.ShowDialog ("MESSAGE", "Buy item failed!");

	}

	private void BuySucces(){
		// Base Action
		base.BuyEventSuccess();

		// Message to player
		DialogBehaviour.Instance.ShowDialog ("MESSAGE", "Successful purchase!");

		// Cache inventory
		if (dataInventory == null) {
			dataInventory = SceneUIController.instance.shopController.dataInventory;
		}
        

        // PutPA reads selectItem.index, which SetLayoutListItem set to the element's list
        // position.
        PutPA(selectItem);

        // Deducts diamond when there is a diamond price, otherwise coin; both lobby counters are
        // refreshed afterwards.
        if (selectItem.priceDiamond > 0) {
			dataInventory.diamond -= selectItem.GetPrice();

			dataInventory.UpdateDiamondAll();

		} else {
			dataInventory.coin -= selectItem.GetPrice();

			dataInventory.UpdateCoinAll();
		}
		SceneUIController.instance.lobbyController.SetCoin (dataInventory.coin);
		SceneUIController.instance.lobbyController.SetDiamond (dataInventory.diamond);


		// Neu chua mua idem
		if (dataInventory.listDataItemInventory [dataInventory.hashMapItem [selectItem.id]].quantity < 1) {
			// Add quantity
			dataInventory.AddItemAll (selectItem.id, 1);
		} else {

			// Add quantity
			dataInventory.UpdateItemAll (selectItem.id, 1);
		}



		// Add quantity
		dataInventory.listDataItemInventory [dataInventory.hashMapItem [selectItem.id]].quantity++;

		// Both layouts refresh only after the quantity increment above, so they read the updated
		// inventory.
		UpdateLayout ();
		details.UpdateLayout ();

	}

    //Server
    public void CallBackBuyItem(BuyProductInbound buyProductInbound)
    {
        // Any nonzero returnCode counts as a failure.
        if (buyProductInbound.returnCode == 0)
            BuySucces();
        else
            BuyFailed();
    }

    // Data Analytics
    private void PutPA(InfoItemShop info)
    {
        // Casts the item's index, not its id, to IndexItemCard; values that match no case send no
        // event.
        switch ((IndexItemCard)info.index)
        {
            case IndexItemCard.ID_TIMER_BOMB:
                GAManager.TrackEvent("Shop", "Buy_TimerBomb");
                break;
            case IndexItemCard.ID_MATRIX_POWER:
                GAManager.TrackEvent("Shop", "Buy_MatrixPower");
                break;
            case IndexItemCard.ID_FULL_HP:
                GAManager.TrackEvent("Shop", "Buy_BonusHP");
                break;
            case IndexItemCard.ID_BOMB_ROCKET:
                GAManager.TrackEvent("Shop", "Buy_RocketBomb");
                break;
            case IndexItemCard.ID_PUSB_BOMB:
                GAManager.TrackEvent("Shop", "Buy_PushBomb");
                break;
            case IndexItemCard.ID_THROUGH_WALL:
                GAManager.TrackEvent("Shop", "Buy_ThroughWall");
                break;
            case IndexItemCard.ID_BUBBLES_NEEDLE:
                GAManager.TrackEvent("Shop", "Buy_BubbleNeedle");
                break;
            case IndexItemCard.ID_ICE_HAMMER:
                GAManager.TrackEvent("Shop", "Buy_IceHammer");
                break;
            case IndexItemCard.ID_ICE_PROTECT:
                GAManager.TrackEvent("Shop", "Buy_ProtectArmor");
                break;
            case IndexItemCard.ID_PREEZE_POWER:
                GAManager.TrackEvent("Shop", "Buy_FreezePower");
                break;

            default:
                break;
        }
    }
    

}
