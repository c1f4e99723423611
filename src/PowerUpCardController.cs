/*
 * Runs the power-up card tab of the inventory: it builds one list element per configured power-up
 * id, fills each from the shared inventory data, and handles selection, the detail panels and
 * combining cards into the next tier. A combine happens in two steps. CombieCard checks quantity,
 * coin and tier locally and sends a server request. The server's return code then comes back
 * through CombineCallBack, registered in OnEnable, which changes the inventory only on success.
 * tempSelectdata is written by both SetLayout's loop and CombieCard, and CombineSuccess acts on
 * whichever card was written last.
 */
using UnityEngine;
using System;

public class PowerUpCardController : CardInventoryController
{
	public DetailsPowerUpInventory detailsController;
	public ModelPowerUpController modelPowerUpController;
	public GameObject objModel;
	public GameObject objUpgrades;
	public DetailsUpgrades detailsUpgrades;

	/// <summary>
	/// Holds the card being laid out or combined; CombineSuccess reads it after the server replies,
	/// not when the request is sent.
	/// </summary>
	private DataElementPowerUpInventory tempSelectdata;
	private Int32 tempInt;
	/// <summary>
	/// Starts at 1780 and is replaced only by SetTutElementPowerup, which uses it as the content's
	/// vertical position.
	/// </summary>
	private  float heighCell = 1780f;
	void OnEnable()
	{
        GAManager.TrackEvent("Inventory", "Powerup_ShowTab");
		// Each enable re-points the connector's single combine callback at this controller, so
		// combine replies reach CombineCallBack.
		GameManager.instance.gameConnector.callbackCombinePowerUpCard = CombineCallBack;
	}

	void OnDisable()
	{
		if (GameManager.instance != null) {
			GameManager.instance.gameConnector.callBackSellProduct.Remove (10);
		}
	}

	public void SpawnElement()
	{
		// Element i is later filled from listDataPowerupCard[i], so the data list must have at
		// least as many entries as the id list.
		for (int i = 0; i < ShopConfig.listIdPowerUP.Count; i++) {

			tempObj = Instantiate(prefabElementCard);
			tempObj.transform.SetParent(parentContentElement,false);
			tempElement = tempObj.GetComponent<ElementItemInventory> ();
			tempElement.cardController = this;
			listElementCard.Add(tempElement);
			listBtChoseCard.Add(tempElement.btSelect);


		}
		SetLayout ();
		AddEventBtChoseCard ();
		if (dataInventory == null) {
			dataInventory = SceneUIController.instance.dataInventory;
		}

	}



	public override void SelectCard(int index)
	{
		// Layout components are switched off on the first selection and not switched back on here,
		// so the content keeps whatever position it has, including one set by
		// SetTutElementPowerup.
		if (contentSize.enabled || gridLayout.enabled) {
			contentSize.enabled = false;
			gridLayout.enabled = false;
		}
		for (int i = 0; i < listElementCard.Count; i++) {

			if (i == index) {
				listElementCard [index].ClickSelect ();
				ShowModel (index);
			} else {
				listElementCard [i].NoneClick ();
			}

		}
		// During the upgrade tutorial, selecting the target card moves the tutorial highlight on
		// to its upgrade button.
		if(Tutorials.instance.isTutorialUpGradePowerupCard && index ==  Tutorials.instance.indexPowerupCardUpgarade)
        {
            SetTutClickUpdate();
        }
	}
	#region Model

	public void ShowModel(int index)
	{
		modelPowerUpController.ChangeTexturePowerUp (index);

	}


	#endregion



	#region System Item

	public override void SetLayout()
	{
		if (dataInventory == null) {
			dataInventory = SceneUIController.instance.dataInventory;
		}
		for (int i = 0; i < ShopConfig.listIdPowerUP.Count; i++) {
            tempInt = i;
			this.tempSelectdata = dataInventory.listDataPowerupCard [tempInt];
			// A card is flagged new only if the player owns at least one and Config reports its id
			// as new; an existing true flag is never cleared here.
			if (tempSelectdata.quantity > 0 && Config.ChestIsNewCard(this.tempSelectdata.id))
            {
                this.tempSelectdata.isNew = true;
            }
			listElementCard [i].Setlayout (tempSelectdata);
		}
	}

