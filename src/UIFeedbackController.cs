/*
 * Collects player feedback: four star ratings and a comment. Each star row's buttons call their
 * Choose method with a star count. ClickSend checks that a comment and all four ratings are given.
 * SendData then posts everything as one text field and closes the form on success.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.Networking;
using UnityEngine.UI;

public class UIFeedbackController : MonoBehaviour
{
    public Image[] listStarControl;
    public Image[] listStarGameplay;
    public Image[] listStarGraphics;
    public Image[] listStarOther;

    public Sprite spriteEnable;
    public Sprite spriteDisable;

    public InputField textComment;

    public int starControl;
    public int starGameplay;
    public int starGraphics;
    public int starOther;

    /// <summary>
    /// Read once when the class loads, from the FEEDBACK_ADDRESS environment variable; when it is
    /// null, SendData falls back to the SDK manager's server address.
    /// </summary>
    public static string feedbackAddress = System.Environment.GetEnvironmentVariable("FEEDBACK_ADDRESS");

    /// <summary>
    /// index is the star count: 3 lights stars 0 to 2, dims the rest and stores 3. An index of 0 or
    /// less lights nothing and leaves the stored rating as it was. The other three Choose methods
    /// work the same way for their own rows.
    /// </summary>
    public void ChooseStarControl(int index)
    {
        for (int i = 0; i < listStarControl.Length; i++)
        {
            if(i <= index - 1) {
                listStarControl[i].sprite = spriteEnable;
                starControl = index;
            } else {
                listStarControl[i].sprite = spriteDisable;
            }
        }
    }

    public void ChooseStarGameplay(int index)
    {
        for (int i = 0; i < listStarGameplay.Length; i++)
        {
            if(i <= index - 1) {
                listStarGameplay[i].sprite = spriteEnable;
                starGameplay = index;
            } else {
                listStarGameplay[i].sprite = spriteDisable;
            }
        }
    }

    public void ChooseStarGraphics(int index)
    {
        for (int i = 0; i < listStarGraphics.Length; i++)
        {
            if(i <= index - 1) {
                listStarGraphics[i].sprite = spriteEnable;
                starGraphics = index;
            } else {
                listStarGraphics[i].sprite = spriteDisable;
            }
        }
    }

    public void ChooseStarOther(int index)
    {
        for (int i = 0; i < listStarOther.Length; i++)
        {
            if(i <= index - 1) {
                listStarOther[i].sprite = spriteEnable;
                starOther = index;
            } else {
                listStarOther[i].sprite = spriteDisable;
            }
        }
    }

    public void ClickSend()
    {
        SoundManager.instance.PlayFxSound("Button");
        // A rating of 0 means not chosen. Checks stop at the first missing field, so the player
        // sees one message at a time.
        if(textComment.text == string.Empty) {
            DialogBehaviour.Instance.ShowDialog("MESSAGE", "Please input your comment!");
            return;
        }

        if(starControl == 0) {
            DialogBehaviour.Instance.ShowDialog("MESSAGE", "Please rate controls!");
            return;
        }
        if(starGameplay == 0) {
            DialogBehaviour.Instance.ShowDialog("MESSAGE", "Please rate gameplay!");
            return;
        }
        if(starGraphics == 0) {
            DialogBehaviour.Instance.ShowDialog("MESSAGE", "Please rate graphics!");
            return;
        }
        if(starOther == 0) {
            DialogBehaviour.Instance.ShowDialog("MESSAGE", "Please rate other!");
            return;
        }

        StartCoroutine(SendData());
    }

    /// <summary>
    /// Hides the form; the comment and ratings are not reset here.
    /// </summary>
    public void ClickCancel()
    {
        SoundManager.instance.PlayFxSound("Button");
        gameObject.SetActive(false);
    }

    public IEnumerator SendData()
    {
        WWWForm form = new WWWForm();
        form.AddField("entry.539511062", "UserID: " + GameManager.instance.data.profile.userId
            + "\nComment: " + textComment.text
            + "\nControl: " + starControl + "*"
            + "\nGameplay: " + starGameplay + "*"
            + "\nGraphics: " + starGraphics + "*"
            + "\nOther: " + starOther + "*"
        );

        // + binds tighter than ??, so a set feedbackAddress is used as it is, and only the
        // fallback gets "feedback" appended.
        using (UnityWebRequest www = UnityWebRequest.Post(feedbackAddress ?? ALLATRO.Sdk.Services.Manager.SdkManager.serverAddress + "feedback", form))
        {
            yield return www.Send();

            // On failure the form stays open with the entered data, so the player can send again.
            if(www.isError) {
                Debug.Log(www.error);
                DialogBehaviour.Instance.ShowDialog("MESSAGE", "Send feedback failed!");
            }
            else {
                Debug.Log("Form upload complete!");
                DialogBehaviour.Instance.ShowDialog("MESSAGE", "Send feedback successful!");
                gameObject.SetActive(false);
            }
        }
    }
}
