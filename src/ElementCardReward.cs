/*
 * Fills one reward card from an ElementOpenChest: icon, received quantity, name, an optional type
 * label, and an owned-plus-received over required count. Its arrow and background switch to the
 * "enough" sprites once that total reaches the requirement.
 */
using UnityEngine;
using UnityEngine.UI;

public class ElementCardReward : MonoBehaviour {
	public Image iconCard;
	public Text txtQuantityCard;
	public Text txtNameCard;
	public Text txtTypeCard;
	public Text txtProgress;
	public Image imgProgess;
	public GameObject g_Progress;
	public GameObject[] fxPowerupCard;
	public GameObject fxHeroCard;
	public GameObject fxItemCard;
	public Image imgArrow;
	public Image imgBgUpgrades;
	public Sprite spriteArrowEnough;
	public Sprite spriteBgEnough;
	public Sprite spriteArrowNormal;
	public Sprite spriteBgNormal;
	public Text txtQuantityCardAll;
	/// <summary>
	/// Needs at least three entries in fxPowerupCard; turns off those three and the hero and item
	/// effects so a reused card starts with none showing.
	/// </summary>
	public void ReseFX () {
		fxPowerupCard [0].SetActive (false);
		fxPowerupCard [1].SetActive (false);
		fxPowerupCard [2].SetActive (false);
		fxHeroCard.SetActive (false);
		fxItemCard.SetActive (false);
	}
	public void SetLayoutOpenChest (ElementOpenChest data) {
		iconCard.sprite = data.icon;
		txtQuantityCard.text = data.quantityRecieve.ToString ();
		txtNameCard.text = data.name;
		if (data.isTypeCard) {
			txtTypeCard.gameObject.SetActive (true);
			txtTypeCard.text = data.nameTypeCard;
		} else {
		
			txtTypeCard.gameObject.SetActive (false);
		}
		// Example: 3 owned plus 2 received, with 5 required, shows "5/5" and picks the enough
		// sprites because 5 >= 5.
		int quantityallcard = data.quantityCurrent + data.quantityRecieve;
		txtQuantityCardAll.text = quantityallcard.ToString () + "/" + data.quantityRequireUpgrades;
		if (quantityallcard >= data.quantityRequireUpgrades) {
			imgArrow.sprite = spriteArrowEnough;
			imgBgUpgrades.sprite = spriteBgEnough;
		} else {
			imgArrow.sprite = spriteArrowNormal;
			imgBgUpgrades.sprite = spriteBgNormal;
		}
	}
	public void SetupProgress () {
		// Picks sprites from the bar's current fill, not from counts, so set fillAmount before
		// calling.
		if (imgProgess.fillAmount >= 1) {
			imgArrow.sprite = spriteArrowEnough;
			imgProgess.sprite = spriteBgEnough;
		} else {
			imgArrow.sprite = spriteArrowNormal;
			imgProgess.sprite = spriteBgNormal;
		}

	}
}