	public override void ShowUpgradesCard(ItemInventory itemInventory)
	{
		detailsController.panelDetailsAll.SetActive (true);
		detailsController.panelDetails.SetActive (true);
		detailsController.SetLayout (itemInventory);
	}

	public override void ShowInfoCard(ItemInventory itemInventory)
	{
		detailsController.panelDetailsAll.SetActive (true);
		detailsController.panelDetails.SetActive (true);
		detailsController.SetLayout (itemInventory);
	}
	private bool IsCombine()
	{
		// Example: quantityUpgradesCard 5 and quantity 3 give num 2, so the message reads "Need
		// more 2 cards". Exactly one missing card uses the singular form.
		if(tempSelectdata.quantity < tempSelectdata.quantityUpgradesCard)

		{
			int num = tempSelectdata.quantityUpgradesCard -tempSelectdata.quantity;
			
			if (num == 1) {
				DialogBehaviour.Instance.ShowDialog ("FAILED", "Not enough quantity card! Need more " + (num) + " card" );

			}
			else {
				DialogBehaviour.Instance.ShowDialog ("FAILED", "Not enough quantity card! Need more " + (num) + " cards");		

			}
			return false;
		}
		// The dialog's confirm action opens the coin shop, and the combine is refused either way.
		if (tempSelectdata.goldUpgradeCard > dataInventory.coin) {
			DialogBehaviour.Instance.ShowDialog ("FAILED", "Not enough coin! Get more?",()=>{

                SceneUIController.instance.OpenShopCoin();
			},null);

			return false;
		}
		// Cards with typeCard 3 or higher cannot be combined further.
		if(tempSelectdata.typeCard >2)
		{
			DialogBehaviour.Instance.ShowDialog ("MESSAGE", "Maximum combine this card!");
			return false;
		}
		return true;
	}

	public override void CombieCard(DataElementPowerUpInventory itemInfo)
	{
		tempSelectdata = itemInfo;
		if (IsCombine ()) {
			
			// Nothing is deducted yet; inventory changes wait for the server's reply in
			// CombineCallBack.
			GameManager.instance.gameConnector.requestServer.CompinePowerUpCard (itemInfo.id);
		}
		
	}

	private void CombineSuccess()
	{
		// The next-tier card sits at index + 1 in the list and has id + 1, so an owned card is
		// incremented and an unowned one is added.
		if (dataInventory.listDataPowerupCard [tempSelectdata.index + 1].quantity > 0) {

			dataInventory.UpdateItemAll (tempSelectdata.id + 1, 1);
		} else {
		
			dataInventory.AddItemAll (tempSelectdata.id+1, 1);
		}
		// Example: quantity 7 and quantityUpgradesCard 5 leave 2 cards. The next-tier count rises
		// by 1 and goldUpgradeCard is subtracted from coin.
		tempSelectdata.quantity -= tempSelectdata.quantityUpgradesCard;
		dataInventory.listDataPowerupCard [tempSelectdata.index + 1].quantity++;
		dataInventory.coin -= tempSelectdata.goldUpgradeCard;
		dataInventory.UpdateCoinAll ();
		dataInventory.UpdateItemAll (tempSelectdata.id, -tempSelectdata.quantityUpgradesCard);

		detailsController.ClosePanel ();
		SceneUIController.instance.lobbyController.SetCoin ();
		// After refreshing the list, the model and lobby are hidden and the upgrade result view is
		// shown for the consumed card.
		Updatelayout ();
		PutGA (tempSelectdata);
		objUpgrades.SetActive (true);
		objModel.SetActive (false);
		detailsUpgrades.SetLayout (tempSelectdata, objModel);
		SceneUIController.instance.objLobby.SetActive (false);
        Tutorials.instance.EndtutUpgradePowerup();
        SceneUIController.instance.lobbyController.SetNoteUpgrades();
        SceneUIController.instance.controllerInventory.functionController.LoadNotify();
	}

