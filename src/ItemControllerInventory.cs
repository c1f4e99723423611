/*
 * Runs the item tab of the inventory. SpawnElement creates one card per entry in
 * ShopConfig.listIdItem, binds each card to the inventory entry at the same position, then wires
 * the buttons. Selecting a card highlights it and activates only the matching 3D item model. Info
 * and upgrade requests both open the same DetailsItemInventory panel.
 */
using UnityEngine;

public class InfoDataItemInventory : ItemInventory
{
    /// <summary>
    /// DetailsItemInventory passes this value as the second format argument for items whose index
    /// is not 0, 6 or 7.
    /// </summary>
    public int attribute = -1;
}

public class ItemControllerInventory : CardInventoryController
{
    public DetailsItemInventory detailsItem;

    int tempInt;
    InfoDataItemInventory tempSelectdata;

    void OnEnable()
    {
        GAManager.TrackEvent("Inventory", "Item_ShowTab");
    }

    void OnDisable()
    {

    }

    public void SpawnElement()
    {
        for (int i = 0; i < ShopConfig.listIdItem.Count; i++)
        {
            tempObj = Instantiate(prefabElementCard);
            tempObj.transform.SetParent(parentContentElement, false);
            tempElement = tempObj.GetComponent<ElementItemInventory>();
            tempElement.cardController = this;
            listElementCard.Add(tempElement);
            listBtChoseCard.Add(tempElement.btSelect);
        }

        // Binding runs after all elements exist, because SetLayout indexes listElementCard by the
        // same loop position.
        SetLayout();
        AddEventBtChoseCard();
    }

    public override void SetLayout()
    {
        if (dataInventory == null)
        {
            dataInventory = SceneUIController.instance.dataInventory;
        }

        for (int i = 0; i < ShopConfig.listIdItem.Count; i++)
        {
            tempInt = i;
            // The inventory list is read by position, so it must hold at least as many entries as
            // ShopConfig.listIdItem.
            tempSelectdata = dataInventory.listDataItemInventory[tempInt];

            //check new
            if (tempSelectdata.quantity > 0 && Config.ChestIsNewCard(tempSelectdata.id))
            {
                tempSelectdata.isNew = true;
            }
            listElementCard[i].Setlayout(tempSelectdata);
        }
    }

    public override void SelectCard(int index)
    {
        // The two layout components are switched off at the first selection, and nothing in this
        // class turns them back on.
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
        for (int i = 0; i < listElementCard.Count; i++)
        {
            if (i == index)
            {
                // The model list is indexed by card position, so it needs at least as many entries
                // as there are cards.
                SceneUIController.instance.dataModelItem.listObjItem[index].SetActive(true);
            }
            else
            {
                SceneUIController.instance.dataModelItem.listObjItem[i].SetActive(false);
            }
        }
    }

    public override void Updatelayout()
    {
        for (int i = 0; i < listElementCard.Count; i++)
        {
            listElementCard[i].UpdateLayout();
        }
    }

    public override void ShowUpgradesCard(ItemInventory itemInventory)
    {
        detailsItem.panelDetailsAll.SetActive(true);
        detailsItem.panelDetails.SetActive(true);
        detailsItem.SetLayout(itemInventory);
    }

    public override void ShowInfoCard(ItemInventory itemInventory)
    {
        detailsItem.panelDetailsAll.SetActive(true);
        detailsItem.panelDetails.SetActive(true);

        detailsItem.SetLayout(itemInventory);
    }
}
