/*
 * Drives the lobby's main screen. It wires each button to a handler that mostly opens a canvas
 * through SceneUIController, sends a server request or sets the game mode, and it keeps the
 * notification badges in step with profile data held by GameManager. Start does the one-time
 * wiring and subscribes SetNoteSpin to the server clock's spin event, while OnEnable refreshes the
 * spin and chat badges and the PVP lock overlays on every activation. The gift, event, mission and
 * spin badge setters each end by calling SetNoteMenuRight, which keeps the aggregate badge
 * current. The 1vs1 and free-for-all buttons in the PVP panel lead through ClickPVP to
 * CheckUnlockPVP, which gates on campaign progress.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using ALLATRO.Sdk.Services.Manager;
using ALLATRO.Sdk.Game;
using ALLATRO.Sdk.Social;
using Facebook.Unity;

public class BoddyLobbyController : MonoBehaviour
{
    [Header("CHAT")]
    [Space(10)]
    public UILobbyChat uiLobbyChat;
    [Header("CHEST")]
    [Space(10)]
    public LobbyChestController lbChestController;
    [Header("MENU RIGHT")]
    [Space(10)]
    public UIMenuLobbyRight uiMenuRight;
    [Header("Menu Right")]
    [Space(10)]
    public Button btIAPOnTime;
    public Button btGift;
    public Button btMisson;
    public Button btSpin;
    public Button btEvent;
    public Button btNew;
    public GameObject objNoteMenuRight;
    public GameObject objNoteGift;
    public GameObject objNoteSpin;
    public GameObject objNoteEvent;
    public GameObject objNoteMission;
    [Space(10)]
    public UILobbyClock clockSpin;
    public UILobbyClock clockDailyGift;

    [Header("MENU OTHER")]
    [Space(10)]
    public Button btSetting;
    public Button btLeaderBoad;
    public Button btAchievement;
    public Button btMail;
    public Button btCloseMenuOther;
    public Button btOpenMenuOther;
    public Animator aniMenuOther;
    public GameObject gNoteMail;
    public GameObject gNoteMenuOther;

    [Header("CHAT")]
    [Space(10)]
    public Button btChat;
    public GameObject gNoteChat;

    [Header("BODY")]
    [Space(10)]
    public Button btCampaign;
    public Button btPVP;
    public GameObject panelPVP;
    public Button bt1vs1;
    public Button btFreeForAll;
    public Button btFriendBattle;
    public List<GameObject> gLockPvps;
    public Transform panelModelHero;
    /// <summary>
    /// Records whether the side menu is open. ClickMenu flips it, and OnDisable and ClickCloseMenu
    /// read it together with the close button's visibility.
    /// </summary>
    bool isOpenMenu;
    /// <summary>
    /// Completed campaign entries plus one, computed in OnEnable and used only for the PVP lock
    /// overlays.
    /// </summary>
    int levelUnlock;
    /// <summary>
    /// Animator trigger names used by ClickMenu. They must match the trigger parameters on
    /// aniMenuOther's controller.
    /// </summary>
    private string ani_open = "triggerOpen";
    private string ani_close = "triggerClose";
    /// <summary>
    /// Raised when the mail button is clicked, before mails are requested. Nothing in this class
    /// clears it.
    /// </summary>
    [HideInInspector]
    public bool isClickMail = false;

    /// <summary>
    /// Unity runs Start once, after the first OnEnable, so the listener wiring here is not repeated
    /// when the lobby is re-enabled. The on-time IAP button is shown only while the profile's
    /// on-time flag is set.
    /// </summary>
    private void Start()
    {
        lbChestController.Init();
        AddEventClick();

        //update spin
        ServerTimeController.instance.callBackEndSpinCountdown += SetNoteSpin;
        btIAPOnTime.gameObject.SetActive(GameManager.instance.data.iapOntimeData.isOntime);

        uiMenuRight.Open();

    }

    /// <summary>
    /// Runs on every activation, so the badges and locks pick up profile changes made while the
    /// lobby was hidden.
    /// </summary>
    private void OnEnable()
    {
        levelUnlock = GameManager.instance.data.profile.listCampaign.Count + 1;

        SetNoteSpin();
        SetNoteChat();
        // A lock overlay is shown while the player's level is below the unlock level. With 4
        // campaign entries the level is 5, so the locks show when unlockPvpLevel is 6 or more.
        // CheckUnlockPVP applies the same threshold on click.
        gLockPvps.ForEach(a => a.SetActive(levelUnlock < GameManager.instance.unlockPvpLevel));
    }
    /// <summary>
    /// Closes the side menu if it was left open, so the menu is closed when the lobby is shown
    /// again.
    /// </summary>
    void OnDisable()
    {
        if (isOpenMenu && btCloseMenuOther.gameObject.activeSelf)
        {
            ClickMenu();
        }
    }

    void OnDestroy()
    {
        // The null check skips unsubscribing when the server clock's instance no longer exists.
        if (ServerTimeController.instance != null)
            ServerTimeController.instance.callBackEndSpinCountdown -= SetNoteSpin;
    }

    /// <summary>
    /// Adds anonymous listeners, which cannot be removed one by one. Calling this a second time
    /// would make each click run its handler twice.
    /// </summary>
    void AddEventClick()
    {
        btMisson.onClick.AddListener(() => { ClickMission(); });
        btGift.onClick.AddListener(() => { ClickGift(); });
        btSpin.onClick.AddListener(() => { ClickSpin(); });
        btEvent.onClick.AddListener(() => { ClickEvent(); });
        btNew.onClick.AddListener(() => { ClickNew(); });

        btOpenMenuOther.onClick.AddListener(() => { ClickMenu(); });
        btCloseMenuOther.onClick.AddListener(() => { ClickCloseMenu(); });

        btMail.onClick.AddListener(() => { ClickMail(); });
        btLeaderBoad.onClick.AddListener(() => { ClickLeaderBoard(); });
        btAchievement.onClick.AddListener(() => { ClickAchievement(); });
        btSetting.onClick.AddListener(() => { ClickSetting(); });

        btCampaign.onClick.AddListener(() =>
        {
            SoundManager.instance.PlayFxSound("Button");
            ClickCampaign();
        });
        btPVP.onClick.AddListener(() =>
        {
            SoundManager.instance.PlayFxSound("Button");
            ShowPanelPVP();
        });
        // The 1vs1 button stores mode 2 and the free-for-all button stores mode 4 in
        // GameManager.modePVP, before the unlock check runs.
        bt1vs1.onClick.AddListener(() => { ClickPVP(2); });
        btFreeForAll.onClick.AddListener(() => { ClickPVP(4); });

        btFriendBattle.onClick.AddListener(() =>
        {
            SoundManager.instance.PlayFxSound("Button");
            ClickFriend();
            PutGAJoinModeFriends();
        });

        btIAPOnTime.onClick.AddListener(() =>
        {
            ClickIapOntime();
        });

        btChat.onClick.AddListener(() => { ClickChat(); });
    }

    /// <summary>
    /// The aggregate badge is shown when at least one of the gift, event, mission or spin badges is
    /// active.
    /// </summary>
    public void SetNoteMenuRight()
    {
        objNoteMenuRight.SetActive(objNoteGift.activeSelf || objNoteEvent.activeSelf || objNoteMission.activeSelf || objNoteSpin.activeSelf);
    }

    /// <summary>
    /// The time is the free-spin countdown, lowered to the video-spin countdown when both are
    /// positive and the video countdown is shorter. For example, free 300 with video 120 gives 120,
    /// free 300 with video 0 gives 300, and free 0 gives 0 whatever the video value. A time of 0
    /// shows the badge and hides the clock, because UILobbyClock.Init deactivates itself for
    /// non-positive times.
    /// </summary>
    public void SetNoteSpin()
    {
        SpinProfile spinData = GameManager.instance.data.profile.spin;
        float time = 0;
        if (spinData.countdownFreeSpin > 0)
        {
            time = spinData.countdownFreeSpin;
        }

        if (spinData.countdownVideoSpin > 0)
        {
            if (time > 0)
            {
                if (time > spinData.countdownVideoSpin)
                {
                    time = spinData.countdownVideoSpin;
                }
            }
        }
        objNoteSpin.gameObject.SetActive(time <= 0);
        clockSpin.Init(time);
        SetNoteMenuRight();
    }

    /// <summary>
    /// A positive gift count shows the badge and passes 0 to the clock, which hides it. With no
    /// gifts, the clock counts down the server's seconds to the end of the day instead.
    /// </summary>
    public void SetNoteGift(int quantityGift)
    {
        objNoteGift.SetActive(quantityGift > 0);

        float time = 0;
        if (quantityGift <= 0)
        {
            time = ServerTimeController.instance.timeToEndDay;
        }
        clockDailyGift.Init(time);
        SetNoteMenuRight();
    }

    /// <summary>
    /// The badge is shown, with an early return, as soon as one loaded event has an ItemType other
    /// than 2. A null or empty list, or a list where every event has ItemType 2, hides it.
    /// </summary>
    public void SetNoteEvent()
    {
        // Logs the event count only when the event list has been loaded.
        if (GameManager.instance.data.mEvents != null)
            Helper.ShowDebugColor(GameManager.instance.data.mEvents.Count, "number Event");
        Helper.ShowDebugColor(GameManager.instance.data.mEvents, "Null or not null");
        if (GameManager.instance.data.mEvents != null && GameManager.instance.data.mEvents.Count > 0)
        {
            for (int i = 0; i < GameManager.instance.data.mEvents.Count; i++)
            {
                if (GameManager.instance.data.mEvents[i].data.ItemType != 2)
                {
                    objNoteEvent.SetActive(true);
                    SetNoteMenuRight();
                    return;
                }
            }
        }
        objNoteEvent.SetActive(false);
        SetNoteMenuRight();
    }

    public void SetNoteMission()
    {
        objNoteMission.SetActive(GameManager.instance.data.profile.CheckMissionSuccess());
        SetNoteMenuRight();
    }

    void ClickGift()
    {
        SceneUIController.instance.OpenCanvasDailyGift();
    }

    /// <summary>
    /// Closes every open canvas before opening the spin canvas. The other right-menu buttons open
    /// their canvas directly.
    /// </summary>
    void ClickSpin()
    {
        SceneUIController.instance.CloseALl();
        SceneUIController.instance.OpenCanvasSpin();
    }

    void ClickEvent()
    {
        SceneUIController.instance.OpenCanvasEvent();
    }

    private void ClickMission()
    {
        SceneUIController.instance.OpenCanvasMission();
    }

    void ClickNew()
    {
        SceneUIController.instance.OpenCanvasNews(GameManager.instance.gameConnector.newsManager.newsList);
    }

    /// <summary>
    /// The menu-other badge is set only here, and it mirrors the mail badge.
    /// </summary>
    public void SetNoteMail()
    {
        gNoteMail.SetActive(GameManager.instance.isMailNotify);
        gNoteMenuOther.SetActive(gNoteMail.activeSelf);
    }

    /// <summary>
    /// Toggles the side menu. Both triggers are reset first because an Animator trigger stays set
    /// until it is consumed, and a trigger left over from a quick earlier click could replay the
    /// opposite animation. Opening also asks the SDK to load its more-games list and shows the
    /// close button.
    /// </summary>
    public void ClickMenu()
    {
        aniMenuOther.ResetTrigger(ani_close);
        aniMenuOther.ResetTrigger(ani_open);
        if (isOpenMenu)
        {
            isOpenMenu = false;
            btCloseMenuOther.gameObject.SetActive(false);
            aniMenuOther.SetTrigger(ani_close);

        }
        else
        {
            SdkManager.Instance.MoreGamesManager.LoadMoreGames(0, 0, false);
            isOpenMenu = true;
            btCloseMenuOther.gameObject.SetActive(true);
            aniMenuOther.SetTrigger(ani_open);
        }
    }

    /// <summary>
    /// Acts only when the menu is open and its close button is visible, so a stray call can never
    /// reopen the menu through ClickMenu's toggle.
    /// </summary>
    void ClickCloseMenu()
    {
        if (isOpenMenu && btCloseMenuOther.gameObject.activeSelf)
        {
            ClickMenu();
        }
    }

    /// <summary>
    /// Raises isClickMail and then requests mails with arguments 0 and 50. Nothing here opens a
    /// mail canvas.
    /// </summary>
    void ClickMail()
    {
        isClickMail = true;
        GameManager.instance.gameConnector.mailManager.GetMails(0, 50);
    }

    void ClickLeaderBoard()
    {
        SceneUIController.instance.OpenLeaderboard();
    }

    void ClickAchievement()
    {
        GAManager.TrackEvent("More", "Achivement");
        SoundManager.instance.PlayFxSound("Button");
        GooglePlayGameController.Instance.ShowAchievement();
    }

    void ClickSetting()
    {
        SceneUIController.instance.OpenSetting();
    }

    /// <summary>
    /// Ignored while any of three tutorials is active, and while the level chooser is already
    /// visible with its scroll map able to move. Otherwise it opens the campaign map chooser.
    /// </summary>
    public void ClickCampaign()
    {
        if (Tutorials.instance.isTutorialOpenBox || Tutorials.instance.isTutorialUpGradePowerupCard || Tutorials.instance.isTutorialUpgradeHero)
            return;
        if (SceneUIController.instance.canvasChooseLevel.activeSelf && ScrollMapController.instance.isAllowMove)
        {
            return;
        }

        SceneUIController.instance.OpenCampaignChoseMap();
    }

    /// <summary>
    /// Hides the mode panel and goes through the unlock check. The chosen mode stays stored in
    /// GameManager even when the check fails.
    /// </summary>
    void ClickPVP(int modePVP)
    {
        SoundManager.instance.PlayFxSound("Button");
        GameManager.instance.modePVP = modePVP;
        panelPVP.SetActive(false);
        CheckUnlockPVP(TYPE_MODE.PVP);
    }

    /// <summary>
    /// When online play is not allowed, the mode panel is skipped: the game switches to PVE and
    /// goes straight to hero selection.
    /// </summary>
    void ShowPanelPVP()
    {
        if (GameManager.instance.isAllowOnline)
        {
            panelPVP.SetActive(true);
        }
        else
        {
            GameManager.instance.type_Mode = TYPE_MODE.PVE;
            SceneUIController.instance.OpenChooseHeroCampain(true);
        }
    }

    void ClickIapOntime()
    {
        Helper.ShowDebug("da hoan thanh");
        SceneUIController.instance.OpenCanvasIAPOnTime();
    }

    void ClickPVE()
    {

        CheckUnlockPVP(TYPE_MODE.PVE);
    }

    /// <summary>
    /// Always requests in-game friends from the server and hides the mode panel. If Facebook is
    /// logged in, it fetches the user's info and, inside that callback, sends the id parsed as a
    /// long. LoadFriend starts right away without waiting for that callback. If Facebook is not
    /// logged in, the login panel is shown instead.
    /// </summary>
    void ClickFriend()
    {
        GameManager.instance.gameConnector.friendProtocol.GetFriendIngameRequest();

        if (FB.IsLoggedIn)
        {
            FbController.Instance.GetUserInfomation(info =>
            {
                FriendOutbound data = new FriendOutbound();
                data.facebookId = long.Parse(info.Id);

                GameManager.instance.gameConnector.friendProtocol.LoginFacebookRequest(data);
            });

            LoadFriend();
            FriendController.instance.panelLogginFB.SetActive(false);
        }
        else
        {
            FriendController.instance.panelLogginFB.SetActive(true);
        }

        panelPVP.SetActive(false);
    }

    /// <summary>
    /// Empties the fbUsers list in place, or creates it when it is null, then asks FbController for
    /// friends with a count of 50. The callback appends the results to that same list. It requests
    /// the server's Facebook-friend data only when at least one friend comes back, so an empty
    /// result leaves the list empty and sends nothing.
    /// </summary>
    public void LoadFriend()
    {
        int countFriendLastTime = 0;

        if (GameManager.instance.data.fbUsers == null)
        {
            GameManager.instance.data.fbUsers = new List<FbUserInfo>();
        }
        else
        {
            countFriendLastTime = GameManager.instance.data.fbUsers.Count;

            if (countFriendLastTime > 0)
            {
                GameManager.instance.data.fbUsers.RemoveRange(0, countFriendLastTime);
            }
        }

        FbController.Instance.GetFriends(50, true, listFriends =>
        {
            countFriendLastTime = listFriends.Count;
            if (countFriendLastTime > 0)
            {
                for (int i = 0; i < countFriendLastTime; i++)
                {
                    GameManager.instance.data.fbUsers.Add(listFriends[i]);
                }
                GameManager.instance.gameConnector.friendProtocol.GetFriendFacebookRequest();
            }
        });
    }

    public void OneTimeBuyed()
    {
        btIAPOnTime.gameObject.SetActive(false);
    }

    /// <summary>
    /// Recomputes the level from the campaign list, so progress made since OnEnable counts. At or
    /// above the unlock level, it sets the mode and opens hero selection. Below it, a dialog is
    /// shown whose button opens the campaign map chooser.
    /// </summary>
    void CheckUnlockPVP(TYPE_MODE type)
    {
        int currentLevel = GameManager.instance.data.profile.listCampaign.Count + 1;
        if (currentLevel >= GameManager.instance.unlockPvpLevel)
        {
            GameManager.instance.type_Mode = type;
            SceneUIController.instance.OpenChooseHeroCampain(true);
        }
        else
        {
            DialogBehaviour.Instance.ShowDialog("MESSAGE", "You need pass map " + GameManager.instance.unlockPvpLevel + " - campaign to unlock", () => { SceneUIController.instance.OpenCampaignChoseMap(); });
        }
    }

    /// <summary>
    /// Looks up the skin through the hero's save id, but shows the model through its server id.
    /// SetParent with false keeps the model's local transform, so it is placed in this panel's
    /// local space.
    /// </summary>
    public void SetupHeroShow()
    {
        int skin = (int)ProfileManager.userProfile.idSkinHero[Config.ConvertIdHeroClientToHeroSave((int)GameManager.instance.typePlayer)];
        SceneUIController.instance.dataModelHero.ResetModelHero();
        SceneUIController.instance.dataModelHero.transform.SetParent(panelModelHero, false);
        SceneUIController.instance.dataModelHero.ShowModelHero(Config.ConvertIdHeroClientToServer((int)GameManager.instance.typePlayer), skin);
    }

    void ClickChat()
    {
        SceneUIController.instance.OpenCanvasChat();
    }
    /// <summary>
    /// The chat badge follows GameManager's new-chat flag and is refreshed on each OnEnable.
    /// </summary>
    public void SetNoteChat()
    {
        gNoteChat.SetActive(GameManager.instance.isNewChat);
    }
    public void ClosePanelModePVP()
    {
        panelPVP.SetActive(false);
    }

    public void PutGAJoinModeFriends()
    {
        GAManager.TrackEvent("PVP", "Fiends", "Choose");
    }
}
