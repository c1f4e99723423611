/*
 * Shows the avatar picker for the profile, marks each avatar locked or unlocked against the
 * player's level, and asks the server to switch avatar when an unlocked one is clicked. ShowData
 * builds the item list once from the global avatar sprite array, then refreshes lock and selection
 * state each time the panel opens. A click stores the chosen zero-based index as pending and sends
 * a one-based id. The reply comes through callbackUpdateProfile, which the panel listens to only
 * while enabled; on code 0 the pending index is committed to the inventory and the panel closes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ChangeAvatarController : MonoBehaviour
{
    public ProfileController controller;

    //home
    [Space(10)]
    public Button btBack;
    [Space(10)]
    public Sprite sprDefault;
    [Space(10)]
    public Text txtTip;
    public GameObject gTip;

    [Space(10)]
    public GameObject gAvatarItemPrefab;
    public Transform transAvataItemContent;
    [Space(10)]
    public Animator anim;

    private List<ElementUIChangeAvatar> listItems;
    /// <summary>
    /// Zero-based index of the avatar now in the profile, so profile avatarId 1 maps to index 0.
    /// </summary>
    private int indexAvatarSelected;
    /// <summary>
    /// Index sent with the pending request, read back when the server reply arrives.
    /// </summary>
    private int indexAvatarSelectedTemp;

    // Start is called before the first frame update
    void Start()
    {
        btBack.onClick.AddListener(() => { ClickClose(); });
    }

    private void OnEnable()
    {
        // Subscribing here and unsubscribing in OnDisable means only an open panel reacts to
        // profile update replies; the flag panel listens to the same event.
        GameManager.instance.gameConnector.callbackUpdateProfile += HandleCallBackChangeAvatar;
    }

    private void OnDisable()
    {
        GameManager.instance.gameConnector.callbackUpdateProfile -= HandleCallBackChangeAvatar;
    }
    private void ClickClose()
    {
        controller.ClosePanelChangeAvatar();
    }

    public void ClickChoseAvatar(ElementUIChangeAvatar item)
    {
        // Clicking the avatar already in use sends nothing.
        if (indexAvatarSelected == item.index) return;
        if (!item.isUnlock)
        {
            // While a tip is visible, further clicks on locked items are ignored until the
            // coroutine hides it.
            if (!gTip.activeSelf)
            {
                // infoAvatar is keyed by one-based id, so index 2 reads key 3.
                StartCoroutine(WaitShowTip(controller.data.infoAvatar[item.index + 1], item.gameObject));
            }
        }
        else
        {
            indexAvatarSelectedTemp = item.index;
            // The server takes a one-based avatar id, so index 0 is sent as 1.
            GameManager.instance.gameConnector.requestServer.UpdateProfile(TypeUpdateProfile.AVATAR, 0, indexAvatarSelectedTemp + 1, null);
        }
    }

    private void HandleCallBackChangeAvatar(int retureCode)
    {
        switch (retureCode)
        {
            case 0:
                controller.data.dataInventory.UpdateIdAvatar(indexAvatarSelectedTemp + 1);
                controller.ChangeAvatarSuccess();
                controller.ClosePanelChangeAvatar();
                GAManager.TrackEvent("Profile", "Avatar");
                break;
            default:
                DialogBehaviour.Instance.ShowDialog("MESSAGE", "Change avatar failed!");
                break;
        }
    }

    public void ShowData()
    {
        gTip.SetActive(false);
        indexAvatarSelected = GameManager.instance.data.profile.avatarId - 1;
        Sprite[] listAvatar = GameManager.instance.data.listAvatarPlayer;
        // Items are instantiated only on the first call and reused afterwards.
        if (listItems == null)
        {
            listItems = new List<ElementUIChangeAvatar>();
            for (int i = 0; i < listAvatar.Length; i++)
            {
                GameObject ef = Instantiate(gAvatarItemPrefab);
                ef.transform.SetParent(transAvataItemContent, false);

                ElementUIChangeAvatar item = ef.GetComponent<ElementUIChangeAvatar>();
                listItems.Add(item);
            }
        }
        int levelCurrent = controller.data.dataInventory.levelExp;
        int levelTemp = 0;
        for (int i = 0; i < listItems.Count; i++)
        {
            // A null table or a missing id counts as required level 0, which any level of 0 or
            // more unlocks.
            if (controller.data.infoAvatar != null && controller.data.infoAvatar.ContainsKey(i + 1))
                levelTemp = controller.data.infoAvatar[i + 1];
            else levelTemp = 0;
            // Example: required level 5 with player level 4 gives locked; level 5 gives unlocked.
            bool isUnlock = (levelTemp <= levelCurrent);
            listItems[i].ShowData(listAvatar[i], i, isUnlock);
            listItems[i].SetSelected(indexAvatarSelected == i);
        }
    }

    public void PlayAnimOpen()
    {
        if (anim != null)
        {
            anim.Play(0);
        }
    }
    IEnumerator WaitShowTip(int level, GameObject gItem)
    {
        // Parenting to the item first puts the tip at (55, 50) relative to it. Reassigning parent
        // keeps that world position while lifting the tip three levels up, out of the item's
        // layout.
        gTip.transform.parent = gItem.transform;
        gTip.transform.localPosition = new Vector3(55, 50, 0);
        gTip.transform.parent = gItem.transform.parent.parent.parent;
        txtTip.text = "Unlock with level " + level;
        gTip.SetActive(true);
        yield return new WaitForSeconds(2.0f);
        gTip.SetActive(false);
    }
}
