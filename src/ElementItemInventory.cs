/*
 * Draws one cell of the inventory grid for a hero card, power-up card, item or skin, branching
 * every layout, select and refresh step on the data's TypeFunctionCard. Setlayout stores the
 * ItemInventory, hides the shared selection and button objects and then dispatches to a per-kind
 * layout. ClickSelect and NoneClick show or hide the action buttons for the selected cell, and
 * UpdateLayout re-reads the quantity from the DataInventory lists by the item's index before
 * redrawing. The action buttons hand the item to the CardInventoryController or send a
 * star-upgrade request, and the animator triggers play press feedback.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ElementItemInventory : MonoBehaviour 
{
	public GameObject objBgSelect;
	public Image icon;
	public GameObject objNew;
	public GameObject objNote;
	public Image imgFrame;
	public GameObject objFrame;
	public GameObject objQuantityItem;
	public Text txtQuantityItem;

	public GameObject objStar;
	public List<Image> listStar;
	public Sprite iconStarEnable;
	public Sprite iconStarDisAble;

	public GameObject objUpgrades;
	public Text txtQuantity;
	public Sprite spriteArrowEnough;
	public Sprite spriteBgEnough;
	public Sprite spriteArrowNormal;
	public Sprite spriteBgNormal;
	public Image iconArrow;
	public Image bgProcessUpdate;

	public GameObject objBtUnlock;
	public Button btUnlock;
	public GameObject objBtUpgrades;
	public Button btUpGrades;
	public GameObject objBtInfo;
	public Button btInfo;

	public bool isClick;

	/// <summary>
	/// Fetched lazily from SceneUIController in Setlayout; the hero, power-up, skin and item
	/// refresh methods read it, so Setlayout must have run once before UpdateLayout.
	/// </summary>
	private DataInventory dataInventory;
	private DataShop dataShop;
	
	public Button btSelect;

	public ItemInventory infoItemInventory;

	/// <summary>
	/// Cached in Start; ClickSelect needs it to reorder the cell, so it must not run before Start.
	/// </summary>
	private RectTransform rectTrans;
	public CardInventoryController cardController;
	public Animator aniArrow;
	public Animator aniBg;
	/// <summary>
	/// Trigger names shared by ClickDown, clickUp and ResetAni.
	/// </summary>
	private string strDown = "triggerDown";
	private string strUp = "triggerUp";
	public Animator aniController;

	/// <summary>
	/// True when a hero has no stars or a skin has no copies; set only by SetLayoutHero and
	/// SetLayoutSkinCard.
	/// </summary>
	[HideInInspector] public bool isLocked;

	void Start()
	{
		rectTrans = transform.GetComponent<RectTransform>();
		btUnlock.onClick.AddListener(() => 
		{
			ClickUnlock();
		}
		);
		btUpGrades.onClick.AddListener(() => 
		{
			ClickUpgrades();
		}
		);
		btInfo.onClick.AddListener(() => 
		{
			ClickInfo();
		}
		);
		
	}
	/// <summary>
	/// Resets the widgets every kind shares before dispatching, so a reused cell does not keep
	/// buttons, the selection background or stars from its previous item. It also hands
	/// cardController to the data object, so the item carries the controller reference.
	/// </summary>
	public void Setlayout(ItemInventory inputItemInventory)
	{
		infoItemInventory = inputItemInventory;
		infoItemInventory.cardInventoryController = cardController;
		objBgSelect.SetActive(false);
		objBtInfo.SetActive(false);
		objBtUnlock.SetActive(false);
		objBtUpgrades.SetActive(false);
		objStar.SetActive(false);
		
		if (dataInventory == null)
		{
			dataInventory = SceneUIController.instance.dataInventory;
		}
		// The new badge mirrors isNew; UpdateLayoutPowerup and UpdateLayoutSkin set isNew before
		// calling back in here, so the badge survives this reset.
		if (inputItemInventory.isNew)
		{
			objNew.SetActive(true);
		}
		else
		{
			objNew.SetActive(false);
		}
		DevideLayout();
	}

	private void DevideLayout()
	{
		// Kinds outside the four handled cases get only the reset done in Setlayout.
		switch (infoItemInventory.TypeFunctionCard)
		{
			case IDFuncInventory.INDEX_HERO_CARD:
				SetLayoutHero();
				break;
			case IDFuncInventory.INDEX_POWER_UP_CARD:
				SetLayoutPowerUp(infoItemInventory);
				break;
			case IDFuncInventory.INDEX_ITEM:
				SetLayoutItem(infoItemInventory);
				break;
			case IDFuncInventory.INDEX_SKIN:
				SetLayoutSkinCard(infoItemInventory);
				break;
			default:
			break;
		}
	}	
	
	public void ClickSelect()
	{
		// Moving the cell to the last sibling draws it above its neighbours, so its action buttons
		// are not covered by later cells.
		rectTrans.SetAsLastSibling();
		objBgSelect.SetActive(true);
		
		DevideSelect();
		// Selecting a new card clears the flag both here and through Config.SetOldCard, so the
		// badge stays off after the data is rebuilt.
		if (infoItemInventory.isNew)
		{
			infoItemInventory.isNew = false;
			Config.SetOldCard(infoItemInventory.id);
			objNew.SetActive(false);
		}
		SoundManager.instance.PlayFxSound("Button", false);
	}
	private void DevideSelect()
	{
		switch (infoItemInventory.TypeFunctionCard)
		{
			case IDFuncInventory.INDEX_HERO_CARD:
				SelectHeroCard();
				break;
			case IDFuncInventory.INDEX_POWER_UP_CARD:
				SelectCardPowerUp();
				break;
			case IDFuncInventory.INDEX_ITEM:
				SelectCardItem();
				break;
			case IDFuncInventory.INDEX_SKIN:
				SelectSkinCard();
				break;
			default:
			break;
		}
	}

	public void NoneClick()
	{
		// Only hero and power-up cells hide their footer widgets when selected, so only they need
		// them restored; item and skin cells keep objQuantityItem visible throughout.
		if (infoItemInventory.TypeFunctionCard == IDFuncInventory.INDEX_HERO_CARD)
		{
			UnSelectHeroCard();
		}
		else if (infoItemInventory.TypeFunctionCard == IDFuncInventory.INDEX_POWER_UP_CARD)
		{
			UnSelectCardPowerUp();
		}
		isClick = false;
		objBgSelect.SetActive(false);
		objBtUnlock.SetActive(false);
		objBtUpgrades.SetActive(false);
		objBtInfo.SetActive(false);
	}
	#region  Button Active in Select
	private void ClickUnlock()
	{
		// The cast holds because only SelectHeroCard ever shows the unlock button; the request
		// carries the hero id, not the inventory id.
		GameManager.instance.gameConnector.requestServer.UpgradeStarHero(((DataElementHeroCardInventory)infoItemInventory).idHero);
		
	}
	private void ClickUpgrades()
	{
		cardController.ShowUpgradesCard(infoItemInventory);
	}
	private void ClickInfo()
	{
		cardController.ShowInfoCard(infoItemInventory);
	}
	
	#endregion
	// =============Xử lý logic card_hero===================
	
	private void SetLayoutHero()
	{
		int star;
		DataElementHeroCardInventory dataHeroCard = (DataElementHeroCardInventory)infoItemInventory;
		
		//star
		objStar.SetActive(true);
		star = dataHeroCard.GetStarHeroes();
		SetStar(dataHeroCard);
		// A hero with zero or fewer stars is locked and shows a lock icon instead of its portrait.
		isLocked = star <= 0;
		if(isLocked)
		{
			// Hero 1 picks its lock icon by gender: unless IsCheckMale is true it uses the slot at
			// Config.INDEX_DEFAULT_HERO_FEMALE, otherwise the slot at its own index. Other heroes
			// read one slot past their index, e.g. index 2 uses iconCardHeroLock[3].
			if (dataHeroCard.idHero == 1)
			{
				if(!IsCheckMale())
				{
					icon.sprite = dataInventory.iconCardHeroLock[Config.INDEX_DEFAULT_HERO_FEMALE];	
					
				}
				else
				{
					icon.sprite = dataInventory.iconCardHeroLock[dataHeroCard.index];
				}
			}
			else
			{
				icon.sprite = dataInventory.iconCardHeroLock[dataHeroCard.index +1];
			}
		}
		else
		{
			icon.sprite = GameManager.instance.data.GetIconHero((TypeHeroServer)dataHeroCard.idHero);
		}
	}
	private bool IsCheckMale()
	{
		// True only when the profile reports gender value 1 for hero 1.
		if (GameManager.instance.data.profile.GetGenderHero(1) == 1)
		{	return true;
		}
		return false;
	}
	#region Set layout star,upgrades, button active
	/// <summary>
	/// Chooses one of three footers: the Max label at the top level, nothing for a locked hero with
	/// no copies, otherwise a quantity/required counter such as 3/10.
	/// </summary>
	private void SetStar(DataElementHeroCardInventory data)
	{
		int star = data.GetStarHeroes();
		//upgreades
		if (star == Config.MAX_LEVEL_HERO_CARD)
		{
			objQuantityItem.SetActive(true);
			objUpgrades.SetActive(false);
			txtQuantityItem.text = "Max";
		}
		else
		{
			if (star <= 0 && infoItemInventory.quantity <= 0)
			{
				objUpgrades.SetActive(false);
				objQuantityItem.SetActive(false);
			}
			else
			{
				objQuantityItem.SetActive(false);
				objUpgrades.SetActive(true);
				txtQuantity.text = infoItemInventory.quantity.ToString() + "/" + data.GetQuantityUpgrades().ToString();
			}
		}
		// A locked hero that already holds enough copies to unlock is flagged new so it stands
		// out; this sets isNew on the shared data object as well.
		if (star <= 0 )
		{
			if (infoItemInventory.quantity >=data.GetQuantityUpgrades() )
			{
				infoItemInventory.isNew  =true;
				objNew.SetActive(true);
			}
		
		}
		//star
		for (int i=0; i < listStar.Count; i++)
		{
			// The first star entries light up: with star 2 and five images, entries 0 and 1 use
			// the enabled sprite and entries 2 to 4 the disabled one.
			listStar[i].sprite = i < star ? iconStarEnable : iconStarDisAble;
		}
		SetLayoutUpgrades(data);
	}
	/// <summary>
	/// With enough copies the bar is full and the arrow and background animators run; otherwise the
	/// bar fills by ratio and both animators stop.
	/// </summary>
	public void SetLayoutUpgrades(DataElementHeroCardInventory data)
	{
		if(data.quantity >=data.GetQuantityUpgrades())
		{
			iconArrow.sprite = spriteArrowEnough;
			bgProcessUpdate.sprite = spriteBgEnough;
			bgProcessUpdate.fillAmount = 1f;
			aniArrow.enabled = true;
			aniBg.enabled = true;
		}
		else
		{
			iconArrow.sprite = spriteArrowNormal;
			bgProcessUpdate.sprite = spriteBgNormal;
			// Float division, so 3 of 10 gives 0.3 rather than integer 0.
			float process = data.quantity / (float)data.GetQuantityUpgrades();
			bgProcessUpdate.fillAmount = process;
			aniArrow.enabled = false;
			aniBg.enabled = false;
		}
	}
	/// <summary>
	/// Leaves exactly one action button visible: info at max stars or when copies are short, unlock
	/// for a zero-star hero with enough copies, upgrade for a starred hero with enough copies.
	/// </summary>
	private void SelectHeroCard()
	{
		DataElementHeroCardInventory dataHeroCard = (DataElementHeroCardInventory)infoItemInventory;
		objUpgrades.SetActive(false);
		objBtUpgrades.SetActive(false);
		objBtUnlock.SetActive(false);
		int star = dataHeroCard.GetStarHeroes();
		if (star >= Config.MAX_LEVEL_HERO_CARD)
		{
			objBtInfo.SetActive(true);
			objBtUpgrades.SetActive(false);
			objBtUnlock.SetActive(false);
		}
		else
		{
			if (dataHeroCard.quantity  >= dataHeroCard.GetQuantityUpgrades())
			{
				objBtInfo.SetActive(false);
				if(star <= 0)
				{
					objBtUnlock.SetActive(true);
					objBtUpgrades.SetActive(false);
				}
				else
				{
					objBtUnlock.SetActive(false);
					objBtUpgrades.SetActive(true);
				}
			}
			else
			{
				objBtInfo.SetActive(true);
				objBtUpgrades.SetActive(false);
				objBtUnlock.SetActive(false);
			}
		}
	}

	private void UnSelectHeroCard()
	{
		DataElementHeroCardInventory dataHeroCard = (DataElementHeroCardInventory)infoItemInventory;
		int star = dataHeroCard.GetStarHeroes();
		// Restores only the footer SetStar would show; a hero with no stars and no copies keeps
		// both footers hidden.
		if (star > 0 || dataHeroCard.quantity > 0)
		{
			if (dataHeroCard.GetStarHeroes() == Config.MAX_LEVEL_HERO_CARD)
			{
				objQuantityItem.SetActive(true);
			}
			else
			{
				objUpgrades.SetActive(true);
			}
		}
	}

	#endregion

	#region Power_Up_Layout
	private void SetLayoutPowerUp(ItemInventory inputInventoy)
	{
		// Power-up cells always show the frame and never the stars.
		DataElementPowerUpInventory PowerUpData = (DataElementPowerUpInventory)infoItemInventory;
		objStar.SetActive(false);
		// typeCard counts from 1 here: typeCard 1 selects framePowerup[0].
		objFrame.SetActive(true);
		// sprite card
		imgFrame.sprite = dataInventory.framePowerup[PowerUpData.typeCard-1];
		// An owned card takes its icon from GameManager through ConvertId.Powerup; an unowned one
		// uses the lock icon at its inventory index.
		if (PowerUpData.quantity > 0)
		{
			icon.sprite = GameManager.instance.data.listIconPowerUpcard[ConvertId.Powerup(PowerUpData.id)];
		}
		else
		{
			icon.sprite = dataInventory.iconPowerUpCardLock[PowerUpData.index];
		}
		SetLayoutUpgradesPowerUp(PowerUpData);
	}
	
	//upgrades
	private void SetLayoutUpgradesPowerUp(ItemInventory inputInventoy)
	{
		// At Config.MAX_LEVEL_CARD_POWER_UP the card shows just its count; below it, a
		// quantity/required counter and a bar filled by the same ratio rule as heroes, e.g. 4/8
		// fills 0.5.
		DataElementPowerUpInventory PowerUpData = (DataElementPowerUpInventory)infoItemInventory;
		if (PowerUpData.typeCard == Config.MAX_LEVEL_CARD_POWER_UP)
		{
			objQuantityItem.SetActive(true);
			objUpgrades.SetActive(false);
			txtQuantityItem.text = PowerUpData.quantity.ToString();
		}
		else
		{
			objQuantityItem.SetActive(false);
			objUpgrades.SetActive(true);
			txtQuantity.text = PowerUpData.quantity.ToString() + "/" + PowerUpData.quantityUpgradesCard.ToString() ;
			if (PowerUpData.quantity < PowerUpData.quantityUpgradesCard )
			{
				float process = PowerUpData.quantity / (float)PowerUpData.quantityUpgradesCard;
				bgProcessUpdate.sprite = spriteBgNormal;
				iconArrow.sprite = spriteArrowNormal;
				bgProcessUpdate.fillAmount = process;
				aniArrow.enabled = false;
				aniBg.enabled = false;
			}
			else
			{
				// arrow upgrades
				
				bgProcessUpdate.sprite = spriteBgEnough;
				iconArrow.sprite = spriteArrowEnough;
				bgProcessUpdate.fillAmount = 1f;
				aniArrow.enabled = true;
				aniBg.enabled = true;
			}
		}
	}
	
	private void SelectCardPowerUp()
	{
		// Like SelectHeroCard but with no unlock step: below max level the upgrade button appears
		// once copies reach quantityUpgradesCard, otherwise the info button.
		DataElementPowerUpInventory PowerUpData = (DataElementPowerUpInventory)infoItemInventory;
		objUpgrades.SetActive(false);
		objQuantityItem.SetActive(false);
		objBtUpgrades.SetActive(false);
		if (PowerUpData.typeCard >= Config.MAX_LEVEL_CARD_POWER_UP)
		{
			objBtInfo.SetActive(true);
			objBtUpgrades.SetActive(false);
		}
		else
		{
			if (PowerUpData.quantity  >= PowerUpData.quantityUpgradesCard)
			{
				objBtInfo.SetActive(false);
				objBtUpgrades.SetActive(true);
			}
			else
			{
				objBtInfo.SetActive(true);
				objBtUpgrades.SetActive(false);

			}
		}
	}

	private void UnSelectCardPowerUp()
	{
		DataElementPowerUpInventory PowerUpData = (DataElementPowerUpInventory)infoItemInventory;
		// Brings back whichever footer SetLayoutUpgradesPowerUp chose.
		if(PowerUpData.typeCard == Config.MAX_LEVEL_CARD_POWER_UP)
		{
			objQuantityItem.SetActive(true);
		}
		else
		{
			objUpgrades.SetActive(true);
		}
	}


	#endregion

	#region Item_layout
	private void SetLayoutItem(ItemInventory inputInventoy)
	{
		// Items never show stars or progress, only a count; an item with no copies shows the lock
		// icon at its index and the text 0.
		InfoDataItemInventory dataItem = (InfoDataItemInventory)infoItemInventory;
		objStar.SetActive(false);
		objQuantityItem.SetActive(true);
		objUpgrades.SetActive(false);
		if (dataItem.quantity > 0)
		{
			icon.sprite = GameManager.instance.data.listIconItem[ConvertId.Item(infoItemInventory.id)];
			txtQuantityItem.text = dataItem.quantity.ToString();
		}
		else
		{
			icon.sprite = dataInventory.listIconItemCardLock[dataItem.index];
			txtQuantityItem.text = "0";
		}
	}
	
	private void SelectCardItem()
	{
		// Items only offer the info button.
		InfoDataItemInventory dataItem = (InfoDataItemInventory)infoItemInventory;
		objUpgrades.SetActive(false);
		objBtUpgrades.SetActive(false);
		objBtInfo.SetActive(true);
		
		
	}

	private void UnSelectCardItem()
	{

	}



	#endregion
	#region Skin_Card
	private void SetLayoutSkinCard(ItemInventory inputInventoy)
	{
		if (dataShop == null)
		{
			dataShop = SceneUIController.instance.dataShop;
		}
		objQuantityItem.SetActive(true);
		objUpgrades.SetActive(false);
		DataElementSkinInventory skinData = (DataElementSkinInventory)infoItemInventory;
		objStar.SetActive(false);
		objFrame.SetActive(false);
		// A skin is locked while its quantity is zero or less; the footer shows the skin name
		// rather than a count.
		isLocked = skinData.quantity <= 0;
		if(!isLocked)
		{
			Helper.ShowDebug(skinData.id,"ID SKIN");
			Helper.ShowDebug(skinData.index,"INDEX SKIN");
			icon.sprite = skinData.icon;
		}
		else
		{
			icon.sprite = skinData.iconLock;
		}
		txtQuantityItem.text = skinData.name;
	}
	private void SelectSkinCard()
	{
		objUpgrades.SetActive(false);
		objBtUpgrades.SetActive(false);
		objBtInfo.SetActive(true);	
	}
	#endregion

	#region layout_update
	public void UpdateLayout()
	{
		// Drops any selection before redrawing, since a refresh can change which action buttons
		// apply.
		objBgSelect.SetActive(false);
		objBtInfo.SetActive(false);
		objBtUpgrades.SetActive(false);
		objBtUnlock.SetActive(false);
		if(infoItemInventory.TypeFunctionCard == IDFuncInventory.INDEX_ITEM)
		{
			UpdateLayoutItem();
		}
		else if (infoItemInventory.TypeFunctionCard == IDFuncInventory.INDEX_HERO_CARD)
		{
			UpdateLayoutHero();
		}
		else if (infoItemInventory.TypeFunctionCard == IDFuncInventory.INDEX_POWER_UP_CARD)
		{
			UpdateLayoutPowerup();
		}
		else if (infoItemInventory.TypeFunctionCard == IDFuncInventory.INDEX_SKIN)
		{
			UpdateLayoutSkin();
		}
	}
	
	private void UpdateLayoutItem()
	{
		DataInventory inventory = SceneUIController.instance.dataInventory;
		// Quantity is re-read from the list at the item's index, so index must match the item's
		// position in listDataItemInventory.
		infoItemInventory.quantity = inventory.listDataItemInventory[infoItemInventory.index].quantity;
		if (infoItemInventory.quantity > 0)
		{
			icon.sprite = GameManager.instance.data.listIconItem[ConvertId.Item(infoItemInventory.id)];
			txtQuantityItem.text = infoItemInventory.quantity.ToString();
		}
		else
		{
			icon.sprite = dataInventory.listIconItemCardLock[infoItemInventory.index];
			txtQuantityItem.text = "0";
		}
		// Owned cards that Config.ChestIsNewCard reports as new get the badge; otherwise the badge
		// is left as it was.
		if (infoItemInventory.quantity > 0)
		{
			if(Config.ChestIsNewCard(infoItemInventory.id))
			{
				infoItemInventory.isNew = true;
				objNew.SetActive(true);
			}
		}
	}
	
	private void UpdateLayoutHero()
	{
		int quantity = 0;
		quantity = dataInventory.listDataHeroCard[infoItemInventory.index].quantity;
		infoItemInventory.quantity = quantity;
		if (infoItemInventory.quantity > 0)
		{
			if(Config.ChestIsNewCard(infoItemInventory.id))
			{
				infoItemInventory.isNew = true;
				objNew.SetActive(true);
			}
		}
		// Redraws only the hero part, so the shared reset in Setlayout is skipped; UpdateLayout
		// has already hidden the buttons.
		SetLayoutHero();
	}
	
	private void UpdateLayoutPowerup()
	{
		infoItemInventory.quantity = dataInventory.listDataPowerupCard[infoItemInventory.index].quantity;
		if (infoItemInventory.quantity > 0)
		{
			if(Config.ChestIsNewCard(infoItemInventory.id))
			{
				infoItemInventory.isNew = true;
				objNew.SetActive(true);
			}
		}
		// isNew is set before Setlayout so that its badge reset keeps the new flag visible.
		Setlayout(infoItemInventory);
	}
	
	private void UpdateLayoutSkin()
	{
		infoItemInventory.quantity = dataInventory.listInfoDataSkinInventory[infoItemInventory.index].quantity;
		if (infoItemInventory.quantity > 0)
		{
			if(Config.ChestIsNewCard(infoItemInventory.id))
			{
				infoItemInventory.isNew = true;
				objNew.SetActive(true);
			}
		}
		// Same order as UpdateLayoutPowerup, for the same reason.
		Setlayout(infoItemInventory);
	}
	
	#endregion

	#region Animation
	public void ClickDown()
	{
		// Clearing both triggers first keeps a press or release the animator has not consumed yet
		// from firing after the new one.
		ResetAni();
		aniController.SetTrigger(strDown);
	}

	public void clickUp()
	{
		ResetAni();
		aniController.SetTrigger(strUp);
	}

	public void ResetAni()
	{
		aniController.ResetTrigger(strDown);
		aniController.ResetTrigger(strUp);
	}
	#endregion
	
}
