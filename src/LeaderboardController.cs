/*
 * Drives a leaderboard panel with three tabs: PvP and campaign lists from the SDK leaderboard
 * service, and a Facebook friends list. Init hides the canvas, clears the cached lists and
 * requests the PvP board. The load-success callback stores that list and requests the campaign
 * board; on the second result it shows the canvas on the PvP tab. Each tab open destroys the
 * current rows, instantiates one ElementUILeaderboard per entry and marks the local user's row. It
 * also fills the fixed top strip with the user's own rank and score. The friend tab needs a
 * Facebook login first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using ALLATRO.Sdk.Services.Manager;
using Facebook.Unity;
using ALLATRO.Sdk.Services.Interfaces;
using ALLATRO.Sdk.Social;

public class LeaderboardController : MonoBehaviour {
    #region COMMON
    [Header("COMMON")]
    public Button btPvP;
    public Button btCampain;
    public Button btFriend;
    public Button btExit;

    [Space(10)]
    public GameObject gTabSelected;
    public GameObject gItemPrefab;
    public GameObject gItemContent;

    [Space(10)]
    public Animator anim;
    #endregion

    #region MY ITEM
    [Space(20)]
    [Header("MY ITEM")]
    public Image imgMyAvatar;
    public Image imgMyFbAvatar;

    [Space(10)]
    public Text txtNum;
    public Text txtName;
    public Text txtStar;

    [Space(10)]
    public GameObject gFbAvatarBorder;
    public GameObject gPvPCup;
    public GameObject gCampaignStar;
    #endregion
    
    #region FRIEND FACEBOOK
    [Space(20)]
    [Header("FRIEND FACEBOOK")]
    public Button btLoginFb;

    [Space(10)]
    public GameObject gFriendLogin;
    #endregion

    private Action onSaveSuccess;
    private Action<int, string> onSaveFail;
    private Action<List<LeaderboardData>> onLoadSuccess;
    private Action<int, string> onLoadFail;

    /// <summary>
    /// Button of the tab currently shown; each OpenTab method sets it, and the click handlers
    /// compare against it to skip reopening the same tab.
    /// </summary>
    private Button currentTab;

    /// <summary>
    /// Cached board results; null means not yet loaded, which OnLoadSuccess uses to decide which
    /// board an incoming result belongs to. Init resets both to null.
    /// </summary>
    private List<LeaderboardData> pvpData;
    private List<LeaderboardData> campaignData;
    private int count;
    private int countF;

    #region Callback
    /// <summary>
    /// Wires the buttons and hands the SDK the four stored callbacks, so leaderboard save and load
    /// results are routed to the handlers below.
    /// </summary>
    private void Start() {
        btExit.onClick.AddListener(() => ClickExit());
        btPvP.onClick.AddListener(() => ClickPvP());
        btCampain.onClick.AddListener(() => ClickCampain());
        btFriend.onClick.AddListener(() => ClickFriend());
        btLoginFb.onClick.AddListener(() => ClickLoginFacebook());

        onSaveSuccess = OnSaveSuccess;
        onSaveFail = OnSaveFail;
        onLoadSuccess = OnLoadSuccess;
        onLoadFail = OnLoadFail;
        SdkManager.Instance.LeaderboardManager.RegisterListener(
            onSaveSuccess, onSaveFail,
            onLoadSuccess, onLoadFail);
    }

    private void OnEnable() {
    }   

    private void OnDisable() {
    }

    public void OnSaveSuccess() {
        Debug.Log("OnSaveSuccess");
    }

    public void OnSaveFail(int code, string msg) {
        Debug.Log("OnSaveFail " + code + " " + msg);
    }

    /// <summary>
    /// Both board requests report here, so a result is assigned by arrival order: the first fills
    /// pvpData and triggers the campaign request, the second fills campaignData. Once both are set,
    /// later results fall through without effect.
    /// </summary>
    public void OnLoadSuccess(List<LeaderboardData> listData) {
        count++;

        if (pvpData == null) {
            // A null result becomes an empty list so the tab loops and ShowMyData can iterate it;
            // the user's own strip then shows "..." as the rank.
            if (listData != null)
                pvpData = listData;
            else
                pvpData = new List<LeaderboardData>();

            // Requests the campaign board with the same range as the PvP request: offset 0, 20
            // entries.
            SdkManager.Instance.LeaderboardManager.LoadLeaderboard(GameManager.instance.campaignLeaderboardId,
                0, 20, false);
            return;
        }

        if (campaignData == null) {
            if (listData != null)
                campaignData = listData;
            else
                campaignData = new List<LeaderboardData>();

            // Init hid the canvas, so the panel stays invisible until both lists exist; the check
            // keeps a repeated result from reopening the tab and replaying the open animation.
            if (GetComponent<Canvas>().enabled == false) {
                GetComponent<Canvas>().enabled = true;
                OpenTabPvP();
                PlayAnimOpen();
            }
            return;
        }
    }

    public void OnLoadFail(int code, string msg) {
        Debug.Log("OnLoadFail " + code + " " + msg);
    }
    #endregion

    private void ClickExit() {
        SceneUIController.instance.CloseLeaderboard();
    }

    private void ClickPvP() {
        // Skips rebuilding rows when this tab is already shown; currentTab is first set when
        // OnLoadSuccess opens the PvP tab.
        if (currentTab.Equals(btPvP))
            return;

        OpenTabPvP();
    }

    private void ClickCampain() {
        if (currentTab.Equals(btCampain))
            return;

        OpenTabCampain();
    }

    private void ClickFriend() {
        if (currentTab.Equals(btFriend))
            return;

        OpenTabFriend();
    }

    /// <summary>
    /// After a successful login, fetches the user's info, posts their score, greets them by name
    /// and fills the friend list; a failed login only shows a message dialog.
    /// </summary>
    private void ClickLoginFacebook() {
        FbController.Instance.LoginWithPublishAction(
            (bool resultLogin) => {
                if (resultLogin) {
                    FbController.Instance.GetUserInfomation(
                        (FbUserInfo info) => {
                            FacebookManager.Instance.PostCurrentScore();
                            DialogBehaviour.Instance.ShowDialog("MESSAGE", "Welcome to Bomber Heroes!\n" + info.Name);
                            LoadFriend();
                        });

                    // Logged as soon as login succeeds, whether or not the user info callback
                    // arrives.
                    GAManager.TrackEvent("Leaderboard", "Login_Facebook");
                }
                else
                    DialogBehaviour.Instance.ShowDialog("MESSAGE", "Login failed!");
            });
    }


    #region PUBLIC FUNCTION
    /// <summary>
    /// Starts a fresh opening: the object is activated with its canvas hidden, and the cached lists
    /// are cleared so OnLoadSuccess treats the next result as PvP. It then requests the PvP board,
    /// offset 0, 20 entries.
    /// </summary>
    public void Init() {
        GetComponent<Canvas>().enabled = false;
        gameObject.SetActive(true);

        pvpData = null;
        campaignData = null;

        SoundManager.instance.PlayFxSound("Button", false);
        SdkManager.Instance.LeaderboardManager.LoadLeaderboard(GameManager.instance.mmrLeaderboardId,
            0, 20, false);

        GAManager.TrackEvent("Leaderboard", "Visitor");
    }

    public void OpenTabPvP() {
        currentTab = btPvP;
        // Moves the selection highlight onto the chosen tab button.
        gTabSelected.transform.localPosition = currentTab.transform.localPosition;
        gFriendLogin.SetActive(false);        
        // Old rows are destroyed before new ones are added, so rows are never reused between tabs.
        ClearAllChild();

        // The top strip is filled before the list; pvpData must be non-null here, which the load
        // callback ensures.
        ShowMyData(pvpData, true);
        for (int i = 0; i < pvpData.Count; i++) {
            GameObject txt = Instantiate(gItemPrefab);
            txt.transform.SetParent(gItemContent.transform, false);
            ElementUILeaderboard item = txt.GetComponent<ElementUILeaderboard>();
            // The 0-based index is passed as the rank; the row turns it into a medal or a 1-based
            // number.
            item.ShowData(pvpData[i], i, true);

            // if isMe
            if (pvpData[i].UserId.Equals(GameManager.instance.data.profile.userId))
                item.OkIsMe();
        }
        
        GAManager.TrackEvent("Leaderboard", "Tab_PvP");
    }

    public void OpenTabCampain() {
        currentTab = btCampain;
        gTabSelected.transform.localPosition = currentTab.transform.localPosition;
        gFriendLogin.SetActive(false);
        ClearAllChild();

        ShowMyData(campaignData, false);
        for (int i = 0; i < campaignData.Count; i++) {
            GameObject txt = Instantiate(gItemPrefab);
            txt.transform.SetParent(gItemContent.transform, false);
            ElementUILeaderboard item = txt.GetComponent<ElementUILeaderboard>();
            // Passing false selects the campaign star icon instead of the PvP cup.
            item.ShowData(campaignData[i], i, false);

            // if isMe
            if (campaignData[i].UserId.Equals(GameManager.instance.data.profile.userId))
                item.OkIsMe();
        }

        GAManager.TrackEvent("Leaderboard", "Tab_Campain");
    }

    public void OpenTabFriend() {
        currentTab = btFriend;
        gTabSelected.transform.localPosition = currentTab.transform.localPosition;        
        ClearAllChild();        

        // When logged in, LoadFriend hides the login prompt and builds the rows. Otherwise the
        // list stays empty and the prompt is shown, while the top strip keeps the previous tab's
        // data.
        if (FB.IsLoggedIn) {            
            LoadFriend();
        }
        else {
            gFriendLogin.SetActive(true);
        }

        GAManager.TrackEvent("Leaderboard", "Tab_Friend");
    }
    
    /// <summary>
    /// Makes two nested async calls: first the user's own Facebook info, then up to 20 friend
    /// scores. Rows are built only inside the inner callback.
    /// </summary>
    public void LoadFriend() {
        gFriendLogin.SetActive(false);
        List<FbUserInfo> fbUsers = new List<FbUserInfo>();
        FbUserInfo myInfo = null;            

        FbController.Instance.GetUserInfomation(
            (FbUserInfo info) => {
                myInfo = info;
                // Without user info, the top strip falls back to the campaign record.
                if (myInfo == null) {
                    ShowMyData(campaignData, false);
                    return;
                }

                int myRank = -1;
                FbController.Instance.GetLeaderboardScoreData(20,
                    (List<FbUserInfo> leaders) => {
                        if (leaders != null && leaders.Count > 0) {
                            fbUsers = leaders;

                            // When the list has room and lacks the user, the user is inserted and
                            // the list is re-sorted by score. Example: five friends returned
                            // without the user gives six entries; if two friends score higher, the
                            // user lands at index 2 and rank 3.
                            if (fbUsers.Count < 20 
                                && !fbUsers.Any(a => a.Id.Equals(myInfo.Id))) {
                                fbUsers.Add(myInfo);
                                fbUsers = fbUsers.OrderByDescending(a => a.Score).ToList();
                            }

                            for (int i = 0; i < fbUsers.Count; i++) {
                                GameObject txt = Instantiate(gItemPrefab);
                                txt.transform.SetParent(gItemContent.transform, false);
                                ElementUILeaderboard item = txt.GetComponent<ElementUILeaderboard>();
                                item.ShowData(fbUsers[i], i);

                                // if isMe
                                if (fbUsers[i].Id.Equals(myInfo.Id)) {
                                    item.OkIsMe();
                                    myRank = i + 1;
                                }
                            }
                        }

                        // Runs even when no friends came back; myRank then stays -1 and the strip
                        // shows "...".
                        ShowMyData(myInfo, myRank);
                });
            });
    }

    /// <summary>
    /// Starts from a record built from the local profile, using MMR for PvP and campaign stars
    /// otherwise. If the user appears in the board, the server's record replaces it and the rank
    /// becomes the 1-based position; e.g. a match at index 4 shows "5.".
    /// </summary>
    private void ShowMyData(List<LeaderboardData> data, bool isPvP) {
        var me = new LeaderboardData() {
            UserId = GameManager.instance.data.profile.userId,
            Username = GameManager.instance.data.profile.name,
            Value = isPvP ? 
                GameManager.instance.data.profile.mmr : 
                GameManager.instance.data.profile.GetCampaignStar(),
            Data = new Dictionary<string, object>() {
                {"avatar_id", GameManager.instance.data.profile.avatarId}
            }
        };        
        int myRank = -1;
        for (int i = 0; i < data.Count; i++) {
            if (data[i].UserId.Equals(me.UserId)) {
                me = data[i];
                myRank = i + 1;
                break;
            }
        }
        
        ShowMyData(me, myRank, isPvP);
    }

    /// <summary>
    /// Switches the strip to the game avatar, hides the Facebook picture and border, and picks the
    /// cup or star icon by isPvP.
    /// </summary>
    private void ShowMyData(LeaderboardData data, int rank, bool isPvP) {
		gPvPCup.SetActive (isPvP);
		gCampaignStar.SetActive (!isPvP);

        imgMyFbAvatar.transform.parent.gameObject.SetActive(false);
        imgMyAvatar.gameObject.SetActive(true);
        gFbAvatarBorder.SetActive(false);
		imgMyAvatar.sprite = GameManager.instance.data.GetAvatar(int.Parse(data.Data["avatar_id"].ToString()));

        txtName.text = data.Username;
		// A rank of -1 (user not found) shows "..." instead of a number.
		if (rank <= 0) {
			txtNum.text = "...";
		} else {
			txtNum.text = rank + ".";
		}
		txtStar.text = data.Value.ToString();
    }

    /// <summary>
    /// Facebook variant of the strip: shows the profile picture that FbController loads from the
    /// URL instead of the game avatar. The rank is -1 or 1-based, as LoadFriend sets it.
    /// </summary>
    public void ShowMyData(FbUserInfo data, int rank) {
        imgMyFbAvatar.transform.parent.gameObject.SetActive(true);
		gFbAvatarBorder.SetActive (true);
        imgMyAvatar.gameObject.SetActive(false);

        txtName.text = data.Name;
        txtNum.text = rank < 0 ? "..." : rank + ".";
        txtStar.text = data.Score.ToString();        
        FbController.Instance.SetProfilePicture(data.ProfileImageURL, imgMyFbAvatar);
    }

    /// <summary>
    /// Hiding the canvas here lets the canvas check in OnLoadSuccess open the panel again after the
    /// next Init.
    /// </summary>
    public void CloseAll() {
        ClearAllChild();
        gameObject.SetActive(false);
        GetComponent<Canvas>().enabled = false;
    }
    #endregion

    #region PRIVATE FUNCTION
    /// <summary>
    /// Destroy is deferred to the end of the frame, so destroying children while iterating them
    /// skips none. New rows added in the same frame briefly coexist with the old ones.
    /// </summary>
    private void ClearAllChild() {
        foreach (Transform child in gItemContent.transform) {
            Destroy(child.gameObject);
        }
    }
    #endregion

    #region ANIMATION
    /// <summary>
    /// Sets the Animator's Open flag, but only when an Animator is assigned.
    /// </summary>
    public void PlayAnimOpen()
    {
        if (anim != null)
            anim.SetBool("Open", true);
    }
    #endregion
}
