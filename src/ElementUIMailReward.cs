/*
 * Draws one reward inside a mail's detail view, choosing a sprite, offset and scale by reward type
 * and labelling it with the quantity.
 */
using UnityEngine;
using UnityEngine.UI;
using DragonSoul;
using ALLATRO.App.Common;
using I2.Loc;

public class ElementUIMailReward : MonoBehaviour {
    public Image iconCard;
    public Text txtQuantity;

    public Sprite sprExp;
    public Sprite sprCoin;
    public Sprite sprDiamond;
    void Start() {

    }

    public void Init(RewardServer reward) {
        RectTransform rectTransform = iconCard.GetComponent<RectTransform>();
        // A type not listed here skips all of these cases and keeps the prefab's sprite and
        // transform, yet still gets native size and quantity text.
        switch (reward.type) {
            case TypeReward.COIN:
                iconCard.sprite = sprCoin;
                rectTransform.anchoredPosition = new Vector3(0, 20, 0);
                rectTransform.localScale = new Vector3(1, 1, 1);
                break;
            case TypeReward.DIAMOND:
                iconCard.sprite = sprDiamond;
                rectTransform.anchoredPosition = new Vector3(0, 50, 0);
                rectTransform.localScale = new Vector3(1.3f, 1.3f, 1);
                break;
            case TypeReward.EXP:
                iconCard.sprite = sprExp;
                rectTransform.anchoredPosition = new Vector3(0, 30, 0);
                rectTransform.localScale = new Vector3(0.7f, 0.7f, 1);
                break;
            // Items are drawn by ConvertRewardHelper, which also receives the quantity label, so
            // this case returns before the native-size and quantity steps below.
            case TypeReward.ITEM:
                rectTransform.anchoredPosition = new Vector3(0, 0, 0);
                rectTransform.localScale = new Vector3(1, 1, 1);
                ConvertRewardHelper.SetupInfoReward(iconCard, null, txtQuantity, reward.id, reward.quantity);
                return;
        }

        iconCard.SetNativeSize();
        txtQuantity.text = reward.quantity.ToString();
    }
}
