/*
 * Builds the row of shop function tabs and keeps one of them selected. SpawnElement creates one
 * tab per ID in listRecieveIDFunction, fills in icons and names from the shop data by ID, wires
 * each tab's button, and selects position 0. Selecting a tab redraws every tab and asks the shop
 * controller to open the matching page.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TabFunctionShopControler : MonoBehaviour {
    public Transform parentContentElement;
    public GameObject prefabElement;
    /// <summary>
    /// Function IDs, used as indices into the shop data's icon and name lists; their order sets the
    /// tab order.
    /// </summary>
    public List<int> listRecieveIDFunction = new List<int>();
    public List<UnityEngine.UI.Button> listBtChoseFuncion = new List<Button>();
    public List<ElementFunctionShop> listElement = new List<ElementFunctionShop>();

    /// <summary>
    /// A single info object is reused for every tab. This works because SetLayoutElement copies the
    /// icon and name out before the next loop pass overwrites them.
    /// </summary>
    protected InfoElementFunc tempInfoElemt = new InfoElementFunc();
    protected GameObject tempObj;
    protected ElementFunctionShop tempElement;
    protected int tempInt;
    private DataShop dataShop;
    private ShopUIController shopController;
    public virtual void SpawnElement()
    {
        // shopController must be cached here, before OpenFunc runs at the end of this method.
        shopController = SceneUIController.instance.shopController;
        for (int i = 0; i < listRecieveIDFunction.Count; i++) 
        {
            tempObj = Instantiate(prefabElement);
            tempObj.transform.SetParent(parentContentElement, false);
            tempElement = tempObj.GetComponent<ElementFunctionShop>();
            tempElement.index = listRecieveIDFunction[i];
            tempElement.functionController = this;
            // Elements are appended and never cleared, so a second call adds a second set of tabs.
            listElement.Add(tempElement);
            listBtChoseFuncion.Add(tempElement.btNormal);
        }
        SetLayout();
        AddEventTabFunc();
        OpenFunc(0);
    }
    public virtual void SetLayout()
    {
        if(dataShop == null)
        {
            dataShop = SceneUIController.instance.shopController.dataShop;
        }
        for (int i = 0; i < listRecieveIDFunction.Count; i++)
        {
            tempInfoElemt.icon = dataShop.listIconTabFunc[listRecieveIDFunction[i]];
            tempInfoElemt.name = dataShop.listNameTab[listRecieveIDFunction[i]];
            listElement[i].SetLayoutElement(tempInfoElemt);
        }
    }

    public virtual void AddEventTabFunc()
    {
        for(int i = 0; i < listBtChoseFuncion.Count; i++)
        {
            // A copy made on each pass, so each listener captures its own position instead of the
            // loop variable's final value.
            int tempIndex = i;
            listBtChoseFuncion[i].onClick.AddListener(() => { OpenFunc(tempIndex); });
        }
    }
    /// <summary>
    /// index is a list position, not a function ID. For example, with IDs {3,5}, OpenFunc(1)
    /// activates the tab for ID 5 and passes 1 to OpenTabFunctionShop.
    /// </summary>
    public virtual void OpenFunc(int index)
    {
        for (int i = 0; i < listElement.Count; i++)
        {
            if (i == index)
            {
                listElement[i].SetChangeElement(true);
                shopController.OpenTabFunctionShop(index);
            }
            else
            {
                listElement[i].SetChangeElement(false);
            }
        }
    }
}
