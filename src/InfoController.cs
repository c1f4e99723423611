/*
 * Info screen wiring. Start binds the exit button to SceneUIController.CloseUIInfo and binds three
 * social buttons that open fixed Facebook, Twitter and YouTube pages through Application.OpenURL.
 */
using UnityEngine;
using UnityEngine.UI;

public class InfoController : MonoBehaviour
{
    public Button btExit;
    public Button btFacebook;
    public Button btTwitter;
    public Button btYoutube;


    private void Start ()
    {
        btExit.onClick.AddListener (() => { ClickExit (); });
        btFacebook.onClick.AddListener (() => { ClickFacebook (); });
        btTwitter.onClick.AddListener (() => { ClickTwitter (); });
        btYoutube.onClick.AddListener (() => { ClickYoutube (); });
    }

    private void OnEnable ()
    {
    }

    private void OnDisable ()
    {

    }

    public void ClickExit ()
    {
        SceneUIController.instance.CloseUIInfo ();
    }

    private void ClickFacebook ()
    {
        // Each destination is a hard-coded string, so changing a page means editing it here.
        Application.OpenURL ("https://www.facebook.com/groups/examplegroup/");
    }

    private void ClickTwitter ()
    {
        Application.OpenURL ("https://twitter.com/ExampleStudio/");
    }
    private void ClickYoutube()
    {
        Application.OpenURL ("https://www.youtube.com/channel/EXAMPLE_CHANNEL_ID/");
    }
}
