/*
 * Shows the reward for watching a rewarded ad on a road-map level and grants it once the server
 * confirms. ShowData must run first, because it stores the level id and the reward that the
 * display and the callback use. The view-video button starts the ad, OnEnable registers
 * CallBackGetRewardRoadMapAds on the game connector, and a return code of 0 records the level,
 * grants the reward and opens the reward canvas.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class RoadMapAdsController : MonoBehaviour {

	public Button btExit;
	public Button btViewVideo;

	[Space(10)]
	public Image icon;
	public Text txtQuantity;

	[Space(10)]
	public Sprite sprCoin;
	public Sprite sprDiamond;

	[HideInInspector]
	public int idRoadMap;

	RewardServer reward;

	void Start() {
		btExit.onClick.AddListener (delegate {
			ClickExit();
		});

		btViewVideo.onClick.AddListener (delegate {
			ClickViewVideo();
		});
	}

	void OnEnable() {
		// The callback is assigned again on every enable, replacing any handler set earlier on
		// callbackGetRewardRoadMapAds.
		GameManager.instance.gameConnector.callbackGetRewardRoadMapAds = CallBackGetRewardRoadMapAds;
	}

	void OnDisable() {
		
	}

	public void CallBackGetRewardRoadMapAds(int returnCode) {
		// Only a return code of 0 grants the reward; any other code leaves the popup open and the
		// profile unchanged.
		if (returnCode == 0) {
			GameManager.instance.data.profile.listRoadMapAdReceiveds.Add (idRoadMap);
			// The matching level element refreshes its ads display against the unlocked campaign
			// level.
			UIChooseLevelController.instance.listElementChoseLevel.FirstOrDefault (a => {
				return a.level == idRoadMap;
			}).ShowAds (UIChooseLevelController.instance.levelCampaignUnlock);

			// The reward is added to both the profile and the inventory view before the reward
			// canvas opens with no delay, and the coin and diamond labels are refreshed
			// afterwards.
			GameManager.instance.data.profile.AddReward (reward);
			SceneUIController.instance.dataInventory.UpdateCardByReward (reward);
			SceneUIController.instance.OpenCanvasReward (new List<RewardServer> () { reward }, 0f);

			SceneUIController.instance.lobbyController.SetCoin ();
			SceneUIController.instance.lobbyController.SetDiamond ();
			SceneUIController.instance.CloseRoadmapAds();
		}
	}

	public void ClickExit() {
		SceneUIController.instance.CloseRoadmapAds ();
	}

	void ClickViewVideo() {
		SoundManager.instance.PlayFxSound ("Button", false);
		if (AdsController.instance.IsRoadMapAdsLoaded ()) {
			// The ROAD_MAP type is set on AdsController before the ad is shown; if no ad is
			// loaded, a message dialog is shown instead.
			AdsController.instance.typeRewardAds = TYPE_REWARD_ADS.ROAD_MAP;
			AdsController.instance.ShowRoadMapAds ();
		} else {
			DialogBehaviour.Instance.ShowDialog ("MESSAGE", "Sorry. No ads to display!");
		}

	}

	public void ShowData(int id) {
		idRoadMap = id;
		reward = GameManager.instance.data.GetRoadMapAdsReward (id);
		ShowReward ();
	}

	void ShowReward() {
		// Coin and diamond get a larger icon, 1.2 and 1.4 times, with the count raised to y 165.
		// Items get a 0.85 icon with the count at y 40, and are filled through ConvertRewardHelper
		// with a null name field, so no name is written.
		switch (reward.type) {
		case TypeReward.COIN:
			txtQuantity.transform.localPosition = new Vector3 (0, 165, 0);
			icon.transform.localScale = new Vector3 (1.2f, 1.2f, 1);
			icon.transform.localPosition = new Vector3 (0, 0, 0);
			icon.sprite = sprCoin;
			txtQuantity.text = reward.quantity.ToString ();
			break;
		case TypeReward.DIAMOND:
			txtQuantity.transform.localPosition = new Vector3 (0, 165, 0);
			icon.transform.localScale = new Vector3 (1.4f, 1.4f, 1);
			icon.transform.localPosition = new Vector3 (0, 0, 0);
			icon.sprite = sprDiamond;
			txtQuantity.text = reward.quantity.ToString ();
			break;
		case TypeReward.ITEM:
			txtQuantity.transform.localPosition = new Vector3 (0, 40, 0);
			icon.transform.localScale = new Vector3 (0.85f, 0.85f, 1);
			icon.transform.localPosition = new Vector3 (0, 10, 0);
			ConvertRewardHelper.SetupInfoReward (icon, null, txtQuantity, reward.id, reward.quantity);	
			break;
		}
	}
}
