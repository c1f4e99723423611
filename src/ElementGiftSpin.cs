/*
 * Fills one mini-game prize slot. It picks an icon from the supplied DataSpin by reward type and
 * size tier and shows the amount. When the item has no reward, it shows a chest with the amount 1.
 */
using UnityEngine;
using UnityEngine.UI;
using DragonSoul;

public class ElementGiftSpin : MonoBehaviour {
    public Image iconGift;
    public Text quantityGift;
    public InfoItemMiniGame data;

    public void ShowData(InfoItemMiniGame data, DataSpin uiData) {
        this.data = data;
        if (data.reward != null) {
            // A reward type not listed here leaves the previous sprite in place but still sets the
            // quantity text.
            switch (data.reward.type) {
                case TypeReward.COIN:
                    // Tiers use inclusive upper bounds checked in order, so a quantity exactly
                    // equal to rangeCoin2 gets iconCoin2, and anything above rangeCoin3 gets
                    // iconCoin4.
                    if (data.reward.quantity <= Config.rangeCoin1) {
                        iconGift.sprite = uiData.iconCoin1;
                    } else if (data.reward.quantity <= Config.rangeCoin2) {
                        iconGift.sprite = uiData.iconCoin2;
                    } else if (data.reward.quantity <= Config.rangeCoin3) {
                        iconGift.sprite = uiData.iconCoin3;
                    } else {
                        iconGift.sprite = uiData.iconCoin4;
                    }
                    break;
                case TypeReward.DIAMOND:
                    if (data.reward.quantity <= Config.rangeDiamon1) {
                        iconGift.sprite = uiData.iconDiamond1;
                    } else if (data.reward.quantity <= Config.rangeDiamon2) {
                        iconGift.sprite = uiData.iconDiamond2;
                    } else {
                        iconGift.sprite = uiData.iconDiamond3;
                    }
                    break;
                case TypeReward.ITEM:
                    iconGift.sprite = uiData.iconItem;
                    break;
            }
            quantityGift.text = data.reward.quantity.ToString();
        } else {
            iconGift.sprite = uiData.iconChest;
            quantityGift.text = "1";
        }
        // Resizes the image to the chosen sprite's own pixel size.
        iconGift.SetNativeSize();
    }
}
