/*
 * Fills one reward cell with an icon and a quantity. Coins and diamonds use set sprites with their
 * own offset and scale, experience uses its own sprite, and items are handed to
 * ConvertRewardHelper.SetupInfoReward.
 */
using UnityEngine;
using UnityEngine.UI;

public class ElementUIEventReward : MonoBehaviour {
    public Image iconCard;
    public Text txtQuantity;

    public Sprite sprExp;
    public Sprite sprCoin;
    public Sprite sprDiamond;

    public void Init(RewardServer reward) {
        RectTransform rectReward = iconCard.GetComponent<RectTransform>();
        switch (reward.type) {
            case TypeReward.COIN:
                iconCard.sprite = sprCoin;
                rectReward.anchoredPosition = new Vector3(0, 20f, 0);
                rectReward.localScale = new Vector3(0.45f, 0.45f, 1);
                break;
            case TypeReward.DIAMOND:
                iconCard.sprite = sprDiamond;
                rectReward.anchoredPosition = new Vector3(0, 30f, 0);
                rectReward.localScale = new Vector3(0.55f, 0.55f, 1);
                break;
            case TypeReward.EXP:
                iconCard.sprite = sprExp;
                break;
            // Items return early, so the native sizing and plain quantity text below are skipped;
            // the helper fills the icon and quantity itself.
            case TypeReward.ITEM:
                rectReward.anchoredPosition = new Vector3(0, 0, 0);
                rectReward.localScale = new Vector3(0.32f, 0.32f, 1);
                ConvertRewardHelper.SetupInfoReward(iconCard, null, txtQuantity, reward.id, reward.quantity);
                return;
            default:
                break;
        }
        // Non-item icons are reset to the sprite's pixel size after the sprite and scale are set.
        iconCard.SetNativeSize();

        txtQuantity.text = reward.quantity.ToString();
    }

}
