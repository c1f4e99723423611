/*
 * Runs the reward popup. OpenReward groups the rewards and then, after an optional delay, shows
 * either a single-card tab or a list that is revealed one card at a time. Hero rewards that pass
 * the new-hero test first get a special card for 3.5 seconds. Both buttons close the canvas, but
 * the exit button is enabled only after a single reward is on screen, and the receive button
 * appears only when the list reveal finishes. OnDisable clears the spawned cards and hides the
 * tabs so the next opening starts empty.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Linq;

public class RewardController : MonoBehaviour
{
	public Button btExit;
	public Button btReceive;

	[Space(20)]
	[Header("ONE")]
	public ElementCardReward uiInfoOne;
	public ElementCardReward uiInfoChestSpecial;

	[Space(20)]
	[Header("MANY")]
	public GameObject gRewardPrefab;
	public GameObject gRewardContent;
	public GameObject gSlidBarBack;
	public GameObject gSlidBar;
	public GameObject gScrollview;

	[Space(20)]
	[Header("COMMON")]
	public GameObject gTabOne;
	public GameObject gTabMany;
	public GameObject gBlackAlpha;


	/// <summary>
	/// Holds the grouped rewards from the latest OpenReward call; the show methods and coroutines
	/// all read from it.
	/// </summary>
	List<RewardServer> rewards;
	/// <summary>
	/// Half the scroll view's height, negated; it is used as the base offset for placing the list
	/// content.
	/// </summary>
	float posYCenter = 0;

	void Start()
	{
		btExit.onClick.AddListener (delegate() {
			ClickExit();
		});

		btReceive.onClick.AddListener (delegate() {
			ClickExit();
		});
	}

	void OnDisable() {
		uiInfoOne.ReseFX ();
		ClearAllChild ();
		btExit.enabled = false;

		gBlackAlpha.SetActive (false);
		gTabOne.SetActive (false);
		gTabMany.SetActive (false);

	}
		
	void ClickExit() {
		SceneUIController.instance.CloseCanvasReward ();
		// Every close also calls the tutorial step, whether it came from the exit or the receive
		// button.
		Tutorials.instance.Step3DaiLyGift ();
	}

	public void OpenReward(List<RewardServer> rewards, float delay) {
		// Duplicates are merged first, so the one-or-many decision counts distinct rewards: two
		// coin entries become a single card.
		this.rewards = ConvertRewardHelper.GroupRewardServer (rewards);
		btExit.enabled = false;

		if (delay > 0) {
			StartCoroutine (WaitToShowReward (delay));
		} else {
			ShowReward ();
		}
	}

	void ShowReward() {
		if (rewards != null && rewards.Count > 0) {
			gBlackAlpha.SetActive (true);
			if (rewards.Count == 1) {
				ShowOne ();
			} else {
				ShowMany ();
			}
		} else {
			// An empty or null list closes the canvas straight away without showing anything.
			ClickExit ();
		}
	}

	void ShowOne() {
		DataElementHeroCardInventory dataHero = SceneUIController.instance.dataInventory.listDataHeroCard.FirstOrDefault (a => {
			return a.id == rewards[0].id;
		});
		// A hero counts as new when the inventory holds exactly the rewarded quantity and the hero
		// has no stars yet; IsHaveNewHero applies the same test in the list path.
		if (dataHero != null && dataHero.quantity == rewards[0].quantity && dataHero.GetStarHeroes () <= 0) {
			ConvertRewardHelper.SetupInfoReward (uiInfoChestSpecial, rewards [0]);
			uiInfoChestSpecial.gameObject.SetActive (true);
			// The exit button stays disabled until the coroutine swaps in the normal card after
			// 3.5 seconds.
			StartCoroutine (WaitToShowNormalHero ());
		} else {
			ConvertRewardHelper.SetupInfoReward (uiInfoOne, rewards [0]);
			gTabOne.gameObject.SetActive (true);
			btExit.enabled = true;
		}
	}

	void ShowMany() {
		gTabMany.SetActive (true);

		btReceive.gameObject.SetActive (false);

		int count = rewards.Count;

		if (posYCenter <= 0) {
			posYCenter = -(gScrollview.GetComponent<RectTransform> ().sizeDelta.y / 2);
		}

		// Scrolling and the slider are turned on only above 10 cards.
		gSlidBarBack.SetActive (count > 10);
		gSlidBar.SetActive (count > 10);
		gScrollview.GetComponent<ScrollRect> ().enabled = count > 10;

		// Up to 5 cards sit at posYCenter + 120, 6 to 10 at posYCenter + 310, and more than 10 at
		// 0. For example, a view 800 high gives -400, so 3 cards sit at -280.
		gRewardContent.transform.localPosition = new Vector3 (0, count > 5 ? (count <= 10 ? posYCenter + 310 : 0) : posYCenter + 120, 0);

		StartCoroutine(ShowManyReward());
	}

	void ClearAllChild() {
		foreach (Transform child in gRewardContent.transform) {
			Destroy (child.gameObject);
		}
	}

	bool IsHaveNewHero(RewardServer reward) {
		DataElementHeroCardInventory dataHero = SceneUIController.instance.dataInventory.listDataHeroCard.FirstOrDefault (a => {
			return a.id == reward.id;
		});
		if (dataHero == null) {
			return false;
		}
		return dataHero.quantity == reward.quantity && dataHero.GetStarHeroes () <= 0;
	}

	IEnumerator WaitToShowReward(float delay) {
		yield return new WaitForSeconds (delay);
		ShowReward ();
	}

	IEnumerator ShowManyReward () {
		List<ElementCardResult> elements = new List<ElementCardResult> ();

		// All cards are created and filled first, so the element at index i always belongs to
		// rewards[i] during the reveal loop.
		for (int i = 0; i < rewards.Count; i ++) {
			GameObject go = Instantiate (gRewardPrefab);
			ElementCardResult element = go.GetComponent<ElementCardResult> ();
			ConvertRewardHelper.SetupInfoReward (element, rewards [i]);
			element.SetupShow ();
			elements.Add (element);
			go.transform.SetParent (gRewardContent.transform, false);
		}

		for (int i = 0; i < elements.Count; i++) {
			if (IsHaveNewHero (rewards [i])) {
				ConvertRewardHelper.SetupInfoReward (uiInfoChestSpecial, rewards [i]);
				uiInfoChestSpecial.gameObject.SetActive (true);
				// The reveal pauses on the special card for each new hero before that hero's list
				// card is shown.
				yield return new WaitForSeconds (3.5f);
				uiInfoChestSpecial.gameObject.SetActive (false);
			}
			elements[i].ShowAll ();
			yield return new WaitForSeconds (0.2f);
		}

		yield return new WaitForSeconds (1);

		// The receive button, hidden in ShowMany, comes back one second after the last card.
		btReceive.gameObject.SetActive (true);
	}

	IEnumerator WaitToShowNormalHero() {
		yield return new WaitForSeconds (3.5f);
		uiInfoChestSpecial.gameObject.SetActive (false);
		ConvertRewardHelper.SetupInfoReward (uiInfoOne, rewards [0]);
		gTabOne.gameObject.SetActive (true);
		btExit.enabled = true;
	}

}
