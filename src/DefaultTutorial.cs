/*
 * Runs a scripted tutorial on top of the offline player controller. Public flags block movement,
 * bombs, skills and items, and the player's actions advance TutorialController's steps: reaching a
 * target cell, placing a bomb, taking damage or using a skill. Start launches a coroutine that
 * polls every 0.1 seconds until TutorialController.instance exists. In parallel, after 4.6
 * seconds, it begins the map 1 or map 2 sequence chosen by the GameManager scene flags.
 * FixedUpdate checks tutorialMap and countStepTurorial each physics frame. At zero hp the player
 * plays the death trigger, and Revive restores full hp three seconds later.
 */
using UnityEngine;
using System.Collections;

public class DefaultTutorial : DefaultOffline
{
    public TutorialController tutorialController;
    /// <summary>
    /// Each isDont flag is checked at the top of its matching override, which returns early and
    /// skips the base action while the flag is true.
    /// </summary>
    public bool isDontPlaceBomb = false;
    public bool isDontSkill = false;
    public bool isDontMove = false;
    public bool isDontUseItem = false;
    public int indexTarGet = -1;
    /// <summary>
    /// isProcessTutorial is cleared whenever a FixedUpdate step fires, so each step fires once
    /// until something sets it back to true.
    /// </summary>
    public bool isProcessTutorial = true, isFinshSkill = false;
    /// <summary>
    /// StepAgain sets this to true, and Skill clears it; while it is true, Move leaves the hand
    /// hint shown.
    /// </summary>
    private bool isCheckSkill;
    private int tempInt = -1;

    /// <summary>
    /// HpMax is both the starting hp and the divisor for the hp bar fill.
    /// </summary>
    private int HpMax = 300;
    private int[] listIndexGo = { 75, 92, 109 };
    /// <summary>
    /// One-shot flag, so SetTut05Map02 is called at most once.
    /// </summary>
    private bool isCheckItemBad = true;

    protected override void Start()
    {
        base.Start();
        // The step coroutines call tutorialController after 4.6 seconds, so StartTutorial must
        // have assigned it by then.
        StartCoroutine(StartTutorial());
        if (GameManager.instance.isSceneTutorialOffline)
        {
            StartCoroutine(SetStepNewTutorialLevel1());
        }
        else if (GameManager.instance.isSceneTutorial)
        {
            StartCoroutine(SetStepNewTutorialMap2());
        }
	}

    IEnumerator StartTutorial()
    {
        tutorialController = TutorialController.instance;

        if (tutorialController == null)
        {
            yield return new WaitForSeconds(0.1f);
            // Each run either assigns the controller or schedules a new run 0.1 seconds later and
            // ends.
            StartCoroutine(StartTutorial());
        }
        else
        {
            tutorialController.isAbleUseItem = false;
            tutorialController.defaultTutorial = this;
            characterInfo.hp = HpMax;
        }
    }

    IEnumerator SetStepNewTutorialLevel1()
    {
        yield return new WaitForSeconds(4.6f);
        characterInfo.timeBombExplosion = 4;
        tutorialController.SetTut00Map01();
    }

    IEnumerator SetStepNewTutorialMap2()
    {
        yield return new WaitForSeconds(4.6f);
        tutorialController.SetTut00Map02();
        // Map 2 starts with movement, bombs and skills allowed but items blocked.
        isDontMove = isDontPlaceBomb = isDontSkill = false;
        isDontUseItem = true;
    }

