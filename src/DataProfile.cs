/*
 * Holds the data the profile screens read: the flag and avatar level tables taken from the shop
 * data, the inventory reference, and the diamond price of a rename.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class DataProfile : MonoBehaviour
{
    public Sprite[] listRankAvatar;

    public Dictionary<int, int> infoFlag;
    public Dictionary<int, int> infoAvatar;

    public int levelCurrent = 10;
    public int requireDiamondChangeName = 5;
    [HideInInspector]
    public DataInventory dataInventory;

    public void LoadingDataFisrt()
    {
        infoAvatar = SceneUIController.instance.shopController.dataShop.infoAvatar;
        infoFlag = SceneUIController.instance.shopController.dataShop.infoFlag;
    }

    public void LoadingData()
    {
        dataInventory = SceneUIController.instance.dataInventory;
    }
    public int GetChangeNamePrice()
    {
        int countChangeName = GameManager.instance.data.profile.renameCount;
        if (countChangeName > 0)
            return requireDiamondChangeName * (int)Mathf.Pow(2, countChangeName - 1);
        return 0;
    }
}
