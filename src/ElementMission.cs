/*
 * One row of the mission or achievement list. MissionController fills in its texts and reward
 * amounts, then calls SetProgressAchievement or SetProgressDailyMisson to put the row into one of
 * three states: in progress, COMPLETE (claimable) or DONE (claimed). RecieveGift reads isSuccess
 * and isTrophy to decide between two actions: it either asks the server for the reward, or it
 * jumps to a screen through DoingMission using the stored place code. SetDone gives the claimed
 * look and is also called by MissionController after a reward reply. Completed rows move to the
 * top of their list and done rows move to the bottom.
 */
using UnityEngine;
using UnityEngine.UI;

public class ElementMission : MonoBehaviour {
	public int id;
	public Text txtNameMission;
	public Text txtExp;
	public Text txtCoin;
	public Text txtDiamond;
	public Text txtProgress;

    public Image imgProgress;
    public Image imgIconDiamond;
    public Image imgIconCoin;
    public Image imgIconExp;
    public Image imgIconGift;
    public Image imgPanel;

    public GameObject fxCoin;
    public GameObject fxProgress;
    public GameObject fxGiftBox;
    public GameObject fxExp;
    public GameObject fxDiamond;

    public GameObject panelCoin;
    public GameObject panelDiamond;
    public GameObject panelGiftBox;

	public RectTransform rec;
	/// <summary>
	/// Set by whichever SetProgress method ran last, and read by RecieveGift to choose between the
	/// achievement and daily reward requests.
	/// </summary>
	bool isTrophy = false;
    /// <summary>
    /// True only while the row shows COMPLETE and is still unclaimed; SetDone and MissionController
    /// clear it.
    /// </summary>
    public bool isSuccess {get;set;}
	/// <summary>
	/// Screen code handed to DoingMission when the row is tapped while it is not claimable.
	/// </summary>
	int place;

	/// <summary>
	/// str is a composite format string, so a "{0}" inside it is replaced by quantity; a quantity
	/// of 5 shows "5" in that place.
	/// </summary>
	public void SetContentMission(string str,int quantity){
		txtNameMission.text = string.Format (str, quantity);
	}

	/// <summary>
	/// A value of zero or below hides the whole coin panel instead of showing 0; this method never
	/// reactivates the panel.
	/// </summary>
	public void SetCoin(int value){
		if (value > 0) {
			txtCoin.text = value.ToString ();
		} else {
			panelCoin.SetActive (false);
		}
	}

	public void SetDiamond(int value){
		if (value > 0) {
			txtDiamond.text = value.ToString ();
		} else {
			panelDiamond.SetActive (false);
		}
	}

	/// <summary>
	/// Experience is always shown, even when it is 0.
	/// </summary>
	public void SetExp(int value){
		txtExp.text = value.ToString();
	}

	/// <summary>
	/// type is a key into playerStatistic; a missing key counts as 0 progress.
	/// </summary>
	public void SetProgressAchievement(int type,int quantity,int place){
		this.place = place;
        isTrophy = true;

		panelGiftBox.SetActive (false);
        int progress;

        if (GameManager.instance.data.profile.playerStatistic.ContainsKey (type)) {
            progress = GameManager.instance.data.profile.playerStatistic [type];
        } else {
            progress = 0;
        }

        isSuccess = false;
        // The progress effect is shown only once some progress exists.
        if (progress == 0) {
            fxProgress.SetActive(false);
        } else {
            fxProgress.SetActive(true);
        }

        // For example, progress 3 of quantity 10 shows "3/10" with a fill of 0.3; the float cast
        // keeps the division from being an integer division that would yield 0.
        if (progress < quantity) {
            txtProgress.text = progress + "/" + quantity;
            imgProgress.fillAmount = progress / (float)quantity;
        } else {
            imgProgress.fillAmount = 1f;
			imgProgress.sprite = SceneUIController.instance.missionController.spr_Progress_Complete;
			imgPanel.sprite = SceneUIController.instance.missionController.spr_Panel_Complete;
			isSuccess = true;
			txtProgress.text = "COMPLETE!";
			// Completed rows are moved to the top of their parent list.
			rec.SetAsFirstSibling();
            // If this id is already in listAchievementRewarded, the row goes straight to DONE,
            // which clears isSuccess and moves it to the bottom.
            for(int i = 0,j= GameManager.instance.data.profile.listAchievementRewarded.Count;i<j;i++){
                if(GameManager.instance.data.profile.listAchievementRewarded[i] == id){
                    SetDone();break;
                } 
            }
        }
	}

