/*
 * Runs the bomb-style tab of the shop. It creates one shop element per bomb entry and fills each
 * from shop data, in the order given by listRecieveIDBomb. Clicking an element shows the matching
 * bomb model. A purchase first checks ownership, currency and level locally, then sends a request
 * to the server. The reply comes back through a callback held under key 4 only while the component
 * is enabled. SpawnElement must run before SetLayoutListBomb or ShowModelBomb, because both read
 * listElementShop by position.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using Newtonsoft.Json;
using UnityEngine.EventSystems;
public class BombControllerShop : ItemBaseControllerShop
{
		public List<GameObject> modelBomb;
		/// <summary>
		/// Maps each display position to an index into listInfoDataBomb and modelBomb, so it needs
		/// at least as many entries as listInfoDataBomb.
		/// </summary>
		public List<int> listRecieveIDBomb = new List<int> ();

		private void OnEnable ()
		{
				// OnDisable removes the same key, so purchase replies reach this class only while
				// the tab is enabled.
				GameManager.instance.gameConnector.callBackBuyProduct.Add (4, CallBackBuyBombStyle);
		}

		private void OnDisable ()
		{
				GameManager.instance.gameConnector.callBackBuyProduct.Remove (4);
		}

		public void SpawnElement ()
		{
				if (dataShop == null) {
						dataShop = SceneUIController.instance.shopController.dataShop;
				}
				// Every element is created first; layout and click listeners are applied
				// afterwards over the whole list.
				for (int i = 0; i < dataShop.listInfoDataBomb.Count; i++) {
						tempObj = Object.Instantiate (prefabElement);
						tempObj.transform.SetParent (parentContentElement, false);
						tempElementItem = tempObj.GetComponent<ElementItemShop>();
						listElementShop.Add (tempElementItem);
						listBtChoseItem.Add (tempElementItem.btNormal);
				}
				SetLayoutListBomb ();
				AddEventBtChoseBomb ();
		}

		int tempInt;

		public void SetLayoutListBomb ()
		{
				if (dataShop == null) {
						dataShop = SceneUIController.instance.shopController.dataShop;
				}
				if (dataInventory == null) {
						dataInventory = SceneUIController.instance.dataInventory;
				}

				for (int i = 0; i < dataShop.listInfoDataBomb.Count; i++) {
						// Position i shows entry listRecieveIDBomb[i]. For example, if
						// listRecieveIDBomb[0] is 3, the first element shows listInfoDataBomb[3]
						// and its index becomes 3, which PutGA later reads.
						tempInt = listRecieveIDBomb [i];
						tempInfoItem = dataShop.listInfoDataBomb [tempInt];
						tempInfoItem.index = tempInt;
						tempInfoItem.icon = GameManager.instance.data.listIconBombStyle [ConvertId.BombStyle (tempInfoItem.id)];
						tempInfoItem.level = dataInventory.levelExp;
						// isOwend is only ever set to true here and never cleared.
						if (IsCheckOwned (tempInfoItem.id)) {
								tempInfoItem.isOwend = true;
						}
						tempInfoItem.isOnlyOne = true;
						tempInfoItem.itemController = this;
						tempInfoItem.typeShop = IDFunctionShop.INDEX_TAB_BOMB;
						listElementShop [i].SetLayoutGeneral (tempInfoItem);
				}
		}

		private bool IsCheckOwned (int id)
		{
				// hashMapBomb maps an item id to its position in the bomb inventory list; the bomb
				// counts as owned when that entry's quantity is above zero.
				int index = dataInventory.hashMapBomb [id];
				if (dataInventory.listInfoDataBombInventory [index].quantity > 0) {
						return true;
				}

				return false;
		}

		public void AddEventBtChoseBomb ()
		{
				for (int i = 0; i < listBtChoseItem.Count; i++) {
						// The index is copied so each listener captures its own position rather
						// than the shared loop variable.
						int index = i;
						listBtChoseItem [i].onClick.AddListener (() => {						
								ShowModelBomb (index);
								scrollController.CheckAutoMove (index);
						});
				}
		}

		public void ShowModelBomb (int index)
		{
				// The first call only bumps the counter; every later call disables contentSize and
				// gridLayout if either is still enabled.
				if (checkActiveFisrt > 0) {
						if (contentSize.enabled || gridLayout.enabled) {
								contentSize.enabled = false;
								gridLayout.enabled = false;
						}

				} else {
						checkActiveFisrt++;
				}
				// Models are looked up by bomb index, not by position. The clicked entry plays its
				// sound and shows its model; every other model is hidden and its element reset
				// through NoneClick.
				for (int i = 0; i < listRecieveIDBomb.Count; i++) {
						tempInt = listRecieveIDBomb [i];
						if (i == index) {
								SoundManager.instance.PlaySoundBombStyle (tempInt);
								modelBomb [tempInt].SetActive (true);
						} else {
								modelBomb [tempInt].SetActive (false);
								listElementShop [i].NoneClick ();
						}
				}
				SoundManager.instance.PlayFxSound ("Button", false);
		}

		public override void SetLayoutDetails (InfoItemShop info)
		{
				details.SetLayout (info);
		}

		public override void BuyItem (InfoItemShop info)
		{
				selectItem = info;
				// Type 2 is sent when a diamond price exists, otherwise 1, so a diamond price wins
				// if both prices are positive.
				int type = 0;
				if (info.priceDiamond > 0) {
						type = 2;
				} else {
						type = 1;
				}
				if (IsBuyBombStyle (info)) {        
						GameManager.instance.gameConnector.requestServer.GetDataBuyProduct (info.id, type);
				}
		}

		private bool IsBuyBombStyle (InfoItemShop data)
		{
				if (dataInventory == null) {
						dataInventory = SceneUIController.instance.dataInventory;
				}
				int level = dataInventory.levelExp;
				int coin = dataInventory.coin;
				int diamond = dataInventory.diamond;
				int index = dataInventory.hashMapBomb [data.id];

				if (dataInventory.listInfoDataBombInventory [index].quantity > 0) {
						DialogBehaviour.Instance.ShowDialog ("FAILED", "You owned this Bomb Style. Please buy other Bomb Styles!");
						return false;
				}
			
				// The checks run in a fixed order: ownership, then currency, then level. The first
				// failure shows a dialog and stops the request.
				if (data.priceGold > 0 && coin < data.GetPrice ()) {
						DialogBehaviour.Instance.ShowDialog ("FAILED", "Not enough coin! Get more?", () => {
								SceneUIController.instance.shopController.OpenShopCoin ();
						}, null);
						return false;
			
				} else if (data.priceDiamond > 0 && diamond < data.GetPrice ()) {
						DialogBehaviour.Instance.ShowDialog ("FAILED", "Not enough diamond! Get more?", () => {
								SceneUIController.instance.shopController.OpenShopDiamond ();
						}, null);
						return false;
				}

				if (data.requirement > level) {
						DialogBehaviour.Instance.ShowDialog ("FAILED", "Level requirement " + data.requirement);
						return false;
				}
				return true;
		}

		void BuyFailed ()
		{		
				DialogBehaviour.Instance.ShowDialog ("MESSAGE", "Buy bomb failed!");
		}

		void BuySucces ()
		{
				BuyEventSuccess ();
				DialogBehaviour.Instance.ShowDialog ("MESSAGE", "Buy bomb successful!");
				if (dataInventory == null) {
						dataInventory = SceneUIController.instance.dataInventory;
				}
				// The price is taken from diamonds or coins, matching the currency chosen in
				// BuyItem.
				if (selectItem.priceDiamond > 0) {
						dataInventory.diamond -= selectItem.GetPrice ();
						dataInventory.UpdateDiamondAll ();
				} else if (selectItem.priceGold > 0) {
						dataInventory.coin -= selectItem.GetPrice ();
						dataInventory.UpdateCoinAll ();
				}
				// Below one, the item is added to the inventory; otherwise it is updated. In both
				// cases the local quantity is then raised by one.
				if (dataInventory.listInfoDataBombInventory [dataInventory.hashMapBomb [selectItem.id]].quantity < 1) {
						dataInventory.AddItemAll (selectItem.id, 1);
				} else {
						dataInventory.UpdateItemAll (selectItem.id, 1);
				}
				dataInventory.listInfoDataBombInventory [dataInventory.hashMapBomb [selectItem.id]].quantity++;
				SceneUIController.instance.lobbyController.SetDiamond ();
				SceneUIController.instance.lobbyController.SetCoin ();
				UpdateLayout ();
				details.ClosePanel ();

				// Analytics uses selectItem.index, the listInfoDataBomb position set in
				// SetLayoutListBomb.
				PutGA (selectItem);		
		}

		#region IMPLEMENT CALLBACK
		public void CallBackBuyBombStyle (BuyProductInbound buyProductInbound)
		{
				// A return code of 0 counts as success; any other code shows the failure dialog
				// and leaves currency and inventory unchanged.
				if (buyProductInbound.returnCode == 0) {
						BuySucces ();
				} else {
						BuyFailed ();
				}
		}
		#endregion	
		#region UTILITIES
		private void PutGA (InfoItemShop info)
		{
				// An index that matches none of these cases sends no event.
				switch ((IndexBombCard)info.index) {
				case IndexBombCard.ID_BOMB1_MONSTER:
						GAManager.TrackEvent ("Shop", "Buy_MonsterBomb");
						break;           
				case IndexBombCard.ID_BOMB2_BAT:
						GAManager.TrackEvent ("Shop", "Buy_BatBom");
						break;   
				case IndexBombCard.ID_BOMB3_SKULL:
						GAManager.TrackEvent ("Shop", "Buy_SkullBomb");
						break;
				case IndexBombCard.ID_BOMB4_PUMPKIN:
						GAManager.TrackEvent ("Shop", "Buy_PumkinBomb");
						break;                                                   
				case IndexBombCard.ID_BOMB5_CHRISTMAS:
						GAManager.TrackEvent ("Shop", "Buy_XmasBomb");
						break; 
				case IndexBombCard.ID_BOMB6_DRAGON_BLUE:
						GAManager.TrackEvent ("Shop", "Buy_IceDragonBomb");
						break;
				case IndexBombCard.ID_BOMB7_DRAGON_RED:
						GAManager.TrackEvent ("Shop", "Buy_FireDragonBomb");
						break;
				}
		}
		#endregion	
}
