/*
 * Result screen for a lost campaign level: plays the lose sound, enables Next unless the profile's
 * campaign count equals levelCamp, and shows the award and experience bar in the shared reward
 * panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIRewardCampaignLose : MonoBehaviour {
	public UIRewardCampaign uiReward;
	public Button btNext;
	int expCurrent;
	int expNext;
	int newExp;
	int newExp2;
	float progressCollectCard = 1;
	bool isStartUpExp;
	bool isExpContinue;
	CampaignCompleteInbound campaignCompleteInbound;
	void Start () {
		SoundManager.instance.PlayFxSound ("Lose", false);

		if (GameManager.instance.data.profile.listCampaign.Count == GameManager.instance.levelCamp) {
			btNext.interactable = false;
		} else {
			btNext.interactable = true;
		}
	}

	void Update () {

	}

	public void SetInfo (CampaignCompleteInbound inbound) {
		GAManager.TrackEvent ("CampaignLoses", "Map_0" + (GameManager.instance.levelCamp + 1) + "_UserLose");
		uiReward.txtLevel.text = GameManager.instance.data.profile.level.ToString ();
		campaignCompleteInbound = inbound;
		uiReward.txtLevelMap.text = (GameManager.instance.levelCamp + 1).ToString ();
		uiReward.txtGold.text = inbound.coin.ToString ();
		uiReward.txtExp.text = inbound.experience.ToString ();
		expCurrent = GameManager.instance.data.profile.experience;
		// Indexed by level - 1, so level must be at least 1.
		expNext = GameManager.instance.data.profile.listExpRequimentLevelup [GameManager.instance.data.profile.level-1];	
		SetBarExp ();

	}
	void SetBarExp () {
		uiReward.txtProgress.text = expCurrent + "/" + expNext.ToString ();
		// The float cast keeps the fraction: 40 of 100 gives 0.4, where integer division would
		// give 0.
		uiReward.imgProgress.fillAmount = expCurrent / (float)expNext;
	}

	public void Active () {
		gameObject.SetActive (true);
		isStartUpExp = true;
	}	
}
