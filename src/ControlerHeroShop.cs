/*
 * Runs the hero skin tab of the shop. SpawnElement walks five skin lists from the shop data in a
 * fixed order and appends one element per skin to listElementShop, tagging each with its hero type
 * and its position within that type's list. InitModelHero must run before any element is clicked,
 * because ShowModelSkinHero reads the model lists it fills: the handler activates the group model
 * for the hero type, then the one skin model chosen through the matching listReceiveBtChoseSkin
 * list. A purchase passes local checks and a confirmation dialog, goes to the server, and finishes
 * in CallBackBuySkinHero, which is registered only while the component is enabled.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ControlerHeroShop : ItemBaseControllerShop
{
	/// <summary>
	/// Shows the details of an item through SetLayoutDetails, while BuySucces closes the inherited
	/// details panel.
	/// </summary>
	public DetailsSkinHeros detailsSkin;
    /// <summary>
    /// Each of these five lists maps a skin's position within its hero's shop list to a model
    /// position minus one; a value of 0 selects model 1, so model 0 of each model list is never
    /// switched by the show methods.
    /// </summary>
    public List<int> listReceiveBtChoseSkinCaptain;
    public List<int> listReceiveBtChoseSkinHulk;
    public List<int> listReceiveBtChoseSkinIron;
    public List<int> listReceiveBtChoseSkinFire;
    public List<int> listReceiveBtChoseSkinWolf;

    /// <summary>
    /// These reference the scene's hero model data and are filled only by InitModelHero; before
    /// that call they are null.
    /// </summary>
    private  List<GameObject> listGroupModelHero;
    private  List<GameObject> listModelSkinCaptain;
    private  List<GameObject> listModelSkinIron;
    private  List<GameObject> listModelSkinFire;
    private  List<GameObject> listModelSkinHulk;
    private  List<GameObject> listModelSkinWolf;
    /// <summary>
    /// Starts at 0 and becomes listElementShop.Count after each element is added, so every
    /// element's index equals its position in listElementShop.
    /// </summary>
    private int indexSkin;

    private void OnEnable()
    {
        // The reply handler is keyed by the command id, so skin buy replies reach this tab only
        // between OnEnable and OnDisable.
        GameManager.instance.gameConnector.callBackBuyProduct.Add((int)IDFunctionCmd.BUY_SKIN_HERO, CallBackBuySkinHero);
    }

    private void OnDisable()
    {
        GameManager.instance.gameConnector.callBackBuyProduct.Remove((int)IDFunctionCmd.BUY_SKIN_HERO);
    }

    public void InitModelHero()
    {
        listGroupModelHero = SceneUIController.instance.dataModelHero.listGroupModelHero;
        listModelSkinCaptain = SceneUIController.instance.dataModelHero.listModelSkinCaptain;
        listModelSkinIron = SceneUIController.instance.dataModelHero.listModelSkinIron;
        listModelSkinFire = SceneUIController.instance.dataModelHero.listModelSkinFire;
        listModelSkinHulk = SceneUIController.instance.dataModelHero.listModelSkinHulk;
        listModelSkinWolf = SceneUIController.instance.dataModelHero.listModelSkinWolf;
    }

    public void SpawnElement()
    {
        // Shop and inventory data are fetched lazily from the scene on first use.
        if(dataShop == null)
            dataShop = SceneUIController.instance.shopController.dataShop;
        if(dataInventory == null)
            dataInventory = SceneUIController.instance.shopController.dataInventory;
        
            // Skin hero
            for (int i = 0; i < dataShop.listInfoSkinHeroCaptain.Count; i++)
            {
                // Captain skins come first, then Fire, Hulk, Iron and Wolf, which fixes each
                // element's position: with three Captain skins, the first Fire skin lands at
                // position 3 with indexInTypeSkin 0.
                tempInfoItem = dataShop.listInfoSkinHeroCaptain[i];
                tempInfoItem.icon = GameManager.instance.data.GetIconHero(tempInfoItem.id);
                // typeHero later picks both the group model and the show method for this element.
                tempInfoItem.typeHero = (int)TypeHeroChoose.CAPTAIN;
                tempInfoItem.indexInTypeSkin = i;
                // InfoGenenal must run before SpawnElementHero, because the element is built from
                // the shared tempInfoItem.
                InfoGenenal();
                SpawnElementHero();
            }

            for (int i = 0; i < dataShop.listInfoSkinHeroFire.Count; i++)
            {
                tempInfoItem = dataShop.listInfoSkinHeroFire[i];
                tempInfoItem.icon = GameManager.instance.data.GetIconHero(tempInfoItem.id);
                // Skins from the Fire list are tagged HUMAN, which routes their clicks to
                // ShowModelFire.
                tempInfoItem.typeHero = (int)TypeHeroChoose.HUMAN;
                tempInfoItem.indexInTypeSkin = i;
                InfoGenenal();
                SpawnElementHero();

            }

            for (int i = 0; i < dataShop.listInfoSkinHeroHulk.Count; i++)
            {
                tempInfoItem = dataShop.listInfoSkinHeroHulk[i];
                tempInfoItem.icon = GameManager.instance.data.GetIconHero(tempInfoItem.id);
                tempInfoItem.typeHero = (int)TypeHeroChoose.HULK;
                tempInfoItem.indexInTypeSkin = i;
                InfoGenenal();
                SpawnElementHero();
            }

            for (int i = 0; i < dataShop.listInfoSkinHeroIron.Count; i++)
            {
                tempInfoItem = dataShop.listInfoSkinHeroIron[i];
                tempInfoItem.icon = GameManager.instance.data.GetIconHero(tempInfoItem.id);
                tempInfoItem.typeHero = (int)TypeHeroChoose.IRON_MAN;
                tempInfoItem.indexInTypeSkin = i;
                InfoGenenal();
                SpawnElementHero();
            }

            for (int i = 0; i < dataShop.listInfoSkinHeroWolf.Count; i++)
            {
                tempInfoItem = dataShop.listInfoSkinHeroWolf[i];
                tempInfoItem.icon = GameManager.instance.data.GetIconHero(tempInfoItem.id);
                tempInfoItem.typeHero = (int)TypeHeroChoose.WOLVERINE;
                tempInfoItem.indexInTypeSkin = i;
                InfoGenenal();
                SpawnElementHero();
            }
        // AddEvent runs once, after all five loops, so it wires every element created here.
        AddEvent();
    }

    void InfoGenenal()
    {
        // Fills the fields that every skin type shares; ownership only ever sets the flag to true
        // and never clears it.
        tempInfoItem.level = dataInventory.levelExp;
		if (IsCheckOwned(tempInfoItem.id))
		{
			tempInfoItem.isOwend = true;
		}
		tempInfoItem.isOnlyOne = true;
		tempInfoItem.itemController = this;
        tempInfoItem.typeShop = IDFunctionShop.INDEX_TAB_HERO;
    }

	public bool IsCheckOwned(int id)
	{
		// hashMapSkinHero maps a skin id to its position in listInfoDataSkinInventory, and a skin
		// counts as owned when its quantity there is above zero.
		int index = dataInventory.hashMapSkinHero[id];
		if(dataInventory.listInfoDataSkinInventory[index].quantity > 0)
		{
			return true;
        }
        return false;
	}

	/// <summary>
	/// Infomation Hero
	/// </summary>
    void SpawnElementHero()
    {
		tempObj = Instantiate(prefabElement);
		tempObj.transform.SetParent(parentContentElement, false);
        tempElementItem = tempObj.GetComponent<ElementItemShop>();
        // The element stores its list position, hero type and position within that type;
        // ShowModelSkinHero reads the last two.
        tempElementItem.index = indexSkin;
        tempElementItem.typeSkinHero = tempInfoItem.typeHero;
        tempElementItem.indexInTypeSkinHero = tempInfoItem.indexInTypeSkin;
        tempElementItem.SetLayoutGeneral(tempInfoItem);
        listBtChoseItem.Add(tempElementItem.btNormal);
        listElementShop.Add(tempElementItem);
        indexSkin = listElementShop.Count;
    }

    void AddEvent()
    {
        for (int i = 0; i < listBtChoseItem.Count; i ++)
        {
            // The copy gives each closure its own value; capturing i directly would give every
            // listener the loop's final value.
            int j = i;
            listBtChoseItem[i].onClick.AddListener(() => ShowModelSkinHero(j));
            listBtChoseItem[i].onClick.AddListener(() => scrollController.CheckAutoMove(j));
        }
    }

	public override void SetLayoutDetails(InfoItemShop info)
	{
		detailsSkin.SetLayoutShop(info);
	}

    public void ShowModelSkinHero(int index)
    {
        // The first call only increments the counter; every later call switches contentSize and
        // gridLayout off so they stop rearranging the list.
        if(checkActiveFisrt > 0)
        {
            //fix scroll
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

        //Stop audio
        SoundManager.instance.StopFxSoundShop();

        if (dataShop == null)
			dataShop = SceneUIController.instance.shopController.dataShop;

		// At the clicked position, index is replaced with the element's position within its hero's
		// list. That value never exceeds the element's list position, so no later position matches
		// it again. Clicking position 4 (the second Fire skin after three Captain skins) turns
		// index into 1, and every other element gets NoneClick.
		for (int i = 0; i < listElementShop.Count; i++)
		{
            if(i == index)
            {
                tempElementItem = listElementShop[index];
                index = tempElementItem.indexInTypeSkinHero;
			}
			else
			{
                listElementShop[i].NoneClick();
			}
		}
        // The group model for the hero type is shown first, then the skin inside that group.
        ShowGroupModel(tempElementItem.typeSkinHero);
        switch (tempElementItem.typeSkinHero)
        {
            case (int)TypeHeroChoose.CAPTAIN:
                ShowModelCaptain(index);
                break;
            case (int)TypeHeroChoose.HUMAN:
                ShowModelFire(index);
                break;
            case (int)TypeHeroChoose.HULK:
                ShowModelHulk(index);
                break;
            case (int)TypeHeroChoose.IRON_MAN:
                ShowModelIron(index);
                break;
            case (int)TypeHeroChoose.WOLVERINE:
                ShowModelWolfMan(index);
                break;
        }
        SoundManager.instance.PlayFxSound("Button");
    }

    void ShowGroupModel(int typeHero)
    {
        // Group positions follow the TypeHeroChoose values, and only the group at typeHero stays
        // active.
        for (int i = 0; i < listGroupModelHero.Count; i ++)
        {
            if(i == typeHero)
            {
                listGroupModelHero[i].SetActive(true);
            }
            else
            {
                listGroupModelHero[i].SetActive(false);
            }
        }
    }

    void ShowModelCaptain(int index)
    {
        // Every skin in the list is switched, with the chosen one on and the rest off; only
        // in-type positions 0 to 2 send a view event.
        for (int i = 0; i < dataShop.listInfoSkinHeroCaptain.Count; i ++)
        {
            if (i == index)
            {
                switch (index)
                {
                    case 0:
                        GAManager.TrackEvent("Shop", "View_Cap1");
                        break;
                    case 1:
                        GAManager.TrackEvent("Shop", "View_Cap2");
                        break;
                    case 2:
                        GAManager.TrackEvent("Shop", "View_Cap3");
                        break;
                }
                // The in-type position goes through listReceiveBtChoseSkinCaptain and then plus
                // one to reach the model.
                listModelSkinCaptain[listReceiveBtChoseSkinCaptain[index] + 1].SetActive(true);
            }
            else
            {
                listModelSkinCaptain[listReceiveBtChoseSkinCaptain[i] + 1].SetActive(false);
            }
        }
    }
    void ShowModelFire(int index)
    {
        for (int i = 0; i < dataShop.listInfoSkinHeroFire.Count; i++)
        {
            if (i == index)
            {
                switch (index)
                {
                    case 0:
                        GAManager.TrackEvent("Shop", "View_Human1");
                        break;
                    case 1:
                        GAManager.TrackEvent("Shop", "View_Human2");
                        break;
                    case 2:
                        GAManager.TrackEvent("Shop", "View_Human3");
                        break;
                }
                // Fire skins play a sound on preview, and StopFxSoundShop at the start of
                // ShowModelSkinHero ends it on the next click.
                SoundManager.instance.PlayFxSoundShop("HumanBlast");
                listModelSkinFire[listReceiveBtChoseSkinFire[index] + 1].SetActive(true);
            }
            else
            {
                listModelSkinFire[listReceiveBtChoseSkinFire[i] + 1].SetActive(false);
            }
        }
    }
    void ShowModelIron(int index)
    {
        for (int i = 0; i < dataShop.listInfoSkinHeroIron.Count; i++)
        {
            if (i == index)
            {
                switch (index)
                {
                    case 0:
                        GAManager.TrackEvent("Shop", "View_Iron1");
                        break;
                    case 1:
                        GAManager.TrackEvent("Shop", "View_Iron2");
                        break;
                    case 2:
                        GAManager.TrackEvent("Shop", "View_Iron3");
                        break;
                }
                // Iron skins play their own preview sound, which the next click also stops.
                SoundManager.instance.PlayFxSoundShop("IronLanding");
                listModelSkinIron[listReceiveBtChoseSkinIron[index] + 1].SetActive(true);
            }
            else
            {
                listModelSkinIron[listReceiveBtChoseSkinIron[i] + 1].SetActive(false);
            }
        }
    }
    void ShowModelHulk(int index)
    {
        for (int i = 0; i < dataShop.listInfoSkinHeroHulk.Count; i++)
        {
            if (i == index)
            {
                switch (index)
                {
                    case 0:
                        GAManager.TrackEvent("Shop", "View_Hulk1");
                        break;
                    case 1:
                        GAManager.TrackEvent("Shop", "View_Hulk2");
                        break;
                    case 2:
                        GAManager.TrackEvent("Shop", "View_Hulk3");
                        break;
                }
                // Same mapping as the other heroes, through listReceiveBtChoseSkinHulk plus one.
                listModelSkinHulk[listReceiveBtChoseSkinHulk[index] + 1].SetActive(true);
            }
            else
            {
                listModelSkinHulk[listReceiveBtChoseSkinHulk[i] + 1].SetActive(false);
            }
        }
    }
    void ShowModelWolfMan(int index)
    {
        for (int i = 0; i < dataShop.listInfoSkinHeroWolf.Count; i++)
        {
            if (i == index)
            {
                switch (index)
                {
                    case 0:
                        GAManager.TrackEvent("Shop", "View_Wolverine1");
                        break;
                    case 1:
                        GAManager.TrackEvent("Shop", "View_Wolverine2");
                        break;
                    case 2:
                        GAManager.TrackEvent("Shop", "View_Wolverine3");
                        break;
                }
                // Same mapping, through listReceiveBtChoseSkinWolf plus one.
                listModelSkinWolf[listReceiveBtChoseSkinWolf[index] + 1].SetActive(true);
            }
            else
            {
                listModelSkinWolf[listReceiveBtChoseSkinWolf[i] + 1].SetActive(false);
            }
        }
    }



	public override void BuyItem(InfoItemShop info)
	{
        int methodID;
        // selectItem must be set before the request goes out, because BuySucces reads it when the
        // server replies.
        selectItem = info;
		// An item with any diamond price is paid in diamonds; otherwise it is paid in coin.
		if(info.priceDiamond > 0)
		{
			methodID = (int)IDMoneyType.DIAMOND;
		}
		else
		{
			methodID = (int)IDMoneyType.COIN;
		}
        if (IsBuySkinHero(info))
        {
			// info and methodID are captured by the dialog callback, so the request is sent only
			// if the player confirms.
			DialogBehaviour.Instance.ShowDialog("MESSAGE", "Do you want to buy this skin?", () =>
			   {
				   GameManager.instance.gameConnector.requestServer.GetDataBuyProduct(info.id, methodID);
			   });
		}
	}


	public void CallBackBuySkinHero (BuyProductInbound buyProductInbound) 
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


	/// <summary>
	/// Checks run in a fixed order (ownership, coin, diamond, then level), and the first failure
	/// shows its dialog and returns false.
	/// </summary>
	public bool IsBuySkinHero(InfoItemShop info)
	{
        if (dataInventory == null)
			dataInventory = SceneUIController.instance.shopController.dataInventory;

		int level = dataInventory.levelExp;
		int gold = dataInventory.coin;
		int diamond = dataInventory.diamond;

		if (dataInventory.listInfoDataSkinInventory[dataInventory.hashMapSkinHero[info.id]].quantity > 0)
		{
			DialogBehaviour.Instance.ShowDialog("FAILED", "You owned this skin. Please buy other skins!");
			return false;
		}
		// The currency checks compare the raw priceGold and priceDiamond; with priceGold 300 and
		// 200 coin, the dialog's callback opens the coin shop.
		if (info.priceGold > 0 && gold < info.priceGold)
		{
			DialogBehaviour.Instance.ShowDialog("FAILED","Not enough coin! Get more?", 
				() =>
				{
					SceneUIController.instance.shopController.OpenShopCoin(); 
				});
			return false;
		}
		if (info.priceDiamond > 0 && diamond < info.priceDiamond)
		{
			DialogBehaviour.Instance.ShowDialog("FAILED","Not enough diamond! Get more?",
				() => 
				{
				   SceneUIController.instance.shopController.OpenShopDiamond();
				});
			return false;
		}
		if (info.requirement > level)
		{
			DialogBehaviour.Instance.ShowDialog("FAILED", "Level requirement " + info.requirement);
			return false;
		}

		return true;
	}


	void BuySucces () 
	{
		DialogBehaviour.Instance.ShowDialog("MESSAGE", "Buy successful!");

		if (dataInventory == null)
			dataInventory = SceneUIController.instance.shopController.dataInventory;

		// The currency charged follows the same diamond-first rule that BuyItem used to choose
		// methodID.
		if(selectItem.priceDiamond > 0)
		{
			dataInventory.diamond -= selectItem.priceDiamond;
			dataInventory.UpdateDiamondAll();
		}
		else
		{
			dataInventory.coin -= selectItem.priceGold;
			dataInventory.UpdateCoinAll();
		}

		// The lobby receives the new balances directly.
		SceneUIController.instance.lobbyController.SetDiamond(dataInventory.diamond);
		SceneUIController.instance.lobbyController.SetCoin(dataInventory.coin);

		// With a quantity below 1 the skin goes through AddItemAll; otherwise it goes through
		// UpdateItemAll, both with a count of 1.
		if (dataInventory.listInfoDataSkinInventory[dataInventory.hashMapSkinHero[selectItem.id]].quantity < 1)
		{
			dataInventory.AddItemAll(selectItem.id, 1);
		}
		else
		{
			dataInventory.UpdateItemAll(selectItem.id, 1);
		}

		// The local count is raised too, for example from 0 to 1, so IsCheckOwned and
		// IsBuySkinHero treat the skin as owned from now on.
		dataInventory.listInfoDataSkinInventory[dataInventory.hashMapSkinHero[selectItem.id]].quantity ++;


		UpdateLayout();
		details.ClosePanel();
		PutGA(selectItem);
	}

	void BuyFailed () 
	{
		DialogBehaviour.Instance.ShowDialog("MESSAGE", "Buy failed!");
	}

	void PutGA(InfoItemShop info)
	{
        // Switches on the item id rather than a list position; ID_CAPTAIN1 goes to the "Shop"
        // category, the other listed ids go to "PvECos", and ids without a case send nothing.
        switch ((IDSkinHeroCard)info.id)
        {
            case IDSkinHeroCard.ID_CAPTAIN1:
                GAManager.TrackEvent("Shop", "Buy_Cap1");
                break;
            case IDSkinHeroCard.ID_CAPTAIN2:
                GAManager.TrackEvent("PvECos", "Buy_Cap2");
                break;
            case IDSkinHeroCard.ID_CAPTAIN3:
                GAManager.TrackEvent("PvECos", "Buy_Cap3");
                break;
            case IDSkinHeroCard.ID_FIRE1:
                GAManager.TrackEvent("PvECos", "Buy_Human1");
                break;
            case IDSkinHeroCard.ID_FIRE2:
                GAManager.TrackEvent("PvECos", "Buy_Human2");
                break;
            case IDSkinHeroCard.ID_FIRE3:
                GAManager.TrackEvent("PvECos", "Buy_Human3");
                break;
            case IDSkinHeroCard.ID_HULK1:
                GAManager.TrackEvent("PvECos", "Buy_Hulk1");
                break;
            case IDSkinHeroCard.ID_HULK2:
                GAManager.TrackEvent("PvECos", "Buy_Hulk2");
                break;
            case IDSkinHeroCard.ID_HULK3:
                GAManager.TrackEvent("PvECos", "Buy_Hulk3");
                break;
            case IDSkinHeroCard.ID_IRON1:
                GAManager.TrackEvent("PvECos", "Buy_Iron1");
                break;
            case IDSkinHeroCard.ID_IRON2:
                GAManager.TrackEvent("PvECos", "Buy_Iron2");
                break;
            case IDSkinHeroCard.ID_IRON3:
                GAManager.TrackEvent("PvECos", "Buy_Iron3");
                break;
            case IDSkinHeroCard.ID_WOLF1:
                GAManager.TrackEvent("PvECos", "Buy_Wolverine1");
                break;
            case IDSkinHeroCard.ID_WOLF2:
                GAManager.TrackEvent("PvECos", "Buy_Wolverine2");
                break;
            case IDSkinHeroCard.ID_WOLF3:
                GAManager.TrackEvent("PvECos", "Buy_Wolverine3");
                break;
        }
	}
}
