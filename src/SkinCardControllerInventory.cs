/*
 * Runs the hero skin tab. SetLayout walks five hero groups in a fixed order and binds inventory
 * entries and cards one after another through the running counter countCard. Selecting a card
 * shows the model group for its typeHero and the skin at its in-group index, grays the model if
 * the card is locked, and sends a view analytics event. InitModelHero must run before any
 * selection. dataShop is set only in SpawnElement, so SpawnElement must come before SetLayout.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SkinCardControllerInventory : CardInventoryController
{
    public DetailsSkinHeros details;
    /// <summary>
    /// Assigned only in SpawnElement, which SetLayout and the ShowModel methods rely on.
    /// </summary>
    DataShop dataShop;

    /// <summary>
    /// Shared scratch entry. SetLayout sets it before each SetLayoutGeneral call, and ShowModel
    /// sets it before the per-hero methods that read its index.
    /// </summary>
    DataElementSkinInventory tempSelectdata;

    /// <summary>
    /// Holds one group object per hero. ShowGroupModel activates only the entry at the card's
    /// typeHero.
    /// </summary>
    List<GameObject> listGroupModelHero;

    /// <summary>
    /// In each per-hero skin list, skin i lives at element i + 1. The ShowModel methods never touch
    /// element 0.
    /// </summary>
    List<GameObject> listModelSkinCaptain;
    List<GameObject> listModelSkinIron;
    List<GameObject> listModelSkinFire;
    List<GameObject> listModelSkinHulk;
    List<GameObject> listModelSkinWolf;

    int tempInt;
    /// <summary>
    /// Counts card positions across all five groups in SetLayout. Nothing in this class resets it.
    /// </summary>
    int countCard;

    /// <summary>
    /// Must run before any card is selected; otherwise the model lists are still null when
    /// ShowModel uses them.
    /// </summary>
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
        if (dataInventory == null)
        {
            dataInventory = SceneUIController.instance.dataInventory;
        }
        if (dataShop == null)
        {
            dataShop = SceneUIController.instance.dataShop;
        }

        // SetLayout indexes the cards by countCard across all five groups. This count must
        // therefore be at least the sum of the five dataShop group sizes.
        tempInt = GameManager.instance.data.listShopSkinHero.Count;
        for (int i = 0; i < tempInt; i++)
        {
            tempObj = Instantiate(prefabElementCard);
            tempObj.transform.SetParent(parentContentElement, false);
            tempElement = tempObj.GetComponent<ElementItemInventory>();
            tempElement.cardController = this;
            listElementCard.Add(tempElement);
            listBtChoseCard.Add(tempElement.btSelect);
        }

        // dataShop is assigned above and read throughout SetLayout, so this call must follow it.
        SetLayout();
        AddEventBtChoseCard();
    }

    public override void SetLayout()
    {
        if (dataInventory == null)
        {
            dataInventory = SceneUIController.instance.dataInventory;
        }

        //captain
        for (int i = 0; i < dataShop.listInfoSkinHeroCaptain.Count; i++)
        {
            // countCard, not i, picks the entry, so groups fill in sequence. With three skins
            // each, captain takes positions 0–2, iron 3–5, hulk 6–8, wolf 9–11 and fire 12–14.
            tempSelectdata = dataInventory.listInfoDataSkinInventory[countCard];
            tempSelectdata.typeHero = 0;
            tempSelectdata.iconLock = dataInventory.listIconSkinCaptainLock[i];
            SetLayoutGeneral(i, dataShop.listInfoSkinHeroCaptain[i]);
        }

        //iron
        for (int i = 0; i < dataShop.listInfoSkinHeroIron.Count; i++)
        {
            tempSelectdata = dataInventory.listInfoDataSkinInventory[countCard];
            tempSelectdata.typeHero = 1;
            tempSelectdata.iconLock = dataInventory.listIconSkinIronLock[i];
            SetLayoutGeneral(i, dataShop.listInfoSkinHeroIron[i]);
        }

        //hulk
        for (int i = 0; i < dataShop.listInfoSkinHeroHulk.Count; i++)
        {
            tempSelectdata = dataInventory.listInfoDataSkinInventory[countCard];
            tempSelectdata.typeHero = 3;
            tempSelectdata.iconLock = dataInventory.listIconSkinHulkLock[i];
            SetLayoutGeneral(i, dataShop.listInfoSkinHeroHulk[i]);
        }

        //Wolf
        for (int i = 0; i < dataShop.listInfoSkinHeroWolf.Count; i++)
        {
            tempSelectdata = dataInventory.listInfoDataSkinInventory[countCard];
            tempSelectdata.typeHero = 4;
            tempSelectdata.iconLock = dataInventory.listIconSkinWolfLock[i];
            SetLayoutGeneral(i, dataShop.listInfoSkinHeroWolf[i]);
        }

        //fire
        for (int i = 0; i < dataShop.listInfoSkinHeroFire.Count; i++)
        {
            // Fire is filled last but gets typeHero 2. Loop order sets the card positions, while
            // typeHero picks the model group and the ShowModel branch.
            tempSelectdata = dataInventory.listInfoDataSkinInventory[countCard];
            tempSelectdata.typeHero = 2;
            tempSelectdata.iconLock = dataInventory.listIconSkinFireLock[i];
            SetLayoutGeneral(i, dataShop.listInfoSkinHeroFire[i]);
        }
    }

    /// <summary>
    /// Completes the entry chosen by the caller. It stores the skin's position inside its hero
    /// group, copies damage, HP and speed from the shop data, records the global card position, and
    /// binds the card at countCard.
    /// </summary>
    void SetLayoutGeneral(int inputIndex, InfoItemShop data)
    {
        tempSelectdata.icon = GameManager.instance.data.GetIconHero(tempSelectdata.id);
        tempSelectdata.indexInTypeSkin = inputIndex;
        tempSelectdata.TypeFunctionCard = IDFuncInventory.INDEX_SKIN;
        // This global position lets the iron, hulk, wolf and fire preview methods find the card
        // again through tempSelectdata.index.
        tempSelectdata.index = countCard;
        tempSelectdata.dame = data.dame;
        tempSelectdata.hp = data.hp;
        tempSelectdata.speed = data.speed;
        //check new
        if (tempSelectdata.quantity > 0 && Config.ChestIsNewCard(tempSelectdata.id))
        {
            tempSelectdata.isNew = true;
        }

        listElementCard[countCard].Setlayout(tempSelectdata);
        // The counter advances only after the card is bound, so the next entry goes to the next
        // card.
        countCard++;
    }

    public override void SelectCard(int index)
    {
        // Both layout components are switched off at the first selection and stay off in this
        // class.
        if (contentSize.enabled || gridLayout.enabled)
        {
            contentSize.enabled = false;
            gridLayout.enabled = false;
        }

        for (int i = 0; i < listElementCard.Count; i++)
        {
            if (i == index)
            {
                listElementCard[index].ClickSelect();
                ShowModel(index);
            }
            else
            {
                listElementCard[i].NoneClick();
            }
        }
    }

    public void ShowModel(int index)
    {
        // Cards and inventory entries were bound in the same order, so the card position also
        // selects its data entry.
        tempSelectdata = dataInventory.listInfoDataSkinInventory[index];

        ShowGroupModel(tempSelectdata.typeHero);

        // A typeHero that matches no case leaves only the group visible, with no skin change or
        // analytics event.
        switch ((IDTypeHero)tempSelectdata.typeHero)
        {
            case IDTypeHero.ID_CAPTAIN:
                ShowModelCaptain(tempSelectdata.indexInTypeSkin, listElementCard[index].isLocked);
                break;
            case IDTypeHero.ID_FIRE:
                ShowModelFire(tempSelectdata.indexInTypeSkin, listElementCard[index].isLocked);
                break;
            case IDTypeHero.ID_HULK:
                ShowModelHulk(tempSelectdata.indexInTypeSkin, listElementCard[index].isLocked);
                break;
            case IDTypeHero.ID_IRON:
                ShowModelIron(tempSelectdata.indexInTypeSkin, listElementCard[index].isLocked);
                break;
            case IDTypeHero.ID_WOLFMAN:
                ShowModelWolfMan(tempSelectdata.indexInTypeSkin, listElementCard[index].isLocked);
                break;
        }
    }

    void ShowGroupModel(int typeHero)
    {
        for (int i = 0; i < listGroupModelHero.Count; i++)
        {
            if (i == typeHero)
            {
                listGroupModelHero[i].SetActive(true);
            }
            else
            {
                listGroupModelHero[i].SetActive(false);
            }
        }
    }

    /// <summary>
    /// Loops over the captain skin count, shows the selected skin at list element index + 1, and
    /// hides the rest.
    /// </summary>
    void ShowModelCaptain(int index, bool isLock)
    {
        Helper.ShowDebug("show Captain");

        for (int i = 0; i < dataShop.listInfoSkinHeroCaptain.Count; i++)
        {
            if (i == index)
            {
                listModelSkinCaptain[index + 1].SetActive(true);
                if (isLock)
                {
                    // Captain cards are bound first in SetLayout, so the in-group index equals the
                    // card position here. The other heroes use tempSelectdata.index instead.
                    SceneUIController.instance.dataModelHero.SetGrayHero(62, listElementCard[index].infoItemInventory.id);
                }

                CheckGA(IDTypeHero.ID_CAPTAIN, index);
            }
            else
            {
                listModelSkinCaptain[i + 1].SetActive(false);
            }
        }
    }

    void ShowModelFire(int index, bool isLock)
    {
        for (int i = 0; i < dataShop.listInfoSkinHeroFire.Count; i++)
        {
            if (i == index)
            {
                listModelSkinFire[i + 1].SetActive(true);
                if (isLock)
                {
                    // tempSelectdata was set by ShowModel just before this call. Its index is the
                    // global card position from SetLayoutGeneral.
                    SceneUIController.instance.dataModelHero.SetGrayHero(59, listElementCard[tempSelectdata.index].infoItemInventory.id);
                }

                CheckGA(IDTypeHero.ID_FIRE, index);
                // Only the fire and iron previews play a sound when a skin is shown.
                SoundManager.instance.PlayFxSoundShop("HumanBlast", false);
            }
            else
            {
                listModelSkinFire[i + 1].SetActive(false);
            }
        }
    }

    void ShowModelIron(int index, bool isLock)
    {
        for (int i = 0; i < dataShop.listInfoSkinHeroIron.Count; i++)
        {
            if (i == index)
            {
                listModelSkinIron[i+1].SetActive(true);
                if (isLock)
                {
                    SceneUIController.instance.dataModelHero.SetGrayHero(61, listElementCard[tempSelectdata.index].infoItemInventory.id);
                }
                CheckGA(IDTypeHero.ID_IRON, index);
                SoundManager.instance.PlayFxSoundShop("IronLanding", false);
            }
            else
            {
                listModelSkinIron[i + 1].SetActive(false);
            }
        }
    }

    void ShowModelHulk(int index, bool isLock)
    {
        for (int i = 0; i < dataShop.listInfoSkinHeroHulk.Count; i++)
        {
            if (i == index)
            {
                listModelSkinHulk[i + 1].SetActive(true);
                if (isLock)
                {
                    SceneUIController.instance.dataModelHero.SetGrayHero(63, listElementCard[tempSelectdata.index].infoItemInventory.id);
                }
                CheckGA(IDTypeHero.ID_HULK, index);
            }
            else
            {
                listModelSkinHulk[i + 1].SetActive(false);
            }
        }
    }

    void ShowModelWolfMan(int index, bool isLock)
    {
        for (int i = 0; i < dataShop.listInfoSkinHeroWolf.Count; i++)
        {
            if (i == index)
            {
                listModelSkinWolf[i + 1].SetActive(true);
                if (isLock)
                {
                    SceneUIController.instance.dataModelHero.SetGrayHero(60, listElementCard[tempSelectdata.index].infoItemInventory.id);
                }
                CheckGA(IDTypeHero.ID_WOLFMAN, index);
            }
            else
            {
                listModelSkinWolf[i + 1].SetActive(false);
            }
        }
    }

    /// <summary>
    /// The cast requires the card data to be a DataElementSkinInventory, as SetLayout binds them.
    /// </summary>
    public override void ShowInfoCard(ItemInventory itemInventory)
    {
        DataElementSkinInventory detailsSkinInventory = (DataElementSkinInventory)itemInventory;

        details.panelDetailsAll.SetActive(true);
        details.panelDetails.SetActive(true);
        details.SetLayoutInventory(detailsSkinInventory);
    }

    /// <summary>
    /// Routes the in-group skin index to the tracker for that hero.
    /// </summary>
    void CheckGA(IDTypeHero typeHero, int index)
    {
        switch (typeHero)
        {
            case IDTypeHero.ID_CAPTAIN:
                PutGaCaptain(index);
                break;
            case IDTypeHero.ID_IRON:
                PutGaIron(index);
                break;
            case IDTypeHero.ID_HULK:
                PutGaHulk(index);
                break;
            case IDTypeHero.ID_WOLFMAN:
                PutGaWolf(index);
                break;
            case IDTypeHero.ID_FIRE:
                PutGaFire(index);
                break;
        }
    }

    /// <summary>
    /// Only in-group indices 0–2 send an event. Any higher index sends nothing.
    /// </summary>
    void PutGaCaptain(int index)
    {
        switch (index)
        {
            case 0:
                GAManager.TrackEvent("Skin card", "CostumeView", "View_Cap1");
                break;
            case 1:
                GAManager.TrackEvent("Skin card", "CostumeView", "View_Cap2");
                break;
            case 2:
                GAManager.TrackEvent("Skin card", "CostumeView", "View_Cap3");
                break;
        }
    }

    /// <summary>
    /// Sends the same three labels as PutGaWolf, so iron and wolf views share event names.
    /// </summary>
    void PutGaIron(int index)
    {
        switch (index)
        {
            case 0:
                GAManager.TrackEvent("Skin card", "CostumeView", "View_Wolverine1");
                break;
            case 1:
                GAManager.TrackEvent("Skin card", "CostumeView", "View_Wolverine2");
                break;
            case 2:
                GAManager.TrackEvent("Skin card", "CostumeView", "View_Wolverine3");
                break;
        }
    }

    void PutGaHulk(int index)
    {
        switch (index)
        {
            case 0:
                GAManager.TrackEvent("Skin card", "CostumeView", "View_Hulk1");
                break;
            case 1:
                GAManager.TrackEvent("Skin card", "CostumeView", "View_Hulk2");
                break;
            case 2:
                GAManager.TrackEvent("Skin card", "CostumeView", "View_Hulk3");
                break;
        }
    }

    /// <summary>
    /// Only indices 0–2 are tracked, matching the other hero trackers.
    /// </summary>
    void PutGaFire(int index)
    {
        switch (index)
        {
            case 0:
                GAManager.TrackEvent("Skin card", "CostumeView", "View_Human1");
                break;
            case 1:
                GAManager.TrackEvent("Skin card", "CostumeView", "View_Human2");
                break;
            case 2:
                GAManager.TrackEvent("Skin card", "CostumeView", "View_Human3");
                break;
        }
    }

    void PutGaWolf(int index)
    {
        switch (index)
        {
            case 0:
                GAManager.TrackEvent("Skin card", "CostumeView", "View_Wolverine1");
                break;
            case 1:
                GAManager.TrackEvent("Skin card", "CostumeView", "View_Wolverine2");
                break;
            case 2:
                GAManager.TrackEvent("Skin card", "CostumeView", "View_Wolverine3");
                break;
        }
    }
}
