/*
 * Common base for a shop tab. It holds the shop and inventory data, the tile list, and the shared
 * details panel that tiles open through OpenDetails and SetLayoutDetails. The buy and layout hooks
 * are virtual and empty here. UpdateSaleOffProduct writes a discount into the matching entry of
 * DataShop or of the IAP coin list.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

public class ItemBaseControllerShop : MonoBehaviour
{
    public DataShop dataShop
    { get; set; }
    public DataInventory dataInventory
    { get; set; }

    public DetailsItem details;
    public Transform parentContentElement;
    public GameObject prefabElement;
    public GameObject objDetails;
    public GameObject objPanelDetailsAll;

    public List<ElementItemShop> listElementShop = new List<ElementItemShop>();
    public List<Button> listBtChoseItem = new List<Button>();
    public InfoItemShop selectItem;

    public CrollViewController scrollController;

    protected InfoItemShop tempInfoItem;
    protected ElementItemShop tempElementItem;
    protected GameObject tempObj;
    protected LayoutGroup gridLayout;
    protected ContentSizeFitter contentSize;

    protected int checkActiveFisrt;

    protected void Start()
    {
        // The grid component is kept through its LayoutGroup base type.
        gridLayout = parentContentElement.GetComponent<GridLayoutGroup>();
        contentSize = parentContentElement.GetComponent<ContentSizeFitter>();
    }

    public virtual void BuyItem(InfoItemShop info)
    {

    }
    public virtual void BuyItemChestEvent(InfoItemShop info)
    {

    }

    /// <summary>
    /// After a purchase, increments the selected entry's event counter in playerData.Time, but only
    /// when an event is attached.
    /// </summary>
    public virtual void BuyEventSuccess()
    {
        if(selectItem.eventData != null)
        {
            selectItem.eventData.playerData.Time++;
        }
    }

    public virtual void OpenDetails()
    {
        objPanelDetailsAll.SetActive(true);
        objDetails.SetActive(true);
    }

    public virtual void SetLayoutDetails(InfoItemShop info)
    {

    }

    /// <summary>
    /// Redraws every tile in list order; each tile re-reads its own event, price and ownership.
    /// </summary>
    public virtual void UpdateLayout()
    {
        for (int i = 0; i < listElementShop.Count; i++)
        {
            listElementShop[i].UpdateLayout();
        }
    }

    public void UpdateSaleOffProduct(int idProduct, int saleOff){
        // The product's group picks the target list: 1 chests, 3 items, 4 bombs and 5 bomb
        // effects, all indexed through dataInventory.hashMapChest. Group 6 is a coin pack found
        // through ShopConfig.hashMapCoin, whose sale is set and which is flagged hot. Any other
        // group changes nothing.
        int group = GameManager.instance.listProduct[idProduct].group;
        int index = 0;
        switch (group)
        {
            case 1: 
            {
                index = dataInventory.hashMapChest[idProduct];
                dataShop.listInfoChest[index].saleOff = saleOff;
                break;
            }
            case 3: 
            {
                index = dataInventory.hashMapChest[idProduct];
                dataShop.listInfoDataItem[index].saleOff = saleOff;
                break;
            }
            case 4: 
            {
                index = dataInventory.hashMapChest[idProduct];
                dataShop.listInfoDataBomb[index].saleOff = saleOff;
                break;
            }
            case 5: 
            {
                index = dataInventory.hashMapChest[idProduct];
                dataShop.listInfoDataBombFx[index].saleOff = saleOff;
                break;
            }
            case 6: 
            {
                index = ShopConfig.hashMapCoin[idProduct];
                SceneUIController.instance.shopIAPController.listInfoDataCoin[index].sale = saleOff;
                SceneUIController.instance.shopIAPController.listInfoDataCoin[index].isHot = true;
                break;
            }
        }

    }
}
