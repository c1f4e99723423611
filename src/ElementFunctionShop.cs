/*
 * Drives one tab in the shop's function bar, switching it between a larger active look and a
 * smaller normal look. The controller spawns it, sets its index, and then calls SetLayoutElement
 * to apply the icon and name. SetChangeElement swaps the paired active and normal objects and
 * resizes the tab.
 */
using UnityEngine;
using UnityEngine.UI;

public class ElementFunctionShop : MonoBehaviour {
    public int index;
    /// <summary>
    /// Active size is 150 by 72 and normal size is 105 by 57. Writing these to the LayoutElement
    /// minimums lets the parent layout resize the tab when it is selected.
    /// </summary>
    private float sizeWidthActive = 150;
    private float sizeHeighActive = 72;
    private float sizeWidthNormal = 105;
    private float sizeHeighNormal = 57;
    public LayoutElement layoutControler;
    public GameObject objBgActive, objBgNormal, objIconActive, objIconNormal, objNotify;
    public Image iconActive, iconNormal;
    public Button btNormal;
    public Text txtName;
    public TabFunctionShopControler functionController;
    private void Start()
    {
        // Reads the Image components from the icon objects, replacing whatever was assigned to
        // these fields.
        iconActive = objIconActive.GetComponent<Image>();
        iconNormal = objIconNormal.GetComponent<Image>();
        btNormal.onClick.AddListener(()=> 
        {
        });
    }
    public void SetChangeElement(bool isActive)
    {
        if (isActive)
        {
            layoutControler.minWidth = sizeWidthActive;
            layoutControler.minHeight = sizeHeighActive;
            objBgActive.SetActive(true);
            objIconActive.SetActive(true);
            objBgNormal.SetActive(false);
            objIconNormal.SetActive(false);
            // The name label shows only in the active state.
            txtName.gameObject.SetActive(true);
        }
        else
        {
            layoutControler.minWidth = sizeWidthNormal;
            layoutControler.minHeight = sizeHeighNormal;
            objBgActive.SetActive(false);
            objIconActive.SetActive(false);
            objBgNormal.SetActive(true);
            objIconNormal.SetActive(true);
            txtName.gameObject.SetActive(false);
        }
    }
    public void SetLayoutElement(InfoElementFunc info)
    {
        iconActive.sprite = info.icon;
        iconNormal.sprite = info.icon;
        // A null or empty name leaves the label's previous text in place.
        if (!string.IsNullOrEmpty(info.name))
        {
            txtName.text = info.name;
        }
        // index holds the function ID set by the controller, so the tab whose ID is 0 starts
        // active. The controller's later OpenFunc(0) selects by list position instead.
        if(index == 0)
        {
            SetChangeElement(true);
        }
        else
        {
            SetChangeElement(false);
        }
    }
    public void SetNotify(bool isNoti)
    {
        objNotify.SetActive(isNoti);
    }
}