	private void PutGA(ItemInventory itemInfo)
	{
		// Switches on the card's index, not its id, cast to IDPowerUpCard. Indexes with no
		// matching case send no event.
		switch ((IDPowerUpCard)itemInfo.index)
		{
		case IDPowerUpCard.ID_POWERUP_DAME_HERO1:
			
			GAManager.TrackEvent ("Inventory", "Powerup_Combine_Damage_Common");
			break;
		case IDPowerUpCard.ID_POWERUP_DAME_HERO2:
			
			GAManager.TrackEvent("Inventory", "Powerup_Combine_Damage_Rare");
			break;
		case IDPowerUpCard.ID_POWERUP_QUANTITY_BOMB1:
			
			GAManager.TrackEvent("Inventory", "Powerup_Combine_Quant_Common");
			break;
		case IDPowerUpCard.ID_POWERUP_QUANTITY_BOMB2:
			
			GAManager.TrackEvent("Inventory", "Powerup_Combine_Quantity_Rare");
			break;
		case IDPowerUpCard.ID_BOMB_LENGTH1:
			
			GAManager.TrackEvent("Inventory", "Powerup_Combine_Lenght_Common");
			break;
		case IDPowerUpCard.ID_BOMB_LENGTH2:
			
			GAManager.TrackEvent("Inventory", "Powerup_Combine_Lenght_Rare");
			break;
		case IDPowerUpCard.ID_POWERUP_TIME_BOMB1:
			
			GAManager.TrackEvent("Inventory", "Powerup_Combine_TimeB_Common");
			break;
		case IDPowerUpCard.ID_POWERUP_TIME_BOMB2:
			
			GAManager.TrackEvent ("Inventory", "Powerup_Combine_TimeBomb_Rare");
			break;
		case IDPowerUpCard.ID_POWERUP_EXPERIENCE1:
			
			GAManager.TrackEvent ("Inventory", "Powerup_Combine_Exp_Common");
			break;
		case IDPowerUpCard.ID_POWERUP_EXPERIENCE2:
			
			GAManager.TrackEvent ("Inventory", "Powerup_Combine_Exp_Rare");
			break;
		case IDPowerUpCard.ID_POWERUP_GOLD1:
			
			GAManager.TrackEvent("Inventory", "Powerup_Combine_Gold_Common");
			break;
		case IDPowerUpCard.ID_POWERUP_GOLD2:
			
			GAManager.TrackEvent ("Inventory", "Powerup_Combine_Gold_Rare");
			break;
		case IDPowerUpCard.ID_UP_SPEED1:
			
			GAManager.TrackEvent ("Inventory", "Powerup_Combine_Speed_Common");
			break;
		case IDPowerUpCard.ID_UP_SPEED2:
			
			GAManager.TrackEvent ("Inventory", "Powerup_Combine_Speed_Rare");
			break;
		case IDPowerUpCard.ID_POWERUP_HP1:
			
			GAManager.TrackEvent ("Inventory", "Powerup_Combine_HP_Common");
			break;
		case IDPowerUpCard.ID_POWERUP_HP2:
			
			GAManager.TrackEvent ("Inventory", "Powerup_Combine_HP_Rare");
			break;
		}
	}

	private void CombineFail()
	{
		
		DialogBehaviour.Instance.ShowDialog ("MESSAGE", "Combine powerup card failed!");
	}

	private void CombineCallBack(Int32 returnCode)
	{
		
		// Only code 0 counts as success; any other value shows the failure dialog.
		if (returnCode == 0) {
			CombineSuccess ();

		}
		else {
			CombineFail ();

		}
	}
    public void SetTutElementPowerup()
    {
        // Cards are treated as rows of three. Example: index 7 gives row 2, so heighCell = 140 +
        // 540 + 20 = 700. Rows 0 and 1 leave the content where it is.
        int num = Tutorials.instance.indexPowerupCardUpgarade / 3;
        if(num>1)
        {
            heighCell = 140 + num*270+20;
            Vector3 pos;
            UnityEngine.RectTransform re = contentSize.GetComponent<UnityEngine.RectTransform>();
            
            pos.x = re.localPosition.x;
            pos.y = heighCell;
            pos.z = re.localPosition.z;
            re.localPosition = pos;
        }
        Tutorials.instance.Show(listElementCard[Tutorials.instance.indexPowerupCardUpgarade].gameObject);
    }
    public void SetTutClickUpdate()
    {
        // Highlights the first child of the target card's upgrade button.
        Tutorials.instance.Show(listElementCard[Tutorials.instance.indexPowerupCardUpgarade].btUpGrades.transform.GetChild(0).gameObject);
    }

	#endregion
}
