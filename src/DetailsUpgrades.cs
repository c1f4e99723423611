/*
 * Fills the upgrade view for one power-up card. Each run of three consecutive card indices forms
 * one attribute group (index / 3). The view shows the current value at that index and, as the
 * bonus, the absolute gap to the next entry. Close reactivates the lobby and the model passed to
 * SetLayout, then hides this object, so SetLayout must run before Close.
 */
using UnityEngine;
using UnityEngine.UI;

public class DetailsUpgrades : MonoBehaviour
{
    public Image iconPowerup;
    public Text namePower;
    public Text nameAttribute;
    public Image iconAttribute;
    public Text txtBonus;
    public Text txtCurent;

    public Color colorGray;
    public Color colorBlue;
    public Color colorPurple;

    public Button btClose;
    public GameObject[] listObjFX;
    private GameObject gameObj;
    private GameObject gameobjModel;
    private DataInventory dataInventory;

    // Use this for initialization
    void Start ()
    {
	    gameObj = gameObject;
	    btClose.onClick.AddListener(() =>
	    {
	        Close();
	    });
    }

    public void SetLayout(DataElementPowerUpInventory data, GameObject model)
    {
        gameobjModel = model;
        // Example: index 7 gives group 2, which selects the attribute name and icon.
        int idAttribute = data.index/3;

        if (dataInventory == null)
        {
            dataInventory = SceneUIController.instance.dataInventory;
        }

        //IconPowerup
        iconPowerup.sprite = GameManager.instance.data.listIconPowerUpcard[ConvertId.Powerup(data.id + 1)];

        namePower.text = data.name;
        nameAttribute.text = dataInventory.listNameAttritute[idAttribute];
        iconAttribute.sprite = dataInventory.iconAttribute[idAttribute];
        txtCurent.text = dataInventory.listDataPowerupCard[data.index].attribute.ToString();
        // This reads the entry at index + 1, so the list must extend one past every card index
        // shown. For example, attributes 10 and 12 display "+2".
        float dif = dataInventory.listDataPowerupCard[data.index + 1].attribute - dataInventory.listDataPowerupCard[data.index].attribute;
        dif = Mathf.Abs(dif);
        txtBonus.text = "+" + dif.ToString();

        // Groups 0, 3, 4 and 5 show the bonus as a percentage.
        if (!isNumber(data.index))
        {
            txtBonus.text += "%";
        }
        //list fx inactive
        for (int i = 0; i < listObjFX.Length; i++)
        {
            listObjFX[i].SetActive(false);
        }

        // typeCard indexes listObjFX directly, so it must be below that array's length. Only that
        // one effect stays active.
        listObjFX[data.typeCard].SetActive(true);

        // Only typeCard 1 and 2 change the name color. Any other value keeps whatever color the
        // text already has.
        if (data.typeCard == 1)
        {
            namePower.color = colorBlue;
        }
        else if (data.typeCard == 2)
        {
            namePower.color = colorPurple;
        }
    }

    void Close()
    {
        SceneUIController.instance.objLobby.SetActive(true);
        gameobjModel.SetActive(true);
        gameObj.SetActive(false);
    }

    /// <summary>
    /// Returns false for the percentage groups 0, 3, 4 and 5, and true for every other group.
    /// </summary>
    bool isNumber(int index)
    {
        int idAttribute = index / 3;

        if (idAttribute == 0 ||
            idAttribute == 3 ||
            idAttribute == 4 ||
            idAttribute == 5)
        {
            return false;
        }
        return true;
    }
}
