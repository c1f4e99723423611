/*
 * Turns reward records into card UI and into lists of RewardServer. For an ITEM reward, the id
 * indexes GameManager.instance.listProduct, and the product's numeric group picks the shop subtype
 * to cast to and the icon lookup, which usually goes through a ConvertId index. COIN and DIAMOND
 * use fixed sprites. There are three SetupInfoReward overloads: the ElementCardReward one fills
 * the name, quantity, type label and FX; the ElementCardResult one fills only the icon, quantity,
 * progress and FX; the Image/Text one fills plain widgets. The list helpers build RewardServer
 * lists from server rewards or a combo, and GroupRewardServer merges duplicates before display.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class ConvertRewardHelper
{
	public static void SetupInfoReward (ElementCardReward cardReward, RewardServer reward)
	{
		// A reward type other than ITEM, COIN or DIAMOND leaves the card exactly as it was.
		switch (reward.type) {
		case TypeReward.ITEM:
			// The product's group value decides which subtype it is cast to in each case below, so
			// each group number must match the class stored in listProduct or the cast throws.
			BaseShop base_peth = GameManager.instance.listProduct [reward.id];
			// FX are reset before one FX object is switched on, so FX left on from an earlier
			// reward shown on the same card do not stay visible. This happens only on the ITEM
			// path.
			cardReward.ReseFX ();
			// A group number not listed here leaves the card's fields unchanged apart from the FX
			// reset.
			switch (base_peth.group) {
			case 9:
				{
					ShopHeroCard st_peth = (ShopHeroCard)base_peth;
					// The hero id is cast to TypeHeroServer for the icon lookup, while the skin
					// case passes the raw product _id instead.
					cardReward.iconCard.sprite = GameManager.instance.data.GetIconHero ((TypeHeroServer)st_peth.heroId);
					cardReward.txtNameCard.text = Localization.Get (st_peth.name);
					cardReward.txtQuantityCard.text = "x" + reward.quantity;
					// Only hero cards show the progress block; every other branch hides
					// g_Progress.
					cardReward.g_Progress.SetActive (true);
					// The progress text and bar are filled from the player's profile before
					// SetupProgress is called on the card.
					SetProgressHero (st_peth.heroId, cardReward.txtProgress, cardReward.imgProgess);
					cardReward.SetupProgress ();
					cardReward.txtTypeCard.text = "Hero Card";
					cardReward.fxHeroCard.SetActive (true);
				}
				break;
			case 10:
				{
					ShopPowerUpCard st_peth = (ShopPowerUpCard)base_peth;
					cardReward.iconCard.sprite = GameManager.instance.data.listIconPowerUpcard [ConvertId.Powerup (base_peth._id)];
					cardReward.txtNameCard.text = Localization.Get (st_peth.name);
					cardReward.txtQuantityCard.text = "x" + reward.quantity;
					cardReward.g_Progress.SetActive (false);
					// Type 1 gives Common with FX slot 0, type 2 gives Rare with slot 1, and any
					// other value gives Mythical with slot 2.
					if (st_peth.type == 1) {
						cardReward.fxPowerupCard [0].SetActive (true);
						cardReward.txtTypeCard.text = "Common";
					} else if (st_peth.type == 2) {
						cardReward.fxPowerupCard [1].SetActive (true);
						cardReward.txtTypeCard.text = "Rare";
					} else {
						cardReward.fxPowerupCard [2].SetActive (true);
						cardReward.txtTypeCard.text = "Mythical";
					}
				}
				break;
			case 3:
				{
					ShopItem st_peth = (ShopItem)base_peth;
					cardReward.iconCard.sprite = GameManager.instance.data.listIconItem [ConvertId.Item (base_peth._id)];
					cardReward.txtNameCard.text = Localization.Get (st_peth.name);
					cardReward.txtQuantityCard.text = "x" + reward.quantity;
					cardReward.g_Progress.SetActive (false);
					cardReward.txtTypeCard.text = "Item Card";
					cardReward.fxItemCard.SetActive (true);
				}
				break;
			
			case 2:
				{
					ShopSkinHero st_peth = (ShopSkinHero)base_peth;
					// GetIconHero gets the product's own _id here, not a hero id or a ConvertId
					// index.
					cardReward.iconCard.sprite = GameManager.instance.data.GetIconHero (base_peth._id);
					cardReward.txtNameCard.text = Localization.Get (st_peth.name);
					cardReward.txtQuantityCard.text = "x" + reward.quantity;
					cardReward.g_Progress.SetActive (false);
					cardReward.txtTypeCard.text = "Skin Hero";
					cardReward.fxItemCard.SetActive (true);
				}
				break;
			case 4:
				{
					ShopBombStyle st_peth = (ShopBombStyle)base_peth;
					cardReward.iconCard.sprite = GameManager.instance.data.GetIconBombStyle (ConvertId.BombStyle (base_peth._id));
					cardReward.txtNameCard.text = Localization.Get (st_peth.name);
					cardReward.txtQuantityCard.text = "x" + reward.quantity;
					cardReward.g_Progress.SetActive (false);
					// Bomb styles and bomb effects share the "Bomb Card" label and differ only in
					// which icon lookup they use.
					cardReward.txtTypeCard.text = "Bomb Card";
					cardReward.fxItemCard.SetActive (true);
				}
				break;
			case 5:
				{
					ShopBombEffect st_peth = (ShopBombEffect)base_peth;
					cardReward.iconCard.sprite = GameManager.instance.data.GetIconBombFX (ConvertId.BombFX (base_peth._id));
					cardReward.txtNameCard.text = Localization.Get (st_peth.name);
					cardReward.txtQuantityCard.text = "x" + reward.quantity;
					cardReward.g_Progress.SetActive (false);
					cardReward.txtTypeCard.text = "Bomb Card";
					cardReward.fxItemCard.SetActive (true);
				}
				break;
			case 1:
				{
					ShopChest st_peth = (ShopChest)base_peth;
					// Chest icons are looked up by the index that ConvertId gives, not by the raw
					// product id.
					cardReward.iconCard.sprite = GameManager.instance.data.GetIconChest (ConvertId.IndexChest (base_peth._id));
					cardReward.txtNameCard.text = Localization.Get (st_peth.name);
					cardReward.txtQuantityCard.text = "x" + reward.quantity;
					cardReward.g_Progress.SetActive (false);
					cardReward.txtTypeCard.text = "Chest";
					cardReward.fxItemCard.SetActive (true);
				}
				break;
			case 14:
				{
					ShopChestEvent st_peth = (ShopChestEvent)base_peth;
					cardReward.iconCard.sprite = GameManager.instance.data.GetIconChestEvent (ConvertId.IndexChestEvent (base_peth._id));
					cardReward.txtNameCard.text = Localization.Get (st_peth.name);
					cardReward.txtQuantityCard.text = "x" + reward.quantity;
					cardReward.g_Progress.SetActive (false);
					cardReward.txtTypeCard.text = "Chest Event";
					cardReward.fxItemCard.SetActive (true);
				}
				break;
			}
			break;
		case TypeReward.COIN:
			// Gold reuses FX slot 1, the one used for Rare, and diamonds below reuse slot 2, the
			// one used for Mythical.
			cardReward.iconCard.sprite = GameManager.instance.data.GetGold (0);
			cardReward.txtNameCard.text = "Gold";
			cardReward.txtQuantityCard.text = "x" + reward.quantity;
			cardReward.g_Progress.SetActive (false);
			cardReward.txtTypeCard.text = "Normal";
			cardReward.fxPowerupCard [1].SetActive (true);
			break;
		case TypeReward.DIAMOND:
			cardReward.iconCard.sprite = GameManager.instance.data.GetDiamond (0);
			cardReward.txtNameCard.text = "Diamond";
			cardReward.txtQuantityCard.text = "x" + reward.quantity;
			cardReward.g_Progress.SetActive (false);
			cardReward.txtTypeCard.text = "Special";
			cardReward.fxPowerupCard [2].SetActive (true);
			break;
		
		}
	}

	/// <summary>
	/// Same dispatch as the ElementCardReward overload, but the result card has no name or type
	/// label, so only the icon, quantity, progress and FX are set.
	/// </summary>
	public static void SetupInfoReward (ElementCardResult cardReward, RewardServer reward)
	{
		switch (reward.type) {
		case TypeReward.ITEM:
			BaseShop base_peth = GameManager.instance.listProduct [reward.id];
			cardReward.ReseFX ();
			switch (base_peth.group) {
			case 9:
				{
					ShopHeroCard st_peth = (ShopHeroCard)base_peth;
					cardReward.icon.sprite = GameManager.instance.data.GetIconHero ((TypeHeroServer)st_peth.heroId);
					cardReward.txtQuantity.text = "x" + reward.quantity;
					cardReward.g_Progress.SetActive (true);
					SetProgressHero (st_peth.heroId, cardReward.txtProgress, cardReward.img_Progress);
					cardReward.SetupProgress ();
					cardReward.fxHeroCard.SetActive (true);
				}
				break;
			case 10:
				{
					ShopPowerUpCard st_peth = (ShopPowerUpCard)base_peth;
					cardReward.icon.sprite = GameManager.instance.data.listIconPowerUpcard [ConvertId.Powerup (base_peth._id)];
					cardReward.txtQuantity.text = "x" + reward.quantity;
					cardReward.g_Progress.SetActive (false);
					// The FX slot is taken as type - 1, so type 1 maps to 0, 2 to 1 and 3 to 2,
					// which agrees with the explicit branches of the other overload for those
					// values.
					cardReward.fxPowerupCard [st_peth.type - 1].SetActive (true);
				}
				break;
			case 3:
				{
					ShopItem st_peth = (ShopItem)base_peth;
					cardReward.icon.sprite = GameManager.instance.data.listIconItem [ConvertId.Item (base_peth._id)];
					cardReward.txtQuantity.text = "x" + reward.quantity;
					cardReward.g_Progress.SetActive (false);
					cardReward.fxItemCard.SetActive (true);
				}
				break;

			case 2:
				{
					ShopSkinHero st_peth = (ShopSkinHero)base_peth;
					cardReward.icon.sprite = GameManager.instance.data.GetIconHero (base_peth._id);
					cardReward.txtQuantity.text = "x" + reward.quantity;
					cardReward.g_Progress.SetActive (false);
					cardReward.fxItemCard.SetActive (true);
				}
				break;
			case 4:
				{
					ShopBombStyle st_peth = (ShopBombStyle)base_peth;
					cardReward.icon.sprite = GameManager.instance.data.GetIconBombStyle (ConvertId.BombStyle (base_peth._id));
					cardReward.txtQuantity.text = "x" + reward.quantity;
					cardReward.g_Progress.SetActive (false);
					cardReward.fxItemCard.SetActive (true);
				}
				break;
			case 5:
				{
					ShopBombEffect st_peth = (ShopBombEffect)base_peth;
					cardReward.icon.sprite = GameManager.instance.data.GetIconBombFX (ConvertId.BombFX (base_peth._id));
					cardReward.txtQuantity.text = "x" + reward.quantity;
					cardReward.g_Progress.SetActive (false);
					cardReward.fxItemCard.SetActive (true);
				}
				break;
			case 1:
				{
					ShopChest st_peth = (ShopChest)base_peth;
					cardReward.icon.sprite = GameManager.instance.data.GetIconChest (ConvertId.IndexChest (base_peth._id));
					cardReward.txtQuantity.text = "x" + reward.quantity;
					cardReward.g_Progress.SetActive (false);
					cardReward.fxItemCard.SetActive (true);
				}
				break;
			case 14:
				{
					ShopChestEvent st_peth = (ShopChestEvent)base_peth;
					cardReward.icon.sprite = GameManager.instance.data.GetIconChestEvent (ConvertId.IndexChestEvent (base_peth._id));
					cardReward.txtQuantity.text = "x" + reward.quantity;
					cardReward.g_Progress.SetActive (false);
					cardReward.fxItemCard.SetActive (true);
				}
				break;
			}
			break;
		case TypeReward.COIN:
			cardReward.icon.sprite = GameManager.instance.data.GetGold (0);
			cardReward.txtQuantity.text = "x" + reward.quantity;
			cardReward.g_Progress.SetActive (false);
			cardReward.fxPowerupCard [1].SetActive (true);
			break;
		case TypeReward.DIAMOND:
			cardReward.icon.sprite = GameManager.instance.data.GetDiamond (0);
			cardReward.txtQuantity.text = "x" + reward.quantity;
			cardReward.g_Progress.SetActive (false);
			cardReward.fxPowerupCard [2].SetActive (true);
			break;

		}
	}

	/// <summary>
	/// Takes a product id directly and ignores the reward type, so it is only meant for ITEM
	/// products. Only txtName may be null; the icon and quantity fields are written
	/// unconditionally. No FX or progress is touched.
	/// </summary>
	public static void SetupInfoReward(Image iconCard, Text txtName, Text txtQuantity, int idReward, int quantityReward) {
		BaseShop base_peth = GameManager.instance.listProduct [idReward];
		switch (base_peth.group)
		{
			case 9:
			{
				ShopHeroCard st_peth = (ShopHeroCard)base_peth;
				iconCard.sprite = GameManager.instance.data.GetIconHero ((TypeHeroServer)st_peth.heroId);
				// A null txtName lets callers show just the icon and count; RoadMapAdsController
				// passes null here.
				if(txtName != null) {
					txtName.text = Localization.Get (st_peth.name);
				}
				txtQuantity.text = "x" + quantityReward;
			}
			break;
			case 10:
			{
				ShopPowerUpCard st_peth = (ShopPowerUpCard)base_peth;
				iconCard.sprite = GameManager.instance.data.listIconPowerUpcard [ConvertId.Powerup (base_peth._id)];
				if(txtName != null) {
					txtName.text = Localization.Get (st_peth.name);
				}
				txtQuantity.text = "x" + quantityReward;
			}
			break;
			case 3:
			{
				ShopItem st_peth = (ShopItem)base_peth;
				iconCard.sprite = GameManager.instance.data.listIconItem [ConvertId.Item (base_peth._id)];
				if(txtName != null) {
					txtName.text = Localization.Get (st_peth.name);
				}
				txtQuantity.text = "x" + quantityReward;
			}
			break;

			case 2:
			{
				ShopSkinHero st_peth = (ShopSkinHero)base_peth;
				iconCard.sprite = GameManager.instance.data.GetIconHero (base_peth._id);
				if(txtName != null) {
					txtName.text = Localization.Get (st_peth.name);
				}
				txtQuantity.text = "x" + quantityReward;
			}
			break;
			case 4:
			{
				ShopBombStyle st_peth = (ShopBombStyle)base_peth;
				iconCard.sprite = GameManager.instance.data.GetIconBombStyle (ConvertId.BombStyle (base_peth._id));
				if(txtName != null) {
					txtName.text = Localization.Get (st_peth.name);
				}
				txtQuantity.text = "x" + quantityReward;
			}
			break;
			case 5:
			{
				ShopBombEffect st_peth = (ShopBombEffect)base_peth;
				iconCard.sprite = GameManager.instance.data.GetIconBombFX (ConvertId.BombFX (base_peth._id));
				if(txtName != null) {
					txtName.text = Localization.Get (st_peth.name);
				}
				txtQuantity.text = "x" + quantityReward;
			}
			break;
			case 1:
			{
				ShopChest st_peth = (ShopChest)base_peth;
				// Converts the product id with ConvertId before the icon lookups for chests and
				// chest events, as the other overloads do.
				iconCard.sprite = GameManager.instance.data.GetIconChest (ConvertId.IndexChest (base_peth._id));
				if(txtName != null) {
					txtName.text = Localization.Get (st_peth.name);
				}
				txtQuantity.text = "x" + quantityReward;
			}
			break;
			case 14:
			{
				ShopChestEvent st_peth = (ShopChestEvent)base_peth;
				iconCard.sprite = GameManager.instance.data.GetIconChestEvent (ConvertId.IndexChestEvent (base_peth._id));
				if(txtName != null) {
					txtName.text = Localization.Get (st_peth.name);
				}
				txtQuantity.text = "x" + quantityReward;
			}
			break;
		}
		// SetNativeSize runs after the switch even when no group matched, so the image is sized to
		// whatever sprite it already had.
		iconCard.SetNativeSize ();
	}

	/// <summary>
	/// Writes a hero card's progress as text and a fill amount between the card counts in the
	/// profile and the hero's next-card threshold.
	/// </summary>
	static void SetProgressHero(int idHero, Text txtProgress, Image progressBar) {
		string progess = string.Empty;
		int star = 0;
		float percent = 1;
		// A hero not yet owned shows its card count over 1 with a full bar, e.g. "1/1" at fill 1.
		if(!GameManager.instance.data.profile.CheckContainHero(idHero)) {
			progess = GameManager.instance.data.profile.GetNumberHeroCard (idHero) + "/1";
			percent = 1;
		} else {
			star = GameManager.instance.data.profile.GetStarHero (idHero);
			// At 5 stars there is no next threshold, so only the count is shown and the bar is
			// full.
			if (star == 5) {
				progess = GameManager.instance.data.profile.GetNumberHeroCard (idHero).ToString ();
				percent = 1;
			} else {
				// Both values are floats so the division is not integer division: 6 cards with a
				// next threshold of 10 gives "6/10" and a fill of 0.6.
				float numberHeroCard = GameManager.instance.data.profile.GetNumberHeroCard (idHero);
				float next = GameManager.instance.data.GetHeroNextCard (idHero, star);
				progess = numberHeroCard + "/" + next;
				percent = (float)numberHeroCard / next;
			}
		}
		txtProgress.text = progess;
		progressBar.fillAmount = percent;
	}

	/// <summary>
	/// Wraps each server reward in a RewardServer through its constructor, keeping the input order.
	/// </summary>
	public static List<RewardServer> ConvertToRewardServers(List<ALLATRO.App.Common.Reward> rewards) {
		List<RewardServer> listRewards = new List<RewardServer> ();
		foreach (ALLATRO.App.Common.Reward item in rewards) {
			listRewards.Add (new RewardServer (item));
		}
		return listRewards;
	}

	/// <summary>
	/// Builds one ITEM reward per product in the combo and raises each quantity by quantityBonus
	/// percent.
	/// </summary>
	public static List<RewardServer> ConvertToRewardServers(ShopCombo combo, float quantityBonus) {
		List<RewardServer> listRewards = new List<RewardServer> ();
		foreach (var item in combo.products) {
			BaseShop shop = GameManager.instance.listProduct [item.id];
			// The bonus is added and then truncated by the int cast. For example, quantity 10 with
			// a bonus of 25 gives 10 + 2.5 = 12.5, which becomes 12. The id is taken from the
			// looked-up product's _id, not copied from the combo entry.
			listRewards.Add (new RewardServer () { type = TypeReward.ITEM, id = shop._id , quantity = (int)(item.quantity + item.quantity * quantityBonus / 100f)});
		}
		return listRewards;
	}

	/// <summary>
	/// Merges rewards with the same type and id into one entry, summing their quantities and
	/// keeping first-seen order. A null input gives an empty list.
	/// </summary>
	public static List<RewardServer> GroupRewardServer(List<RewardServer> rewards) {
		if (rewards == null) {
			return new List<RewardServer> ();
		}

		List<RewardServer> cache = new List<RewardServer> ();

		foreach (var item in rewards) {
			// A linear search of the entries kept so far, so the cost grows with the square of the
			// list length. This is fine for reward-sized lists.
			RewardServer reward = cache.FirstOrDefault (a => {
				return a.type == item.type && a.id == item.id;
			});

			if (reward != null) {
				// Later duplicates add into the object kept from the first occurrence. For
				// example, [coin 100, item 7 x1, coin 50] becomes [coin 150, item 7 x1].
				reward.quantity += item.quantity;
			} else {
				cache.Add (item);
			}
		}

		return cache;
	}
}
