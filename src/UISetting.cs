/*
 * Drives the settings layer: sound and music toggles, a control-scheme dropdown stored in the user
 * profile, Facebook login and logout, rate, info, more games and the link-device panel. Start
 * reads the current sound, music and control values to set the visible widgets, then binds the
 * buttons and the dropdown. Each toggle pair shows one button at a time; tapping the visible one
 * swaps to its partner and passes a flag to SoundManager. OpenLayer shows the layer and refreshes
 * the Facebook label on each opening, so the label follows the current login state.
 */
using UnityEngine;
using UnityEngine.UI;
using Facebook.Unity;
using UnityEngine.EventSystems;

public class UISetting : MonoBehaviour
{

    public Dropdown control;
    public Button btRate;
    public Button btInfo;
    public Button btSoundOn;
    public Button btSoundOff;
    public Button btMusicOn;
    public Button btMusicOff;
    public Button btFacebook;
    public Button btLinkDevice;
    public Button btMoreGame;
    public Text txtFacebook;
    public Image img_ButtonFacebook;
    public Sprite sprButtonFacebookOn;
    public Sprite sprButtonFacebookOff;
    public LinkDeviceController linkDeviceController;
    GameObject objPanelLinkDevice;
    public Animator anim;
    void Start()
    {
        
        // A stored value of 0 shows the off button; any other value shows the on button.
        if (SoundManager.instance.GetSound()==0)
        {
            btSoundOff.gameObject.SetActive(true);
            btSoundOn.gameObject.SetActive(false);
        }
        else
        {
            btSoundOff.gameObject.SetActive(false);
            btSoundOn.gameObject.SetActive(true);
        }
        if (SoundManager.instance.GetMusic() == 0)
        {
            btMusicOff.gameObject.SetActive(true);
            btMusicOn.gameObject.SetActive(false);
        }
        else
        {
            btMusicOff.gameObject.SetActive(false);
            btMusicOn.gameObject.SetActive(true);
        }
        btSoundOn.onClick.AddListener(() => SoundOn());
        btSoundOff.onClick.AddListener(() => SoundOff());
        btMusicOn.onClick.AddListener(() => MusicOn());
        btMusicOff.onClick.AddListener(() => MusicOff());
        btFacebook.onClick.AddListener(() => LoginFacebook());
        btRate.onClick.AddListener(() => Rate());        
        btInfo.onClick.AddListener(() => Info());
        btMoreGame.onClick.AddListener(() => MoreGame());
        // Bound before SetControl runs, so setting the dropdown's value there raises
        // onValueChanged when the value differs, and Controll writes the same id back to the
        // profile.
        control.onValueChanged.AddListener(Controll);
        btLinkDevice.onClick.AddListener(() => OpenLinkDevice());
        objPanelLinkDevice = linkDeviceController.gameObject;
        SetControl();
    }
    public void SetFBStatus()
    {
        // Logged out shows "Login" with the on sprite; logged in shows "Logout" with the off
        // sprite. LoginFacebook sets the same pairs after its own login or logout.
        if (!FB.IsLoggedIn)
        {
            txtFacebook.text = "Login";
            img_ButtonFacebook.sprite = sprButtonFacebookOn;
        }
        else
        {
            txtFacebook.text = "Logout";
            img_ButtonFacebook.sprite = sprButtonFacebookOff;
        }
    }
    public void Controll(int value)
    {
        // The dropdown index is stored directly as the control id, so the option order must match
        // the id values.
        ProfileManager.userProfile.idControl.Set(value);
    }
    public void SetControl()
    {
        control.value = (int)ProfileManager.userProfile.idControl;
    }
    public void OpenLayer()
    {
        this.gameObject.SetActive(true);
        SetFBStatus();
        PlayAnimOpen();
    }
    public void CleseAll()
    {
        this.gameObject.SetActive(false);
    }
    public void Close()
    {
        SceneUIController.instance.CloseSetting();
    }
    void SoundOn()
    {
        // The on button is the one visible while sound is on; tapping it shows the off button and
        // passes false. SoundOff mirrors this with true and also logs an analytics event.
        btSoundOff.gameObject.SetActive(true);
        btSoundOn.gameObject.SetActive(false);
        SoundManager.instance.SettingFxSound(false);
    }
    void SoundOff()
    {
        btSoundOff.gameObject.SetActive(false);
        btSoundOn.gameObject.SetActive(true);
        SoundManager.instance.SettingFxSound(true);
        GAManager.TrackEvent("Setting", "Off_Sound");
    }
    void MusicOn()
    {
        btMusicOff.gameObject.SetActive(true);
        btMusicOn.gameObject.SetActive(false);
        SoundManager.instance.SettingMusic(false);
    }
    void MusicOff()
    {

        btMusicOn.gameObject.SetActive(true);
        btMusicOff.gameObject.SetActive(false);
        SoundManager.instance.SettingMusic(true);
        GAManager.TrackEvent("Setting", "Off_Music");
    }

