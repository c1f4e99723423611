/*
 * Runs a two-step rating prompt: a like popup that, if accepted, opens a rate popup that sends the
 * player to the store page. Button handlers keep PlayerPrefs counters. Awake reads those counters
 * and a stored day of month to set isShowed. While isShowed is set, ShowLikePopup does nothing.
 * Awake must run before ShowLikePopup, since it sets isShowed and the static instance.
 */
using System;
using Firebase.Analytics;
using Newtonsoft.Json.Linq;
using UnityEngine;
using UnityEngine.UI;

public class RateAppControl : MonoBehaviour
{
    public static RateAppControl instance;

    public GameObject popupLike;
    public GameObject popupRate;

    public Button btnLike;
    public Button btnNo;
    public Button btnRate;
    public Button btnRemind;
    public Button btNoRate;


    /// <summary>
    /// ShowLikePopup reads these counters after the first showing, and either one must reach 4.
    /// </summary>
    public int campaignPlayed;
    public int pvePlayed;

    /// <summary>
    /// When true, it blocks ShowLikePopup for as long as this component lives.
    /// </summary>
    private bool isShowed = false;

    void Awake()
    {
        instance = this;
        btnLike.onClick.AddListener(delegate ()
        {
            LikeGame();
        });
        btnNo.onClick.AddListener(delegate ()
        {
            NoLike();
        });
        btnRate.onClick.AddListener(delegate ()
        {
            Rate();
        });
        btnRemind.onClick.AddListener(delegate ()
        {
            Later();
        });
        btNoRate.onClick.AddListener(NoThank);
        // Once either counter reaches 2, Awake blocks the prompt on every launch.
        if(PlayerPrefs.GetInt("ClickNoLike", 0) < 2 && PlayerPrefs.GetInt("ClickNoRate", 0) < 2)
        {
            // Only the day of the month is compared, so a value stored on the 5th matches the 5th
            // of any month.
            if(DateTime.Now.Day != PlayerPrefs.GetInt("DayOfRate", 0))
            {
                
                isShowed = false;
            }
            else if (DateTime.Now.Day == PlayerPrefs.GetInt("DayOfRate", 0))
            {
                isShowed = true; 
            }
        }
        else
        {
            isShowed = true;
        }
    }

    void LikeGame()
    {
        popupLike.SetActive(false);
        popupRate.SetActive(true);
        // Accepting also counts toward the ClickNoLike limit, so two accepts block later prompts
        // as well.
        SetClickNoLike();

    }

    void NoLike()
    {
        popupLike.SetActive(false);
        isShowed = true;
        // Stores today's day so that a restart on the same day keeps the prompt blocked.
        PlayerPrefs.SetInt("DayOfRate", DateTime.Now.Day);
    }

    void NoThank()
    {
        var noThank = PlayerPrefs.GetInt("NoThank", 0);
        // ShowLikePopup returns at once when this count is above 1, which means after two
        // declines.
        PlayerPrefs.SetInt("NoThank", noThank + 1);
        popupRate.SetActive(false);
    }

    void Rate()
    {
        // A stored Rated value of 1 keeps ShowLikePopup from ever showing again.
        PlayerPrefs.SetInt("Rated", 1);
        popupRate.SetActive(false);
        Application.OpenURL("market://details?id=com.example.bomber.game");
    }

    void Later()
    {
        popupRate.SetActive(false);
        isShowed = true;
        SetClickNoRate();
    }

    public int GetWinPVE()
    {
        return PlayerPrefs.GetInt("WinPVE", 0);
    }

    public void SetWinPVE()
    {
        var winPve = PlayerPrefs.GetInt("WinPVE", 0);
        winPve += 1;
        PlayerPrefs.SetInt("WinPVE", winPve);
    }

    public void SetClickNoLike()
    {
        var clickNoLike = PlayerPrefs.GetInt("ClickNoLike", 0);
        clickNoLike += 1;
        PlayerPrefs.SetInt("ClickNoLike", clickNoLike);
    }

    public void SetClickNoRate()
    {
        var clickNoRate = PlayerPrefs.GetInt("ClickNoRate", 0);
        clickNoRate += 1;
        PlayerPrefs.SetInt("ClickNoRate", clickNoRate);
    }

    public void ShowLikePopup()
    {
        int noThank = PlayerPrefs.GetInt("NoThank", 0);
        if (noThank > 1)
            return;
        if(!isShowed && PlayerPrefs.GetInt("Rated", 0) == 0)
        {
            // The first showing needs 8 campaign entries or 20 PvE wins. Setting FirstShow
            // switches later calls to the lower thresholds.
            if(PlayerPrefs.GetInt("FirstShow", 0) == 0)
            {
                if(GameManager.instance.data.profile.listCampaign.Count >= 8 || GetWinPVE() >= 20)
                {
                    popupLike.SetActive(true);
                    PlayerPrefs.SetInt("FirstShow", 1);
                }
            }
            else
            {
                if(campaignPlayed >= 4 || pvePlayed >= 4)
                {
                    popupLike.SetActive(true);
                }
            }
        }
    }
}
