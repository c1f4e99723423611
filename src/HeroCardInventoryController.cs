/*
 * Drives the hero card tab of the inventory. The controller creates one card element per hero card
 * id and binds each to the inventory's hero card data at the same index. Selecting a card shows
 * its hero model and stores the index. The star-upgrade callback, subscribed only while enabled,
 * acts on that stored card. On success it adds the hero, takes the cards and refreshes the coins,
 * the layout and the notices.
 */
using UnityEngine;
using System.Collections.Generic;

public class DataElementHeroCardInventory : ItemInventory
{
	public Sprite iconLock;
	public List < int > listQuantityUpgradesCard;
	public List < int > listCoinUnlock;

	public int idHero;
	public int GetStarHeroes ()
	{
		return GameManager.instance.data.profile.GetStarHero (idHero);
	}
	/// <summary>
	/// Returns listCoinUnlock[star] only for star 1 to 4, so star 3 gives listCoinUnlock[3]. Star 0
	/// or 5 gives -1.
	/// </summary>
	public int GetCoinUpdate ()
	{
		int star = GameManager.instance.data.profile.GetStarHero (idHero);
		
		if (star > 0 && star < 5) {
			return listCoinUnlock [star];
		}
		
		return -1;
		
	}
	/// <summary>
	/// Indexes by star from 0 up to Config.MAX_LEVEL_HERO_CARD - 1 and returns -1 outside that
	/// range.
	/// </summary>
	public int GetQuantityUpgrades ()
	{
		int star = GameManager.instance.data.profile.GetStarHero (idHero);
		
		if (star > -1 && star < Config.MAX_LEVEL_HERO_CARD) {
			return listQuantityUpgradesCard [star];
		}
		
		return -1;
	}
}
public class HeroCardControllerInventory : CardInventoryController
{
	public GameObject gEffectNewHero;
	/// <summary>
	/// The unsubscribe in OnDisable pairs with this, so repeated enables register the handler only
	/// once.
	/// </summary>
	void OnEnable() {
		GAManager.TrackEvent ("Inventory", "Hero_ShowTab");
		GameManager.instance.gameConnector.callbackUpgradeStarHero+= HandleCallBackUpgradeStar;
	}
	void OnDisable() {
		GameManager.instance.gameConnector.callbackUpgradeStarHero-= HandleCallBackUpgradeStar;
	}
	/// <summary>
	/// Creates one element per entry of ShopConfig.listIdCardHero. Elements and their select
	/// buttons share indices, so AddEventBtChoseCard and SetLayout rely on that order.
	/// </summary>
	public void SpawnElement ()
	{
		for (int i = 0; i < ShopConfig.listIdCardHero.Count; i++) {
			tempObj = Instantiate(prefabElementCard);
			
			tempObj.transform.SetParent(parentContentElement, false);
			
			tempElement = tempObj.GetComponent<ElementItemInventory>();
			
			tempElement.cardController = this;
			
			listElementCard.Add(tempElement);
			listBtChoseCard.Add (tempElement.btSelect);
			
		}
		
		SetLayout();
		AddEventBtChoseCard();
	}

	int tempInt;
	DataElementHeroCardInventory tempSelectdata;

	/// <summary>
	/// Takes listDataHeroCard entry i for element i. The data list needs at least as many entries
	/// as listIdCardHero.
	/// </summary>
	public override void SetLayout ()
	{



		if (dataInventory == null) {
			dataInventory = SceneUIController.instance.dataInventory;
		}
		
		for (int i = 0; i < ShopConfig.listIdCardHero.Count; i++) {
			tempInt = i;
			tempSelectdata = dataInventory.listDataHeroCard [tempInt];
			// A card is flagged new only if it is owned and Config.ChestIsNewCard reports its id.
			if (tempSelectdata.quantity > 0 && Config.ChestIsNewCard(tempSelectdata.id))
			{
				tempSelectdata.isNew = true;
			}
			tempSelectdata.cardInventoryController = this;
			
			listElementCard[i].Setlayout(tempSelectdata);
			
		}
		
	}
	/// <summary>
	/// The upgrade callback reads this to know which card the response concerns.
	/// </summary>
	int indexSelected = 0;
	public override void SelectCard (int index)
	{
		indexSelected = index;
		// The layout components are turned off on the first selection and nothing here turns them
		// back on.
		if (contentSize.enabled || gridLayout.enabled) {
			contentSize.enabled = false;
			gridLayout.enabled = false;
		}
		for (int i = 0; i < listElementCard.Count; i++) {
			
			if (i == index) {
				listElementCard[index].ClickSelect();
				
				ShowModel(index);
				
			} else {
				listElementCard[i].NoneClick();
				
			}
			
		}
		Tutorials.instance.Step3UnlockHero (listElementCard [index].btUnlock.transform.GetChild (0).gameObject);
		Tutorials.instance.Step3TutUpgaradeHero (listElementCard [index].btUpGrades.transform.GetChild (0).gameObject);
	}
	public void ShowModel(int index) {

		SceneUIController.instance.dataModelHero.ShowTypeHero (listElementCard [index].infoItemInventory.id);
		// Locked heroes are shown grayed.
		if (listElementCard[index].isLocked)
			SceneUIController.instance.dataModelHero.SetGrayHero(listElementCard[index].infoItemInventory.id,0);

	}
	public override void ShowUpgradesCard (ItemInventory itemInventory)
	{
		SceneUIController.instance.OpenChooseHero (itemInventory,true);
	}
	public override void ShowInfoCard (ItemInventory itemInventory)
	{
		SceneUIController.instance.OpenChooseHero (itemInventory,false);
	}
	/// <summary>
	/// Acts only when the selected card is still locked, so the response is treated as an unlock. A
	/// code of 0 means success and any other code shows a failure dialog.
	/// </summary>
	void HandleCallBackUpgradeStar (int returncode)
	{
		if (listElementCard [indexSelected].isLocked) {
			if (returncode == 0) {
				GAManager.TrackEvent ("Hero", "Default_Unlock");
				DataElementHeroCardInventory temp = (DataElementHeroCardInventory)(listElementCard [indexSelected].infoItemInventory);
				int quantityUpgrades = temp.GetQuantityUpgrades ();
				SoundManager.instance.PlayFxSound ("LevelUp");
				
				GameManager.instance.data.profile.AddHero (temp.idHero);
				// The card count drops by the upgrade quantity in both the profile and the
				// inventory data, so the two stay in step.
				GameManager.instance.data.profile.UpdateHeroCard (temp.idHero, -quantityUpgrades);
				
				SceneUIController.instance.dataInventory.UpdateHeroCardByIdHero (temp.idHero, -quantityUpgrades);
				
				SceneUIController.instance.lobbyController.SetCoin ();
				listElementCard [indexSelected].UpdateLayout ();

				SceneUIController.instance.dataModelHero.ReloadShader();

				gEffectNewHero.SetActive(true);
				Tutorials.instance.EndtutUnlockHero ();
				SceneUIController.instance.lobbyController.SetNoteUpgrades ();

				SceneUIController.instance.controllerInventory.functionController.LoadNotify();
			} else {
				DialogBehaviour.Instance.ShowDialog ("MESSAGE", "Unlock Failed!");
			}
		}
	}
}
