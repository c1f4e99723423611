/*
 * Fills the main profile screen from the inventory and the global profile, and routes its buttons
 * to ProfileController, which opens the rename, avatar and flag panels. The three Success methods
 * redraw only the fields that a completed change affects. For avatar and flag they read the new id
 * from the global profile.
 */
using UnityEngine;
using UnityEngine.UI;

public class InfoUIController : MonoBehaviour
{
    public ProfileController controller;
    //home
    [Space(10)]
    public Button btChangeAvatar;
    public Button btChangeFlag;
    public Button btEditName;
    public Button btBack;
    public Button btBack2;

    [Space(10)]
    public Text txtName;
    public Text txtId;
    public Text txtLevel;
    public Text txtExp;
    public Text txtRank;
    public Text txtCoint;
    public Text txtDiamond;
    public Text txtKill;
    public Text txtWin;
    public Text txtLose;
    public Text txtDraw;

    [Space(10)]
    public Image imgFlag;
    public Image imgAvatar;
    public Image imgExp;
    [Space(10)]
    public Animator anim;

    // Start is called before the first frame update
    void Start()
    {
        btBack.onClick.AddListener(() => { ClickBack(); });
        // Both back buttons close the whole profile canvas.
        btBack2.onClick.AddListener(() => { ClickBack(); });
        btChangeAvatar.onClick.AddListener(() => { ClickChangeAvatar(); });
        btChangeFlag.onClick.AddListener(() => { ClickChangeFlag(); });
        btEditName.onClick.AddListener(() => { ClickChangeName(); });
    }
    private void ClickBack()
    {
        SceneUIController.instance.CloseCanvasProfile();
    }

    private void ClickChangeFlag()
    {
        controller.OpenPanelChangeFlag();
    }

    private void ClickChangeName()
    {
        controller.OpenPanelChangeName();
    }

    private void ClickChangeAvatar()
    {
        controller.OpenPanelChangeAvatar();
    }

    public void ShowData()
    {
        txtName.text = controller.data.dataInventory.name;
        txtId.text = "ID: " + GameManager.instance.data.profile.userId.ToString();
        txtLevel.text = controller.data.dataInventory.levelExp.ToString();
        // Shown as current over next, for example 40/100.
        txtExp.text = controller.data.dataInventory.expCurent + "/" + controller.data.dataInventory.expNext;
        // The rank field shows the mmr value.
        txtRank.text = GameManager.instance.data.profile.mmr.ToString();
        txtCoint.text = controller.data.dataInventory.coin.ToString();
        txtDiamond.text = controller.data.dataInventory.diamond.ToString();
        txtKill.text = GameManager.instance.data.profile.GetStatistic(StatisticID.Kill).ToString();
        txtWin.text = GameManager.instance.data.profile.GetStatistic(StatisticID.Win).ToString();
        txtLose.text = GameManager.instance.data.profile.GetStatistic(StatisticID.Lose).ToString();
        txtDraw.text = GameManager.instance.data.profile.GetStatistic(StatisticID.Draw).ToString();
        // Sprites are looked up by the one-based ids stored in the profile.
        imgFlag.sprite = GameManager.instance.data.GetFlag(GameManager.instance.data.profile.flagId);
        imgAvatar.sprite = GameManager.instance.data.GetAvatar(GameManager.instance.data.profile.avatarId);
        // The fill is the share of experience gained toward the next level, so 40 of 100 gives
        // 0.4. The float cast avoids integer division, which would give 0.
        imgExp.fillAmount = controller.data.dataInventory.expCurent / (float)controller.data.dataInventory.expNext;
    }

    public void ChangeNameSuccess()
    {
        txtName.text = controller.data.dataInventory.name;
        // Diamonds are redrawn as well because a rename can cost diamonds, as computed in
        // GetChangeNamePrice.
        txtDiamond.text = controller.data.dataInventory.diamond.ToString();
    }
    public void ChangeAvatarSuccess()
    {
        imgAvatar.sprite = GameManager.instance.data.GetAvatar(GameManager.instance.data.profile.avatarId);
    }
    public void ChangeFlagSuccess()
    {
        imgFlag.sprite = GameManager.instance.data.GetFlag(GameManager.instance.data.profile.flagId);
    }
    public void PlayAnimOpen()
    {
        if (anim != null)
        {
            anim.Play(0);
        }
    }
}
