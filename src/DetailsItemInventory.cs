/*
 * Fills an item details panel with the item's name, icon and formatted description, and hides both
 * panels again when the close button is pressed. While this component is enabled, the shared scene
 * mask stays on. SetLayout casts its argument to InfoDataItemInventory before choosing a format,
 * so any other ItemInventory subtype throws an InvalidCastException there.
 */
using UnityEngine;
using UnityEngine.UI;

public class DetailsItemInventory : MonoBehaviour
{
    public GameObject panelDetailsAll;
    public GameObject panelDetails;
    public Button btClose;
    public Text txtName;
    public Image icon;
    public Text txtInfo;

    protected ItemInventory info;
    protected DataInventory dataInventory;

    protected virtual void Start()
    {
        // The listener is added once, in Start, so it is in place for every later SetLayout call.
        btClose.onClick.AddListener(() =>
        {
            ClosePanel();
        });
    }

    void OnEnable()
    {
        SceneUIController.instance.mask.SetActive(true);
    }

    void OnDisable()
    {
        SceneUIController.instance.mask.SetActive(false);
    }

    public virtual void ClosePanel()
    {
        panelDetails.SetActive(false);
        panelDetailsAll.SetActive(false);
        SoundManager.instance.PlayFxSound("Button", false);
    }

    public virtual void SetLayout(ItemInventory info)
    {
        if (dataInventory == null)
        {
            dataInventory = SceneUIController.instance.dataInventory;
        }

        this.info = info;
        txtName.text = info.name;
        icon.sprite = GameManager.instance.data.listIconItem[ConvertId.Item(info.id)];
        InfoDataItemInventory temp = (InfoDataItemInventory) info;

        // Items at index 0, 6 or 7 get only the quantity as a format argument. All other items
        // also get the attribute, so their description can use a second placeholder.
        if (IsOneAttribute(info.index))
        {
            txtInfo.text = string.Format(info.description, info.quantity);
        }
        else
        {
            txtInfo.text = string.Format(info.description, info.quantity, temp.attribute);
        }
    }

    bool IsOneAttribute(int inputId)
    {
        if (info.index == 0 ||
            info.index == 6 ||
            info.index == 7)
        {
            return true;
        }
        return false;
    }
}