    protected  override void FixedUpdate()
    {
        // Each branch matches one map and step pair, and because of else-if only the first match
        // runs per frame.
        if (tutorialController != null && isProcessTutorial && tutorialController.tutorialMap == 0 && tutorialController.countStepTurorial == 3)
        {
            // The index must match and the player must be within 0.1 units of the cell centre;
            // only then does the step fire and freeze the player.
            if (indexTarGet == indexCellPlayer && Helper.GetDistance(transform.position, mapControl.listPositionCell[indexCellPlayer]) < 0.1f)
            {
                isProcessTutorial = false;
                tutorialController.SetTut04Map01();
                isDontMove = true;
                playerState.isMove = false;
                SetAniIdel();
            }
        }
        else if (tutorialController != null && isProcessTutorial && tutorialController.tutorialMap == 2 && tutorialController.countStepTurorial == 1)
        {
            if (indexTarGet == indexCellPlayer && Helper.GetDistance(transform.position, mapControl.listPositionCell[indexCellPlayer]) < 0.1f)
            {
                isProcessTutorial = false;
                tutorialController.SetTut02Map02();
                isDontMove = true;
                playerState.isMove = false;
                SetAniIdel();
            }
        }
        else if (tutorialController != null && isProcessTutorial && tutorialController.tutorialMap == 2 && tutorialController.countStepTurorial == 2)
        {
            if (indexTarGet == indexCellPlayer && Helper.GetDistance(transform.position, mapControl.listPositionCell[indexCellPlayer]) < 0.1f)
            {
                isProcessTutorial = false;
                tutorialController.SetTut03Map02();
                isDontMove = true;
                playerState.isMove = false;
                SetAniIdel();
            }
            // On map 2 step 2, standing on cell 60 completes the step just like reaching
            // indexTarGet.
            if (indexCellPlayer == 60 && Helper.GetDistance(transform.position, mapControl.listPositionCell[indexCellPlayer]) < 0.1f)
            {
                isProcessTutorial = false;
                tutorialController.SetTut03Map02();
                isDontMove = true;
                playerState.isMove = false;
                SetAniIdel();
            }
        }
        else if (tutorialController != null && isProcessTutorial && tutorialController.tutorialMap == 2 && tutorialController.countStepTurorial == 3)
        {
            // This step fires on the cell index alone, with no distance check and no freeze.
            if (indexTarGet == indexCellPlayer)
            {
                isProcessTutorial = false;
                tutorialController.SetTut04Map02();
            }
        }
        else if (tutorialController != null && isProcessTutorial && tutorialController.tutorialMap == 0 && tutorialController.countStepTurorial == 7)
        {
            // Columns 7 to 16 count as past the line; for example, cell 41 gives 41 % 17 = 7, so
            // the step finishes.
            if (GetColumn(indexCellPlayer) > 6)
            {
                isFinshSkill = true;
                isProcessTutorial = false;
                tutorialController.objFinshMove.SetActive(false);
                tutorialController.SetFinishSkill();
                GAManager.TrackEvent("Tutorial", "Map1", "Skill_fly");
            }
        }

        // This runs every frame on map 2 from step 4 onward, independent of the step chain above.
        if (tutorialController != null && tutorialController.tutorialMap == 2) 
        {
            if (isCheckItemBad && tutorialController.countStepTurorial >= 4)
            {
                // Cell 127 is checked first; whichever of 127 or 59 has value 0 is passed on.
                if (mapControl.listNoteMap[127].value == 0)
                {
                    isCheckItemBad = false;
                    tutorialController.SetTut05Map02(127);
                }
                else if (mapControl.listNoteMap[59].value == 0)
                {
                    isCheckItemBad = false;
                    tutorialController.SetTut05Map02(59);
                }
            }
        }

        // While frozen, the tutorial checks above still run but base.FixedUpdate does not.
        if (isDontMove) return;

        base.FixedUpdate();
    }

    public override void PlaceBomb()
    {
        // On map 0 step 4 or map 2 step 2, placing a bomb unfreezes the player and advances the
        // step before the base places the bomb.
        if (isDontPlaceBomb) return;

        // Step 4
        if (tutorialController.tutorialMap == 0 && tutorialController.countStepTurorial == 4)
        {
            playerState.isMove = true;
            isDontMove = false;
            tutorialController.SetTut05Map01();
        }
        if (tutorialController.tutorialMap == 2 && tutorialController.countStepTurorial == 2)
        {
            playerState.isMove = true;
            isDontMove = false;
            tutorialController.SetTut022Map02();
        }

        base.PlaceBomb();
    }

