/*
 * Runs the mail panel. It builds one row per mail from the mail manager, shows the selected mail's
 * sender, text and reward rows, and sends open, claim and delete requests to the manager. The
 * manager answers through callbacks registered in Start, and each callback acts only on status 0.
 * Init must run after the panel is enabled, because disabling it destroys every row and drops the
 * row list. The selection arrow is parented under the selected row, so every path that destroys
 * rows first moves the arrow back beside this panel.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DragonSoul;
using ALLATRO.App.Common;
using ALLATRO.App.Mail;
using I2.Loc;
using System;

public class MailUIController : MonoBehaviour {
    public Button btClose;
    public Button btReceive;
    public Button btDelete;

    [Space(10)]
    public Text txtFrom;
    public Text txtTitle;
    public Text txtContent;

    [Space(10)]
    public VerticalLayoutGroup detailLayoutGroup;

    [Space(10)]
    public GameObject gMailItemPrefab;
    public GameObject gMailItemContent;

    [Space(10)]
    public GameObject gRewardPrefab;
    public GameObject gRewardContent;

    [Space(10)]
    public GameObject gDetailContent;

    public GameObject gArrowSelect;

    private List<ElementUIMail> uiMails;
    private List<Mail> mails;
    private ElementUIMail uiMailSelected;
    
    void Awake() {

    }
    // Use this for initialization
    void Start() {
        btClose.onClick.AddListener(() => {
            ClickExit();
        });

        btReceive.onClick.AddListener(() => {
            ClickReceive();
        });

        btDelete.onClick.AddListener(() =>
        {
            ClickDelete();
        });

        // The open and claim replies both act on uiMailSelected, so they assume the selection has
        // not changed since the request.
        GameManager.instance.gameConnector.mailManager.RegisterOpenMailListener(CallbackOpenMail, CallbackClaimMailReward);
        GameManager.instance.gameConnector.mailManager.RegisterDeleteMailListener(CallbackDeleteMail, CallbackDeleteOpenedMails);
    }

    void OnDisable() {
        ClearAllMail();
    }

    void ClickExit() {
        SceneUIController.instance.CloseCanvasMail();
    }

    void ClickReceive() {
        // Both buttons act on uiMailSelected, which SelectMail sets before it shows either of
        // them.
        GameManager.instance.gameConnector.mailManager.ClaimMailReward(uiMailSelected.mail);
    }

    void ClickDelete()
    {
        GameManager.instance.gameConnector.mailManager.DeleteMail(uiMailSelected.mail);
    }

    public void CallbackOpenMail(byte status) {
        if (status == 0) {
            uiMailSelected.mail.mailState = MailState.OPENED;
            uiMailSelected.ShowData();
        }
    }

    public void CallbackClaimMailReward(byte status, List<Reward> rewards) {
        if (status == 0) {
            // After a claim, Receive is swapped for Delete, and the rewards go to the profile, the
            // inventory, the reward popup and the coin and diamond counters.
            uiMailSelected.mail.mailState = MailState.REWARD_RECEIVED;
            uiMailSelected.ShowData();
            btReceive.gameObject.SetActive(false);
            btDelete.gameObject.SetActive(true);
            List<RewardServer> reawrds = ConvertRewardHelper.ConvertToRewardServers(rewards);
            GameManager.instance.data.profile.AddRewards(reawrds);
            SceneUIController.instance.dataInventory.UpdateCardByReward(reawrds);
            SceneUIController.instance.OpenCanvasReward(reawrds, 0);
            SceneUIController.instance.lobbyController.SetCoin();
            SceneUIController.instance.lobbyController.SetDiamond();
        }
    }

    public void CallbackDeleteMail(byte status) {
        if (status == 0) {
            // The arrow sits under the selected row, so it is moved out first; otherwise
            // destroying the row would take the arrow with it.
            gArrowSelect.transform.parent = transform.parent;
            gArrowSelect.SetActive(false);
            gDetailContent.SetActive(false);
            gRewardContent.SetActive(false);
            ClearAllReward();

            uiMails.Remove(uiMailSelected);
            Destroy(uiMailSelected.gameObject);
            uiMailSelected = null;

            // With rows left, the first one becomes the new selection; with none, the detail view
            // stays hidden.
            if (uiMails.Count > 0) {
                SelectMail(uiMails[0]);
            }
        }
    }

    /// <summary>
    /// Deleting opened mails removes every row whose mail the server deleted, then selects the first
    /// remaining mail.
    /// </summary>
    public void CallbackDeleteOpenedMails(byte status)
    {
        if (status == 0) {
            gArrowSelect.transform.parent = transform.parent;
            gArrowSelect.SetActive(false);
            gDetailContent.SetActive(false);
            gRewardContent.SetActive(false);
            ClearAllReward();

            // Walking backwards keeps RemoveAt from shifting rows not yet checked. A row is
            // dropped when its mail is no longer in mails.
            for (int i = uiMails.Count - 1; i >= 0; i--) {
                if (!mails.Contains(uiMails[i].mail)) {
                    Destroy(uiMails[i].gameObject);
                    uiMails.RemoveAt(i);
                }
            }
            uiMailSelected = null;

            if (uiMails.Count > 0) {
                SelectMail(uiMails[0]);
            }
        }
    }

    public void Init() {
        mails = GameManager.instance.gameConnector.mailManager.mails;
        // With no mails, no rows are built and nothing is selected, so uiMails stays null.
        if (mails.Count > 0) {
            CreateListMail();
            SelectMail(uiMails[0]);
        }
    }

    public void CreateListMail() {
        uiMails = new List<ElementUIMail>();
        foreach (var e in mails) {
            GameObject gObj = Instantiate(gMailItemPrefab);
            gObj.transform.SetParent(gMailItemContent.transform, false);
            ElementUIMail ui = gObj.GetComponent<ElementUIMail>();
            ui.Init(e);
            uiMails.Add(ui);
        }
    }

    public void SelectMail(ElementUIMail uiMail) {
        // Selecting the current row again does nothing, so the detail view is not rebuilt and no
        // second open request is sent.
        if (uiMailSelected != null && uiMailSelected.Equals(uiMail)) {
            return;
        }
        uiMailSelected = uiMail;
        // Only an unopened mail without rewards sends an open request on selection; a mail with
        // rewards sends none here.
        if (!uiMail.mail.IsOpened() && !uiMail.mail.IsHasReward()) {
            GameManager.instance.gameConnector.mailManager.OpenMail(uiMail.mail);
        }

        gArrowSelect.SetActive(true);
        gArrowSelect.transform.parent = uiMailSelected.transform;
        gArrowSelect.transform.localPosition = new Vector3(162, 0, 0);

        gDetailContent.SetActive(true);
        txtFrom.text = uiMail.mail.senderName;
        txtTitle.text = uiMail.mail.subject;
        txtContent.text = uiMail.mail.content;

        ClearAllReward();
        gRewardContent.SetActive(uiMail.mail.IsHasReward());
        if (gRewardContent.activeSelf) {
            foreach (Reward reward in uiMail.mail.rewards) {
                GameObject gObj = Instantiate(gRewardPrefab);
                gObj.transform.SetParent(gRewardContent.transform, false);
                ElementUIMailReward uiMailReward = gObj.GetComponent<ElementUIMailReward>();
                uiMailReward.Init(new RewardServer(reward));
            }
        }

        // Receive shows for an unopened mail with rewards; in every other case Delete shows
        // instead, so exactly one of the two is active.
        btReceive.gameObject.SetActive(gRewardContent.activeSelf && !uiMail.mail.IsOpened());
        btDelete.gameObject.SetActive(!btReceive.gameObject.activeSelf);

        // Disabling the layout group and re-enabling it 0.1 seconds later makes it lay out the new
        // texts and reward rows again.
        StartCoroutine(WaitToReloadSizeDetail());
    }

    void ClearAllMail() {
        // Runs on disable. The arrow is moved out of the rows before they are destroyed, and
        // uiMails is dropped, so Init must rebuild it.
        gArrowSelect.transform.parent = transform.parent;
        gArrowSelect.SetActive(false);
        gDetailContent.SetActive(false);
        uiMails = null;
        foreach (Transform e in gMailItemContent.transform) {
            Destroy(e.gameObject);
        }
    }

    void ClearAllReward() {
        foreach (Transform e in gRewardContent.transform) {
            Destroy(e.gameObject);
        }
    }

    IEnumerator WaitToReloadSizeDetail() {
        detailLayoutGroup.enabled = false;
        yield return new WaitForSeconds(0.1f);
        detailLayoutGroup.enabled = true;
    }
}
