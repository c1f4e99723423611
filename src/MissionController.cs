/*
 * Builds daily mission and achievement rows from GameManager's lists, switches between two
 * canvases as tabs, and applies the server's reward replies. AcitiveMission reassigns the three
 * gameConnector callbacks each time the panel opens, so replies to requests sent by
 * ElementMission.RecieveGift arrive here. The callbacks update the profile and lobby counters,
 * then mark the matching row DONE. Rows are matched by index: listDailyMission[i] belongs to
 * GameManager.instance.listDailyMission[i], and the same holds for achievements. Refreshes and
 * callbacks depend on that. isTapMission remembers the last tab shown.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MissionController : MonoBehaviour {
	public Canvas canvasDailyMisson;
	public Canvas canvasAchiement;
	public GameObject prefabElementMission;
	public Transform contentDailymission;
	public Transform contentAchievement;
	public GameObject btDailyMissionOn;
	public GameObject btAchievementOn;
    public Button btDailyMissionOff;
    public Button btAchievementOff;

	/// <summary>
	/// Rows read these sprites through SceneUIController.instance.missionController, so they come
	/// from whichever instance that field points to.
	/// </summary>
	public Sprite spr_Exp_Done;
	public Sprite spr_Coin_Done;
	public Sprite spr_Gift_Done;
	public Sprite spr_Diamond_Done;
	public Sprite spr_Progress_Complete;
	public Sprite spr_Progress_Done;
	public Sprite spr_Panel_Complete;
	public Sprite spr_Panel_Done;


    public List<ElementMission> listDailyMission { get; set; }
    public List<ElementMission> listAchievement { get; set; }
    /// <summary>
    /// True means the daily tab, and the value survives closing and reopening.
    /// </summary>
    bool isTapMission = true;

	/// <summary>
	/// Creates both row lists, then hooks the tab buttons; each call instantiates another full set
	/// of rows and adds another listener.
	/// </summary>
	public void Init(){
        InitMission();
        InitAchievement();
		btDailyMissionOff.onClick.AddListener(SetActiveDailyMission);
		btAchievementOff.onClick.AddListener(SetActiveAchievement);
	}

	//CALLBACK SERVER
	void CallbackShareInvite(int code){
		if (code == 0) {
			if(isTapMission){
				SetActiveDailyMission();
			}else{
				SetActiveAchievement();
			}
		}
	}

	/// <summary>
	/// Replies with a nonzero returnCode are ignored.
	/// </summary>
	void CallbackMission(RewardDailyMissionInbound mission){
		if (mission.returnCode == 0) {

            SoundManager.instance.PlayFxSound("Reward", false);
            string event_name = "Mission_" + mission.missionType;
            GAManager.TrackEvent("Mission", event_name + "_Daily_Completed");

            // The same index is used for the row list because InitMission creates rows in
            // GameManager's list order.
            int index = GameManager.instance.listDailyMission.FindIndex((InfoDailyMissionInbound a) => { return a.id == mission.missionType; });
			RewardServer reward = null;
			float delayTime = 0;
            if (mission.itemNumber > 0)
            {
				reward = new RewardServer { type = TypeReward.ITEM,
					id = mission.itemID,
					quantity = mission.itemNumber
				};
                GameManager.instance.data.profile.AddReward(reward);
                SceneUIController.instance.dataInventory.UpdateCardByReward(reward);
            }

            // The reward canvas waits 3 seconds when coin or experience effects will play, and
            // opens at once otherwise; with no item, reward stays null and a null list is passed.
            if (mission.playerCoin > 0 || mission.playerExp > 0) {
				delayTime = 3f;
            }

			SceneUIController.instance.OpenCanvasReward (reward != null?new List<RewardServer> { reward }:null, delayTime);

			if (mission.playerCoin > 0) {
				// The flying effects start from this row's icon positions.
				SceneUIController.instance.lobbyController.effectCoin.AddValue (listDailyMission[index].imgIconCoin.transform.position);
			}

			if (mission.playerExp > 0) {
				SceneUIController.instance.lobbyController.effectExp.AddValue (listDailyMission[index].imgIconExp.transform.position);
			}

            GameManager.instance.data.profile.AddCoin(mission.playerCoin);
            GameManager.instance.data.profile.AddExp(mission.playerExp);
            SceneUIController.instance.lobbyController.SetCoin();
            // The requirement table is indexed by level - 1, so level 1 reads entry 0.
            SceneUIController.instance.lobbyController.SetExpLobby(GameManager.instance.data.profile.experience, GameManager.instance.data.profile.listExpRequimentLevelup[GameManager.instance.data.profile.level - 1]);
			// Also credits the item to hero items, updating an existing entry for that ID or
			// adding a new one.
			if (mission.itemNumber > 0) {
				if (GameManager.instance.data.profile.CheckContainItem (mission.itemID)) {
					GameManager.instance.data.profile.UpdateItemHero (mission.itemID, mission.itemNumber);
				} else {
					GameManager.instance.data.profile.AddItemHero (mission.itemID, mission.itemNumber);
				}
			}
            // The flag is stored in GameManager data, so later SetProgressDailyMisson refreshes
            // show the row as DONE.
            GameManager.instance.listDailyMission[index].isRecieveReward = true;
            listDailyMission[index].SetDone();
        }
	}

	/// <summary>
	/// Achievement rewards are diamonds and experience, with no item. The id is appended to
	/// listAchievementRewarded, which SetProgressAchievement checks to show DONE.
	/// </summary>
	void CallbackAchievement(RewardAchievementInbound achievement){
		if (achievement.returnCode == 0) { 
			string event_name = "Mission_" + achievement.achievementId;
			GAManager.TrackEvent ("Mission", event_name + "_Trophy_Completed");
			SoundManager.instance.PlayFxSound ("Reward", false);
			int indexAchievement = GameManager.instance.listAchievement.FindIndex ((InfoAchievementInbound a) => {
				return a.id == achievement.achievementId;
			});
			float delayTime = 0;
			if (achievement.diamond > 0 || achievement.exp > 0) {
				delayTime = 3f;
			}
			SceneUIController.instance.OpenCanvasReward (null,delayTime);
			if (achievement.diamond > 0) {
				SceneUIController.instance.lobbyController.effectDiamond.AddValue (listAchievement [indexAchievement].imgIconDiamond.transform.position);
			}

			if (achievement.exp > 0) {
				SceneUIController.instance.lobbyController.effectExp.AddValue (listAchievement [indexAchievement].imgIconExp.transform.position);
			}

			GameManager.instance.data.profile.AddDiamond (achievement.diamond);
			GameManager.instance.data.profile.AddExp (achievement.exp);
			GameManager.instance.data.profile.listAchievementRewarded.Add (achievement.achievementId);
			SceneUIController.instance.lobbyController.SetExpLobby(GameManager.instance.data.profile.experience, GameManager.instance.data.profile.listExpRequimentLevelup[GameManager.instance.data.profile.level - 1]);
			SceneUIController.instance.lobbyController.SetDiamond ();
			listAchievement [indexAchievement].SetDone ();
		}
	}

    //CONFIG DATA
    void InitMission(){
        // The diamond amount is fixed at 0, so every daily row hides its diamond panel.
        listDailyMission = new List<ElementMission>();
        int length = GameManager.instance.listDailyMission.Count;
        for (int i = 0; i < length; i++)
        {
    
            ElementMission element = Instantiate(prefabElementMission).GetComponent<ElementMission>();
            element.transform.SetParent(contentDailymission,false);
            element.id = GameManager.instance.listDailyMission[i].id;
            element.SetContentMission(Localization.Get(GameManager.instance.listDailyMission[i].descriptionId),GameManager.instance.listDailyMission[i].quantity);
            element.SetExp(GameManager.instance.listDailyMission[i].exp);
            element.SetCoin(GameManager.instance.listDailyMission[i].coin);
            element.SetDiamond(0);
            element.SetProgressDailyMisson(GameManager.instance.listDailyMission[i]);
            listDailyMission.Add(element);
        }

        // Runs after all rows exist: claimed rows go to the bottom and lose isSuccess even when
        // their progress is below quantity.
        for (int i = 0; i < length; i++) {
            if (GameManager.instance.listDailyMission[i].isRecieveReward) {
                listDailyMission[i].rec.SetAsLastSibling();
                listDailyMission[i].isSuccess = false;
            }
        }
    }

    void InitAchievement(){
        // The coin amount is fixed at 0, so every achievement row hides its coin panel.
        listAchievement = new List<ElementMission>();
        int length = GameManager.instance.listAchievement.Count;
        for (int i = 0; i < length; i++)
        {
            ElementMission element = Instantiate(prefabElementMission).GetComponent<ElementMission>();
            element.id = GameManager.instance.listAchievement[i].id;
            element.transform.SetParent(contentAchievement, false);
            element.SetContentMission(Localization.Get(GameManager.instance.listAchievement[i].descriptionId),GameManager.instance.listAchievement[i].quantity);
            element.SetExp(GameManager.instance.listAchievement[i].exp);
            element.SetCoin(0);
            element.SetDiamond(GameManager.instance.listAchievement[i].diamond);
			element.SetProgressAchievement(GameManager.instance.listAchievement[i].playerStatisticIndex,GameManager.instance.listAchievement[i].quantity,GameManager.instance.listAchievement[i].place);
			listAchievement.Add(element);
        }

		// For each rewarded id, the first achievement row with that id is moved last and made
		// unclaimable.
		int length2 = GameManager.instance.data.profile.listAchievementRewarded.Count;
		for (int i = 0; i < length2 ; i++) {
			for(int j = 0;j<length;j++){
				if(GameManager.instance.data.profile.listAchievementRewarded[i] == GameManager.instance.listAchievement[j].id){
					listAchievement [j].rec.SetAsLastSibling ();
					listAchievement [j].isSuccess = false;
					break;
				}
			}
		}
    }

	//CLICK EVENt
	public void SetActiveDailyMission(){
		// Re-reads GameManager data into every daily row each time the tab is shown, then shows
		// this tab's On object and hides its Off button.
		SoundManager.instance.PlayFxSound ("Button", false);
        int length = listDailyMission.Count;
		canvasDailyMisson.enabled = true;
		canvasAchiement.enabled = false;
        isTapMission = true;
        for (int i = 0; i < length; i++)
        {
            ElementMission element = listDailyMission[i];
            element.SetProgressDailyMisson(GameManager.instance.listDailyMission[i]);
        }
		btAchievementOn.SetActive (false);
        btAchievementOff.gameObject.SetActive(true);
        btDailyMissionOn.SetActive(true);
        btDailyMissionOff.gameObject.SetActive(false);
	}

	public void SetActiveAchievement(){
		// Same as the daily tab, re-reading player statistics for each achievement row.
		SoundManager.instance.PlayFxSound ("Button", false);
        int length = listAchievement.Count;
		canvasDailyMisson.enabled = false;
		canvasAchiement.enabled = true;
        isTapMission = false;
        for (int i = 0; i < length; i++) {
            ElementMission element = listAchievement[i];
            element.SetProgressAchievement(GameManager.instance.listAchievement[i].playerStatisticIndex, GameManager.instance.listAchievement[i].quantity, GameManager.instance.listAchievement[i].place);
        }
		btAchievementOn.SetActive (true);
		btAchievementOff.gameObject.SetActive (false);
		btDailyMissionOn.SetActive (false);
        btDailyMissionOff.gameObject.SetActive(true);
	}

	public void Back(){
		SceneUIController.instance.CloseCanvasMission ();
	}

	public void CloseMission(){
		canvasDailyMisson.enabled = false;
		canvasAchiement.enabled = false;
		gameObject.SetActive (false);
	}

	public void AcitiveMission(){
		// Opens on the remembered tab, and the callbacks are reassigned here so server replies
		// reach this instance.
		gameObject.SetActive (true);
		canvasDailyMisson.enabled = isTapMission;
		canvasAchiement.enabled = !isTapMission;
        if (isTapMission)
        {
            SetActiveDailyMission();
        }
        else
        {
            SetActiveAchievement();
        }
		GameManager.instance.gameConnector.callBackShareInvite = CallbackShareInvite;
		GameManager.instance.gameConnector.callBackRewardMission = CallbackMission;
		GameManager.instance.gameConnector.callBackRewardAchievement = CallbackAchievement;
	}
}
