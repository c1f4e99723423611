/*
 * Connects the game's Facebook UI to FbController: a share panel whose comment box and link toggle
 * build the post text for an image share, plus friend invites, score posting and friend import.
 * Each Facebook call is asynchronous and reports back through a UnityAction callback. Results go
 * to the game server through GameManager's request objects and to the player through
 * DialogBehaviour. When a share or invite runs without a logged-in user, the code logs in with
 * read permission and posts the current campaign star count. Only a share is then retried
 * automatically. The single scene instance is reached through Instance and kept across scene
 * loads.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using Facebook.Unity;
using ALLATRO.Sdk.Social;
using UnityEngine.UI;
using G2;

public class FacebookManager : MonoBehaviour
{
    public GameObject panelShare;
    public Toggle includeLinkWhenShare;//add link to description
    public InputField txtComment;
    public Sprite imgShare;
    private static FacebookManager _instance;
    public GameObject panelInvite;
    public List<FbUserInfo> friends;

    public static FacebookManager Instance
    {
        get
        {
            // The first access searches the scene and marks that object to survive scene loads.
            // Later accesses return the cached reference without searching.
            if (_instance == null)
            {
                _instance = FindObjectOfType<FacebookManager>();
                DontDestroyOnLoad(_instance.gameObject);
            }
            return _instance;
        }
    }

    public void ShowPanelShare()
    {
        panelShare.SetActive(true);
    }

    public void ClosePanelShare()
    {
        // Clears the comment and unticks the link toggle so the next ShowPanelShare starts blank;
        // it also runs after a successful share.
        txtComment.text = string.Empty;
        includeLinkWhenShare.isOn = false;
        panelShare.SetActive(false);
    }

    public void ShareImageFB()
    {
        string fixDescription = string.Empty;
        // With the toggle on, the store link lines are appended after the player's comment, each
        // on its own line; otherwise the comment is sent as typed.
        if (includeLinkWhenShare.isOn)
        {
            fixDescription = txtComment.text + "\nAndroid: http://bit.ly/Android-BomberHeroes\nIOS: https://itunes.apple.com/app/idYOUR_APP_ID";
        }
        else
        {
            fixDescription = txtComment.text;
        }
        // Shares the fixed imgShare texture with the built text. The callback receives whether the
        // post succeeded.
        FbController.Instance.ShareImage(fixDescription, imgShare.texture, new UnityAction<bool>(delegate (bool result)
        {
            if (result)
            {
                ClosePanelShare();
                // Reports the share to the server with first argument 1 and count 0, whereas
                // invites report first argument 3 with the invite count.
                GameManager.instance.gameConnector.requestServer.RequestShareFacebook(1,0);
                DialogBehaviour.Instance.ShowDialog("SYSTEM", "Share successful!");
            }
            else
            {
                //Neu bi loi thi thu login xem lien tuc share co user ko
                if (FbController.Instance.LoggedInUserInfo == null)
                {
                    // On a successful login the score is posted first, then ShareImageFB runs
                    // again and rebuilds the text from the panel's current fields.
                    FbController.Instance.LoginWithReadPermission(new UnityAction<bool>(delegate (bool resultLogin)
                    {
                        if (resultLogin)
                        {
                            PostCurrentScore();
                            //Thuc hien lai share
                            ShareImageFB();
                        }
                        else
                        {
                            DialogBehaviour.Instance.ShowDialog("MESSAGE", "Sharing failed!");
                        }
                    }));
                }
                else
                {
                    // A user is already known here, so the failure is shown without another login
                    // attempt.
                    DialogBehaviour.Instance.ShowDialog("MESSAGE", "Share failed!");
                }
            }
        }));
    }

    
    public void InviteFriends()
    {
        if (FB.IsLoggedIn)
        {
            List<string> fbfriends = new List<string>();
            // The callback gets the number of friends invited. Only a positive count is reported
            // to the server.
            FbController.Instance.InviteFriends("Play Bomber Heroes with me!", fbfriends, string.Empty, new UnityAction<int>(delegate (int numberInvited)
            {
                if (numberInvited > 0)
                {
                    GameManager.instance.gameConnector.requestServer.RequestShareFacebook(3, numberInvited);
                }
                else
                {
                    DialogBehaviour.Instance.ShowDialog("MESSAGE", "You must invite friends!");
                }
            }));
        }
        else
        {
            // The dialog receives bcs as its action. It logs in, posts the score and reports the
            // outcome, but does not resend the invite, so the player must start the invite again.
            UnityAction bcs = delegate ()
            {
                FbController.Instance.LoginWithReadPermission(delegate (bool result)
                {
                    if (result)
                    {
                        //neu login thanh cong thi thuc hien lai viec post diem
                        Instance.PostCurrentScore();
                        DialogBehaviour.Instance.ShowDialog("MESSAGE", "Login successful!");
                    }
                    else
                    {
                        DialogBehaviour.Instance.ShowDialog("MESSAGE", "Login failed!");
                    }
                });
            };
            DialogBehaviour.Instance.ShowDialog("MESSAGE", "Please login facebook to connect your friends!", bcs, null);
        }

    }

    /// <summary>
    /// post score len facebook
    /// </summary>
    /// <param name="score">Score.</param>
    public void SendScoreToFacebook(int score)
    {
        // The result is only logged; callers get no feedback.
        FbController.Instance.PostScoreToFacebook(score, new UnityAction<bool>(delegate (bool result)
        {
            if (result)
            {
                Debug.Log("Send score successful! " + score);
            }
            else
            {
                Debug.Log("Send score failed!");
            }
        }));
    }

    /// <summary>
    /// hien thi danh sach
    /// </summary>
    public void ShowLeaderboard()
    {
        FbController.Instance.GetLeaderboardScoreData(5, new UnityAction<List<FbUserInfo>>(delegate (List<FbUserInfo> leaders)
        {
            if (leaders.Count > 0)
            {

            }
            for (int i = 0; i < leaders.Count; i++)
            {

            }
        }));
    }

    public void PostCurrentScore()
    {
        // Checks FbController's user info rather than FB.IsLoggedIn, and sends nothing when it is
        // null. The score sent is the profile's campaign star total.
        if (FbController.Instance.LoggedInUserInfo != null)
        {
            SendScoreToFacebook(GameManager.instance.data.profile.GetCampaignStar());
        }
    }

    public void LoadFriendFB()
    {
        // co logger san, co the thay doi so ban ma lay
        FbController.Instance.GetFriends(50, true, new UnityAction<List<FbUserInfo>>(delegate (List<FbUserInfo> listFriends)
        {
            // The callback's list replaces friends wholesale, and one add-friend request goes to
            // the server per entry, so 50 friends means 50 requests.
            friends = listFriends;
            if (friends.Count > 0)
            {
                for (int i = 0; i < friends.Count; i++)
                {
                    FriendOutbound msg = new FriendOutbound();
                    // Each Id must be a numeric string, since long.Parse throws on anything else
                    // and the loop stops there.
                    msg.facebookId = long.Parse(friends[i].Id);
                    GameManager.instance.gameConnector.friendProtocol.AddFriendByFacebookIdRequest(msg);
                }
            }
        }));
    }
}