    public override void  HP(float hp)
    {
        // The hints run before damage is applied, on every hit that arrives during these steps.
        if (tutorialController.tutorialMap == 0 && tutorialController.countStepTurorial == 5)
        {
            tutorialController.panelTutorial.SetTextTutorialUp(tutorialController.txt1Step5);
            GAManager.TrackEvent("Tutorial", "Map1", "Don't_run");
        }
        if (tutorialController.tutorialMap == 0 && tutorialController.countStepTurorial >= 7)
        {
            tutorialController.SetTut08Map01();
            tutorialController.panelTutorial.DisableObjTxtUpWithTimer();
        }

        characterInfo.hp -= hp;
        // For example, 300 hp taking 75 leaves 225, a fill of 0.75.
        publicController.imgHp.fillAmount = characterInfo.hp / HpMax;

        if (characterInfo.hp <= 0)
        {
            playerState.isMove = false;
            playerState.isDie = true;
            publicController.animator.SetTrigger("DieTrigger");
            SetAniIdel();
            StartCoroutine(Revive());
        }
    }

    public override void Move(Vector3 direct)
    {
        if (isDontMove)
            return;

        // The hand hint is hidden and the Control event logged only while the hand is active, so
        // the event is logged once per showing.
        if (tutorialController.countStepTurorial == 3 && tutorialController.tutorialMap == 0 && !isCheckSkill)
        {
            if (tutorialController.objHandTutorial.activeInHierarchy)
            {
                tutorialController.objHandTutorial.SetActive(false);
                GAManager.TrackEvent("Tutorial", "Map1", "Control");
            }
        }
        // During step 7 any move hides the hand unless StepAgain has set isCheckSkill.
        if (tutorialController.countStepTurorial == 7 && tutorialController.tutorialMap == 0 && !isCheckSkill)
        {
            tutorialController.objHandTutorial.SetActive(false);
        }

        base.Move(direct);
    }

    public override void Skill()
    {
        if (isDontSkill) return;

        isCheckSkill = false;

        // Step 6 advances to step 7, then starts the same 5-second check that repeated step 7
        // skills use.
        if (tutorialController.countStepTurorial == 6 && tutorialController.tutorialMap == 0)
        {
            tutorialController.SetTut07Map01();
            StartCoroutine(AgianSkill());
        }
        else if (tutorialController.countStepTurorial == 7 && tutorialController.tutorialMap == 0 && !isFinshSkill)
        {
            StartCoroutine(AgianSkill());
            tutorialController.SethandInMove();
        }

        base.Skill();
    }

    IEnumerator AgianSkill()
    {
        // If FixedUpdate has not seen the player pass column 6 within 5 seconds, the retry hint
        // appears; otherwise the upper text is hidden.
        yield return new WaitForSeconds(5);
        if (!isFinshSkill) StepAgain();
        else
            tutorialController.panelTutorial.objTextUp.SetActive(false);
    }

    private void StepAgain()
    {
        // This keeps Move from hiding the hand that SetHandInSkill shows until the next Skill
        // call.
        isCheckSkill = true;
        tutorialController.panelTutorial.SetTextTutorialUp(tutorialController.txt1Step71);
        tutorialController.panelTutorial.DisableObjTxtUpWithTimer();
        GAManager.TrackEvent("Tutorial", "Map1", "Skill_over");
        tutorialController.SetHandInSkill();
    }

    IEnumerator Revive()
    {
        yield return new WaitForSeconds(3);
        // Movement, hp and the bar (fill back to 1) are restored before the try-again text
        // appears.
        playerState.isMove = true;
        playerState.isDie = false;
        ResetAni();
        characterInfo.hp = HpMax;
        publicController.imgHp.fillAmount = characterInfo.hp / HpMax;

        tutorialController.SetTxtTryAgain();
    }

    int GetColumn(int index)
    {
        int column;
        // The column is the index modulo 17, so cell 92 gives 7 and cell 85 gives 0.
        column = index % 17;
        return column;
    }
}