    /// <summary>
    /// Same states as achievements, but progress and the claimed flag come from the inbound data; a
    /// randomCardNum of 0 hides the gift panel.
    /// </summary>
    public void SetProgressDailyMisson(InfoDailyMissionInbound inbound){
		if (inbound.randomCardNum == 0) {
			panelGiftBox.SetActive (false);
		}
		isTrophy = false;
        isSuccess = false;
        place = inbound.place;
        if (inbound.progressQuantity == 0) {
            fxProgress.SetActive(false);
        } else {
            fxProgress.SetActive(true);
        }
        if (inbound.progressQuantity < inbound.quantity)
        {
			txtProgress.text = inbound.progressQuantity + "/" + inbound.quantity;
            imgProgress.fillAmount = inbound.progressQuantity / (float)inbound.quantity;
        }
        else
        {
            // Claimed rows go to DONE, and unclaimed rows become COMPLETE and claimable.
            if (inbound.isRecieveReward)
            {
                SetDone();
            }
            else
            {
                isSuccess = true;
                imgProgress.fillAmount = 1f;
                imgProgress.sprite = SceneUIController.instance.missionController.spr_Progress_Complete;
                imgPanel.sprite = SceneUIController.instance.missionController.spr_Panel_Complete;
                txtProgress.text = "COMPLETE!";
				rec.SetAsFirstSibling();
            }
        }
    }

    /// <summary>
    /// Tap handler. A claimable row sends a reward request by id, and MissionController's callbacks
    /// handle the reply; any other row navigates to its place.
    /// </summary>
    public void RecieveGift(){
        if (isSuccess)
        {
			if(isTrophy){
				GameManager.instance.gameConnector.requestServer.RewardAchievement (id);
			}else{
                GameManager.instance.gameConnector.requestServer.RewardDailyMission(id);
			}
        }
        else
        {
            DoingMission(place);
        }
    }

    /// <summary>
    /// With isSuccess false afterwards, later taps navigate through DoingMission instead of asking
    /// for the reward again. Only the coin and diamond icons are null-checked.
    /// </summary>
    public void SetDone(){
        isSuccess = false;

        txtProgress.text = "DONE!";
        imgProgress.fillAmount = 1f;
        if (imgIconCoin != null)
        {
            imgIconCoin.sprite = SceneUIController.instance.missionController.spr_Coin_Done;
        }
        if (imgIconDiamond != null)
        {
            imgIconDiamond.sprite = SceneUIController.instance.missionController.spr_Diamond_Done;
        }
        imgIconExp.sprite = SceneUIController.instance.missionController.spr_Exp_Done;
        imgIconGift.sprite = SceneUIController.instance.missionController.spr_Gift_Done;
        imgProgress.sprite = SceneUIController.instance.missionController.spr_Progress_Done;
		imgPanel.sprite = SceneUIController.instance.missionController.spr_Panel_Done;

		fxCoin.SetActive (false);
		fxProgress.SetActive (false);
		fxGiftBox.SetActive (false);
		fxExp.SetActive (false);
		fxDiamond.SetActive (false);
		// Claimed rows sink to the bottom of the list.
		rec.SetAsLastSibling ();
    }

    /// <summary>
    /// Maps the place code to a screen: 4 to 7 all open the shop, and 10 and 12 act the same; codes
    /// with no case open nothing.
    /// </summary>
    public void DoingMission(int place){
		Debug.Log (place);
		switch (place) {
		case 1:
			GameManager.instance.type_Mode = TYPE_MODE.PVE;
			SceneUIController.instance.OpenChooseHeroCampain (true);
			break;
		case 2:
			SceneUIController.instance.boddyLobbyController.ClickCampaign ();
			break;
		case 3:
			SceneUIController.instance.lobbyController.ClickBtMenuRight (ElementBtLobby.ButtonMenuLobby.CARD);
			break;
		case 4:
			SceneUIController.instance.lobbyController.ClickBtMenuRight (ElementBtLobby.ButtonMenuLobby.SHOP);
			break;
		case 5:
			SceneUIController.instance.lobbyController.ClickBtMenuRight (ElementBtLobby.ButtonMenuLobby.SHOP);
			break;
		case 6:
			SceneUIController.instance.lobbyController.ClickBtMenuRight (ElementBtLobby.ButtonMenuLobby.SHOP);
			break;
		case 7:
			SceneUIController.instance.lobbyController.ClickBtMenuRight (ElementBtLobby.ButtonMenuLobby.SHOP);
			break;
		case 8:
			SceneUIController.instance.OpenShopCoin ();
			break;
		case 9:
			SceneUIController.instance.OpenShopDiamond ();
			break;
		case 10:
			SceneUIController.instance.CloseALl ();
			SceneUIController.instance.lobbyController.ClickBtMenuRight (ElementBtLobby.ButtonMenuLobby.CARD);
			break;
		case 11:
			SceneUIController.instance.CloseALl ();
			SceneUIController.instance.OpenCanvasSpin ();
			break;
		case 12:
			SceneUIController.instance.CloseALl ();
			SceneUIController.instance.lobbyController.ClickBtMenuRight (ElementBtLobby.ButtonMenuLobby.CARD);
			break;
		case 13:
			FacebookManager.Instance.ShowPanelShare ();
			break;
		case 14:
			FacebookManager.Instance.InviteFriends ();
			break;
		default:
			break;
		}
		// The mission canvas closes after every branch, the default one included.
		SceneUIController.instance.CloseCanvasMission ();
	}
}
