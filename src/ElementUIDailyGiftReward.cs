/*
 * Fills one reward cell by reward type. Coins and diamonds get fixed icons, names and quantities.
 * Items use the second background sprite and hand the icon, name and quantity to
 * ConvertRewardHelper. Any other type leaves the cell unchanged.
 */
using UnityEngine;
using UnityEngine.UI;

public class ElementUIDailyGiftReward : MonoBehaviour {
	public Image background;
	public Image icon;
	public Text txtName;
	public Text txtQuantity;

	public Sprite[] sprBackground;
	public Sprite sprCoin;
	public Sprite sprDiamond;

	public void SetReward(RewardServer reward){
		switch (reward.type) {
		case TypeReward.COIN:
			// Each type sets its own icon scale and vertical offset, so reused cells don't keep
			// the previous reward's layout.
			icon.transform.localScale = new Vector3 (0.7f, 0.7f, 1f);
			icon.transform.localPosition = new Vector3 (0, 80f, 0);
			background.sprite = sprBackground [0];

			icon.sprite = sprCoin;
			txtQuantity.text = "" + reward.quantity;
			txtName.text = "Coin";
			break;
		case TypeReward.DIAMOND:
			icon.transform.localScale = new Vector3 (0.9f, 0.9f, 1f);
			icon.transform.localPosition = new Vector3 (0, 100f, 0);
			background.sprite = sprBackground [0];

			icon.sprite = sprDiamond;
			txtQuantity.text = "" + reward.quantity;
			txtName.text = "Diamond";
			break;
		case TypeReward.ITEM:
			icon.transform.localScale = new Vector3 (0.65f, 0.65f, 1f);
			icon.transform.localPosition = new Vector3 (0, 50f, 0);
			background.sprite = sprBackground [1];

			ConvertRewardHelper.SetupInfoReward (icon, txtName, txtQuantity, reward.id, reward.quantity);
			break;
		}
	}
}
