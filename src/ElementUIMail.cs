/*
 * One row in the mail list. It shows a mail's subject and sent time, a notify mark while the mail
 * is unopened and a gift mark when it carries rewards, and it hands clicks to the mail panel
 * controller.
 */
using UnityEngine;
using UnityEngine.UI;
using ALLATRO.App.Mail;
using ALLATRO.App.Common;
using I2.Loc;

public class ElementUIMail : MonoBehaviour {

    public Button btSelect;
    public Text txtTitle;
    public Text txtTime;
    public GameObject gNotify;
    public GameObject gGift;

    [HideInInspector]
    public Mail mail;

    void Start() {
        btSelect.onClick.AddListener(() => {
            ClickSelect();
        });
    }

    public void Init(Mail mail) {
        this.mail = mail;
        ShowData();
    }

    /// <summary>
    /// The controller calls this again after the mail's state changes, to refresh both marks.
    /// </summary>
    public void ShowData() {
        txtTitle.text = mail.subject;
        txtTime.text = Common.DateTimeToString(mail.sentTime);

        gNotify.SetActive(!mail.IsOpened());
        gGift.SetActive(mail.IsHasReward());
    }

    public void ClickSelect() {
        SceneUIController.instance.mailUIController.SelectMail(this);
    }
}
