/*
 * Schedules local notifications while the player is away and clears them when the player comes
 * back. Start picks one of five return messages. If an earlier exit left the "SendNoti" flag at 1,
 * Start clears pending notifications and resets the flag. OnApplicationPause sends pausing to
 * OnApplicationQuit and resuming to Start, so a pause and resume schedule and clear just as a quit
 * and relaunch do. OnApplicationQuit works out delays in seconds from the local clock and from
 * ServerTimeController and GameManager state. It moves any delay that lands in an overnight window
 * to just past it, sends notifications with ids 1 to 9, and sets the flag.
 */
using System;
using GameEvent;
using UnityEngine;

public class NotificationOffline : MonoBehaviour {
    /// <summary>
    /// Local hour read at the last scheduling.
    /// </summary>
    private int hourCurrent;
    /// <summary>
    /// Delay in seconds for the return reminder, id 1.
    /// </summary>
    private int timePushBack;
    /// <summary>
    /// Index of the message chosen in Start.
    /// </summary>
    private int random;

    private string textShareBack = string.Empty;

    /// <summary>
    /// Keeping the object across scene loads keeps its pause and quit callbacks firing in every
    /// scene.
    /// </summary>
    void Awake()
    {
        DontDestroyOnLoad(gameObject);
    }

    void Start() {
        // The integer overload excludes the upper bound, so the values 0 to 4 match the five
        // cases.
        random = UnityEngine.Random.Range(0, 5);
        switch (random)
        {
            case 0:
                textShareBack = "Without you, the bosses are rebel. Login and defeat them";
                break;
            case 1:
                textShareBack = "We miss you so much";
                break;
            case 2:
                textShareBack = "Plannet 17 is under attack by Haha. Please help!";
                break;
            case 3:
                textShareBack = "Enemy is everywhere. Comeback to kill them!";
                break;
            case 4:
                textShareBack = "Comeback and earn your gift for the day";
                break;
        }
        if (PlayerPrefs.GetInt("SendNoti", 0) == 1)
        {
            LocalNotification.ClearNotifications();
            PlayerPrefs.SetInt("SendNoti", 0);
        }
    }

    void OnApplicationPause(bool pauseStatus)
    {
        if (pauseStatus == true)
        {
            OnApplicationQuit();
        }
        else
        {
            Start();
        }
    }

