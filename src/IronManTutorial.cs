/*
 * Tutorial variant of the offline Iron character. It gates moving, bombs and the skill behind lock
 * flags, and it advances TutorialController steps when the player reaches target cells, places a
 * bomb, takes damage or uses the skill. Start polls for the controller and, depending on the
 * GameManager scene flag, schedules SetTut00Map01 or SetTut00Map02. FixedUpdate and each
 * overridden action check the pair (tutorialMap, countStepTurorial) before running base behaviour.
 * Death only pauses the character until Revive restores it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class IronManTutorial : IronOffline
{
    public TutorialController tutorialController;
    /// <summary>
    /// isDontMove makes Move return early and skips base.FixedUpdate. isDontPlaceBomb and
    /// isDontSkill make PlaceBomb and Skill return early. This class never clears isDontPlaceBomb
    /// or isDontSkill.
    /// </summary>
    public bool isDontPlaceBomb;
    public bool isDontSkill;
    public bool isDontMove;
    public bool isDontUseItem;
    /// <summary>
    /// Set when the player passes the finish column at map 0 step 7; AgianSkill then hides the text
    /// instead of repeating the hint.
    /// </summary>
    public bool isFinshSkill;
    /// <summary>
    /// Set by StepAgain and cleared by each Skill call; while it is set, Move leaves the hand hint
    /// showing.
    /// </summary>
    bool isCheckSkill;
    public int indexTarGet = -1;
    /// <summary>
    /// Each step check in FixedUpdate clears this when it fires, so none of them fire again on
    /// later ticks.
    /// </summary>
    public bool isProcessTutorial = true;
    private int tempInt = -1;
    private int HpMax = 300;
    int[] listIndexGo = { 75, 92, 109 };
    bool isCheckItemBad = true;
    protected override void Start()
    {
        base.Start();
        StartCoroutine(StartTutorial());
        if (GameManager.instance.isSceneTutorialOffline)
        {
            // The step coroutines use tutorialController after their 6 s or 4.6 s wait without a
            // null check, so StartTutorial must have found it by then.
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
        // Polls every 0.1 s by starting a new coroutine until TutorialController.instance is set,
        // then disables items, registers this character and sets health to HpMax.
        if (tutorialController == null)
        {
            yield return new WaitForSeconds(0.1f);
            StartCoroutine(StartTutorial());
        }
        else
        {
            tutorialController.isAbleUseItem = false;
            tutorialController.ironManTutorial = this;
            characterInfo.hp = HpMax;
        }
    }
    IEnumerator SetStepNewTutorialLevel1()
    {
        yield return new WaitForSeconds(6f);
        characterInfo.timeBombExplosion = 4f;
        tutorialController.SetTut00Map01();
    }
    IEnumerator SetStepNewTutorialMap2()
    {
        yield return new WaitForSeconds(4.6f);
        tutorialController.SetTut00Map02();
        isDontMove = true;
        isDontPlaceBomb = true;
        isDontSkill = true;
        isDontUseItem = true;
    }
    protected override void FixedUpdate()
    {
        // These branches form one else-if chain on (tutorialMap, countStepTurorial), so at most
        // one runs per tick. Reaching a target needs the same cell index and a distance under 0.1
        // from that cell's position.
        if (tutorialController != null && isProcessTutorial && tutorialController.tutorialMap == 0 && tutorialController.countStepTurorial == 3)
        {
            if (indexTarGet == indexCellPlayer && Helper.GetDistance(transform.position, mapControl.listPositionCell[indexCellPlayer]) < 0.1f)
            {
                isProcessTutorial = false;
                tutorialController.SetTut04Map01();
                // Freezes the character: isDontMove skips base.FixedUpdate on later ticks, and
                // isMove plus the idle animation stop the walk.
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
        }
        else if (tutorialController != null && isProcessTutorial && tutorialController.tutorialMap == 2 && tutorialController.countStepTurorial == 3)
        {
            // This step checks only the cell index, with no distance test.
            if (indexTarGet == indexCellPlayer)
            {
                isProcessTutorial = false;
                tutorialController.SetTut04Map02();
            }
        }
        else if (tutorialController != null && isProcessTutorial && tutorialController.tutorialMap == 0 && tutorialController.countStepTurorial == 7 && GetColumn(indexCellPlayer) > 6)
        {
            // GetColumn(indexCellPlayer) > 6: cell 75 gives 75 % 17 = 7 and passes, while cell 74
            // gives 6 and doesn't.
            isFinshSkill = true;
            isProcessTutorial = false;
            tutorialController.objFinshMove.SetActive(false);
            tutorialController.SetFinishSkill();
            GAManager.TrackEvent("Tutorial", "Map1", "Skill_fly");
        }
        // Runs outside the chain and before the movement lock, so it is checked even while frozen.
        // Cell 127 is tested before 59, and isCheckItemBad makes this report only once.
        if (tutorialController != null && tutorialController.tutorialMap == 2 && isCheckItemBad && tutorialController.countStepTurorial >= 4)
        {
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

        if (isDontMove)
        {
            return;
        }
        base.FixedUpdate();
    }
    public override void PlaceBomb()
    {
        if (isDontPlaceBomb)
        {
            return;
        }
        // At map 0 step 4 or map 2 step 2, placing a bomb releases the movement lock before
        // base.PlaceBomb places the bomb.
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
    public override void HP(float hp)
    {
        if (tutorialController.tutorialMap == 0 && tutorialController.countStepTurorial == 5)
        {
            tutorialController.panelTutorial.SetTextTutorialUp(tutorialController.txt1Step5);
            GAManager.TrackEvent("Tutorial", "Map1", "Don't_run");
        }
        // From map 0 step 7 on, every hit calls SetTut08Map01.
        if (tutorialController.tutorialMap == 0 && tutorialController.countStepTurorial >= 7)
        {
            tutorialController.SetTut08Map01();
            tutorialController.panelTutorial.DisableObjTxtUpWithTimer();
        }
        characterInfo.hp -= hp;

        // A float is subtracted from characterInfo.hp, so the fill is a fraction: 300 - 75 = 225
        // gives 225 / 300 = 0.75.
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
        {
            return;
        }
        // The analytics event fires only while the hand is still active, so it is sent once at the
        // first move of step 3.
        if (tutorialController.countStepTurorial == 3 && tutorialController.tutorialMap == 0 && !isCheckSkill && tutorialController.objHandTutorial.activeInHierarchy)
        {
            tutorialController.objHandTutorial.SetActive(false);
            GAManager.TrackEvent("Tutorial", "Map1", "Control");
        }

        if (tutorialController.countStepTurorial == 7 && tutorialController.tutorialMap == 0 && !isCheckSkill)
        {
            tutorialController.objHandTutorial.SetActive(false);
        }
        base.Move(direct);
    }
    
    public override void Skill()
    {
        if (isDontSkill)
        {
            return;
        }
        isCheckSkill = false;
        // Each call that matches here starts another 5 s AgianSkill timer. At step 7 this repeats
        // until isFinshSkill is set.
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
        yield return new WaitForSeconds(5);
        if (!isFinshSkill)
        {
            StepAgain();
        }
        else
        {
            tutorialController.panelTutorial.objTextUp.SetActive(false);
        }
    }

    void StepAgain()
    {
        isCheckSkill = true;
        tutorialController.panelTutorial.SetTextTutorialUp(tutorialController.txt1Step71);
        tutorialController.panelTutorial.DisableObjTxtUpWithTimer();
        GAManager.TrackEvent("Tutorial", "Map1", "Skill_over");
        tutorialController.SetHandInSkill();
    }

    IEnumerator Revive()
    {
        // After 3 s, re-enables the character and refills health, which makes the fill 300 / 300 =
        // 1.
        yield return new WaitForSeconds(3);
        playerState.isMove = true;
        playerState.isDie = false;
        ResetAni();
        characterInfo.hp = HpMax;
        publicController.imgHp.fillAmount = characterInfo.hp / HpMax;
        tutorialController.SetTxtTryAgain();
    }
    
    
    
    private int GetColumn(int index)
    {
        return index % 17;
    }
}
