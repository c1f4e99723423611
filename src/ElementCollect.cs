/*
 * One HUD slot made of an icon, a quantity label and a max marker that CollectController toggles
 * directly.
 */
using UnityEngine;
using UnityEngine.UI;

public class ElementCollect : MonoBehaviour
{
    public Image iconItem;
    public Text txtQuantityItem;
    public GameObject objMax;

    public void SetLayout(Sprite inputImage, int inputQuantity)
    {
        iconItem.sprite = inputImage;
        // SetLayout adds the "x" prefix itself, whereas SetQuantity writes its text exactly as
        // given.
        txtQuantityItem.text = "x" + inputQuantity.ToString();
    }

    public void SetQuantity(string inputQuantity)
    {
        txtQuantityItem.text = inputQuantity;
    }
}
