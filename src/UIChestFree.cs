/*
 * Shows the free chest either as a countdown status or as an open state, based on a
 * ChestFreeProfile reference set by Init. ShowData hides every element and then builds one of the
 * two states. Update refreshes the countdown text each frame and calls ShowData once the countdown
 * reaches zero while the status view is still shown. ShowData reads data without a null check, so
 * Init must run first; Update skips while data is null.
 */
using UnityEngine;
using UnityEngine.UI;
using Blue;

public class UIChestFree : MonoBehaviour {
    public Image background;
    public Image icon;
    public Text txtTime;
    public Text txtVideoTime;
    public GameObject gStatus;
    public GameObject gOpen;
    public GameObject gVideoAds;
    public Sprite[] sprBgs;
    public Sprite[] sprIcons;
    public Animator animOpen;

    [HideInInspector]
    public ChestFreeProfile data;

    public void Init(ChestFreeProfile data)
    {
        this.data = data;

        ShowData();
    }

    public void ShowData()
    {
        gVideoAds.SetActive(false);
        gOpen.SetActive(false);
        gStatus.SetActive(false);
        txtTime.gameObject.SetActive(false);

        if (data.countdown <= 0)
        {
            ShowOpen();
            animOpen.enabled = true;
        }
        else
        {
            ShowStatus();
            animOpen.enabled = false;
        }
    }

    void ShowStatus()
    {
        background.color = new Color(1, 1, 1, 1);
        background.sprite = sprBgs[0];
        icon.sprite = sprIcons[0];

        txtTime.text = Common.SecondToHourString(data.countdown);
        gStatus.SetActive(true);
        txtTime.gameObject.SetActive(true);
        // The video button appears only while video views remain. secondVideoReduce is shown as
        // whole minutes under an hour, whole hours on exact multiples of 60 minutes, and hours to
        // one decimal otherwise: 2700 gives -45m, 7200 gives -2h and 5400 gives -1.5h. Integer
        // division drops leftover seconds.
        if (data.countWatchVideo > 0)
        {
            gVideoAds.SetActive(true);
            int minute = data.secondVideoReduce / 60;
            if(minute < 60)
            {
                txtVideoTime.text = "-" + minute + "m";
            }
            else
            {
                if (minute % 60 == 0)
                {
                    txtVideoTime.text = "-" + ((float)minute /60).ToString("F0") + "h";
                }
                else
                {
                    float hour = (float)minute / 60;
                    txtVideoTime.text = "-" + hour.ToString("F1") + "h";
                }
            }
            
        }
    }

    /// <summary>
    /// The open state makes the background fully transparent and swaps in the second icon.
    /// </summary>
    void ShowOpen()
    {
        background.color = new Color(0, 0, 0, 0);
        icon.sprite = sprIcons[1];
        gOpen.SetActive(true);
    }

    private void Update()
    {
        if (data != null)
        {
            if (data.countdown > 0)
            {
                txtTime.text = Common.SecondToHourString(data.countdown);
            }
            else
            {
                // gStatus serves as the state marker. ShowData hides it when switching to the open
                // state, so this redraw runs once per transition.
                if (gStatus.activeSelf)
                {
                    ShowData();
                }
            }
        }
    }
}
