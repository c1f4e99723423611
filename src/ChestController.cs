/*
 * Builds the shop's chest list and handles chest purchases. SpawnElement creates one element for
 * each event chest with count_down_time above zero, then one for each normal chest, so event
 * chests always take the first positions. SetLayoutListChest fills the elements in that same
 * order, and AddEventBtChoseChest wires each button to ShowModelChest with its position. A
 * purchase goes through BuyItem or BuyItemChestEvent to Buy, which checks funds and sends an
 * open-chest request. The server reply reaches CallBackOpenChest, which shows the rewards and
 * calls BuySucces; isBuyChestEvent and selectItem carry the player's choice from the request to
 * that reply.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.Events;
// All script about item in shop
public class ChestController : ItemBaseControllerShop {

	// All Model chest
	public List<GameObject> modelChest;

	// All Model chest event
	public List<GameObject> modelChestEvent;

	// List Effect
	public List<GameObject> effectChest;

	/// <summary>
	/// Normal-chest ids in display order; each id indexes listInfoChest, listIconChest,
	/// iconAnimChestNormals, modelChest and effectChest.
	/// </summary>
	public List<int> listRecieveIDChest = new List<int>();

	// Data item recieve from SERVER
	public List<int> listIndexChestEvent = new List<int>(); 


	// temp value
	Dictionary<int, BaseShop> tempListProduct;
	private int tempInt;
	private int indexSelect;
	/// <summary>
	/// The buy methods set this true and ShowModelChest sets it false; IsBuyChest shows its dialogs
	/// only while it is true.
	/// </summary>
	private bool isClick;
	/// <summary>
	/// Set when a purchase starts and read when the server reply arrives, to pick the special or
	/// normal open-chest canvas and to skip PutGA.
	/// </summary>
	private bool isBuyChestEvent;

    private static event UnityAction actionBuyChest;
    private static event UnityAction actionBuyChestSucces;


	void OnEnable(){
		// Plain assignment, so this handler replaces whatever callback the connector held before.
		GameManager.instance.gameConnector.callbackOpenchess = CallBackOpenChest;
	}

	void OnDisable(){
		GameManager.instance.gameConnector.callbackOpenchess -= CallBackOpenChest;
	}
	// Spawn element
	public void SpawnElement(){
		// One running position shared by both loops: event chests take 0..n-1 and normal chests
		// continue from n. Example: two active event chests and three normal chests give element
		// indices 0,1 and then 2,3,4.
		int numberEventChest = 0;

		if (dataShop == null) {
			dataShop = SceneUIController.instance.dataShop;
		}

		if (dataInventory == null) {
			dataInventory = SceneUIController.instance.dataInventory;
		}

		for (int i = 0; i < dataShop.listInfoChestEvent.Count; i++) {
			if (dataShop.listInfoChestEvent[i].count_down_time > 0) {
				// Stores the chest's position in the full event list, skipped entries included;
				// ShowModelChestEvent reads it back through the element's info.
				dataShop.listInfoChestEvent[i].index = i;
				SpawnElement2 ();
				tempElementItem.index = numberEventChest;
				// Only event positions are recorded here; ShowModelChest checks membership to tell
				// event elements from normal ones, and ShowModelChestNomal uses the count as the
				// offset for normal chests.
				listIndexChestEvent.Add (numberEventChest);
				numberEventChest++;
			} else {
				continue;
			}		
		}

		// Create 3 element chest normal
		for (int i = 0; i < dataShop.listInfoChest.Count; ++i) {
			dataShop.listInfoChest [i].index = i;
			SpawnElement2 ();
			tempElementItem.index = numberEventChest;
			numberEventChest++;
		}

		SetLayoutListChest();
		AddEventBtChoseChest ();
	}

	/// <summary>
	/// Instantiates one element under the content parent and appends it and its button to the
	/// shared lists; the caller reads tempElementItem right afterwards to set its index.
	/// </summary>
	private void SpawnElement2(){
		// Create object
		tempObj = Instantiate (prefabElement);
		tempObj.transform.SetParent (parentContentElement, false);
		tempElementItem = tempObj.GetComponent<ElementItemShop>();

		// Add temp Element list
		listElementShop.Add (tempElementItem);
		listBtChoseItem.Add(tempElementItem.btNormal);
	}

	//Init lobby virtual;
	public void SetLayoutListChest(){
		int numberChestEvent = 0;
		// Repeats SpawnElement's count_down_time test so the nth active event chest fills the nth
		// element; the two filters must match or the data and the elements fall out of step.
		for (int i = 0; i < dataShop.listInfoChestEvent.Count; i++) {
			if (dataShop.listInfoChestEvent[i].count_down_time > 0 ) {

				Helper.ShowDebug (i);
				// Setting Inforitem chest event 
				tempInfoItem = dataShop.listInfoChestEvent[i];
				// Icons and animations are looked up by i, the position in the full event list,
				// not by the element position.
				tempInfoItem.icon = dataShop.listIconChestEvent[i];
				tempInfoItem.gAmin = dataShop.iconAnimChestSpecials[i];
				print ("0000000000000000000____" + i);
				tempInfoItem.isNew = true;
				tempInfoItem.level = dataInventory.levelExp;
				tempInfoItem.isOnlyOne = false;
				tempInfoItem.itemController = this;

				// List element Item out game
				listElementShop[numberChestEvent].SetLayoutGeneral(tempInfoItem);
				numberChestEvent++;
			} else {
				continue;
			}
		}


		// Setting Inforitem chest normal
		for (int i = 0; i < listRecieveIDChest.Count; ++i) {
			// Cache
			tempInt = listRecieveIDChest [i];

			// Get data info item in list data
			tempInfoItem = dataShop.listInfoChest [tempInt];

			tempInfoItem.icon = dataShop.listIconChest[tempInt];
			tempInfoItem.gAmin = dataShop.iconAnimChestNormals[tempInt];

			// Give value to data item
			tempInfoItem.level = dataInventory.levelExp;
			tempInfoItem.isOnlyOne = false;
			tempInfoItem.itemController = this;

			// List element Item out game
			listElementShop[numberChestEvent].SetLayoutGeneral(tempInfoItem);
			numberChestEvent++;
		}
	}

	// Add event to button choose item
	public void AddEventBtChoseChest(){
		for (int i = 0; i < listBtChoseItem.Count; ++i) {
			// A per-iteration copy, so each listener keeps its own position instead of the loop's
			// final value.
			int j = i;
			listBtChoseItem [i].onClick.AddListener (
				() => {
					// Action Out Fog
					ShowModelChest (j);

					scrollController.CheckAutoMove(j);
				}
			);
		}
	}

	// Show model chest
	public void ShowModelChest(int index){
        // While checkActiveFisrt is zero or below, the call only increments it; once it is
        // positive, the contentSize and gridLayout components are switched off.
        if (checkActiveFisrt > 0)
        {
            if (contentSize.enabled || gridLayout.enabled)
            {
                contentSize.enabled = false;
                gridLayout.enabled = false;
            }
        }
        else
            checkActiveFisrt++;

		tempElementItem = listElementShop [index];
		isClick = false;
		// NoneClick goes to every element except the selected one.
		for (int i = 0; i < listElementShop.Count; ++i) {
			if (i != index) {
				listElementShop [i].NoneClick ();
			}
		}

		// Neu chest event ben trong list event
		if (listIndexChestEvent.Contains (index)) {
			ShowModelChestEvent (index);
		}
		// Neu la chest thi show chest normal
		else {
			ShowModelChestNomal (index);
		}

		// Play sound
		SoundManager.instance.PlayFxSound ("Button");
	}


	// Show model chest normal
	private void ShowModelChestNomal(int index){
		int temp = 0;
		// This converts an element position to a normal-chest id. With 2 event chests,
		// element 3 gives the id at position 1.
		temp = listRecieveIDChest [index - listIndexChestEvent.Count];
		// Effect 2 is turned off first. The loop then shows the model and effect of the matching
		// id only, hiding those of every other listed id, and all event models are hidden after
		// it.
		effectChest [2].SetActive (false);
		for (int i = 0; i < listRecieveIDChest.Count; ++i) {
			tempInt = listRecieveIDChest [i];
			if (listRecieveIDChest [i] == temp) {
				modelChest [temp].SetActive (true);
				effectChest [temp].SetActive (true);
			} else {
				modelChest [tempInt].SetActive (false);
				effectChest [tempInt].SetActive (false);
			}
		}
		for (int i = 0; i < modelChestEvent.Count; ++i) {
			modelChestEvent [i].SetActive (false);
		}
	}

	// Show model chest event
	private void ShowModelChestEvent(int index){
		// modelChestEvent is indexed by position in listInfoChestEvent, like the event icons.
		modelChestEvent [listElementShop [index].info.index].SetActive (true);
		// Effect 2 is shown with the event model, and every normal chest model is hidden.
		effectChest [2].SetActive (true);
		for (int i = 0; i < modelChest.Count; ++i) {
			modelChest [i].SetActive (false);
		}
	}

	// Set datatils 0 lost value
	public override void SetLayoutDetails (InfoItemShop info){
		details.SetLayout (info);
	}

	// Bool check buy
	private bool IsBuyChest(InfoItemShop data){
		// Cache level and money
		int level = dataInventory.levelExp;
		int coin  = dataInventory.coin;
		int diamond = dataInventory.diamond;

		// The coin check applies only to items with a gold price and the diamond check only to
		// items with a diamond price, both against GetPrice. Each failure returns false; when
		// isClick is true it also offers to open the matching currency shop.
		if (data.priceGold > 0 && coin < data.GetPrice()) {

			if (isClick) {
				DialogBehaviour.Instance.ShowDialog ("FAILED", "Not enough coin! Get more?" , () => {
					SceneUIController.instance.shopController.OpenShopCoin();
				});
				return false;
			} else {
					return false;
			}
		}

		if (data.priceDiamond > 0 && diamond < data.GetPrice()) {
			if (isClick) {
				DialogBehaviour.Instance.ShowDialog ("FAILED", "Not enough diamond! Get more?", () => {
					SceneUIController.instance.shopController.OpenShopDiamond();
				});
				return false;
			} else {
				return false;
			}
		}
		return true;
	}

	// Buy item
	public override void BuyItem(InfoItemShop info){
		SoundManager.instance.PlayFxSound ("Button");
		// These three fields must be set before Buy, because IsBuyChest and the later server reply
		// read them.
		isClick = true;
		selectItem = info;
		isBuyChestEvent = false;

		Helper.ShowDebug(info.id, "Mua chest ID");
		
		Buy (info);
	}

	public override void BuyItemChestEvent(InfoItemShop info){
		isClick = true;
		selectItem = info;
		isBuyChestEvent = true;

		Buy (info);
	}

	// Logic buy
	private void Buy(InfoItemShop info){
		if (IsBuyChest (info)) {
			// The outcome arrives later through CallBackOpenChest; nothing is deducted at this
			// point.
			GameManager.instance.gameConnector.requestServer.OpenChess (info.id);
		}
	}

	private void BuyFailed(){
		DialogBehaviour.Instance.ShowDialog ("MESSAGE", "Buy box failed!");

	}



	/// <summary>
	/// Runs only after a successful reply. It deducts GetPrice from diamond when the item has a
	/// diamond price, otherwise from coin when it has a gold price, then refreshes the lobby and
	/// layout.
	/// </summary>
	private void BuySucces(){
		// Base Action
		base.BuyEventSuccess();

		// Get statstic box
		GameManager.instance.data.profile.UpdateStatistic(19,1);


		if (selectItem.priceDiamond > 0) {
			dataInventory.diamond -= selectItem.GetPrice();
			SceneUIController.instance.lobbyController.SetDiamond(dataInventory.diamond);
			dataInventory.UpdateDiamondAll ();
		} 
		else if (selectItem.priceGold > 0 )
		{
			dataInventory.coin -= selectItem.GetPrice();
			dataInventory.UpdateCoinAll ();
			SceneUIController.instance.lobbyController.SetCoin(dataInventory.coin);
		}

		UpdateLayout ();
		PutGA(selectItem.id);
	}

	private void CallBackOpenChest(OpenChessInbound data){
		tempListProduct = GameManager.instance.listProduct;

		// A returnCode of 0 means success, and any other value shows the failure dialog. On
		// success the rewards are added to the profile and cards before the canvas opens, and the
		// price is deducted last, in BuySucces.
		if (data.returnCode == 0) {

			//// END TUTORIAL

			Tutorials.instance.EndTutOpenBox();

			SoundManager.instance.PlayFxSound("Reward");

			details.ClosePanel();

			// Add rewards to profile
			GameManager.instance.data.profile.AddRewards(data.rewards);
			
			SceneUIController.instance.dataInventory.UpdateCardByReward(data.rewards);

            if (!isBuyChestEvent)
            {
                // A normal chest passes selectItem.index, its position in listInfoChest as set by
                // SpawnElement; an event chest always passes 0.
                SceneUIController.instance.OpenCanvasOpenChest(data.rewards, OpenChestController.TypeChest.Normal, selectItem.index, true);

            }else
            {
                SceneUIController.instance.OpenCanvasOpenChest(data.rewards, OpenChestController.TypeChest.Special, 0, true);
                GAManager.TrackEvent("Shop", "BoxBuy","Buy_Box4");
            }
            SceneUIController.instance.lobbyController.SetCoin ();
			SceneUIController.instance.lobbyController.SetDiamond ();

			BuySucces ();
		} else {
			BuyFailed ();
		}
	}

	// Data Analytics
	public void PutGA(int id){
		// Event chest purchases are tracked in CallBackOpenChest and return here. A normal chest's
		// id maps through hashMapChest to an IndexBox value, and ids outside the three cases send
		// no event.
		if (isBuyChestEvent) {
			return;
		}
		int indexChest = 0;
		indexChest = SceneUIController.instance.dataInventory.hashMapChest [id];
		switch ((IndexBox)indexChest) {
		case IndexBox.ID_BOX_COMON:
			GAManager.TrackEvent ("Shop", "Buy_Box1");
			break;
		case IndexBox.ID_BOX_UNCOMMON:
			GAManager.TrackEvent ("Shop", "Buy_Box2");
			break;
		case IndexBox.ID_BOX_COOL:
			GAManager.TrackEvent ("Shop", "Buy_Box3");
			break;
		}
	}
}
