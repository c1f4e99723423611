/*
 * Connects the lobby's free-chest and win-chest buttons to server requests and applies the
 * server's replies. Init, which the lobby controller calls from Start, hands the profile's chest
 * objects to UIChestFree and UIChestWin. OnEnable installs this object's handlers on the game
 * connector. A click sends a request only when the chest UI shows its open state, and each
 * successful reply updates the profile and redraws the chest UI.
 */
using UnityEngine;
using UnityEngine.UI;
using Blue;

public class LobbyChestController : MonoBehaviour {
    public UIChestFree uiChestFree;
    public UIChestWin uiChestWin;

    public Button btOpenFree;
    public Button btOpenWin;

    public Button btVideoAdsFree;
	// Use this for initialization
	void Start () {

        btOpenFree.onClick.AddListener(()=> { ClickOpenFree(); });
        btOpenWin.onClick.AddListener(() => { ClickOpenWin(); });
        btVideoAdsFree.onClick.AddListener(() => { ClickViewAdsChestFree(); });

    }

    private void OnEnable()
    {
        // These are plain assignments, so each callback has a single handler, any earlier handler
        // is replaced, and re-enabling does not stack duplicates.
        GameManager.instance.gameConnector.callbackOpenChestFree = HandleCallBackOpenChestFree;
        GameManager.instance.gameConnector.callbackOpenChestWin = HandleCallBackOpenChestWin;
        GameManager.instance.gameConnector.callbackViewAdsChestFree = HandleCallBackViewAdsChestFree;
    }

    private void OnDisable()
    {
        
    }

    /// <summary>
    /// A non-zero error code is ignored with no feedback. On success, the countdown and remaining
    /// video count are written to the profile before ShowData so the chest redraws from the new
    /// values. The reward canvas opens with index 0, and the coin and diamond counters are
    /// refreshed.
    /// </summary>
    void HandleCallBackOpenChestFree(OpenChestFreeInbound data)
    {
        if (data.errorCode == 0)
        {
            GameManager.instance.data.profile.UpdateChestFree(data.countdown, data.countWatchVideo);
            GameManager.instance.data.profile.AddRewards(data.rewards);
            SceneUIController.instance.dataInventory.UpdateCardByReward(data.rewards);

            SceneUIController.instance.OpenCanvasOpenChest(data.rewards, OpenChestController.TypeChest.Reward, 0, true);
            SceneUIController.instance.lobbyController.SetCoin();
            SceneUIController.instance.lobbyController.SetDiamond();
            uiChestFree.ShowData();
			GAManager.TrackEvent ("Freechest", "Open_freechest");
        }
    }

    /// <summary>
    /// On success, this grants the rewards, opens the reward canvas with index 1 and refreshes the
    /// currency counters. It sets the win chest's score to 0 before redrawing, so ShowData starts
    /// from an empty progress bar or from the new countdown.
    /// </summary>
    void HandleCallBackOpenChestWin(OpenChestWinInbound data)
    {
        if (data.errorCode == 0)
        {
            GameManager.instance.data.profile.UpdateChestWin(data.countdown, data.maxScore);
            uiChestFree.ShowData();

            GameManager.instance.data.profile.AddRewards(data.rewards);
            SceneUIController.instance.dataInventory.UpdateCardByReward(data.rewards);

            SceneUIController.instance.OpenCanvasOpenChest(data.rewards, OpenChestController.TypeChest.Reward, 1, true);
            SceneUIController.instance.lobbyController.SetCoin();
            SceneUIController.instance.lobbyController.SetDiamond();

            uiChestWin.data.score = 0;
            uiChestWin.ShowData();
			GAManager.TrackEvent ("Winchest", "Open_Winchest");
        }
    }

    /// <summary>
    /// A successful ad reply only updates the free chest's countdown and video count. It grants no
    /// rewards.
    /// </summary>
    void HandleCallBackViewAdsChestFree(ViewAdsChestFreeInbound data)
    {
        if (data.errorCode == 0)
        {
            GameManager.instance.data.profile.UpdateChestFree(data.countdown, data.countWatchVideo);
            uiChestFree.ShowData();
			GAManager.TrackEvent ("Freechest", "Watchvideo_freechest");
        }
    }

    /// <summary>
    /// In the open state, the request goes to the server and the result comes back through
    /// HandleCallBackOpenChestFree. Otherwise the chest info canvas opens, with true marking the
    /// free chest.
    /// </summary>
    void ClickOpenFree()
    {
        SoundManager.instance.PlayFxSound("Button");
        if (uiChestFree.gOpen.activeSelf)
        {
            GameManager.instance.gameConnector.requestServer.OpenChestFree();
            
        }
        else
        {
            SceneUIController.instance.OpenCanvasInfoChest(true);
        }
    }

    void ClickOpenWin()
    {
        SoundManager.instance.PlayFxSound("Button");
        if (uiChestWin.gOpen.activeSelf)
        {
            GameManager.instance.gameConnector.requestServer.OpenChestWin();
            
        }
        else
        {
            SceneUIController.instance.OpenCanvasInfoChest(false);
        }
    }

    /// <summary>
    /// Acts only while the video button is visible. It sets the ads controller's reward type before
    /// the ad is shown, and shows a message dialog when no ad is loaded.
    /// </summary>
    void ClickViewAdsChestFree()
    {
        if (uiChestFree.gVideoAds.activeSelf)
        {
            SoundManager.instance.PlayFxSound("Button");
            if (AdsController.instance.IsFreeChestAdsLoaded())
            {
                AdsController.instance.typeRewardAds = TYPE_REWARD_ADS.CHEST_FREE;
                AdsController.instance.ShowFreeChestAds();
            }
            else
            {
                DialogBehaviour.Instance.ShowDialog("MESSAGE", "Sorry. No ads to display!");
            }
        }
    }

    public void Init()
    {
        uiChestFree.Init(GameManager.instance.data.profile.chestFree);
        uiChestWin.Init(GameManager.instance.data.profile.chestWin);
    }

	/// <summary>
	/// Sends the free-chest ad request to the server. The reply is handled by
	/// HandleCallBackViewAdsChestFree.
	/// </summary>
	public void ViewAdsDone()
	{
		GameManager.instance.gameConnector.requestServer.ViewAdsChestFree();
	}
}
