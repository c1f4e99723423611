/*
 * Coordinates the profile screen and its three sub-panels. Init must run before the panels are
 * used. It refreshes the inventory reference every time, copies the flag and avatar level tables
 * from the shop only on the first call, then fills and animates the info screen. Each Open method
 * activates its panel before calling ShowData, so the panel's OnEnable subscription is in place
 * before any request. The Success methods forward results to the info screen.
 */
using UnityEngine;
using UnityEngine.UI;

public class ProfileController : MonoBehaviour
{
    public InfoUIController infoController;
    public ChangeNameController changeNameController;
    public ChangeAvatarController changeAvatarController;
    public ChangeFlagController changeFlagController;

    public DataProfile data;

    /// <summary>
    /// Stays true until the first Init, so the level tables are loaded once.
    /// </summary>
    private bool isFirst=true;

    void Awake()
    {
        
    }

    // Start is called before the first frame update
    void Start()
    {

    }

    public void Init()
    {
        data.LoadingData();
        if (isFirst)
        {
            isFirst = false;
            data.LoadingDataFisrt();
        }
        infoController.ShowData();
        infoController.PlayAnimOpen();
    }

    public void ChangeNameSuccess()
    {
        infoController.ChangeNameSuccess();
        // A rename also updates the lobby's diamond count and name display.
        SceneUIController.instance.lobbyController.SetDiamond();
        SceneUIController.instance.lobbyController.SetlayoutName(data.dataInventory.name);
    }

    public void ChangeAvatarSuccess()
    {
        infoController.ChangeAvatarSuccess();
    }

    public void ChangeFlagSuccess()
    {
        infoController.ChangeFlagSuccess();
    }

    public void OpenPanelChangeName()
    {
        changeNameController.gameObject.SetActive(true);
        changeNameController.ShowData();
        changeNameController.PlayAnimOpen();
    }

    public void OpenPanelChangeAvatar()
    {
        changeAvatarController.gameObject.SetActive(true);
        changeAvatarController.ShowData();
        changeAvatarController.PlayAnimOpen();
    }

    public void OpenPanelChangeFlag()
    {
        changeFlagController.gameObject.SetActive(true);
        changeFlagController.ShowData();
        changeFlagController.PlayAnimOpen();
    }

    public void ClosePanelChangeName()
    {
        changeNameController.gameObject.SetActive(false);
    }

    public void ClosePanelChangeAvatar()
    {
        changeAvatarController.gameObject.SetActive(false);
    }

    public void ClosePanelChangeFlag()
    {
        changeFlagController.gameObject.SetActive(false);
    }

    /// <summary>
    /// Hiding the panels also unsubscribes the avatar and flag panels from update replies.
    /// </summary>
    public void CloseAll()
    {
        changeNameController.gameObject.SetActive(false);
        changeAvatarController.gameObject.SetActive(false);
        changeFlagController.gameObject.SetActive(false);
    }
}
