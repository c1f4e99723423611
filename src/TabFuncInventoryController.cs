/*
 * Builds the inventory's function tabs from listRecieveIDFunction and switches the main inventory
 * view when a tab is opened. Each tab's id indexes the icon and name tables in DataInventory. A
 * pending power-up tutorial limits which tab may open, and LoadNotify lights the hero and power-up
 * tabs from the inventory's counts.
 */
using UnityEngine;

public class TabFuncInventoryController : TabFunctionShopControler {
	DataInventory dataInventory;
	InventoryUIControler inventoryController;
	GameObject gTabHeroNoti;
	GameObject gTabPowerCardNoti;

	bool isTutorialClickPowerUp = false;
	bool isClickPowerUp = false;
	public override void SpawnElement ()
	{
		// Each element keeps its function id in index, separate from its position in listElement.
		for (int i = 0; i < listRecieveIDFunction.Count; i++) {
			tempObj = Instantiate(prefabElement);
			
			tempObj.transform.SetParent(parentContentElement, false);
			
			tempElement = tempObj.GetComponent<ElementFunctionShop>();
			tempElement.index = listRecieveIDFunction[i];
			tempElement.functionController = this;
			
			listElement.Add(tempElement);
			listBtChoseFuncion.Add(tempElement.btNormal);	
			
		}
		SetLayout();
		AddEventTabFunc();
	}

	public override void SetLayout ()
	{
		if (dataInventory == null) {
			dataInventory = SceneUIController.instance.dataInventory;
		}
		for (int i = 0; i < listRecieveIDFunction.Count; i++) {
			// The same info object is refilled and passed on each pass.
			tempInfoElemt.icon = dataInventory.iconBtNormalFunc[listRecieveIDFunction[i]];
			tempInfoElemt.name = dataInventory.listNameInventory[listRecieveIDFunction[i]];
			listElement[i].SetLayoutElement(tempInfoElemt);
		}
	}

	public override void OpenFunc (int index)
	{
		if (dataInventory == null) {
			dataInventory = SceneUIController.instance.dataInventory;
		}

		if (inventoryController == null) {
			inventoryController = SceneUIController.instance.controllerInventory;
		}
		for (int i = 0; i < listElement.Count; i++) {
			if (i == index) {
				listElement[i].SetChangeElement(true);
				inventoryController.ShowMainInventory(index);
				// While the power-up tutorial is pending, only index 2 goes on, which starts the
				// power-up element tutorial and clears the flag. Any other index returns here, so
				// later tabs are not updated and no button sound plays.
				if(isTutorialClickPowerUp){
					if(index == 2){
						inventoryController.powerUpCardController.SetTutElementPowerup();
						isTutorialClickPowerUp = false;
					}else{
						return;
					}

				}

			} else {
				listElement[i].SetChangeElement(false);
			}
		}
		SoundManager.instance.PlayFxSound("Button");

	}
	/// <summary>
	/// Points the tutorial at tab 2 and arms the flag that OpenFunc checks.
	/// </summary>
	public void SetTutorialPowerUp (){
		Tutorials.instance.Show(listElement[2].gameObject);
		isTutorialClickPowerUp = true;
	}
	public void LoadNotify() {
		// Tab 0 shows a notice when any hero card can be upgraded, and tab 2 when any new power-up
		// upgrade exists.
		listElement[0].SetNotify (SceneUIController.instance.dataInventory.CountUpgradesHeroCard () > 0);
		listElement[2].SetNotify (SceneUIController.instance.dataInventory.CountNewUpgradesPowerup() > 0);
	}
}
