/*
 * Runs the prize wheel mini game. ShowLayer uses the profile's two countdowns to decide what the
 * spin button offers: a free spin, a video spin, or a timer until the next spin. ClickSpin either
 * sends a free spin request or shows a rewarded ad. The server's answer arrives in
 * CallBackReceiveSpin, which resets the countdown that was used and spins the wheel to the won
 * slot. FinishSpin adds the reward to the profile and inventory, plays its effect and refreshes
 * the layer. Init must run first so spinData and the gift slots are set.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using ALLATRO.Sdk.Services.Manager;
using I2.MiniGames;
using UnityEngine;
using UnityEngine.UI;

public class SpinController : MonoBehaviour
{
    public AniControllerMiniGame anim;
    public DataSpin uiData;
    [Space(10)]
    public Button btSpin;
    public GameObject gVideo;
    public GameObject gFree;
    public Text txtTime;

    [Space(10)]
    public PrizeWheel wheel;

    [Space(10)]
    public GameObject spinFxClick;
    public GameObject spinFxReceive;
    public GameObject effectSpin;
    public Animator animSpin;

    [Space(10)]
    public List<ElementGiftSpin> listGifts;

    [Space(10)]
    public Text txtTalk;
    public GameObject bgTalk;

    private SpinProfile spinData;
    private MiniGameSpinInbound receiveData;
    private ElementGiftSpin elementReceive;
    private IEnumerator enumeratorShowTalk;

    public enum TypeSpin
    {
        FREE = 1,
        VIDEO = 2,
    }

    private void Start()
    {
        btSpin.onClick.AddListener(() => { ClickSpin(); });
    }

    void Update()
    {
        // While the timer is visible, it updates every frame; as soon as either countdown reaches
        // zero, the layer switches to the matching spin button.
        if (txtTime.gameObject.activeSelf)
        {
            ShowTime();

            if (spinData.countdownFreeSpin <= 0 || spinData.countdownVideoSpin <= 0)
            {
                ShowLayer();
            }
        }
    }

    void OnEnable()
    {
        // The spin answer is handled only while this panel is enabled; OnDisable removes the same
        // handler.
        GameManager.instance.gameConnector.callBackRecieveSpin += CallBackReceiveSpin;
    }

    void OnDisable()
    {
        GameManager.instance.gameConnector.callBackRecieveSpin -= CallBackReceiveSpin;

        gVideo.SetActive(false);
        gFree.SetActive(false);
        txtTime.gameObject.SetActive(false);
        // Also gives back the touch input that StartSpining disables.
        SceneUIController.instance.EnableTouch();
    }

    //================DATA===============//

    void CallBackReceiveSpin(MiniGameSpinInbound data)
    {
        // Error codes 0 and 2 both count as success. Code 0 resets whichever countdown matches the
        // visible button, free or video, while code 2 always resets the free countdown. Durations
        // from the game data are multiplied by 60 before they are passed, so a duration of 240
        // becomes 14400.
        if (data.errorCode == 0 || data.errorCode == 2)
        {
            receiveData = data;

            if (data.errorCode == 0)
            {
                if (gFree.activeSelf)
                {
                    GameManager.instance.data.profile.RefreshSpinFree(
                        GameManager.instance.data.inputGiftMiniGame.freeSpinDuration * 60);
                    GAManager.TrackEvent("Spin", "Freespin");
                }
                else if (gVideo.activeSelf)
                {
                    GameManager.instance.data.profile.RefreshSpinVideo(
                        GameManager.instance.data.inputGiftMiniGame.watchVideoDuration * 60);
                    GAManager.TrackEvent("Spin", "Watch_video");
                }
            }
            else if (data.errorCode == 2)
            {
                GameManager.instance.data.profile.RefreshSpinFree(
                GameManager.instance.data.inputGiftMiniGame.freeSpinDuration * 60);
                GAManager.TrackEvent("Spin", "Freespin");
            }

            // The wheel gets the position index of the gift whose slot matches the server's slot;
            // LoadSpinReward assigns those indexes.
            elementReceive = listGifts.FirstOrDefault(a => a.data.slot == data.slot);
            wheel.StartSpinning(elementReceive.data.index);

            // Slots 1 to 8 each send their own analytics event; any other slot sends none.
            switch (data.slot)
            {
                case 1:
                    GAManager.TrackEvent("Spin", "Spin_reward1");
                    break;
                case 2:
                    GAManager.TrackEvent("Spin", "Spin_reward2");
                    break;
                case 3:
                    GAManager.TrackEvent("Spin", "Spin_reward3");
                    break;
                case 4:
                    GAManager.TrackEvent("Spin", "Spin_reward4");
                    break;
                case 5:
                    GAManager.TrackEvent("Spin", "Spin_reward5");
                    break;
                case 6:
                    GAManager.TrackEvent("Spin", "Spin_reward6");
                    break;
                case 7:
                    GAManager.TrackEvent("Spin", "Spin_reward7");
                    break;
                case 8:
                    GAManager.TrackEvent("Spin", "Spin_reward8");
                    break;
            }
        }
        else
        {
            DialogBehaviour.Instance.ShowDialog("MESSAGE", "Spin failed! Please try again!");
        }
    }

    void ClickSpin()
    {
        // What a click does depends on which layer ShowLayer activated: the free spin asks the
        // server directly, the video spin needs a loaded ad, and with neither the character says
        // no spin is left.
        if (gFree.activeSelf)
        {
            SoundManager.instance.PlayFxSound("Button", false);

            GameManager.instance.gameConnector.miniGameSpin.SpinNow((int)TypeSpin.FREE);
        }
        else if (gVideo.activeSelf)
        {
            SoundManager.instance.PlayFxSound("Button", false);

            if (AdsController.instance.IsSpinAdsLoaded())
            {
                // The pending ad reward is marked as a spin before the ad is shown.
                AdsController.instance.typeRewardAds = TYPE_REWARD_ADS.SPIN;
                AdsController.instance.ShowSpinAds();
            }
            else
            {
                DialogBehaviour.Instance.ShowDialog("MESSAGE", "Sorry. No ads to display!");
            }
        }
        else
        {
            RandomTalk("You have no spin left");
        }
    }

    public void StartSpining()
    {
        // Touch stays disabled and the back action blocked until FinishSpin clears isNoBack and
        // WaitShowReceiveFx restores touch.
        SceneUIController.instance.DisableTouch();
        SceneUIController.instance.isNoBack = true;
        SoundManager.instance.PlayFxSound("spin", false);
        StartCoroutine(WaitShowClickFx());

        anim.PlaySpining();
        RandomTalk();
    }

    public void FinishSpin()
    {
        SceneUIController.instance.isNoBack = false;
        SoundManager.instance.StopFxSound();
        GameManager.instance.data.profile.AddReward(receiveData.reward);
        SceneUIController.instance.dataInventory.UpdateCardByReward(receiveData.reward);

        // Coins and diamonds play their lobby effect from the won gift's icon. An item opens the
        // chest screen in reward mode with chest index 2, already opening.
        switch (receiveData.reward.type)
        {
            case TypeReward.COIN:
                SceneUIController.instance.lobbyController.effectCoin
                    .AddValue(elementReceive.iconGift.gameObject.transform.position);
                break;
            case TypeReward.DIAMOND:
                SceneUIController.instance.lobbyController.effectDiamond
                    .AddValue(elementReceive.iconGift.gameObject.transform.position);
                break;
            case TypeReward.ITEM:
                SceneUIController.instance.OpenCanvasOpenChest(new List<RewardServer> { receiveData.reward },
                    OpenChestController.TypeChest.Reward, 2, true);
                break;
        }

        SceneUIController.instance.lobbyController.SetCoin();
        SceneUIController.instance.lobbyController.SetDiamond();
        StartCoroutine(WaitShowReceiveFx());

        anim.PlayHappy();

        ShowLayer();
    }

    public void Init()
    {
        spinData = GameManager.instance.data.profile.spin;
        LoadSpinReward();
    }

    private void LoadSpinReward()
    {
        // Each spin item gets its position as its index, so listGifts needs at least as many
        // entries as there are spin items.
        int i = 0;
        foreach (var data in GameManager.instance.data.inputGiftMiniGame.spinItems)
        {
            data.index = i;
            listGifts[i].ShowData(data, uiData);
            i++;
        }
    }

    public void ShowLayer()
    {
        gVideo.SetActive(false);
        gFree.SetActive(false);
        txtTime.gameObject.SetActive(false);

        // The free spin takes priority over the video spin; when both countdowns are still
        // positive, only the timer shows.
        if (spinData.countdownFreeSpin <= 0)
        {
            gFree.SetActive(true);
        }
        else if (spinData.countdownVideoSpin <= 0)
        {
            gVideo.SetActive(true);
        }
        else
        {
            ShowTime();
        }

        var strTalk = string.Empty;
        if (spinData.countdownFreeSpin <= 0)
        {
            strTalk = "Touch here to spin!";
        }
        else if (spinData.countdownVideoSpin <= 0)
        {
            strTalk = "Watch video to have spin!";
        }

        // A ready spin gets a fixed prompt with no hide timer; otherwise a random line shows for 5
        // s.
        if (string.IsNullOrEmpty(strTalk))
        {
            RandomTalk();
        }
        else
        {
            ShowTalk(strTalk);
        }
    }

    private void ShowTime()
    {
        txtTime.gameObject.SetActive(true);

        // The timer shows the video countdown only when it is sooner than the free one and an
        // interstitial ad is loaded in slot 1 or 2; otherwise it shows the free countdown. For
        // example, free 3600 and video 600 with an ad loaded shows 600.
        if (spinData.countdownFreeSpin > spinData.countdownVideoSpin &&
                (SdkManager.Instance.AdsManager.IsInterstitialLoaded(1) || SdkManager.Instance.AdsManager.IsInterstitialLoaded(2)))
        {
            txtTime.text = Common.SecondToHourString(spinData.countdownVideoSpin);
        }
        else
        {
            txtTime.text = Common.SecondToHourString(spinData.countdownFreeSpin);
        }
    }

    private void RandomTalk(string str = null)
    {
        // Only one timed talk runs at a time; the old one is stopped so the new bubble gets its
        // full 5 s.
        if (enumeratorShowTalk != null)
        {
            StopCoroutine(enumeratorShowTalk);
            enumeratorShowTalk = null;
        }

        var strShow = str;
        if (string.IsNullOrEmpty(strShow))
        {
            // With no text given, a random line from Talk_Models is used; the int Random.Range
            // excludes the upper bound, so every index is valid.
            strShow = StringHelper.Talk_Models[Random.Range(0, StringHelper.Talk_Models.Length)];
        }
        enumeratorShowTalk = WaitHideTalk(strShow, 5f);
        StartCoroutine(enumeratorShowTalk);
    }

    private void ShowTalk(string str)
    {
        txtTalk.text = str;
        bgTalk.SetActive(true);
    }

    IEnumerator WaitHideTalk(string strTut, float time)
    {
        ShowTalk(strTut);
        yield return new WaitForSeconds(time);
        bgTalk.SetActive(false);
        // Clearing the field marks that no timed talk is running, so RandomTalk has nothing to
        // stop.
        enumeratorShowTalk = null;
    }

    IEnumerator WaitShowClickFx()
    {
        spinFxClick.SetActive(true);
        yield return new WaitForSeconds(1.5f);
        spinFxClick.SetActive(false);
    }

    IEnumerator WaitShowReceiveFx()
    {
        spinFxReceive.SetActive(true);
        yield return new WaitForSeconds(2f);
        spinFxReceive.SetActive(false);
        // Touch input returns only when the receive effect ends, 2 s after FinishSpin.
        SceneUIController.instance.EnableTouch();
    }
}
