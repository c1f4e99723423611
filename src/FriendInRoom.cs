/*
 * One player slot in a room lobby, switched between waiting, ready and refused looks by swapping
 * sprites and toggling frames. txtProgress holds either a status word or the player's name.
 * SetRefused's sprites stay until ResetInfo or SetReady restores the accept sprites.
 */
using UnityEngine;
using UnityEngine.UI;

public class FriendInRoom : MonoBehaviour
{
    public GameObject playerContent;
    public GameObject frameAccept;
    public GameObject frameWaiting;
    public Image imgAvatar;
    public Image bgWaiting;
    public Image bgName;
    public Sprite spriteAccept;
    public Sprite spriteRefused;
    public Sprite nameAccept;
    public Sprite nameRefused;
    public Text txtProgress;

    public void SetWaiting ()
    {
        frameWaiting.SetActive (true);
        playerContent.SetActive (true);
        txtProgress.gameObject.SetActive (true);
        txtProgress.text = "Waiting";
    }


    public void SetReady (string name, Sprite avatar)
    {
        frameAccept.SetActive (true);
        bgWaiting.sprite = spriteAccept;
        bgName.sprite = nameAccept;
        playerContent.SetActive (true);
        imgAvatar.gameObject.SetActive (true);
        imgAvatar.sprite = avatar;
        txtProgress.text = name;
    }

    /// <summary>
    /// Changes only the sprites and text; the frames and visibility stay as they were.
    /// </summary>
    public void SetRefused ()
    {
        bgWaiting.sprite = spriteRefused;
        bgName.sprite = nameRefused;
        txtProgress.text = "Refused";
    }

    /// <summary>
    /// Returns the slot to an empty, hidden state with the accept sprites, ready to be reused.
    /// </summary>
    public void ResetInfo ()
    {
        frameWaiting.SetActive (true);
        frameAccept.SetActive (false);
        imgAvatar.gameObject.SetActive (false);
        bgWaiting.sprite = spriteAccept;
        bgName.sprite = nameAccept;
        playerContent.SetActive (false);
        txtProgress.text = string.Empty;
    }
}