    void ControllLeft()
    {
        GAManager.TrackEvent("Setting", "Choose_control");
    }
    void ControllRight()
    {

    }
    void DirectionOn()
    {

    }
    void DirectionOff()
    {

    }
    void LoginFacebook()
    {
        if (!FB.IsLoggedIn)
        {
            // Login completes asynchronously. On success the user info is fetched, then the label,
            // sprite and welcome dialog are updated and the numeric Facebook id is sent to the
            // server as a friend login.
            ALLATRO.Sdk.Social.FbController.Instance.LoginWithReadPermission((result) =>
            {
                if (result)
                {
                    GAManager.TrackEvent("Setting", "Connect_facebook");
                    ALLATRO.Sdk.Social.FbController.Instance.GetUserInfomation((info) => {
                        txtFacebook.text = "Logout";
                        img_ButtonFacebook.sprite = sprButtonFacebookOff;
                        DialogBehaviour.Instance.ShowDialog("MESSAGE", "Welcome to Bomber Heroes!\n" + info.Name);
                        FriendOutbound friend = new FriendOutbound();
                        // long.Parse throws if the id is not a decimal number, in which case the
                        // server request is not sent.
                        friend.facebookId = long.Parse(info.Id);
                        GameManager.instance.gameConnector.friendProtocol.LoginFacebookRequest(friend);
                    }
                    );
                }
                else
                {
                    DialogBehaviour.Instance.ShowDialog("MESSAGE", "Login failed!");
                }
            });
        }
        else
        {
            // The label and sprite are switched straight after the logout call without waiting for
            // a result.
            ALLATRO.Sdk.Social.FbController.Instance.Logout();
            DialogBehaviour.Instance.ShowDialog("MESSAGE", "Logout successful!");
            txtFacebook.text = "Login";
            img_ButtonFacebook.sprite = sprButtonFacebookOn;
        }
    }
    void Rate()
    {
        GAManager.TrackEvent("Setting", "Rate");
        Application.OpenURL("market://details?id=com.example.app");
    }
    void Info()
    {
        GAManager.TrackEvent("Setting", "Info");
        SceneUIController.instance.OpenUIInfo();
    }
    void MoreGame()
    {
        ALLATRO.Sdk.Services.Manager.SdkManager.Instance.MoreGamesManager.ShowMoreGames();
        GAManager.TrackEvent("More", "More_game");
    }
    public void ClickComingSoon()
    {
      }
    public void PlayAnimOpen()
    {
        // The animator is optional; without one the layer opens with no animation.
        if(anim != null)
        {
            anim.Play(0);
        }
    }
    void OpenLinkDevice()
    {
        // Only activates the panel; LinkDeviceController's OnEnable and Start do its setup.
        objPanelLinkDevice.SetActive(true);
    }
}
