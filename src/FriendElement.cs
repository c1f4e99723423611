/*
 * One friend row, reused across the friend and invite pools. SetLayout fills it as offline from
 * server data, optionally taking the name and picture from Facebook. SetFreeOnline and
 * SetBusyOnline restyle it when status arrives. playerId links the row to those updates and to the
 * delete and invite actions, and selection writes straight into RoomPVPController's invite list
 * and button.
 */
using ALLATRO.Sdk.Social;
using UnityEngine;
using UnityEngine.UI;

public class FriendElement : MonoBehaviour
{
    public long playerId;
    public Image imgAvatar;
    public Text txtName;
    public Text txtRank;
    public Text txtLevel;
    public GameObject txtBusy;
    public GameObject bgOnline;
    public GameObject bgOffline;
    public Button btnDelete;
    public Toggle toggleSelect;
    /// <summary>
    /// Flips on each ChangeSelectFriend call; it is separate from the toggle's own isOn value.
    /// </summary>
    public bool isChangeSelect;

    private void Start ()
    {
        btnDelete.onClick.AddListener (() => { ClickDelete (); });
        isChangeSelect = false;
    }

    #region OFFLINE
    private void SetBGOnline (bool isOnline)
    {
        if (isOnline)
        {
            bgOnline.SetActive (true);
            bgOffline.SetActive (false);
        }
        else
        {
            bgOnline.SetActive (false);
            bgOffline.SetActive (true);
        }
        // The delete button appears only while the friend canvas is active and the in-game tab is
        // selected. This check runs on every layout or status change.
        if(SceneUIController.instance.canvasFriend.activeInHierarchy && FriendController.instance.isTapFriendIngame)
        {
            btnDelete.gameObject.SetActive (true);
        } else
        {
            btnDelete.gameObject.SetActive (false);
        } 
    }

    public void SetLayout (FriendInfo friendInfo)
    {
        SetBGOnline (false);
        playerId = friendInfo.id;
        txtName.text = friendInfo.username;
        txtRank.text = friendInfo.mmr.ToString ();
        txtLevel.text = friendInfo.level.ToString ();
        imgAvatar.sprite = GameManager.instance.data.GetAvatar (friendInfo.avatarId);
    }

    public void SetLayout (FriendInfo friendInfo, FbUserInfo friendFbData)
    {
        SetBGOnline (false);
        playerId = friendInfo.id;
        txtName.text = friendFbData.Name;
        txtRank.text = friendInfo.mmr.ToString ();
        txtLevel.text = friendInfo.level.ToString ();
        // The avatar comes from the Facebook profile image URL instead of the game's avatar table.
        FbController.Instance.SetProfilePicture(friendFbData.ProfileImageURL, imgAvatar);
    }
    #endregion

    #region ONLINE
    public void SetFreeOnline ()
    {
        SetBGOnline (true);
        toggleSelect.gameObject.SetActive (true);
        // Each free-status update shows the toggle unticked.
        toggleSelect.isOn = false;
        txtBusy.SetActive (false);
    }

    public void SetBusyOnline ()
    {
        SetBGOnline (true);
        toggleSelect.gameObject.SetActive (false);
        txtBusy.SetActive (true);
    }
    #endregion

    private void ClickDelete ()
    {
        // The outbound message is built before the dialog and captured by the confirm callback.
        // The null cancel callback means dismissing the dialog does nothing.
        FriendOutbound friendOutbound = new FriendOutbound ();
        friendOutbound.userId = playerId;
        DialogBehaviour.Instance.ShowDialog ("MESSAGE", "Are you sure to delete this friend?", () =>
        {
            // The id is recorded before the request is sent.
            FriendController.instance.idPlayerDelete = playerId;
            GameManager.instance.gameConnector.friendProtocol.DeleteFriendRequest (friendOutbound);
        },null);
    }

    public void ChangeSelectFriend ()
    {
        isChangeSelect = !isChangeSelect;
        if (isChangeSelect)
        {
            RoomPVPController.instance.listIdInvite.Add (playerId);
            if (RoomPVPController.instance.listIdInvite.Count >= 1)
            {
                RoomPVPController.instance.btnInvite.interactable = true;
            }
            toggleSelect.isOn = true;
            
        }
        else
        {
            // Remove deletes only the first matching id. The button is disabled once the list is
            // empty.
            if (RoomPVPController.instance.listIdInvite.Count >= 1)
            {
                RoomPVPController.instance.listIdInvite.Remove (playerId);
            }

            if (RoomPVPController.instance.listIdInvite.Count == 0)
            {
                RoomPVPController.instance.btnInvite.interactable = false;
            }
            toggleSelect.isOn = false;
        }
        Debug.Log(RoomPVPController.instance.listIdInvite.Count);
    }
}
