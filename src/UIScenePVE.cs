/*
 * Holds PVE-scene UI: the disconnect overlay image, a countdown timer and the result popup.
 * ActiveTimeTrial splits a number of seconds into minutes and seconds and starts a coroutine that
 * ticks once per second, skips counting while MainManage is stopped, ends on a win or loss, and
 * when time runs out calls Draw in PVE or Lose with a time-out reason otherwise. WinPVE, LosePVE
 * and DrawPVE each instantiate the same result prefab under the HUD and pass it the server answer.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class UIScenePVE : MonoBehaviour
{
    public Sprite bg_Mine;
    public Sprite bg_Their;
    public Image imgDisconnect;

    public GameObject panelTimeTrial;
    public int tmp_Minute_TimeTrial { get; set; }
    public int tmp_Second_TimeTrial { get; set; }
    public int timeMax { get; set; }
    private IEnumerator timeTrialIE;
    public Text txt_TimeTrial;

    /// <summary>
    /// WaitForSeconds runs on scaled time, so the countdown halts while Time.timeScale is 0; the
    /// one instance is reused every tick.
    /// </summary>
    private WaitForSeconds timeTrial = new WaitForSeconds(1);

    /// <summary>
    /// Cleared when time runs out, after which ActiveTimeTrial does nothing.
    /// </summary>
    private bool isTimeTrial = true;

    public void SetInfoHeroPVE()
    {
        GameObject pvpInfo;
        pvpInfo = Instantiate(Resources.Load<GameObject>("UI/PVP/PVPInfo"));
        pvpInfo.transform.SetParent(MainManage.instance.uiIngame.transform, false);
    }

    public void ActiveTimeTrial(int time)
    {
        if (isTimeTrial)
        {
            panelTimeTrial.SetActive(true);
            timeMax = time;
            // For 125 seconds: 5 seconds and (125 - 5) / 60 = 2 minutes, shown as "2:5" without
            // zero padding.
            tmp_Second_TimeTrial = time % 60;
            tmp_Minute_TimeTrial = (time - tmp_Second_TimeTrial) / 60;
            txt_TimeTrial.text = tmp_Minute_TimeTrial + ":" + tmp_Second_TimeTrial;
            // Any running countdown is stopped first so only one ticks.
            if (timeTrialIE != null)
                StopCoroutine(timeTrialIE);
            timeTrialIE = TimeTrial();
            StartCoroutine(timeTrialIE);
        }
    }

    private IEnumerator TimeTrial()
    {

        // Rechecked once per tick, so a win or loss ends the loop after at most one more tick.
        while (isTimeTrial && MainManage.instance.isLose == false && MainManage.instance.isWin == false)
        {
            yield return timeTrial;
            // While isStop is set the second passes without counting down.
            if (MainManage.instance.isStop == false)
            {
                if (tmp_Second_TimeTrial > 0)
                {
                    tmp_Second_TimeTrial--;
                    // Reaching 0:00 by a decrement ends the countdown at once, e.g. 0:01 becomes
                    // 0:00 and triggers the outcome.
                    if (tmp_Second_TimeTrial == 0 && tmp_Minute_TimeTrial == 0)
                    {
                        isTimeTrial = false;
                        if (GameManager.instance.type_Mode == (int)TYPE_MODE.PVE)
                        {
                            MainManage.instance.Draw();
                        }
                        else
                        {
                            MainManage.instance.Lose();
                            MainManage.instance.loseReason = LoseReason.TimeOut;
                        }
                    }

                }
                else
                {
                    if (tmp_Minute_TimeTrial > 0)
                    {
                        // Minute rollover: 1:00 becomes 0:59.
                        tmp_Minute_TimeTrial--;
                        tmp_Second_TimeTrial = 59;
                    }
                    else
                    {
                        // Reached when the countdown starts with no time left, such as 0 seconds.
                        isTimeTrial = false;
                        if (GameManager.instance.type_Mode == (int)TYPE_MODE.PVE)
                        {
                            MainManage.instance.Draw();
                        }
                        else
                        {
                            MainManage.instance.Lose();
                            MainManage.instance.loseReason = LoseReason.TimeOut;
                        }
                    }
                }
                // The text is refreshed on every counted tick, including the final one.
                txt_TimeTrial.text = tmp_Minute_TimeTrial + ":" + tmp_Second_TimeTrial;
            }
        }
    }

    public void WinPVE(PVECompleteInbound inbound)
    {
        // Loaded from Resources and parented to the HUD without keeping its world position.
        GameObject results = Instantiate(Resources.Load("UI/PVP/PVPResult")) as GameObject;
        PVPResultController pvpWin = results.GetComponent<PVPResultController>();
        pvpWin.transform.SetParent(MainManage.instance.uiIngame.transform, false);
        pvpWin.ShowResultPVE(inbound);
    }

    public void LosePVE(PVECompleteInbound inbound)
    {
        GameObject results = Instantiate(Resources.Load("UI/PVP/PVPResult")) as GameObject;
        PVPResultController pvpWin = results.GetComponent<PVPResultController>();
        pvpWin.transform.SetParent(MainManage.instance.uiIngame.transform, false);
        pvpWin.ShowResultPVE(inbound);
    }

    public void DrawPVE(PVECompleteInbound inbound)
    {
        GameObject results = Instantiate(Resources.Load("UI/PVP/PVPResult")) as GameObject;
        PVPResultController pvpWin = results.GetComponent<PVPResultController>();
        pvpWin.transform.SetParent(MainManage.instance.uiIngame.transform, false);
        pvpWin.ShowResultPVE(inbound);
    }

}
