/*
 * Fills one leaderboard row from either an SDK leaderboard record or a Facebook friend entry. It
 * sets the rank display, name, score and the cup or star icon. OkIsMe swaps in the highlight
 * background for the local user.
 */
using UnityEngine;
using UnityEngine.UI;
using ALLATRO.Sdk.Services.Interfaces;
using Facebook.Unity;
using ALLATRO.Sdk.Social;

public class ElementUILeaderboard : MonoBehaviour {
    public Sprite[] sprOrders;
    public Sprite sprIsMe;
    public Image background;
    public Image iconOrder;
    public Image avatar;
    public Image fbAvatar;
    public Text txtName;
    public Text txtStar;
    public Text txtOrder;
    public GameObject gFbAvatarBorder;
    public GameObject gPvPCup;
    public GameObject gCampaignStar;

    /// <summary>
    /// Zero-based position, as passed by the caller; hidden from the Inspector because it is set at
    /// runtime.
    /// </summary>
    [HideInInspector]
    public int rank;
    public LeaderboardData data;
    
    public void ShowData(LeaderboardData data, int rank, bool isPvP) {
        this.rank = rank;
        this.data = data;
		gPvPCup.SetActive (isPvP);
		gCampaignStar.SetActive (!isPvP);
		avatar.gameObject.SetActive(true);
        // The stored avatar_id is parsed and reduced by one before the avatar lookup.
        avatar.sprite = GameManager.instance.data.GetAvatar(int.Parse(data.Data["avatar_id"].ToString())-1);

        // The first three ranks use medal sprites, so sprOrders needs at least three entries;
        // other ranks show the 1-based number, e.g. rank 3 shows "4".
        if (rank < 3) {
			iconOrder.gameObject.SetActive(true);
			iconOrder.sprite = sprOrders[rank];
        } else {
			txtOrder.gameObject.SetActive(true);
			txtOrder.text = (rank+1)+string.Empty;
        }

        txtName.text = data.Username;
        txtStar.text = data.Value.ToString();
    }

    public void ShowData(FbUserInfo data, int rank) {
		gPvPCup.SetActive (false);
		gCampaignStar.SetActive (true);
        this.rank = rank;
        
        if (rank < 3) {
			iconOrder.gameObject.SetActive(true);
			iconOrder.sprite = sprOrders[rank];
        } else {
			txtOrder.gameObject.SetActive(true);
			txtOrder.text = (rank+1)+string.Empty;
        }

        txtName.text = data.Name;
        txtStar.text = data.Score.ToString();

        // Reveals the Facebook avatar frame; FbController loads the picture itself from the URL.
        fbAvatar.transform.parent.gameObject.SetActive(true);
		gFbAvatarBorder.SetActive (true);
        FbController.Instance.SetProfilePicture(data.ProfileImageURL, fbAvatar);
    }

    public void OkIsMe() {
        background.sprite = sprIsMe;
    }
}
