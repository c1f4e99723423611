/*
 * Drives the seven-day daily gift panel. ShowData builds the day elements once, marks the login
 * day and selects it. SelectDay either fills the reward cells for a day or, when that day has no
 * rewards, plays a chest animation. The receive button asks the server for the gift. The reply,
 * handled only while the panel is enabled, marks the gift received, credits the profile, sends
 * analytics and starts the coin, diamond and reward or chest effects. CloseAll resets tutorial
 * flags and the lobby gift badge before the tutorial checks run.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Spine;
using Spine.Unity;

public class DailyGiftController : MonoBehaviour {
	public Button btExit;
	public Button btNewbieExit;
	public Button btReceive;

	[Space(10)]
	public SkeletonAnimation skeletonChest7;
	public GameObject gChestEffect;

	[Space(10)]
	public Text txtCountdown;

	[Space(10)]
	public GameObject gDaySelected;
	public GameObject gDayPrefab;
	public GameObject gDayContent;
	public GameObject gRewardPrefab;
	public GameObject gRewardContent;

	public GameObject gBtReceiveEffect;

	[Space(10)]
	public GameObject gGiftDaily;
	public GameObject gGiftNewbie;

	public Text txtCoinNewbie;
	public Text txtDiamondNewbie;

	public Text txtBtReceive;

	[Space(10)]
	public Image imgBtReceive;
	public Sprite[] sprBtReceives;

	[Space(10)]
	public Animator anim;

	/// <summary>
	/// Indexed by day minus one, so it needs an entry for every day from 1 to 7.
	/// </summary>
	List<BaseInfoGift> giftDatas;
	List<ElementUIDailyGiftDay> uiDays;
	/// <summary>
	/// Rebuilt on every SelectDay. Its order matches the selected day's reward list.
	/// </summary>
	List<ElementUIDailyGiftReward> uiRewards;

	BaseInfoGift gift;


	void Start () {
		btExit.onClick.AddListener (()=>{
			this.ClickExit();
		});
		btReceive.onClick.AddListener (()=>{
			this.ClickReceive();
		});
		btNewbieExit.onClick.AddListener (()=>{
			this.ClickNewbieExit();
		});
	}

    private void OnEnable()
    {
        // Subscribing here and unsubscribing in OnDisable means a server reply is handled only
        // while the panel is active. The pairing also keeps a handler from being added twice when
        // the panel is re-enabled.
        GameManager.instance.gameConnector.callBackRecieveDailyGift += CallBackDailyGiftToDay;
    }
    private void OnDisable()
    {
        GameManager.instance.gameConnector.callBackRecieveDailyGift -= CallBackDailyGiftToDay;
    }

    private void Update()
	{
		// Refreshes the remaining-time label every frame from the server clock.
		UpdateCountdown();	
	}
	public void CallBackDailyGiftToDay(DailyGiftInbound dailyGiftInbound) 
	{
		// The tutorial step runs for any reply, including a failed one.
		Tutorials.instance.Step21DaiLyGift();
		// A nonzero error code leaves the button, flags and profile unchanged.
		if (dailyGiftInbound.errorCode == 0) { 
			SoundManager.instance.PlayFxSound ("Reward", false);
			GameManager.instance.data.profile.isReciveDailyGift = true;
			SetStatusBtReceive (true, true);

			// Login counts outside 1 to 7 send no analytics event.
			switch (GameManager.instance.data.profile.dailyLoginCount) {
			case 1:{
				GAManager.TrackEvent ("Daily_Gift", "Daily1");
				}
				break;
			case 2:{
				GAManager.TrackEvent ("Daily_Gift", "Daily2");
				}
				break;
			case 3:{
				GAManager.TrackEvent ("Daily_Gift", "Daily3");
				}
				break;
			case 4:{
				GAManager.TrackEvent ("Daily_Gift", "Daily4");
				}
				break;
			case 5:{
				GAManager.TrackEvent ("Daily_Gift", "Daily5");
				}
				break;
			case 6:{
				GAManager.TrackEvent ("Daily_Gift", "Daily6");
				}
				break;
			case 7:{
				GAManager.TrackEvent ("Daily_Gift", "Daily7");
				}
				break;
			}

			SceneUIController.instance.boddyLobbyController.SetNoteGift (0);

			GameManager.instance.data.profile.AddRewards (dailyGiftInbound.rewards);
			SceneUIController.instance.dataInventory.UpdateCardByReward (dailyGiftInbound.rewards);

			List<RewardServer> rewardUnit = new List<RewardServer> ();
			Vector3 positionCoin = Vector3.zero;
			Vector3 positionDiamond = Vector3.zero;
			int amountCoin = 0;
			int amountDiamond = 0;
			// A 3-second delay applies to the reward canvas whenever a coin or diamond reward is
			// present. Item-only rewards show at once.
			float delayShow = 0;
			// uiRewards is indexed by the server reward index when the shown day lists that reward;
			// otherwise the effect starts from the receive button.
			for (int i = 0; i < dailyGiftInbound.rewards.Count; i++) {
				switch (dailyGiftInbound.rewards [i].type) {
				case TypeReward.COIN:
					{
						amountCoin += dailyGiftInbound.rewards [i].quantity;
						// Several coin rewards are summed, and the effect starts from the last
						// one. For example, 100 at index 0 and 50 at index 2 give 150, starting
						// from uiRewards[2].
						positionCoin = i < uiRewards.Count ? uiRewards[i].transform.position : btReceive.transform.position;
						delayShow = 3f;
					}
					break;
				case TypeReward.DIAMOND:
					{
						amountDiamond += dailyGiftInbound.rewards [i].quantity;
						positionDiamond = i < uiRewards.Count ? uiRewards[i].transform.position : btReceive.transform.position;
						delayShow = 3f;
					}
					break;
				case TypeReward.ITEM:
					{
						rewardUnit.Add (dailyGiftInbound.rewards [i]);
					}
					break;
				}
			}
			// The visible chest means the selected day had no reward list. In that case the item
			// rewards open in the chest canvas instead of the reward canvas.
			if(skeletonChest7.gameObject.activeSelf)
			{
				SceneUIController.instance.OpenCanvasOpenChest(rewardUnit, OpenChestController.TypeChest.Reward, 2, false);
			}
			else
			{
				SceneUIController.instance.OpenCanvasReward (rewardUnit, delayShow);
			}
			// Fly effects start only for a positive total. The coin and diamond labels are
			// refreshed either way.
			if (amountCoin > 0) {
				SceneUIController.instance.lobbyController.effectCoin.AddValue (positionCoin);
			}
			if (amountDiamond > 0) {
				SceneUIController.instance.lobbyController.effectDiamond.AddValue (positionDiamond);
			}
			SceneUIController.instance.lobbyController.SetCoin ();
			SceneUIController.instance.lobbyController.SetDiamond ();
		}
	}

	void ClickExit(){
		SceneUIController.instance.CloseCanvasDailyGift ();
	}

	void ClickReceive(){
		// Once the gift is marked received, further clicks send no request.
		if (!GameManager.instance.data.profile.isReciveDailyGift) {
            GameManager.instance.gameConnector.requestServer.DailyGiftToDay();
		}
	}


	void ClickNewbieExit(){
		gGiftNewbie.SetActive(false);
		CloseAll ();
	}


	/* API */
	public void ShowData(){
		giftDatas = GameManager.instance.data.listDailygift;
		// Day elements are created only on the first call, and later calls reuse them.
		if (uiDays == null || uiDays.Count <= 0) {
			uiDays = new List<ElementUIDailyGiftDay> ();
			for (int i = 0; i < 7; i++) {
				GameObject g = Instantiate (gDayPrefab);
				g.transform.SetParent (gDayContent.transform, false);

				ElementUIDailyGiftDay ui = g.GetComponent<ElementUIDailyGiftDay> ();
				uiDays.Add (ui);
			}
		}
		int currentDay = GameManager.instance.data.profile.dailyLoginCount;
		for (int i = 0; i < 7; i++) {
			uiDays[i].SetDay (i + 1, currentDay);
		}
		// The login count must be between 1 and 7, because SelectDay indexes by day minus one.
		SelectDay (currentDay);
		UpdateCountdown ();
		// The newbie flag is cleared here, so the newbie screen shows only once.
		if (GameManager.instance.newbiew) {
			GameManager.instance.newbiew = false;
			ShowNewbie ();
		}
	}

	public void SelectDay(int day){
		uiDays.ForEach (delegate(ElementUIDailyGiftDay obj) {
			obj.ResetToDay();
		});
		// Moves the shared selection marker under the chosen day's background.
		uiDays[day - 1].SetToDay(gDaySelected);

		ClearRewardAllChild ();
		gift = giftDatas [day - 1];
		uiRewards = new List<ElementUIDailyGiftReward> ();
		// A day with rewards gets one cell per reward. A day without rewards shows the chest
		// animation instead.
		if (gift.rewards.Count > 0) {
			skeletonChest7.gameObject.SetActive(false);
			for (int i = 0; i < gift.rewards.Count; i++) {
				GameObject g = Instantiate(gRewardPrefab);
				g.transform.SetParent (gRewardContent.transform, false);

				ElementUIDailyGiftReward ui = g.GetComponent<ElementUIDailyGiftReward> ();
				ui.SetReward (gift.rewards [i]);
				uiRewards.Add(ui);
			}
		} else {
			gChestEffect.SetActive(false);
			skeletonChest7.gameObject.SetActive(true);
			// The listener removes itself after the first completion, which switches to the
			// looping animation.
			skeletonChest7.AnimationState.Complete += ChestAnimEndListener;
			skeletonChest7.AnimationState.SetAnimation(0,"info",false);
			StartCoroutine(WaitToShowEffect());
		}

		// The receive button is shown only when the selected day is the login day.
		SetStatusBtReceive (
			GameManager.instance.data.profile.dailyLoginCount == day, 
			GameManager.instance.data.profile.isReciveDailyGift
		);
	}

	void ShowNewbie() {
		GAManager.TrackEvent ("Daily_Gift", "New_Commer_Show_Screen");

		txtCoinNewbie.text = GameManager.instance.data.profile.coin.ToString ();
		txtDiamondNewbie.text = GameManager.instance.data.profile.diamond.ToString ();

		gGiftDaily.SetActive (false);
		gGiftNewbie.SetActive (true);
	}


	void ClearRewardAllChild(){
		foreach (Transform t in gRewardContent.transform) {
			Destroy (t.gameObject);
		}
	}

	public void CloseAll(){
		ClearRewardAllChild ();
		GameManager.instance.isSceneTutorial = false;
		GameManager.instance.isSceneTutorialOffline = false;
		GameManager.instance.sceneGA = "Disconect lobby";
		// The badge is 0 once the gift has been received and 1 while it is still waiting.
		if (GameManager.instance.data.profile.isReciveDailyGift) {
			SceneUIController.instance.boddyLobbyController.SetNoteGift (0);
		} else {
			SceneUIController.instance.boddyLobbyController.SetNoteGift (1);
		}
		Tutorials.instance.CheckTutMap2 ();
		Tutorials.instance.CheckTutDailyGift ();
		Tutorials.instance.CheckTutUnlockHero ();
		Tutorials.instance.CheckTutUpgaradeHero ();
		Tutorials.instance.CheckTutUpgradePowerupCard ();
		Tutorials.instance.CheckTutOpenBox ();
	}

	void SetStatusBtReceive(bool isCurrentDay, bool isReceived)
	{
		btReceive.gameObject.SetActive (isCurrentDay);
		if (isCurrentDay) {
			// Index 1 is the received look and index 0 the unreceived one, so the array needs at
			// least two sprites.
			imgBtReceive.sprite = sprBtReceives [isReceived ? 1 : 0];
			txtBtReceive.text = isReceived ? "RECEIVED" : "RECEIVE";
			gBtReceiveEffect.SetActive (!isReceived);
		}
	}

	void UpdateCountdown(){
		// timeToEndDay is passed as seconds to the hour-string formatter.
		txtCountdown.text = Common.SecondToHourString (ServerTimeController.instance.timeToEndDay);
	}

	public void PlayAnimOpen(){
		if(anim != null){
			anim.SetBool("Open",true);
		}
	}
	void ChestAnimEndListener(TrackEntry entry)
	{
		skeletonChest7.AnimationState.Complete -= ChestAnimEndListener;
		// After the one-shot "info" animation, the chest loops "mo-hom5".
		skeletonChest7.AnimationState.SetAnimation(0,"mo-hom5",true);
	}

	System.Collections.IEnumerator WaitToShowEffect()
	{
		// Shows the chest effect 0.36 seconds after the chest animation starts.
		yield return new WaitForSeconds(0.36f);
		gChestEffect.SetActive(true);
	}
}