    void OnApplicationQuit() {
        // Clears whatever was scheduled before, so the set sent below replaces it.
        if (PlayerPrefs.GetInt("SendNoti", 0) == 1)
        {
            LocalNotification.ClearNotifications();
        }

        hourCurrent = System.DateTime.Now.Hour;
        // Seconds until 23:00 local time: at 22:30:00 this is 3600 - 1800 = 1800. After 23:00 it
        // is negative.
        int timeToMidnight = (23 - hourCurrent) * 3600 - (System.DateTime.Now.Minute * 60 + System.DateTime.Now.Second);
        // End of the quiet window, eight hours later, which is 07:00. At 22:30:00 this gives 1800
        // + 28800 = 30600.
        int timeToMidnightRange = timeToMidnight + 8 * 3600;
        // Counts whole hours only, ignoring minutes: at 22:30 it gives 46 * 3600 = 165600 s, about
        // 20:30 two days later.
        timePushBack = (20 - hourCurrent + 48) * 3600;

        // A delay left at 0 means no notification, because only positive delays are sent.
        int timePushFreeSpin1 = 0;
        int timePushFreeSpin2 = 0;
        int timePushFreeChest1 = 0;
        int timePushFreeChest2 = 0;
        int timePushBattleChest1 = 0;
        int timePushBattleChest2 = 0;
        int timePushDailyGift1 = 0;
        int timePushDailyGift2 = 0;

        if (ServerTimeController.instance != null)
        {
            if (ServerTimeController.instance.spin != null)
            {
                // A positive server countdown is used as is; otherwise the spin is assumed ready
                // and the notice goes out in three hours.
                if (ServerTimeController.instance.spin.countdownFreeSpin > 0)
                {
                    timePushFreeSpin1 = (int)ServerTimeController.instance.spin.countdownFreeSpin;
                }
                else
                {
                    timePushFreeSpin1 = 3 * 3600;
                }
            }
            // A delay inside the quiet window moves to one hour after its end. At 22:30 with a
            // countdown of 7200: 7200 > 1800 and < 30600, so it becomes 34200, which is 08:00.
            if (timePushFreeSpin1 > timeToMidnight && timePushFreeSpin1 < timeToMidnightRange)
            {
                timePushFreeSpin1 = timeToMidnightRange + 3600;
            }
            // The same reminder repeats a day later as id 3.
            timePushFreeSpin2 = timePushFreeSpin1 + 24 * 3600;

            if (ServerTimeController.instance.chestFree != null)
            {
                if (ServerTimeController.instance.chestFree.countdown > 0)
                {
                    timePushFreeChest1 = (int)ServerTimeController.instance.chestFree.countdown;
                }
                else
                {
                    timePushFreeChest1 = 5 * 3600;
                }
            }
            if (timePushFreeChest1 > timeToMidnight && timePushFreeChest1 < timeToMidnightRange)
            {
                // The chest lands two hours after the window, spin one hour, battle chest three
                // hours and daily gift five hours, so they do not arrive together.
                timePushFreeChest1 = timeToMidnightRange + 2 * 3600;
            }
            timePushFreeChest2 = timePushFreeChest1 + 24 * 3600;

            if (ServerTimeController.instance.chestWin != null)
            {
                // The battle chest is scheduled only when score has reached maxScore; otherwise
                // both its delays stay 0 and are skipped.
                if (ServerTimeController.instance.chestWin.score >= ServerTimeController.instance.chestWin.maxScore)
                {
                    timePushBattleChest1 = 7 * 3600;
                    if (timePushBattleChest1 > timeToMidnight && timePushBattleChest1 < timeToMidnightRange)
                    {
                        timePushBattleChest1 = timeToMidnightRange + 3 * 3600;
                    }
                    timePushBattleChest2 = timePushBattleChest1 + 24 * 3600;
                }
            }

            if (GameManager.instance.data.profile != null)
            {
                // The two-hour daily gift reminder is set only if today's gift has not been
                // received.
                if (GameManager.instance.data.profile.isReciveDailyGift == false)
                {
                    timePushDailyGift1 = 2 * 3600;
                    if (timePushDailyGift1 > timeToMidnight && timePushDailyGift1 < timeToMidnightRange)
                    {
                        timePushDailyGift1 = timeToMidnightRange + 5 * 3600;
                    }
                }
            }
            if (ServerTimeController.instance.timeToEndDay > 0)
            {
                // The second daily gift reminder uses the server's seconds until the end of the
                // day, with the same window shift.
                timePushDailyGift2 = (int)ServerTimeController.instance.timeToEndDay;
                if (timePushDailyGift2 > timeToMidnight && timePushDailyGift2 < timeToMidnightRange)
                {
                    timePushDailyGift2 = timeToMidnightRange + 5 * 3600;
                }
            }
        }

        Debug.LogWarning("timePushBack: " + timePushBack);
        Debug.LogWarning("timePushFreeSpin1: " + timePushFreeSpin1);
        Debug.LogWarning("timePushFreeSpin2: " + timePushFreeSpin2);
        Debug.LogWarning("timePushFreeChest1: " + timePushFreeChest1);
        Debug.LogWarning("timePushFreeChest2: " + timePushFreeChest2);
        Debug.LogWarning("timePushBattleChest1: " + timePushBattleChest1);
        Debug.LogWarning("timePushBattleChest2: " + timePushBattleChest2);
        Debug.LogWarning("timePushDailyGift1: " + timePushDailyGift1);
        Debug.LogWarning("timePushDailyGift2: " + timePushDailyGift2);

        // The return reminder is always sent, while the other eight depend on positive delays. The
        // fixed ids 1 to 9 identify each slot.
        LocalNotification.SendNotification(1, timePushBack, "Bomber Heroes", textShareBack, new Color32(0xff, 0x44, 0x44, 255), true, true, true, "app_icon");
        if (timePushFreeSpin1 > 0) LocalNotification.SendNotification(2, timePushFreeSpin1, "Bomber Heroes", "Felling lucky? Get crazy rewards with your free reward spin!", new Color32(0xff, 0x44, 0x44, 255), true, true, true, "app_icon");
        if (timePushFreeSpin2 > 0) LocalNotification.SendNotification(3, timePushFreeSpin2, "Bomber Heroes", "Felling lucky? Get crazy rewards with your free reward spin!", new Color32(0xff, 0x44, 0x44, 255), true, true, true, "app_icon");
        if (timePushFreeChest1 > 0) LocalNotification.SendNotification(4, timePushFreeChest1, "Bomber Heroes", "You have one unopened free chest with tons of treasure inside. Go get it now!", new Color32(0xff, 0x44, 0x44, 255), true, true, true, "app_icon");
        if (timePushFreeChest2 > 0) LocalNotification.SendNotification(5, timePushFreeChest2, "Bomber Heroes", "You have one unopened free chest with tons of treasure inside. Go get it now!", new Color32(0xff, 0x44, 0x44, 255), true, true, true, "app_icon");
        if (timePushBattleChest1 > 0) LocalNotification.SendNotification(6, timePushBattleChest1, "Bomber Heroes", "You loot is ready. Open your Battle Chest now!", new Color32(0xff, 0x44, 0x44, 255), true, true, true, "app_icon");
        if (timePushBattleChest2 > 0) LocalNotification.SendNotification(7, timePushBattleChest2, "Bomber Heroes", "You loot is ready. Open your Battle Chest now!", new Color32(0xff, 0x44, 0x44, 255), true, true, true, "app_icon");
        if (timePushDailyGift1 > 0) LocalNotification.SendNotification(8, timePushDailyGift1, "Bomber Heroes", "Your daily loot is ready. Blast away your enemies with epic items!", new Color32(0xff, 0x44, 0x44, 255), true, true, true, "app_icon");
        if (timePushDailyGift2 > 0) LocalNotification.SendNotification(9, timePushDailyGift2, "Bomber Heroes", "Your daily loot is ready. Blast away your enemies with epic items!", new Color32(0xff, 0x44, 0x44, 255), true, true, true, "app_icon");

        // Tells the next Start or quit that notifications are pending and must be cleared.
        PlayerPrefs.SetInt("SendNoti", 1);
    }
}
