/*
 * Shows the win chest in one of three states, based on a ChestWinProfile reference set by Init: a
 * countdown while countdown is positive, an open state once score reaches maxScore, and a progress
 * view otherwise. ShowData resets every element before it chooses a state. Update ticks the
 * countdown text and redraws once the countdown ends while the time text is still visible.
 */
using UnityEngine;
using UnityEngine.UI;
using Blue;

public class UIChestWin : MonoBehaviour {
    public Image background;
    public Image icon;
    public Text txtStatus;
    public Text txtTime;
    public Text txtProgress;
    public GameObject gOpen;
    public GameObject gProgress;
    public GameObject[] gProgressItems;
    public Sprite[] sprBgs;
    public Sprite[] sprIcons;
    public Animator animProgress;
    public GameObject gEfectOpen;

    [HideInInspector]
    public ChestWinProfile data;

    public void Init(ChestWinProfile data)
    {
        this.data = data;

        ShowData();
    }

    public void ShowData()
    {
        gOpen.SetActive(false);
        gProgress.SetActive(false);
        txtStatus.gameObject.SetActive(false);
        txtTime.gameObject.SetActive(false);
        animProgress.enabled = false;
        gEfectOpen.SetActive(false);

        if (data.countdown > 0)
        {
            ShowCountdown();
        }
        else
        {
            // Reaching or passing maxScore counts as ready. With maxScore 3, a score of 3 shows
            // the open state and a score of 2 shows progress.
            if (data.score >= data.maxScore)
            {
                ShowOpen();
                animProgress.enabled = true;
                gEfectOpen.SetActive(true);
            }
            else
            {
                ShowProgress();
                animProgress.enabled = true;
            }
        }


    }

    void ShowCountdown()
    {
        background.color = new Color(1, 1, 1, 1);
        background.sprite = sprBgs[0];
        icon.sprite = sprIcons[0];

        txtTime.text = Common.SecondToHourString(data.countdown);
        txtStatus.text = "Time";

        txtStatus.gameObject.SetActive(true);
        txtTime.gameObject.SetActive(true);
    }

    void ShowProgress()
    {
        background.color = new Color(1, 1, 1, 1);
        background.sprite = sprBgs[1];
        icon.sprite = sprIcons[1];

        txtStatus.text = "Win";
        // Item i is lit when i is below the score, so a score of 2 lights items 0 and 1.
        for (int i = 0; i < gProgressItems.Length; i++)
        {
            gProgressItems[i].SetActive(i < data.score);
        }
        txtProgress.text = data.score + "/" + data.maxScore;

        txtStatus.gameObject.SetActive(true);
        gProgress.SetActive(true);
    }

    void ShowOpen()
    {
        background.color = new Color(0, 0, 0, 0);
        icon.sprite = sprIcons[1];
        gOpen.SetActive(true);
    }

    private void Update()
    {
        if(data != null)
        {
            if (data.countdown > 0)
            {
                txtTime.text = Common.SecondToHourString(data.countdown);
            }
            else
            {
                // txtTime is visible only in the countdown state, so this redraw happens once,
                // when the countdown finishes.
                if (txtTime.gameObject.activeSelf)
                {
                    ShowData();
                }
            }
        }
    }
}
