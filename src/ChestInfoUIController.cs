/*
 * Shows the contents of a free or battle chest. Show picks the matching Spine skeleton and reward
 * data, fills the card, gold and power-up quantity rows, then plays the "info" animation. When
 * that animation completes, the listener unsubscribes itself and loops "mo-hom5". Meanwhile a
 * coroutine turns on the chest's Effect child after 0.36 seconds. Init fills the description texts
 * from localization separately from Show. OnDisable hides whichever skeleton was shown and clears
 * the reference, so each Show starts with a single active chest.
 */
using System.Collections;
using System.Collections.Generic;
using Spine;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;

public class ChestInfoUIController : MonoBehaviour
{
	public Button btClose;

	[Space(10f)]
	public SkeletonGraphic skeletonChestFree;

	public SkeletonGraphic skeletonChestWin;

	[Space(10f)]
	public Text txtTitle;

	[Space(10f)]
	public List<Text> txtCardQuantitys;

	[Space(10f)]
	public List<Text> txtPowerUps;

	[Space(10f)]
	public Text txtFreeDesc1;

	public Text txtFreeDesc2;

	public Text txtWinDesc1;

	public Text txtWinDesc2;

	[Space(10f)]
	public List<GameObject> gCards;

	public List<GameObject> gPowerUps;

	public GameObject gFreeInfo;

	public GameObject gWinInfo;

	public GameObject gPowerTitle;

	public GameObject gPowerGroup;

	/// <summary>
	/// Skeleton chosen by the last Show; null once the panel is disabled.
	/// </summary>
	private SkeletonGraphic skeletonChest;

	/// <summary>
	/// Child named Effect under the active skeleton, kept for the delayed coroutine.
	/// </summary>
	private GameObject gChestEffect;

	private void Awake()
	{
	}

	private void Start()
	{
		btClose.onClick.AddListener(delegate
		{
			ClickBack();
		});
	}

	private void OnDisable()
	{
		if (skeletonChest != null)
		{
			skeletonChest.gameObject.SetActive(false);
			// Clearing the reference makes a later OnDisable skip the skeleton it already hid.
			skeletonChest = null;
		}
	}

	private void ClickBack()
	{
		SceneUIController.instance.CloseCanvasInfoChest();
	}

	public void Init()
	{
		txtFreeDesc1.text = string.Format(Localization.Get(274), 2);
		txtFreeDesc2.text = Localization.Get(275);
		txtWinDesc1.text = Localization.Get(276);
		txtWinDesc2.text = Localization.Get(277);
	}

	public void Show(bool isFree)
	{
		txtTitle.text = ((!isFree) ? "BATTLE CHEST" : "FREE CHEST");
		gFreeInfo.SetActive(isFree);
		gWinInfo.SetActive(!isFree);
		// A battle chest uses the data from GetWinChestData; a free chest reads freeChestData
		// directly.
		skeletonChest = ((!isFree) ? skeletonChestWin : skeletonChestFree);
		ShowChestInfo((!isFree) ? GameManager.instance.data.GetWinChestData() : GameManager.instance.data.freeChestData);
		skeletonChest.gameObject.SetActive(true);
		gChestEffect = skeletonChest.transform.Find("Effect").gameObject;
		gChestEffect.SetActive(false);
		// ChestAnimEndListener removes itself on its first call, so this subscription lasts for
		// one completion.
		skeletonChest.AnimationState.Complete += ChestAnimEndListener;
		skeletonChest.AnimationState.SetAnimation(0, "info", false);
		StartCoroutine(WaitToShowEffect());
	}

	private void ShowChestInfo(DataFreeChestInbound info)
	{
		bool flag = info.IsHavePowerCard();
		// SetupUI hides every quantity row first; SetupQuantity then shows only rows whose range
		// has a positive bound.
		SetupUI(flag);
		SetupQuantity(gCards[0], txtCardQuantitys[0], info.minHeroCard, info.maxHeroCard);
		SetupQuantity(gCards[1], txtCardQuantitys[1], info.minGold, info.maxGold);
		if (flag)
		{
			SetupQuantity(gPowerUps[0], txtPowerUps[0], info.minPowerUpCardCommon, info.maxPowerUpCardCommon);
			SetupQuantity(gPowerUps[1], txtPowerUps[1], info.minPowerUpCardRare, info.maxPowerUpCardRare);
			SetupQuantity(gPowerUps[2], txtPowerUps[2], info.minPowerUpCardMythical, info.maxPowerUpCardMythical);
		}
	}

	private void SetupUI(bool isHavePowerCard)
	{
		// The panel is 490 tall without the power-up section and 550 with it; the width stays 610.
		GetComponent<RectTransform>().sizeDelta = new Vector2(610f, (!isHavePowerCard) ? 490 : 550);
		gPowerTitle.SetActive(isHavePowerCard);
		gPowerGroup.SetActive(isHavePowerCard);
		gCards.ForEach(delegate(GameObject a)
		{
			a.SetActive(false);
		});
		gPowerUps.ForEach(delegate(GameObject a)
		{
			a.SetActive(false);
		});
	}

	private void SetupQuantity(GameObject gQuantity, Text txtQuantity, int min, int max)
	{
		// A range of 0 to 0, or one with no positive bound, leaves the row hidden as SetupUI left
		// it.
		if (min > 0 || max > 0)
		{
			// Reversed bounds are swapped so the text always reads low to high.
			if (min > max)
			{
				int num = min;
				min = max;
				max = num;
			}
			gQuantity.SetActive(true);
			// Equal bounds print one number, e.g. 3 and 3 gives "3", while 2 and 5 gives "2-5".
			txtQuantity.text = min + ((min < max) ? ("-" + max) : string.Empty);
		}
	}

	private void ChestAnimEndListener(TrackEntry entry)
	{
		// Removing the handler before looping stops it from running again on every loop
		// completion.
		skeletonChest.AnimationState.Complete -= new Spine.AnimationState.TrackEntryDelegate(ChestAnimEndListener);
		skeletonChest.AnimationState.SetAnimation(0, "mo-hom5", true);
	}

	private IEnumerator WaitToShowEffect()
	{
		// The effect stays hidden for 0.36 seconds after Show, then turns on whatever the
		// animation state is.
		yield return new WaitForSeconds(0.36f);
		gChestEffect.SetActive(true);
	}
}
