/*
 * Drives the friend and invite panels. It pre-spawns three pools of FriendElement rows (in-game
 * invite, friend list and Facebook invite), each holding GameManager.instance.maxFriend entries,
 * and fills them from server friend data through the public Show methods. A two-tab switch between
 * in-game and Facebook friends is held in isTapFriendIngame. SetupTapFriend turns that flag and
 * the Facebook login state into which panels and tab buttons are visible. The online-status
 * methods match incoming ids against each row's playerId, so they only take effect after a Show
 * call has set those ids. The invite selection lives on RoomPVPController and is replaced with an
 * empty list whenever the invite list is reset.
 */
using System.Collections.Generic;
using Facebook.Unity;
using ALLATRO.Sdk.Social;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class FriendController : MonoBehaviour
{
    /// <summary>
    /// Assigned in Start; it is null until then.
    /// </summary>
    public static FriendController instance;
    public GameObject prefabFriend;

    [Header ("INVITE")]
    public GameObject panelLogginFB;
    public Button btLoginFB;
    public Button btAddfriend;
    public Button btInvite;
    public InputField inputFieldIdPlayer;
    public Transform parentTransInvite;
    public List<FriendElement> listInvite;
    public GameObject contentInvite;
    public Button btnCloseInvite;

    [Header ("FRIEND")]
    public Button btTapFriendIngameOff;
    public GameObject btTapFriendIngameOn;
    public Button btTapFriendFBOff;
    public GameObject btTapFriendFBOn;
    public Button btLoginFB_TapFriend;
    public GameObject panelLogginFB_TapFriend;
    public GameObject panelAddFriendIngame;
    public GameObject panelAddFriendFacebook;
    public Transform parentTransFriend;
    public List<FriendElement> listFriend;
    public GameObject contentFriend;
    public bool isTapFriendIngame = true;
    /// <summary>
    /// Written by FriendElement.ClickDelete just before it sends a delete request.
    /// </summary>
    public long idPlayerDelete;
    public TypeFriendUI typeFriendUI;
    private GameObject tempObject;
    private FriendElement tempElement;

    public Transform parentTransInviteFacebook;
    /// <summary>
    /// Not allocated in Start, unlike listFriend and listInvite, so SpawnElement adds to whatever
    /// list this field already holds.
    /// </summary>
    public List<FriendElement> listInviteFacebook;

    private void Start ()
    {
        instance = this;
        // Both lists must exist before SpawnElement fills them, so this order matters.
        listFriend = new List<FriendElement> ();
        listInvite = new List<FriendElement> ();
        SpawnElement ();

        //invite
        btnCloseInvite.onClick.AddListener (() => { ClickCloseInvite (); });
        btLoginFB.onClick.AddListener (() => { LoginFacebook (); });
        btLoginFB_TapFriend.onClick.AddListener (() => { LoginFacebook (); });
        typeFriendUI = TypeFriendUI.INVITE;
        btAddfriend.onClick.AddListener (() => { AddFriend (); });

        //friend
        isTapFriendIngame = true;
        // Applies the in-game tab layout as the initial state, after the flag above is set.
        SetupTapFriend ();
        btTapFriendIngameOff.onClick.AddListener (() => { ClickShowListFriendIngame (); });
        btTapFriendFBOff.onClick.AddListener (() => { ClickShowListFriendFacebook (); });
        btInvite.onClick.AddListener (() =>
        {
            FacebookManager.Instance.InviteFriends ();
        });
    }

    #region FRIEND
    private void ClickShowListFriendIngame ()
    {
        isTapFriendIngame = true;
        // The rows are hidden before the request is sent, so no stale entries stay visible while
        // new data is pending.
        ResetUIFriend ();
        SetupTapFriend ();
        GameManager.instance.gameConnector.friendProtocol.GetFriendIngameRequest ();
    }

    private void ClickShowListFriendFacebook ()
    {
        isTapFriendIngame = false;
        ResetUIFriend ();
        SetupTapFriend ();
        // When not logged in, no data is loaded; SetupTapFriend has already shown the Facebook
        // login panel instead.
        if (FB.IsLoggedIn)
        {
            SceneUIController.instance.boddyLobbyController.LoadFriend ();
        }
    }

    public void SetupTapFriend ()
    {
        // Each tab has an On graphic and an Off button. The selected tab shows its On graphic and
        // hides its Off button, so only the other tab can be clicked.
        if (isTapFriendIngame)
        {
            panelAddFriendFacebook.SetActive (false);
            panelAddFriendIngame.SetActive (true);

            btTapFriendIngameOn.SetActive (true);
            btTapFriendIngameOff.gameObject.SetActive (false);

            btTapFriendFBOff.gameObject.SetActive (true);
            btTapFriendFBOn.SetActive (false);

            panelLogginFB_TapFriend.SetActive (false);
        }
        else
        {
            panelAddFriendIngame.SetActive (false);

            btTapFriendIngameOn.SetActive (false);
            btTapFriendIngameOff.gameObject.SetActive (true);
            btTapFriendFBOff.gameObject.SetActive (false);
            btTapFriendFBOn.SetActive (true);
            // On the Facebook tab, the login state decides between the login prompt and the
            // add-friend panel.
            if(FB.IsLoggedIn)
            {
                panelLogginFB_TapFriend.SetActive (false);
                panelAddFriendFacebook.SetActive (true);
            }else
            {
                panelLogginFB_TapFriend.SetActive (true);
                panelAddFriendFacebook.SetActive (false);
            }
        }
    }

    private void AddFriend ()
    {
        long userId;
        // Input that is not a whole number within long range is ignored without a message, and no
        // request is sent.
        if (!string.IsNullOrEmpty (inputFieldIdPlayer.text) && long.TryParse (inputFieldIdPlayer.text, out userId))
        {
            FriendOutbound friendOutbound = new FriendOutbound ();
            friendOutbound.userId = userId;
            GameManager.instance.gameConnector.friendProtocol.AddFriendByUserIdRequest (friendOutbound);
        }
    }
    #endregion

    private void LoginFacebook ()
    {
        // The callback gets a bool. On success it hides both login panels and loads friends, the
        // same as clicking the Facebook tab while logged in.
        FbController.Instance.LoginWithReadPermission ((result) =>
        {
            if (result)
            {
                panelLogginFB.SetActive (false);
                panelLogginFB_TapFriend.SetActive (false);
                panelAddFriendFacebook.SetActive (true);
                SceneUIController.instance.boddyLobbyController.LoadFriend ();
            }
            else
            {
                DialogBehaviour.Instance.ShowDialog ("MESSAGE", "Login failed!");
            }
        });
    }

    /// <summary>
    /// Builds 3 × maxFriend rows up front; for example, maxFriend 50 gives 150 rows. The Show
    /// methods use these pools by position, so n friends occupy rows 0 to n-1.
    /// </summary>
    public void SpawnElement ()
    {
        for (int i = 0; i < GameManager.instance.maxFriend; i++)
        {
            tempObject = Instantiate (prefabFriend);
            tempObject.transform.SetParent (parentTransInvite, false);
            tempElement = tempObject.GetComponent<FriendElement> ();
            listInvite.Add (tempElement);
        }

        for (int i = 0; i < GameManager.instance.maxFriend; i++)
        {
            tempObject = Instantiate (prefabFriend);
            tempObject.transform.SetParent (parentTransFriend, false);
            tempElement = tempObject.GetComponent<FriendElement> ();
            listFriend.Add (tempElement);
        }

        for (int i = 0; i < GameManager.instance.maxFriend; i++)
        {
            tempObject = Instantiate (prefabFriend);
            tempObject.transform.SetParent (parentTransInviteFacebook, false);
            tempElement = tempObject.GetComponent<FriendElement> ();
            listInviteFacebook.Add (tempElement);
        }
    }

    public void ShowListFriend (FriendInbound friendData, TypeFriendUI typeUI)
    {
        // Hides every friend row and replaces listIdInvite with a new list, which drops any
        // earlier invite selection.
        CloseFriend ();
        RoomPVPController.instance.listIdInvite = new List<long> ();
        switch (typeUI)
        {
            case TypeFriendUI.FRIEND:
            contentFriend.SetActive (true);
            for (int i = 0; i < friendData.listFriend.Count; i++)
            {
                listFriend[i].SetLayout (friendData.listFriend[i]);
                listFriend[i].gameObject.SetActive (true);
            }
            break;

            case TypeFriendUI.INVITE:
            contentInvite.SetActive (true);
            // ResetUI also disables the room invite button and clears the invite id list again.
            ResetUI ();
            Debug.Log ("friendData.listFriend.Count:" + friendData.listFriend.Count);
            for (int i = 0; i < friendData.listFriend.Count; i++)
            {
                listInvite[i].SetLayout (friendData.listFriend[i]);
                listInvite[i].gameObject.SetActive (true);
            }
            break;
        }
    }

    public void ShowListOnlineFriend (FriendIngameOnline listOnline)
    {
        // The busy pass runs after the free pass, so an id present in both lists ends up styled as
        // busy. Matched rows are activated even if they were hidden.
        for (int i = 0; i < listOnline.friendIdFree.Count; i++)
        {
            for (int j = 0; j < listInvite.Count; j++)
            {
                if (listOnline.friendIdFree[i] == listInvite[j].playerId)
                {
                    listInvite[j].SetFreeOnline ();
                    listInvite[j].gameObject.SetActive (true);
                }
            }
        }

        for (int i = 0; i < listOnline.friendIdBusy.Count; i++)
        {
            for (int j = 0; j < listInvite.Count; j++)
            {
                if (listOnline.friendIdBusy[i] == listInvite[j].playerId)
                {
                    listInvite[j].SetBusyOnline ();
                    listInvite[j].gameObject.SetActive (true);
                }
            }
        }
    }

    /// <summary>
    /// Free ids and busy ids are both matched against the friend list.
    /// </summary>
    public void ShowListFreeOnlineFriend (FriendIngameOnline listFreeOnline)
    {
        // Unlike ShowListOnlineFriend, this does not activate rows; it only restyles rows that
        // already match.
        for (int i = 0; i < listFreeOnline.friendIdFree.Count; i++)
        {
            for (int j = 0; j < listFriend.Count; j++)
            {
                if (listFreeOnline.friendIdFree[i] == listFriend[j].playerId)
                {
                    listFriend[j].SetFreeOnline ();
                }
            }
        }

        for (int i = 0; i < listFreeOnline.friendIdBusy.Count; i++)
        {
            for (int j = 0; j < listFriend.Count; j++)
            {
                if (listFreeOnline.friendIdBusy[i] == listFriend[j].playerId)
                {
                    listFriend[j].SetBusyOnline ();
                }
            }
        }
    }

    /// <summary>
    /// Same free-then-busy matching as ShowListOnlineFriend, applied to the Facebook invite pool.
    /// </summary>
    public void ShowListOnlineFriendFacebook (FriendFacebookOnline listOnline)
    {
        for (int i = 0; i < listOnline.listIdPlayerFree.Count; i++)
        {
            for (int j = 0; j < listInviteFacebook.Count; j++)
            {
                if (listOnline.listIdPlayerFree[i] == listInviteFacebook[j].playerId)
                {
                    listInviteFacebook[j].SetFreeOnline ();
                    listInviteFacebook[j].gameObject.SetActive (true);
                }
            }
        }

        for (int i = 0; i < listOnline.listIdPlayerBusy.Count; i++)
        {
            for (int j = 0; j < listInviteFacebook.Count; j++)
            {
                if (listOnline.listIdPlayerBusy[i] == listInviteFacebook[j].playerId)
                {
                    listInviteFacebook[j].SetBusyOnline ();
                    listInviteFacebook[j].gameObject.SetActive (true);
                }
            }
        }
    }

    public void ShowListFriendFacebook (FriendInbound friendData, TypeFriendUI typeUI)
    {
        // Joins server friends to the cached Facebook users by Facebook id. long.Parse throws a
        // FormatException on any Id that is not numeric.
        switch (typeUI)
        {
            case TypeFriendUI.FRIEND:
            ResetUIFriend ();
            contentFriend.SetActive (true);
            for (int i = 0; i < friendData.listFriend.Count; i++)
            {
                for (int j = 0; j < GameManager.instance.data.fbUsers.Count; j++)
                {
                    // The inner loop does not break, so if two Facebook users share an id the last
                    // one wins. A row with no match keeps its previous layout but is still
                    // activated below.
                    if (friendData.listFriend[i].fbId == long.Parse (GameManager.instance.data.fbUsers[j].Id))
                    {
                        listFriend[i].SetLayout (friendData.listFriend[i], GameManager.instance.data.fbUsers[j]);
                    }
                }
                listFriend[i].gameObject.SetActive (true);
            }
            break;

            case TypeFriendUI.INVITE:
            contentInvite.SetActive (true);
            // Hides the whole Facebook invite pool first. Unlike ShowListFriend, this path leaves
            // the invite selection on RoomPVPController as it was.
            for (int i = 0; i < listInviteFacebook.Count; i++)
            {
                listInviteFacebook[i].gameObject.SetActive (false);
            }
            for (int i = 0; i < friendData.listFriend.Count; i++)
            {
                for (int j = 0; j < GameManager.instance.data.fbUsers.Count; j++)
                {
                    if (friendData.listFriend[i].fbId == long.Parse (GameManager.instance.data.fbUsers[j].Id))
                    {
                        listInviteFacebook[i].SetLayout (friendData.listFriend[i], GameManager.instance.data.fbUsers[j]);
                    }
                }
                listInviteFacebook[i].gameObject.SetActive (true);
            }
            break;
        }
    }

    public void ClickCloseInvite ()
    {
        // Hiding the invite panel also resets selection through ResetUI, so a reopened list starts
        // with nothing picked.
        contentInvite.SetActive (false);
        ResetUI ();
    }

    public void CloseFriend ()
    {
        // Same effect as ResetUIFriend. Both loop to maxFriend, which assumes the pools still have
        // the size SpawnElement gave them.
        for (int i = 0; i < GameManager.instance.maxFriend; i++)
        {
            if (listFriend[i].gameObject.activeInHierarchy)
            {
                listFriend[i].gameObject.SetActive (false);
            }
        }
    }

    public void ResetUI ()
    {
        // The invite button is disabled together with the emptied id list, so no invite can go out
        // with a stale selection.
        RoomPVPController.instance.btnInvite.interactable = false;
        RoomPVPController.instance.listIdInvite = new List<long> ();
        for (int i = 0; i < GameManager.instance.maxFriend; i++)
        {
            if (listInvite[i].gameObject.activeInHierarchy)
            {
                listInvite[i].gameObject.SetActive (false);
            }
        }
    }

    public void ResetUIFriend ()
    {
        for (int i = 0; i < GameManager.instance.maxFriend; i++)
        {
            if (listFriend[i].gameObject.activeInHierarchy)
            {
                listFriend[i].gameObject.SetActive (false);
            }
        }
    }
}
