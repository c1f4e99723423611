/*
 * Drives the in-game HUD. Init resets the max flags, caches MainManage's current player and wires
 * the buttons: in PVP the pause sprite is swapped and setup passes to UIIngameOnline, while other
 * modes bind the skill, bomb-timer and place-bomb buttons and choose a pause sprite. Using the
 * skill starts a cooldown coroutine that drains imgReloadSkill and re-enables the button at zero.
 * Pause toggles the pause panel against the controls and stops time only in campaign mode; Escape
 * either toggles pause or, once the outcome is complete, loads the lobby.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class UIIngame : MonoBehaviour
{
    //skill
    public Button btSkill;
    public Button btPlaceBomb;
    public Button btActiveBombTimer;

    public Sprite sprPlaceBomb;
    public Sprite sprPlaceBombRocket;
    public Image imgIconBomb;
    public Image imgIconSkill;
    public Image imgReloadSkill;

    public GameObject panelJoystick;
    public GameObject panelListButton;

    public PauseController pauseController;
    public Button btPause;
    public Sprite sprPauseCampaign;
    public Sprite sprPausePVP;

    public Sprite sprHPEnemy;
    public Sprite sprBorderHPEnemy;

    public UiControllerItem uiControllerItem;

    public GameObject fxFullSkill;

    /// <summary>
    /// Cached in Init, so Init must run after MainManage.instance.player is assigned.
    /// </summary>
    private PlayerBehavior player;

    private IEnumerator reloadSkillIE;

    public bool isMaxSpeed { get; set; }
    public bool isMaxBombLength { get; set; }
    public bool isMaxBombQuantity { get; set; }
    /// <summary>
    /// True while play is running; Pause sets it to false when the pause panel opens.
    /// </summary>
    public bool isPause { get; set; }

    
    public void Init()
    {
        isPause = true;
        isMaxSpeed = false;
        isMaxBombLength = false;
        isMaxBombQuantity = false;
        player = MainManage.instance.player;
        pauseController.SetControl();
        btPause.gameObject.SetActive(true);
        // Listeners are added on each call and never removed here.
        btPause.onClick.AddListener(() => { this.Pause(); });
        if (GameManager.instance.type_Mode == TYPE_MODE.PVP)
        {
            btPause.GetComponent<Image>().sprite = sprPausePVP;
            GetComponent<UIIngameOnline>().Init();
        }
        else
        {
            btSkill.onClick.AddListener(() => { this.UseSkill(player); });
            btActiveBombTimer.onClick.AddListener(() => { this.ExplosionBombTimer(); });
            btPlaceBomb.onClick.AddListener(() => { this.player.PlaceBomb(); });
        
            if(GameManager.instance.isSceneTutorialOffline || GameManager.instance.isSceneTutorial)
            {
                btPause.gameObject.SetActive(false);
            }

            if(GameManager.instance.type_Mode == TYPE_MODE.PVE)
            {
                // PVE uses the PVP pause sprite; only the remaining modes get the campaign sprite.
                btPause.GetComponent<Image>().sprite = sprPausePVP;
            }
            else
            {
                btPause.GetComponent<Image>().sprite = sprPauseCampaign;
            }
        }
        uiControllerItem.InitItem();
    }

    void UseSkill(PlayerBehavior player)
    {
        // When ironManTutorial exists its isDontSkill flag decides; otherwise defaultTutorial's
        // flag does.
        if (GameManager.instance.isSceneTutorial)
        {
            if (TutorialController.instance.ironManTutorial != null)
            {
                if (TutorialController.instance.ironManTutorial.isDontSkill)
                {
                    return;
                }
            }
            else if (TutorialController.instance.defaultTutorial.isDontSkill)
            {
                return;
            }
        }

        player.Skill();
        MainManage.instance.statisticDataIngame.usedSkillNum++;
        btSkill.interactable = false;
        // Both arguments equal the full reload time, so the cooldown starts from a full bar.
        ReloadSkill(player.characterInfo.timeReloadSkill, player.characterInfo.timeReloadSkill);
        if (MainManage.instance.campaignSceneManager != null)
        {
            MainManage.instance.campaignSceneManager.uiSceneCampain.GASKill();
        }
    }

    public void ReloadSkill(float timeReloadSkill, float remainTimesReload)
    {
        // Stopping the previous run keeps a single countdown active; the button stays disabled
        // until the new one ends.
        if (reloadSkillIE != null)
            StopCoroutine(reloadSkillIE);
        reloadSkillIE = IEReloadSkill(timeReloadSkill, remainTimesReload);
        btSkill.interactable = false;
        StartCoroutine(reloadSkillIE);
    }

    IEnumerator IEReloadSkill(float timeReloadSkill, float remainTimesReload)
    {
        float time = remainTimesReload;
        // The starting fill is the share of the cooldown left: a total of 10 with 4 remaining
        // gives 1 - 6/10 = 0.4.
        imgReloadSkill.fillAmount = 1 - (timeReloadSkill - remainTimesReload) / timeReloadSkill;
        float maxtime = time;
        // Each frame lowers the fill by the elapsed time over the remaining time at start; a
        // remaining time of zero or less skips the loop and the skill is ready at once.
        while (time > 0)
        {
            time -= Time.deltaTime;
            imgReloadSkill.fillAmount = time / maxtime;
            yield return null;
        }

        imgReloadSkill.fillAmount = 0;
        btSkill.interactable = true;
        fxFullSkill.SetActive(true);
        SoundManager.instance.PlayFxSound("SkillReady");
    }

    void ExplosionBombTimer()
    {
        if (GameManager.instance.isSceneTutorial)
        {
            // The tutorial is told about the click before the gate check, so it sees blocked
            // clicks too.
            TutorialController.instance.ClickBtActiveBomberTimer();
            if (TutorialController.instance.ironManTutorial != null)
            {
                if (TutorialController.instance.ironManTutorial.isDontUseItem)
                {
                    return;
                }
            }
            else if(TutorialController.instance.defaultTutorial.isDontUseItem)
            {
                return;
            }
        }

        // Swaps back to the place-bomb button; the player must be a PlayerOffline, since the cast
        // yields null otherwise.
        btPlaceBomb.gameObject.SetActive(true);
        btActiveBombTimer.gameObject.SetActive(false);
        (player as PlayerOffline).ExplosionBombTimer();
    }

    public void Pause()
    {
        // Toggling works only while the game is not stopped and has started.
        if (MainManage.instance.CheckStopGame() == false)
        {
            if (MainManage.instance.isStart == true)
            {
                if (isPause)
                {

                    isPause = false;
                    panelJoystick.SetActive(false);
                    panelListButton.SetActive(false);
                    pauseController.gameObject.SetActive(true);
                    if (GameManager.instance.type_Mode == TYPE_MODE.CAMPAIGN)
                    {
                        // Only campaign freezes time; other modes keep running behind the panel,
                        // while resuming always restores scale 1.
                        Time.timeScale = 0.0f;
                    }
                }
                else
                {
                    isPause = true;
                    Time.timeScale = 1.0f;
                    pauseController.gameObject.SetActive(false);
                    panelJoystick.SetActive(true);
                    panelListButton.SetActive(true);
                }
            }
        }
    }

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape) && GameManager.instance.isSceneTutorialOffline == false)
        {
            // After any outcome Escape no longer pauses; it leaves for the lobby only once
            // isComplete is set.
            if (MainManage.instance.isLose || MainManage.instance.isWin || MainManage.instance.isDraw)
            {
                if(MainManage.instance.isComplete == true)
                {
                    SceneFading.Instance.LoadLevelAsync("UILobbyLanII");
                }
            }
            else
            {
                Pause();
            }
        }
    }

}
