/*
 * Runs the reward screen after a campaign match. SetInfo stores the server result and adds each
 * gifted item to the local profile. It then builds one hidden result card per gift plus one for
 * diamonds, fills in player, opponent and experience details, and lays the cards out in a centred
 * row. Each tap calls RecieveGift, which plays the chest-open animation and shows the next gift on
 * a single reward card, with item gifts first and diamonds last. Once nothing is left, a tap hides
 * the chest and ShowGift reveals the laid-out cards one by one before showing panelButton.
 * numGift, numGift_Diamond, tmpNumGift and isRecievingGift carry the state between these steps.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;

public class UIRewardPVEWin : MonoBehaviour
{
	public UIRewardPVE uiReward;

	public GameObject panelInfoReward;

	public Sprite spr_CardDiamond;

	public Button btTapToScreen;

	public GameObject panelButton;

	public Transform panelGift;

	public GameObject prefabElementCardResult;

	public Animator animationBox;

	/// <summary>
	/// Item gifts not yet revealed by tapping; starts at the server's gift count.
	/// </summary>
	private int numGift;

	/// <summary>
	/// Gifts still to reveal, counting the diamond card if there is one; also the number shown on
	/// the chest.
	/// </summary>
	private int numGift_Diamond;

	/// <summary>
	/// Index of the next server gift to show; it advances on every reveal, the diamond one
	/// included.
	/// </summary>
	private int tmpNumGift;

	/// <summary>
	/// True while the chest-open animation runs; taps are ignored until IEOpenChest clears it.
	/// </summary>
	private bool isRecievingGift;

	private int expCurrent;

	private int expNext;

	private int newExp;

	private int newExp2;

	private bool isStartUpExp;

	private bool isExpContinue;

	private PVECompleteInbound pveCompleteInbound;

	private string map = string.Empty;

	/// <summary>
	/// Result cards in display order: one per server gift, then the diamond card last.
	/// </summary>
	private List<ElementCardResult> listGift;

	/// <summary>
	/// Fill ratio left by the last GetProgressHero call and read right after it by SetInfoGift.
	/// </summary>
	private float progressCollectCard = 1f;

	private void Start()
	{
		if (MainManage.instance.isWin)
		{
			SoundManager.instance.PlayFxSound("Victory");
		}
		else
		{
			SoundManager.instance.PlayFxSound("Lose");
		}
		// levelCamp is zero-based here: level 0 gives "Map_01".
		map = "Map_0" + (GameManager.instance.levelCamp + 1).ToString();
		btTapToScreen.onClick.AddListener(delegate
		{
			// Every tap reuses the same prefabCardReward card and refills it for the next gift.
			RecieveGift(uiReward.prefabCardReward);
		});
	}

	public void SetInfo(PVECompleteInbound inbound)
	{
		pveCompleteInbound = inbound;
		uiReward.txtNamePlayer.text = GameManager.instance.data.profile.name;
		uiReward.imgFlagPlayer.sprite = MainManage.instance.dataInGame.GetSpriteFlag(GameManager.instance.data.profile.flagId);
		uiReward.iconPlayer.sprite = MainManage.instance.dataInGame.GetSpriteHero();
		uiReward.iconPlayer.SetNativeSize();
		uiReward.iconPlayerPVE.sprite = MainManage.instance.dataInGame.GetSpriteHeroPVE(GameManager.instance.infoPVE.listPlayer[0]);
		uiReward.iconPlayerPVE.SetNativeSize();
		uiReward.imgFlagPlayerPVE.sprite = MainManage.instance.dataInGame.GetSpriteFlag(GameManager.instance.infoPVE.listPlayer[0].idFlag);
		uiReward.txtNamePlayerPVE.text = GameManager.instance.infoPVE.listPlayer[0].name;
		uiReward.txtMMR.text = inbound.mmr.ToString();
		uiReward.txtLevel.text = GameManager.instance.data.profile.level.ToString();
		// Gifts are merged into the profile up front, so tapping only reveals them.
		numGift = inbound.listGift.Count;
		numGift_Diamond = numGift;
		listGift = new List<ElementCardResult>();
		for (int i = 0; i < numGift; i++)
		{
			if (GameManager.instance.data.profile.CheckContainItem(inbound.listGift[i].id))
			{
				GameManager.instance.data.profile.UpdateItemHero(inbound.listGift[i].id, inbound.listGift[i].quantity);
			}
			else
			{
				GameManager.instance.data.profile.AddItemHero(inbound.listGift[i].id, inbound.listGift[i].quantity);
			}
			GameObject objCard = UnityEngine.Object.Instantiate(prefabElementCardResult);
			ElementCardResult card = objCard.GetComponent<ElementCardResult>();
			objCard.transform.SetParent(panelGift, false);
			// Cards start hidden; ShowGift turns them on after the last tap.
			objCard.SetActive(false);
			listGift.Add(card);
			SetInfoGift(i, card);
		}
		// Diamonds get their own card after the item cards, and the amount is added straight to
		// the profile balance.
		if (inbound.diamond > 0)
		{
			GameObject objCardDiamond = UnityEngine.Object.Instantiate(prefabElementCardResult);
			ElementCardResult cardDiamond = objCardDiamond.GetComponent<ElementCardResult>();
			cardDiamond.txtQuantity.text = "x" + inbound.diamond;
			cardDiamond.g_Progress.SetActive(false);
			cardDiamond.icon.sprite = spr_CardDiamond;
			numGift_Diamond++;
			cardDiamond.fxPowerupCard[2].SetActive(true);
			objCardDiamond.transform.SetParent(panelGift, false);
			objCardDiamond.SetActive(false);
			listGift.Add(cardDiamond);
			GameManager.instance.data.profile.diamond += inbound.diamond;
			GameManager.instance.data.profile.UpdateStatistic(16, inbound.diamond);
		}
		uiReward.txtQuantityCard.text = numGift_Diamond.ToString();
		uiReward.txtGold.text = inbound.coin.ToString();
		uiReward.txtExp.text = inbound.experience.ToString();
		expCurrent = GameManager.instance.data.profile.experience;
		// Level is 1-based, so level 1 reads entry 0 of the requirement table.
		expNext = GameManager.instance.data.profile.listExpRequimentLevelup[GameManager.instance.data.profile.level - 1];
		SetBarExp();
		// With no gifts and no diamonds, the chest and tap area are skipped and the buttons appear
		// at once.
		if (numGift_Diamond == 0)
		{
			uiReward.gift.SetActive(false);
			btTapToScreen.gameObject.SetActive(false);
			panelButton.SetActive(true);
		}
		else
		{
			// The layout count includes the diamond card.
			SortGift(numGift_Diamond);
		}
	}

	public void TrackingGA()
	{
		// Only star counts 1 to 3 send an event; any other value sends nothing. Example: "Map_02"
		// with 2 stars sends "Map_02_2Star_Campaign".
		switch (MainManage.instance.statisticDataIngame.star)
		{
		case 1:
			GAManager.TrackEvent("CampaignStars", map + "_1Star_Campaign");
			break;
		case 2:
			GAManager.TrackEvent("CampaignStars", map + "_2Star_Campaign");
			break;
		case 3:
			GAManager.TrackEvent("CampaignStars", map + "_3Star_Campaign");
			break;
		}
	}

	private void SetBarExp()
	{
		uiReward.txtProgress.text = expCurrent + "/" + expNext.ToString();
		// Float division gives the fill ratio, e.g. 150 of 300 fills half the bar.
		uiReward.imgProgress.fillAmount = expCurrent / (float)expNext;
	}

	private IEnumerator IEOpenChest()
	{
		// RecieveGift has already set the flag; clearing it one second later sets the minimum time
		// between reveals.
		isRecievingGift = true;
		animationBox.SetTrigger("isOpenChest");
		yield return new WaitForSeconds(1f);
		isRecievingGift = false;
	}

	private void RecieveGift(ElementCardReward cardReward)
	{
		// Any tap closes the info panel if it is showing.
		if (panelInfoReward.activeInHierarchy)
		{
			panelInfoReward.gameObject.SetActive(false);
		}
		// Three phases by remaining counts: item gifts, then the diamond card, then the final
		// reveal of all cards.
		if (numGift > 0)
		{
			// Taps during the one-second chest animation are dropped.
			if (isRecievingGift)
			{
				return;
			}
			isRecievingGift = true;
			cardReward.gameObject.SetActive(false);
			StartCoroutine(IEOpenChest());
			numGift--;
			// Both counters drop together because the diamond-inclusive total also counts every
			// item gift.
			numGift_Diamond--;
			uiReward.txtQuantityCard.text = numGift_Diamond.ToString();
			// The gift id is looked up in the product table; groups 9, 10 and 3 use the hero,
			// power-up and item layouts, and any other group leaves the card's previous content.
			BaseShop baseShop = GameManager.instance.listProduct[pveCompleteInbound.listGift[tmpNumGift].id];
			switch (baseShop.group)
			{
			case 9:
			{
				ShopHeroCard shopHeroCard = (ShopHeroCard)baseShop;
				cardReward.iconCard.sprite = GameManager.instance.data.GetIconHero((TypeHeroServer)shopHeroCard.heroId);
				cardReward.txtNameCard.text = Localization.Get(shopHeroCard.name);
				cardReward.txtQuantityCard.text = "x" + pveCompleteInbound.listGift[tmpNumGift].quantity;
				cardReward.g_Progress.SetActive(true);
				cardReward.txtProgress.text = GetProgressHero(shopHeroCard.heroId);
				cardReward.txtTypeCard.text = "Hero Card";
				cardReward.fxHeroCard.SetActive(true);
				break;
			}
			case 10:
			{
				ShopPowerUpCard shopPowerUpCard = (ShopPowerUpCard)baseShop;
				cardReward.iconCard.sprite = GameManager.instance.data.listIconPowerUpcard[ConvertId.Powerup(baseShop._id)];
				cardReward.txtNameCard.text = Localization.Get(shopPowerUpCard.name);
				cardReward.txtQuantityCard.text = "x" + pveCompleteInbound.listGift[tmpNumGift].quantity;
				cardReward.g_Progress.SetActive(false);
				// Power-up types 1 and 2 show as Common and Rare; any other type shows as Mythical
				// with the third effect.
				if (shopPowerUpCard.type == 1)
				{
					cardReward.txtTypeCard.text = "Common";
					cardReward.fxPowerupCard[0].SetActive(true);
				}
				else if (shopPowerUpCard.type == 2)
				{
					cardReward.txtTypeCard.text = "Rare";
					cardReward.fxPowerupCard[1].SetActive(true);
				}
				else
				{
					cardReward.txtTypeCard.text = "Mythical";
					cardReward.fxPowerupCard[2].SetActive(true);
				}
				break;
			}
			case 3:
			{
				ShopItem shopItem = (ShopItem)baseShop;
				cardReward.iconCard.sprite = GameManager.instance.data.listIconItem[ConvertId.Item(baseShop._id)];
				cardReward.txtNameCard.text = Localization.Get(shopItem.name);
				cardReward.txtQuantityCard.text = "x" + pveCompleteInbound.listGift[tmpNumGift].quantity;
				cardReward.g_Progress.SetActive(false);
				cardReward.txtTypeCard.text = "Item Card";
				cardReward.fxItemCard.SetActive(true);
				break;
			}
			}
			tmpNumGift++;
			cardReward.gameObject.SetActive(true);
		}
		else if (numGift_Diamond > 0 && !isRecievingGift)
		{
			isRecievingGift = true;
			cardReward.gameObject.SetActive(false);
			// Effects from the previous gift are reset before the diamond look is applied.
			cardReward.ReseFX();
			StartCoroutine(IEOpenChest());
			numGift_Diamond--;
			// The chest counter shows 0 because the diamond card is always the last gift.
			uiReward.txtQuantityCard.text = "0";
			cardReward.iconCard.sprite = spr_CardDiamond;
			cardReward.txtNameCard.text = "Diamond";
			cardReward.txtQuantityCard.text = "x" + pveCompleteInbound.diamond;
			cardReward.g_Progress.SetActive(false);
			print(cardReward.g_Progress.activeInHierarchy + " wtf");
			cardReward.txtTypeCard.text = "Special";
			cardReward.fxPowerupCard[2].SetActive(true);
			tmpNumGift++;
			cardReward.gameObject.SetActive(true);
		}
		else if (!isRecievingGift)
		{
			cardReward.gameObject.SetActive(false);
			uiReward.gift.SetActive(false);
			StartCoroutine(ShowGift());
			btTapToScreen.gameObject.SetActive(false);
		}
	}

	public void Active()
	{
		base.gameObject.SetActive(true);
		isStartUpExp = true;
	}

	/// <summary>
	/// Builds "owned/needed" hero card text and, as a side effect, sets progressCollectCard to the
	/// matching ratio. Unowned heroes show their count over 1 and leave the ratio unchanged. A
	/// 5-star hero shows "/0" with a full bar. Otherwise the requirement for the current star comes
	/// from that hero's table, e.g. 12 cards against 20 gives "12/20" and 0.6.
	/// </summary>
	private string GetProgressHero(int idHero)
	{
		string result = string.Empty;
		int starHero = 0;
		if (!GameManager.instance.data.profile.CheckContainHero(idHero))
		{
			result = GameManager.instance.data.profile.GetNumberHeroCard(idHero) + "/1";
		}
		else
		{
			starHero = GameManager.instance.data.profile.GetStarHero(idHero);
			if (starHero == 5)
			{
				result = GameManager.instance.data.profile.GetNumberHeroCard(idHero) + "/" + 0;
				progressCollectCard = 1f;
				return result;
			}
			// Each hero type reads its own info table indexed by the current star; a type not
			// listed returns an empty string.
			switch ((TypeHeroServer)idHero)
			{
			case TypeHeroServer.DEFAULT:
				result = GameManager.instance.data.profile.GetNumberHeroCard(idHero) + "/" + GameManager.instance.data.infoDefault.card_require_upgrade[starHero];
				progressCollectCard = GameManager.instance.data.profile.GetNumberHeroCard(idHero) / (float)GameManager.instance.data.infoDefault.card_require_upgrade[starHero];
				return result;
			case TypeHeroServer.CAPTAIN_AMERICA:
				result = GameManager.instance.data.profile.GetNumberHeroCard(idHero) + "/" + GameManager.instance.data.infoCaptainAmerica.card_require_upgrade[starHero];
				progressCollectCard = GameManager.instance.data.profile.GetNumberHeroCard(idHero) / (float)GameManager.instance.data.infoCaptainAmerica.card_require_upgrade[starHero];
				return result;
			case TypeHeroServer.HULK:
				result = GameManager.instance.data.profile.GetNumberHeroCard(idHero) + "/" + GameManager.instance.data.infoHulk.card_require_upgrade[starHero];
				progressCollectCard = GameManager.instance.data.profile.GetNumberHeroCard(idHero) / (float)GameManager.instance.data.infoHulk.card_require_upgrade[starHero];
				return result;
			case TypeHeroServer.HUMAN_TORCH:
				result = GameManager.instance.data.profile.GetNumberHeroCard(idHero) + "/" + GameManager.instance.data.infoHumanTorch.card_require_upgrade[starHero];
				progressCollectCard = GameManager.instance.data.profile.GetNumberHeroCard(idHero) / (float)GameManager.instance.data.infoHumanTorch.card_require_upgrade[starHero];
				return result;
			case TypeHeroServer.IRON_MAN:
				result = GameManager.instance.data.profile.GetNumberHeroCard(idHero) + "/" + GameManager.instance.data.infoIronMan.card_require_upgrade[starHero];
				progressCollectCard = GameManager.instance.data.profile.GetNumberHeroCard(idHero) / (float)GameManager.instance.data.infoIronMan.card_require_upgrade[starHero];
				return result;
			case TypeHeroServer.WOLVERINE:
				result = GameManager.instance.data.profile.GetNumberHeroCard(idHero) + "/" + GameManager.instance.data.infoWolverine.card_require_upgrade[starHero];
				progressCollectCard = GameManager.instance.data.profile.GetNumberHeroCard(idHero) / (float)GameManager.instance.data.infoWolverine.card_require_upgrade[starHero];
				return result;
			case TypeHeroServer.WONDERWOMAN:
				result = GameManager.instance.data.profile.GetNumberHeroCard(idHero) + "/" + GameManager.instance.data.infoWonderWoman.card_require_upgrade[starHero];
				progressCollectCard = GameManager.instance.data.profile.GetNumberHeroCard(idHero) / (float)GameManager.instance.data.infoWonderWoman.card_require_upgrade[starHero];
				return result;
			case TypeHeroServer.SPIDERMAN:
				result = GameManager.instance.data.profile.GetNumberHeroCard(idHero) + "/" + GameManager.instance.data.infoSpiderMan.card_require_upgrade[starHero];
				progressCollectCard = GameManager.instance.data.profile.GetNumberHeroCard(idHero) / (float)GameManager.instance.data.infoSpiderMan.card_require_upgrade[starHero];
				return result;
			case TypeHeroServer.LOKI:
				result = GameManager.instance.data.profile.GetNumberHeroCard(idHero) + "/" + GameManager.instance.data.infoLoki.card_require_upgrade[starHero];
				progressCollectCard = GameManager.instance.data.profile.GetNumberHeroCard(idHero) / (float)GameManager.instance.data.infoLoki.card_require_upgrade[starHero];
				return result;
			case TypeHeroServer.HAWKEYE:
				result = GameManager.instance.data.profile.GetNumberHeroCard(idHero) + "/" + GameManager.instance.data.infoHawkeyes.card_require_upgrade[starHero];
				progressCollectCard = GameManager.instance.data.profile.GetNumberHeroCard(idHero) / (float)GameManager.instance.data.infoHawkeyes.card_require_upgrade[starHero];
				return result;
			}
		}
		return result;
	}

	/// <summary>
	/// Fills one hidden result card for a server gift index. Unlike RecieveGift, it also sets the
	/// progress bar from the ratio GetProgressHero leaves in progressCollectCard, so the text line
	/// must run before the fill line.
	/// </summary>
	private void SetInfoGift(int index, ElementCardResult infoCard)
	{
		// Effect objects are cleared before the one for this gift type is turned on.
		infoCard.ReseFX();
		BaseShop baseShop = GameManager.instance.listProduct[pveCompleteInbound.listGift[index].id];
		switch (baseShop.group)
		{
		case 9:
		{
			ShopHeroCard shopHeroCard = (ShopHeroCard)baseShop;
			infoCard.icon.sprite = GameManager.instance.data.GetIconHero((TypeHeroServer)shopHeroCard.heroId);
			infoCard.txtProgress.text = GetProgressHero(shopHeroCard.heroId);
			infoCard.img_Progress.fillAmount = progressCollectCard;
			infoCard.txtQuantity.text = "x" + pveCompleteInbound.listGift[index].quantity;
			infoCard.fxHeroCard.SetActive(true);
			break;
		}
		case 10:
		{
			ShopPowerUpCard shopPowerUpCard = (ShopPowerUpCard)baseShop;
			infoCard.icon.sprite = GameManager.instance.data.listIconPowerUpcard[ConvertId.Powerup(baseShop._id)];
			infoCard.txtQuantity.text = "x" + pveCompleteInbound.listGift[index].quantity;
			infoCard.g_Progress.SetActive(false);
			if (shopPowerUpCard.type == 1)
			{
				infoCard.fxPowerupCard[0].SetActive(true);
			}
			else if (shopPowerUpCard.type == 2)
			{
				infoCard.fxPowerupCard[1].SetActive(true);
			}
			else
			{
				infoCard.fxPowerupCard[2].SetActive(true);
			}
			break;
		}
		case 3:
		{
			infoCard.icon.sprite = GameManager.instance.data.listIconItem[ConvertId.Item(baseShop._id)];
			infoCard.txtQuantity.text = "x" + pveCompleteInbound.listGift[index].quantity;
			infoCard.g_Progress.SetActive(false);
			infoCard.fxItemCard.SetActive(true);
			break;
		}
		}
	}

	/// <summary>
	/// Reveals the cards half a second apart, then the buttons; after a win, the rating popup
	/// follows another half second later.
	/// </summary>
	private IEnumerator ShowGift()
	{
		int size = listGift.Count;
		for (int i = 0; i < size; i++)
		{
			listGift[i].gameObject.SetActive(true);
			yield return new WaitForSeconds(0.5f);
		}
		panelButton.SetActive(true);
		if (MainManage.instance.isWin)
		{
			yield return new WaitForSeconds(0.5f);
			RateAppControl.instance.ShowLikePopup();
		}
	}

	/// <summary>
	/// Centres the cards in a row: each is 185 wide with a 30 gap, so centres are 215 apart. With
	/// an odd count the middle card sits at 0; with an even count the inner cards start half a step
	/// out, at 107.5. Example with 4 cards: x = -322.5, -107.5, 107.5, 322.5; with 3 cards: -215,
	/// 0, 215.
	/// </summary>
	private void SortGift(int size)
	{
		int numMiddle = size % 2;
		int numSide = (size - numMiddle) / 2;
		float width = 185f;
		float gap = 30f;
		float offsetStart = 0f;
		Vector3 localPosition = Vector3.zero;
		if (numMiddle == 1)
		{
			listGift[numSide].rec.localPosition = localPosition;
		}
		else
		{
			offsetStart = width / 2f + gap / 2f;
		}
		for (int i = 0; i < numSide; i++)
		{
			// The left side fills from the centre outward, so index numSide-1 is nearest the
			// middle.
			localPosition.x = -1f * (offsetStart + (i + numMiddle) * (gap + width));
			listGift[numSide - 1 - i].rec.localPosition = localPosition;
		}
		for (int j = 0; j < numSide; j++)
		{
			// The right side starts just after the middle card, or at the centre split when the
			// count is even.
			localPosition.x = offsetStart + (j + numMiddle) * (gap + width);
			listGift[j + numSide + numMiddle].rec.localPosition = localPosition;
		}
	}
}
