/*
 * A revive offer popup. Each time it is enabled it starts a 15-second countdown, shows the diamond
 * price, and enables the video button only if an interstitial is loaded and fewer than two save-me
 * ads have been used. The countdown pauses while a revive request is pending and stops
 * rescheduling while a video plays. Reaching zero closes the popup and calls Lose. The diamond and
 * video buttons start revive paths, and CloseSave gives up.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class UISaveMeControl : MonoBehaviour
{
    private int timeSaveMe;
    public Text txtTimeSaveMe;
    public Text txtDiamond;
    public Button btnVideo;
    public Animator animSave;
    public Text txtWatchVideo;

    private WaitForSeconds timeWait;
    private WaitForSeconds timeWaitClose;

    private void Awake()
    {
        // Runs once per object lifetime, so the two-ad cap covers every showing of this popup. The
        // WaitForSeconds objects are cached here and reused on each tick.
        AdsController.instance.countSaveMeAds = 0;
        timeWait = new WaitForSeconds(1f);
        timeWaitClose = new WaitForSeconds(0.5f);
        GameManager.instance.isWatchingVideo = false;
    }

    private void OnEnable()
    {
        timeSaveMe = 15;
        txtTimeSaveMe.text = timeSaveMe.ToString();
        StartCoroutine(TimeCountSave());

        // Price is diamondRiquirement × 2^numberRevive; for example, 10 with numberRevive 2 gives
        // 40. Math.Pow returns a double, which is what gets formatted.
        txtDiamond.text = (GameManager.instance.diamondRiquirement * System.Math.Pow(2, MainManage.instance.campaignSceneManager.numberRevive)).ToString();

        // The button is enabled if either of the two interstitial slots checked here is loaded.
        if (ALLATRO.Sdk.Services.Manager.SdkManager.Instance.AdsManager.IsInterstitialLoaded(1) || ALLATRO.Sdk.Services.Manager.SdkManager.Instance.AdsManager.IsInterstitialLoaded(2))
        {
            btnVideo.interactable = true;
        }
        else
        {
            btnVideo.interactable = false;
        }
        // Runs after the load check, so the cap overrides ad availability.
        if(AdsController.instance.countSaveMeAds >= 2)
        {
            txtWatchVideo.text = "MAX VIDEO";
            btnVideo.interactable = false;
        }
    }

    IEnumerator TimeCountSave()
    {
        yield return timeWait;
        // While a revive request is pending, the timer does not drop and the animator is paused,
        // but ticks keep being scheduled.
        if(!MainManage.instance.campaignSceneManager.isRequestRevive)
        {
            timeSaveMe--;
            txtTimeSaveMe.text = timeSaveMe.ToString();
            if(!animSave.enabled)
            {
                animSave.enabled = true;
            }
        }else
        {
            if(animSave.enabled)
            {
                animSave.enabled = false;
            }
        }

        // Starting from 15, fifteen unpaused ticks reach 0. While a video plays, the chain simply
        // ends with no restart from this method.
        if (timeSaveMe > 0)
        {
            if (!GameManager.instance.isWatchingVideo)
            {
                StartCoroutine(TimeCountSave());
            }
        }
        else
        {
            StartCoroutine(WaitClose());
            MainManage.instance.campaignSceneManager.Lose();
        }
    }

    public void ClickSaveDiamon()
    {
        if (!MainManage.instance.campaignSceneManager.isRequestRevive && GameManager.instance.gameConnector.isConnected)
        {
            GAManager.TrackEvent("Cate_Save_Me", "Save_me_diamonds");
            SoundManager.instance.PlayFxSound("Button", false);
            // Uses the same doubling price formula shown in OnEnable.
            if (GameManager.instance.data.profile.diamond < GameManager.instance.diamondRiquirement * System.Math.Pow(2, MainManage.instance.campaignSceneManager.numberRevive))
            {
                DialogBehaviour.Instance.ShowDialog("System", "Not enough diamonds!");

                GAManager.TrackEvent("Cate_Save_Me", "Save_me_Not_enough_diamonds");
            }
            else
            {
                // The flag is set before the request is sent, which blocks repeat taps and pauses
                // the countdown until the flag is cleared.
                MainManage.instance.campaignSceneManager.isRequestRevive = true;
                GameManager.instance.gameConnector.requestServer.RequestRevive(MainManage.instance.campaignSceneManager.numberRevive);
            }
        }
    }

    public void ClickSaveVideo()
    {
        if (AdsController.instance.IsSaveMeAdsLoaded())
        {
            if (!GameManager.instance.isWatchingVideo)
            {
                GAManager.TrackEvent("Cate_Save_Me", "Save_me_ads");
                SoundManager.instance.PlayFxSound("Button", false);

                AdsController.instance.typeRewardAds = TYPE_REWARD_ADS.SAVE_ME;
                AdsController.instance.ShowSaveMeAds();                
                // Setting this flag stops the countdown at its next tick and blocks a second ad
                // from starting.
                GameManager.instance.isWatchingVideo = true;
            }
        }else
        {
            DialogBehaviour.Instance.ShowDialog("MESSAGE", "Sorry. No ads to display!");
        }
    }

    public void CloseSave()
    {
        GAManager.TrackEvent("Cate_Save_Me", "Save_me_close");
        StartCoroutine(WaitClose());
        MainManage.instance.campaignSceneManager.Lose();
    }

    public void CloseSaveByRevive()
    {
        StartCoroutine(WaitClose());
    }

    /// <summary>
    /// Plays the close animation, waits 0.5 s, then deactivates the object. Deactivation stops any
    /// coroutine still running on it.
    /// </summary>
    IEnumerator WaitClose()
    {
        animSave.Play("AnimSaveMeClose");
        yield return timeWaitClose;
        this.gameObject.SetActive(false);
    }
}
