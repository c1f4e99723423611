/*
 * Runs the in-game UI for online PVP matches. Init spawns the PVP info panel, sets the skill icon
 * from the first listed player's hero, and wires the place-bomb, bomb-timer and skill buttons.
 * Those buttons forward to the scene's local player, its general events or the PVP protocol.
 * ActiveTimeTrial starts a one-second countdown shown as minutes:seconds, which pauses while the
 * game is stopped.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class UIIngameOnline : MonoBehaviour {

    public UnityEngine.UI.Button btActiveSkill;

    public Sprite bg_Mine;
    public Sprite bg_Their;

    private OnlineSceneManager onlineScene;

    public GameObject panelTimeTrial;
    public Text txt_TimeTrial;
    public int tmp_Minute_TimeTrial { get; set; }
    public int tmp_Second_TimeTrial { get; set; }
    public int timeMax { get; set; }

    /// <summary>
    /// One cached one-second wait, reused for every countdown tick.
    /// </summary>
    private WaitForSeconds timeTrial = new WaitForSeconds(1);
    private System.Collections.IEnumerator timeTrialIE;
    /// <summary>
    /// Once false, the countdown loop stops and ActiveTimeTrial does nothing; no code here sets it
    /// back to true.
    /// </summary>
    private bool isTimeTrial = true;

    public void Init()
    {
        var infor = Instantiate(Resources.Load<GameObject>("UI/PVP/PVPInfo"));

        // Passing false keeps the panel's own local layout under the in-game UI instead of
        // preserving its world position.
        infor.transform.SetParent(MainManage.instance.uiIngame.transform, false);

        onlineScene = MainManage.instance.onlineSceneManage;
        // The server hero id of the first PVP player is mapped to a client index into the campaign
        // skill icons.
        MainManage.instance.uiIngame.imgIconSkill.sprite = GameManager.instance.data.listIconSkillCampaign[Config.ConvertIdHeroServerToClient(onlineScene.listInfoPlayerPVP[0].heroID)];
        AddEvent();       
    }

    public void ShowPVPResult()
    {
        var infor = Instantiate(Resources.Load<GameObject>("UI/PVP/PVPResult"));
        infor.transform.SetParent(MainManage.instance.uiIngame.transform, false);

    }

    private void AddEvent()
    {
        MainManage.instance.uiIngame.btPlaceBomb.onClick.AddListener(() =>              //đặt mìn 
        {
            ClickPlaceBomb();
        }     
        );

        MainManage.instance.uiIngame.btActiveBombTimer.onClick.AddListener(() =>        // mìn hẹn giờ
        {
            ClickActiveBombTimer();
        }
        );

        MainManage.instance.uiIngame.btSkill.onClick.AddListener(() =>       // skill
        {
            ClickActiveSkill();
        });
    }
    
    private void ClickPlaceBomb()
    {
        Helper.ShowDebug("dat bomb");
        // Fetches the scene manager if Init has not set it; both branches then ask the local
        // player, keyed by idMine, to request a bomb.
        if (onlineScene == null)
        {
            onlineScene = MainManage.instance.onlineSceneManage;
            onlineScene.dicPlayerPVP[onlineScene.idMine].RequestPlaceBomb();
        }
        else
        {
            onlineScene.dicPlayerPVP[onlineScene.idMine].RequestPlaceBomb();
        }

        // Runs after the request in either branch, so every click also calls PlaceBombInvisiable
        // on the local player.
        onlineScene.dicPlayerPVP[onlineScene.idMine].PlaceBombInvisiable();
        
    }

    private void ClickActiveBombTimer()
    {       
        // Depends on onlineScene already being set by Init.
        onlineScene.eventGeneral.ActiveBombTimer();
    }

    public void ClickActiveSkill()
    {
        PlayerMineController playm = onlineScene.dicPlayerPVP[onlineScene.listInfoPlayerPVP[0].idPlayer] as PlayerMineController;
        GameManager.instance.gameConnector.pvpProtocol.ActiveSkill();
        Helper.ShowDebug("kich hoat yeu cau skill");    
    }

    public void ActiveTimeTrial(int time)
    {
        if (isTimeTrial)
        {
            panelTimeTrial.SetActive(true);
            timeMax = time;
            // Splits total seconds into parts, e.g. 125 gives 5 seconds and (125 - 5) / 60 = 2
            // minutes. The text shows "2:5" because seconds are not zero-padded.
            tmp_Second_TimeTrial = time % 60;
            tmp_Minute_TimeTrial = (time - tmp_Second_TimeTrial) / 60;
            txt_TimeTrial.text = tmp_Minute_TimeTrial + ":" + tmp_Second_TimeTrial;
            // Stops any earlier countdown so that only one coroutine changes the shared minute and
            // second fields.
            if (timeTrialIE != null)
            {
                StopCoroutine(timeTrialIE);
            }
            timeTrialIE = TimeTrial();
            StartCoroutine(timeTrialIE);
        }
    }

    IEnumerator TimeTrial()
    {
        // The loop also ends as soon as the match is won or lost.
        while (isTimeTrial && MainManage.instance.isLose == false&& MainManage.instance.isWin == false)
        {
            
            yield return timeTrial;
            // A tick is skipped while the game is stopped, so the clock pauses without losing
            // time.
            if (!MainManage.instance.isStop)
            {
                // Tracing from 1:00: seconds are 0, so minutes drop to 0 and seconds become 59.
                // Fifty-nine ticks later, seconds reach 0 with minutes 0 and the countdown ends.
                if (tmp_Second_TimeTrial > 0)
                {
                    tmp_Second_TimeTrial--;
                    if (tmp_Second_TimeTrial == 0 && tmp_Minute_TimeTrial == 0)
                    {
                        isTimeTrial = false;
                    }
                }
                else if (tmp_Minute_TimeTrial > 0)
                {
                    tmp_Minute_TimeTrial--;
                    tmp_Second_TimeTrial = 59;
                }
                else
                {
                    // Reached when the countdown was started at 0, so it ends after one tick.
                    isTimeTrial = false;
                }
                txt_TimeTrial.text = tmp_Minute_TimeTrial + ":" + tmp_Second_TimeTrial;
            }
        }
    }
}
