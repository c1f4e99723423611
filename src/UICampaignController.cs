/*
 * Runs the in-match HUD for campaign and PVE play: both players' names, flags and avatars, a
 * minute:second countdown that can end the match, pausing, and the result popups. Each result
 * coroutine creates a prefab under canvsPopup and fills it from the server result. It then waits,
 * hides the joystick, button panel and pause button, and activates the popup. The countdown
 * coroutine checks MainManage flags on every tick and calls Draw or Lose when time runs out.
 * Lobby, Replay and NextLevel set Time.timeScale back to 1, which undoes a pause.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UICampaignController : MonoBehaviour
{
    /// <summary>
    /// Parent for the result popups. SetParent is called with false, so each popup keeps its
    /// prefab's local layout.
    /// </summary>
    public Transform canvsPopup;

    public GameObject prefabsUIWinCampaign;
    public GameObject prefabsUILoseCampaign;

    public GameObject prefabsUILosePVE;
    public GameObject prefabsUIWinPVE;

    public GameObject prefabsUIDrawPVE;

    public UISaveMeControl saveMe;

    public Button btPause;
    public Sprite sprPause;
    public Sprite sprSetting;

    public PauseController panelPause;

    public GameObject panelJoystick;

    public GameObject panelListButton;

    public GameObject panelTimeTrial;

    public GameObject panelInfoHeroPVE;
    public Image avatar1;
    public Image flag1;
    public Text nameHero1;
    public Image avatar2;
    public Image flag2;
    public Text nameHero2;


    public Text txt_TimeTrial;
    
    /// <summary>
    /// Set from code rather than the inspector. ActiveTimeTrial does nothing unless this is true,
    /// and the countdown clears it when time expires.
    /// </summary>
    [HideInInspector]
    public bool isTimeTrial;
    /// <summary>
    /// Remaining countdown, split into minutes and seconds, which TimeTrial decrements.
    /// </summary>
    public int tmp_Minute_TimeTrial;
    public int tmp_Second_TimeTrial;
    /// <summary>
    /// Full countdown length in seconds, as passed to ActiveTimeTrial.
    /// </summary>
    public int timeMax ;

    public Image imgDisconnect;

    public List<Image> listCartWin ;

    /// <summary>
    /// Each result coroutine assigns the popup component it creates to one of these properties.
    /// </summary>
    public UIRewardCampaignWin uiRewardCampaignWin {get;set;}

    public UIRewardCampaignLose uiRewardCampaignLose {get;set;}

    public UIRewardPVEWin uiRewardPVEWin {get;set;}

    public UIRewardPVELose uiRewardPVELose {get;set;}

    public Sprite sprHPEnemy;

    public Sprite sprBorderHPEnemy;

    /// <summary>
    /// Kept so that a second ActiveTimeTrial call can stop the running countdown, which stops two
    /// countdowns ticking at once.
    /// </summary>
    public IEnumerator timeTrialIE;

    /// <summary>
    /// One shared wait object serves every tick. It runs on scaled time, so timeScale 0 also
    /// freezes the countdown.
    /// </summary>
    WaitForSeconds timeTrial = new WaitForSeconds(1f);

    public void Lobby()
    {           
        // Time.timeScale is global and lasts across scene loads, so a paused 0 would otherwise
        // carry into the lobby.
        Time.timeScale = 1f;
        SceneFading.Instance.LoadLevelAsync("UILobbyLanII");
    }

    public void Replay()
    {
        Time.timeScale = 1f;
        GameManager.instance.GetDataCampaign();
    }

    //PVE
    public void SetInfoHeroPVE()
    {

        // The left side shows the local profile. The right side shows listPlayer[0], so that list
        // must have at least one entry.
        nameHero1.text = GameManager.instance.data.profile.name;
        flag1.sprite = MainManage.instance.dataInGame.GetSpriteFlag(GameManager.instance.data.profile.flagId);
        avatar1.sprite = MainManage.instance.dataInGame.GetSpriteAvatar(GameManager.instance.data.profile.avatarId);


        flag2.sprite = MainManage.instance.dataInGame.GetSpriteFlag(GameManager.instance.infoPVE.listPlayer[0].idFlag);
        nameHero2.text = GameManager.instance.infoPVE.listPlayer[0].name;
        avatar2.sprite = MainManage.instance.dataInGame.GetSpriteAvatar(GameManager.instance.infoPVE.listPlayer[0].idAvatar);

        panelInfoHeroPVE.SetActive(true);
    }

    public void SetInfoHeroPVP()
    {

    }

    //TimeTrial
    public void ActiveTimeTrial(int time)
    {
        if(isTimeTrial)
        {   
            panelTimeTrial.SetActive(true);

            timeMax = time;
            // For example, 125 gives 5 seconds and (125 - 5) / 60 = 2 minutes, shown as "2:5".
            // Seconds are not zero-padded.
            tmp_Second_TimeTrial = time % 60;
		    tmp_Minute_TimeTrial = (time - tmp_Second_TimeTrial) / 60;

            txt_TimeTrial.text = tmp_Minute_TimeTrial + ":" + tmp_Second_TimeTrial;

            if(timeTrialIE != null)
            {                
                StopCoroutine(timeTrialIE);
            }
            timeTrialIE = TimeTrial();
            StartCoroutine(timeTrialIE);
        }
    }

    IEnumerator TimeTrial()
    {
        // The loop is checked once per iteration, after the wait, so it can exit up to a second
        // after a win or loss.
        while(isTimeTrial && !MainManage.instance.isLose && !MainManage.instance.isWin)
        {
            yield return timeTrial;


            // While isStop is set, ticks pass without counting, so the time is held rather than
            // lost.
            if(!MainManage.instance.isStop)
            {
                if(tmp_Second_TimeTrial > 0)
                {
                    tmp_Second_TimeTrial--;
                    // At 0:1 the seconds drop to 0 with 0 minutes left, so the match ends on this
                    // tick instead of showing 0:0 for a further second.
                    if(tmp_Second_TimeTrial == 0 && tmp_Minute_TimeTrial == 0)
                    {
                        isTimeTrial = false;

                        if(GameManager.instance.type_Mode == Type_GameMode.PVE)
                        {
                            MainManage.instance.Draw ();
                        }
                        else
                        {
                            MainManage.instance.Lose();
                            // In every mode except PVE, the timeout is a loss, and loseReason is
                            // written after Lose has been called.
                            MainManage.instance.loseReason = LoseReason.TimeOut; 
                        }
                    }
                }
                else if(tmp_Minute_TimeTrial > 0)
                {
                    tmp_Minute_TimeTrial -- ;
                    tmp_Second_TimeTrial = 59;
                }
                else
                {
                    isTimeTrial = false;
                    if(GameManager.instance.type_Mode == Type_GameMode.PVE)
                    {
                        MainManage.instance.Draw ();
                    }
                    else
                    {
                        MainManage.instance.Lose();
                        MainManage.instance.loseReason = LoseReason.TimeOut; 
                    }
                    

                }
                // Also runs on the expiring tick, so the final 0:0 is shown.
                txt_TimeTrial.text = tmp_Minute_TimeTrial + ":" + tmp_Second_TimeTrial;
                
            }            
        }
    }

    //Pause
    public void Pause(bool isPause)
    {
        // Pause requests are ignored before the match starts or once the game is stopped.
        if (!MainManage.instance.CheckStopGame() && MainManage.instance.isStart)
        {
            if (isPause)
            {
                
                panelJoystick.SetActive(false);
                panelListButton.SetActive(false);
                panelPause.gameObject.SetActive(true);
                
                // In PVE the game keeps running behind the pause panel. Only other modes freeze
                // time.
                if(GameManager.instance.type_Mode != Type_GameMode.PVE)
                {
                    Time.timeScale = 0;
                }

                
            }
            else
            {
                // Resuming always restores timeScale 1, whatever the mode.
                Time.timeScale = 1;
                panelPause.gameObject.SetActive(false);
                panelJoystick.SetActive(true);
                panelListButton.SetActive(true);
                
            }
        }
    }

    public IEnumerator Win(CampaignCompleteInbound campaignCompleteInbound)
	{
        var g = Instantiate(prefabsUIWinCampaign);
        g.transform.SetParent(canvsPopup, false);

        uiRewardCampaignWin = g.GetComponent<UIRewardCampaignWin>();
        // The offline tutorial fills the popup through SetInfoTutorial instead of SetInfo.
        if(GameManager.instance.isSceneTutorialOffline)
            uiRewardCampaignWin.SetInfoTutorial(campaignCompleteInbound);
        else
            uiRewardCampaignWin.SetInfo(campaignCompleteInbound);
        // Waits two seconds of scaled time before the controls are hidden and the popup is
        // activated.
        yield return new WaitForSeconds(2);   

        panelJoystick.SetActive(false);

        panelListButton.SetActive(false);

        btPause.gameObject.SetActive(false);

        uiRewardCampaignWin.Active();
    }  

    public IEnumerator WinPVE(PVECompleteInbound pveCompleteInbound)
    {
        var g = Instantiate(prefabsUIWinPVE);
        g.transform.SetParent(canvsPopup, false);

        uiRewardPVEWin = g.GetComponent<UIRewardPVEWin>();
        uiRewardPVEWin.SetInfo(pveCompleteInbound);
        yield return new WaitForSeconds(2);   

        panelJoystick.SetActive(false);

        panelListButton.SetActive(false);

        btPause.gameObject.SetActive(false);

        uiRewardPVEWin.Active();
    }

    public IEnumerator LosePVE(PVECompleteInbound campaignCompleteInbound)
    {
        var g = Instantiate(prefabsUILosePVE);
        g.transform.SetParent(canvsPopup, false);

        // The lose prefab's popup is read as UIRewardPVEWin and stored in uiRewardPVEWin, as in
        // WinPVE and DrawPVE.
        uiRewardPVEWin = g.GetComponent<UIRewardPVEWin>();
        uiRewardPVEWin.SetInfo(campaignCompleteInbound);
        yield return new WaitForSeconds(2);   

        panelJoystick.SetActive(false);

        panelListButton.SetActive(false);

        btPause.gameObject.SetActive(false);

        uiRewardPVEWin.Active();
    }

    public IEnumerator DrawPVE(PVECompleteInbound campaignCompleteInbound)
    {
        var g = Instantiate(prefabsUIDrawPVE);
        g.transform.SetParent(canvsPopup, false);

        // The draw popup also uses UIRewardPVEWin with the same PVE result data.
        uiRewardPVEWin = g.GetComponent<UIRewardPVEWin>();
        uiRewardPVEWin.SetInfo(campaignCompleteInbound);
        yield return new WaitForSeconds(2);   

        panelJoystick.SetActive(false);

        panelListButton.SetActive(false);

        btPause.gameObject.SetActive(false);

        uiRewardPVEWin.Active();
    }

    public IEnumerator Lose(CampaignCompleteInbound campaignCompleteInbound)
	{
        var g = Instantiate(prefabsUILoseCampaign);
        g.transform.SetParent(canvsPopup, false);

        uiRewardCampaignLose = g.GetComponent<UIRewardCampaignLose>();

        uiRewardCampaignLose.SetInfo(campaignCompleteInbound);

        // The campaign loss popup appears after half a second, shorter than the two seconds used
        // on the other result paths.
        yield return new WaitForSeconds(0.5f);   

        panelJoystick.SetActive(false);

        panelListButton.SetActive(false);

        btPause.gameObject.SetActive(false);

        uiRewardCampaignLose.Active();        
    }

    public void NextLevel()
    {
        // At level 39 or above, NextLevel does nothing and leaves timeScale unchanged, so the
        // level never goes past 39.
        if(GameManager.instance.levelCamp < 39)
        {
            Time.timeScale = 1f;
            GameManager.instance.levelCamp++;
            GameManager.instance.GetDataCampaign();
        }
    }

    public void ShowSaveMe()
    {
        // The coroutine runs on this behaviour, so the panel appears one second later only if this
        // object stays active.
        StartCoroutine(WaitShowSaveMe());
    }

    IEnumerator WaitShowSaveMe()
    {
        yield return new WaitForSeconds(1);
        saveMe.gameObject.SetActive(true);
    }

}
