using System.Collections;
using System.Collections.Generic;
using UnityEngine;


/// <summary>
/// Script ảnh hưởng đến kỹ năng của CT trong thế mạng nhện
/// </summary>
public class SpiderMineController : PlayerMineController
{
    /// <summary>
    /// This is the warning time in seconds taken off the skill duration before the alert effect
    /// shows.
    /// </summary>
    private float timeAlertExploision = 2;
    [HideInInspector] public DataSpiderManOffline dataPlayerSkill;

    private int rangerSkill;
    private float speedSkill;
    private Vector3 posStartSkill;

    private Transform transSkillUp;
    private Transform transSkillDown;
    private Transform transSkillLeft;
    private Transform transSkillRight;

    private int indexSkillTop;
    private int indexSkillDown;
    private int indexSkillLeft;
    private int indexSkillRight;

    private bool isStopUp;
    private bool isStopDown;
    private bool isStopLeft;
    private bool isStopRight;

    private float deltaDis;

    /// <summary>
    /// These are shared scratch fields that each call overwrites. Values read from them are valid
    /// only within the same call.
    /// </summary>
    private int tempInt;
    private float tempFloat;
    private bool tempBool;
    private Vector3 tempVector3 = new Vector3(0, 0, 0);

    #region IE_

    private IEnumerator IE_StatusSkill_Top;
    private IEnumerator IE_StatusSkill_Bottom;
    private IEnumerator IE_StatusSkill_Left;
    private IEnumerator IE_StatusSkill_Right;

    #endregion
    #region Unity method

    protected override void Start()
    {
        base.Start();

        // get info spiderman
        dataPlayerSkill = GetComponent<DataSpiderManOffline>();
        dataPlayerSkill.InitSkillSpiderMan();

        // get transform skill
        transSkillUp = dataPlayerSkill.effectSkillSpiderManTop.transform;
        transSkillDown = dataPlayerSkill.effectSkillSpiderManBottom.transform;
        transSkillLeft = dataPlayerSkill.effectSkillSpiderManLeft.transform;
        transSkillRight = dataPlayerSkill.effectSkillSpiderManRight.transform;

        // no skill flies at start
        isStopDown = true;
        isStopUp = true;
        isStopLeft = true;
        isStopRight = true;

        // get info skill spiderman 
        speedSkill = GameManager.instance.data.infoSpiderMan.skill.speed;
        rangerSkill = GameManager.instance.data.infoSpiderMan.skill.range;

        // only run once
        if (timeWaitCountdowm == null)
        {
            // wait count remove trap
            timeWaitCountdowm = new WaitForSeconds(GameManager.instance.data.infoSpiderMan.skill.duration);
            // wait time finish animation
            timeWaitAnimation = new WaitForSeconds(characterInfo.castSkill + 1);

            // deltaDis is set here from the current frame time and recomputed every Update, so
            // trap speed per second follows speedSkill.
            deltaDis = speedSkill * Time.deltaTime;
        }
    }

    protected void Update()
    {
        deltaDis = speedSkill * Time.deltaTime;
        MoveSkill();
    }

    #endregion

    #region Custom method

    /// <summary>
    /// isUseSkill stays true for the length of waitCast. ProcessSkill runs right away, before the
    /// wait, so the traps start moving on the next Update.
    /// </summary>
    protected override IEnumerator StartCastSkill(WaitForSeconds waitCast, WaitForSeconds waitSkill, bool isShowAni = true)
    {
        // start time cast skill
        playerState.isUseSkill = true;

        // play animation skill
        if (isShowAni)
        {
            AnimationSkill();
        }

        // Skill
        ProcessSkill(waitSkill);

        // shhow time effect cast skill
        yield return waitCast;

        // end time cast skill
        playerState.isUseSkill = false;
    }

    /// <summary>
    /// Function create trap move all direction [4]
    /// </summary>
    /// <param name="waitSkill"></param>
    protected override void ProcessSkill(WaitForSeconds waitSkill)
    {
        // can move all directions
        isStopDown = false;
        isStopUp = false;
        isStopLeft = false;
        isStopRight = false;

        // index trap all direction
        indexSkillDown = -1;
        indexSkillTop = -1;
        indexSkillLeft = -1;
        indexSkillRight = -1;

        // create effect move 
        Helper.ShowDebug("Bomb Spider Run");
        dataPlayerSkill.effectSkillSpiderManBottom.fxFly.SetActive(true);
        dataPlayerSkill.effectSkillSpiderManLeft.fxFly.SetActive(true);
        dataPlayerSkill.effectSkillSpiderManRight.fxFly.SetActive(true);
        dataPlayerSkill.effectSkillSpiderManTop.fxFly.SetActive(true);

        // get position start fx skill
        Vector3 temp = Vector3.zero;
        // x and z come from the player's cell centre so the traps travel along grid lines. The
        // height comes from point so the effects render at that point's height.
        temp.x = mapControl.listPositionCell[indexCellPlayer].x;
        temp.y = point.position.y;
        temp.z = mapControl.listPositionCell[indexCellPlayer].z;

        // set position start fx skill
        transSkillDown.transform.position = temp;
        transSkillUp.transform.position = temp;
        transSkillLeft.transform.position = temp;
        transSkillRight.transform.position = temp;

        // get position start skill and create margin range
        posStartSkill = temp;
    }

    //--------------------------------------
    #region Method move skill

    /// <summary>
    /// Function move trap by 4 direction  spider
    /// </summary>
    private void MoveSkill()
    {
        MoveUp();
        MoveDown();
        MoveLeft();
        MoveRight();
    }

    /// <summary>
    /// Function move trap top direction
    /// </summary>
    private void MoveUp()
    {
        if (isStopUp)
        {
            return;
        }

        // kiem tra len tren
        tempInt = mapControl.GetIndexCell(transSkillUp.position);
        // The cell is checked only when the trap enters a new cell, not on every frame. Setting
        // the index to -1 in ProcessSkill forces a check on the first frame, since no real cell
        // index is -1.
        if (tempInt != indexSkillTop)
        {
            indexSkillTop = tempInt;
            // The direction code for up is 1. Down, left and right use 3, 4 and 2, and these are
            // matched against Dir_Define in IsAbleMove.
            if (!IsAbleMove(1, indexSkillTop))
            {
                // Here the trap is only flagged to stop. It is not snapped to the cell, and the
                // idle and alert effects are not started; SetPosTrapStop does that work. Because
                // MoveFXSkill still runs below, the trap moves one more step this frame.
                isStopUp = true;
            }
        }

        // di chuyen skill
        MoveFXSkill(Dir_Define.UP, transSkillUp);
    }

    /// <summary>
    /// Function move trap bot direction
    /// </summary>
    private void MoveDown()
    {
        if (isStopDown)
        {
            return;
        }

        tempInt = mapControl.GetIndexCell(transSkillDown.position);
        if (tempInt != indexSkillDown)
        {
            indexSkillDown = tempInt;
            if (!IsAbleMove(3, indexSkillDown))
            {
                isStopDown = true;
            }
        }

        MoveFXSkill(Dir_Define.DOWN, transSkillDown);
    }

    /// <summary>
    /// Function move trap left direction
    /// </summary>
    private void MoveLeft()
    {
        if (isStopLeft)
        {
            return;
        }

        tempInt = mapControl.GetIndexCell(transSkillLeft.position);
        if (tempInt != indexSkillLeft)
        {
            indexSkillLeft = tempInt;
            if (!IsAbleMove(4, indexSkillLeft))
            {
                isStopLeft = true;
            }
        }

        MoveFXSkill(Dir_Define.LEFT, transSkillLeft);
    }

    /// <summary>
    /// Function move trap right direction
    /// </summary>
    private void MoveRight()
    {
        if (isStopRight)
        {
            return;
        }

        tempInt = mapControl.GetIndexCell(transSkillRight.position);
        if (tempInt != indexSkillRight)
        {
            indexSkillRight = tempInt;
            if (!IsAbleMove(2, indexSkillRight))
            {
                isStopRight = true;
            }
        }

        MoveFXSkill(Dir_Define.RIGHT, transSkillRight);
    }

    /// <summary>
    /// Function move skill
    /// </summary>
    /// <param name="dir"></param>
    /// <param name="trans"></param>
    private void MoveFXSkill(int dir, Transform trans)
    {
        Helper.ShowDebug("Di chuyen skill Spieder nao");
        // tempVector3 is shared with IsAbleMove, so it is reloaded from the transform before each
        // step.
        tempVector3 = trans.position;
        switch (dir)
        {
            case Dir_Define.UP:
                tempVector3.z += deltaDis;
                trans.position = tempVector3;
                Helper.ShowDebug(tempVector3, "Up");
                break;
            case Dir_Define.DOWN:
                tempVector3.z -= deltaDis;
                trans.position = tempVector3;
                Helper.ShowDebug(tempVector3, "Down");
                break;
            case Dir_Define.RIGHT:
                tempVector3.x += deltaDis;
                trans.position = tempVector3;
                Helper.ShowDebug(tempVector3, "Right");
                break;
            case Dir_Define.LEFT:
                tempVector3.x -= deltaDis;
                trans.position = tempVector3;
                Helper.ShowDebug(tempVector3, "Left");
                break;
        }
    }

    #endregion

    //-------------------------------------
    #region Method Effect Skill
    private void ChangeStatusSkill_Top()
    {
        IE_StatusSkill_Top = IEChangeStatusSkill_Top(dataPlayerSkill.effectSkillSpiderManTop);
        StartCoroutine(IE_StatusSkill_Top);
    }

    private void ChangeStatusSkill_Left()
    {
        IE_StatusSkill_Left = IEChangeStatusSkill_Left(dataPlayerSkill.effectSkillSpiderManLeft);
        StartCoroutine(IE_StatusSkill_Left);
    }

    private void ChangeStatusSkill_Bottom()
    {
        IE_StatusSkill_Bottom = IEChangeStatusSkill_Bottom(dataPlayerSkill.effectSkillSpiderManBottom);
        StartCoroutine(IE_StatusSkill_Bottom);
    }

    private void ChangeStatusSkill_Right()
    {
        IE_StatusSkill_Right = IEChangeStatusSkill_Right(dataPlayerSkill.effectSkillSpiderManRight);
        StartCoroutine(IE_StatusSkill_Right);
    }

    private IEnumerator IEChangeStatusSkill_Top(FXSkillSpiderMan skillSpiderMan)
    {
        skillSpiderMan.fxIdle.SetActive(true);

        // The idle effect lasts for the skill duration minus the 2 second warning. With a duration
        // of 5 the alert starts after 3 s. If the duration is under 2 the wait is negative and the
        // alert shows at once.
        yield return new WaitForSeconds(GameManager.instance.data.infoSpiderMan.skill.duration - timeAlertExploision);

        skillSpiderMan.fxAlert.SetActive(true);
        skillSpiderMan.fxIdle.SetActive(false);
    }

    private IEnumerator IEChangeStatusSkill_Bottom(FXSkillSpiderMan skillSpiderMan)
    {
        skillSpiderMan.fxIdle.SetActive(true);

        yield return new WaitForSeconds(GameManager.instance.data.infoSpiderMan.skill.duration - timeAlertExploision);

        skillSpiderMan.fxAlert.SetActive(true);
        skillSpiderMan.fxIdle.SetActive(false);
    }

    private IEnumerator IEChangeStatusSkill_Left(FXSkillSpiderMan skillSpiderMan)
    {
        skillSpiderMan.fxIdle.SetActive(true);

        yield return new WaitForSeconds(GameManager.instance.data.infoSpiderMan.skill.duration - timeAlertExploision);

        skillSpiderMan.fxAlert.SetActive(true);
        skillSpiderMan.fxIdle.SetActive(false);
    }

    private IEnumerator IEChangeStatusSkill_Right(FXSkillSpiderMan skillSpiderMan)
    {
        skillSpiderMan.fxIdle.SetActive(true);

        yield return new WaitForSeconds(GameManager.instance.data.infoSpiderMan.skill.duration - timeAlertExploision);

        skillSpiderMan.fxAlert.SetActive(true);
        skillSpiderMan.fxIdle.SetActive(false);
    }

    #endregion
    /// <summary>
    /// Set lại pos nếu trap bị ngăn lại
    /// </summary>
    /// <param name="dir">hướng di chuyển</param>
    /// <param name="posX">position X cell bị chặn</param>
    /// <param name="posZ">position Z cell bị chặn</param>
    public override void SetPosTrapStop(int dir, float posX, float posZ)
    {
        // Only x and z come from the blocked cell. y keeps the trap's current height so the snap
        // does not move it vertically.
        tempVector3.x = posX;
        tempVector3.z = posZ;
        switch (dir)
        {
            case Dir_Define.UP:
                isStopUp = true;
                tempVector3.y = transSkillUp.position.y;
                transSkillUp.position = tempVector3;
                // The fly effect is hidden before the status coroutine starts, so the trap shows
                // only its idle state while it waits.
                dataPlayerSkill.effectSkillSpiderManTop.fxFly.SetActive(false);
                // show effect bom alert
                ChangeStatusSkill_Top();
                Helper.ShowDebug(tempVector3, "Stop UP");
                break;
            case Dir_Define.DOWN:
                isStopDown = true;
                tempVector3.y = transSkillDown.position.y;
                transSkillDown.position = tempVector3;
                dataPlayerSkill.effectSkillSpiderManBottom.fxFly.SetActive(false);
                // show effect bom alert
                ChangeStatusSkill_Bottom();
                Helper.ShowDebug(tempVector3, "Stop Down");
                break;
            case Dir_Define.LEFT:
                isStopLeft = true;
                tempVector3.y = transSkillLeft.position.y;
                transSkillLeft.position = tempVector3;
                dataPlayerSkill.effectSkillSpiderManLeft.fxFly.SetActive(false);
                // show effect bom alert
                ChangeStatusSkill_Left();
                Helper.ShowDebug(tempVector3, "Stop Left");
                break;
            case Dir_Define.RIGHT:
                isStopRight = true;
                tempVector3.y = transSkillRight.position.y;
                transSkillRight.position = tempVector3;
                dataPlayerSkill.effectSkillSpiderManRight.fxFly.SetActive(false);
                // show effect bom alert
                ChangeStatusSkill_Right();
                Helper.ShowDebug(tempVector3, "Stop Right");
                break;

        }
    }

    /// <summary>
    /// Function check you'r trap move limit range
    /// </summary>
    /// <param name="dir">dir move</param>
    /// <param name="index">index cell you want to move</param>
    /// <returns></returns>
    protected bool IsAbleMove(int dir, int index)
    {
        bool result = true;
        // Kiem tra co vuot qua range ra khong
        tempVector3 = mapControl.listPositionCell[index] - posStartSkill;
        tempFloat = tempVector3.sqrMagnitude;
        Helper.ShowDebug(rangerSkill, "rangeSkill");
        // The range check compares squared distances to skip a square root, with 0.4 world units
        // per range step. With range 3 the limit is (0.4*3)^2 = 1.44, so a cell more than 1.2
        // units from the start cell stops the trap.
        if (tempFloat > Mathf.Pow(0.4f * rangerSkill, 2))
        {
            Helper.ShowDebug("Vuot range");
            result = false;
        }

        // Kiem tra cell phia ben canh
        switch (dir)
        {
            case Dir_Define.UP:
                tempInt = AiHelper.GetValueNeighboorUp(index, mapControl.listNoteMap, 17, 11);
                break;
            case Dir_Define.DOWN:
                tempInt = AiHelper.GetValueNeighboorDown(index, mapControl.listNoteMap, 17, 11);
                break;
            case Dir_Define.LEFT:
                tempInt = AiHelper.GetValueNeighboorLeft(index, mapControl.listNoteMap, 17, 11);
                break;
            case Dir_Define.RIGHT:
                tempInt = AiHelper.GetValueNeighboorRight(index, mapControl.listNoteMap, 17, 11);
                break;
        }

        // The neighbour is looked up on a 17 by 11 grid. -1 stands for no neighbour, and any cell
        // value other than 0 blocks. Either case stops the trap even when it is still in range.
        if (tempInt == -1 || !IsValueMove(tempInt))
        {
            result = false;
        }

        return result;
    }

    /// <summary>
    /// Function check value cell]
    /// </summary>
    /// <param name="value"></param>
    /// <returns></returns>
    private bool IsValueMove(int value)
    {
        // Only a cell value of 0 can be passed through.
        if (value == 0)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Function remove trap skill directly
    /// </summary>
    /// <param name="dir"></param>
    public override void RemoveTrapTimeUp(int dir)
    {
        switch (dir)
        {
            case Dir_Define.UP:
                if (IE_StatusSkill_Top != null)
                {
                    // The status coroutine is stopped so its delayed alert cannot turn fxAlert
                    // back on after the explosion. It may be null if this direction never reached
                    // SetPosTrapStop.
                    StopCoroutine(IE_StatusSkill_Top);
                }
                // show explosion
                dataPlayerSkill.effectSkillSpiderManTop.fxExplosion.SetActive(true);
                // hide other effect
                dataPlayerSkill.effectSkillSpiderManTop.fxFly.SetActive(false);
                dataPlayerSkill.effectSkillSpiderManTop.fxIdle.SetActive(false);
                dataPlayerSkill.effectSkillSpiderManTop.fxAlert.SetActive(false);
                Helper.ShowDebugColor("RemoveTrap_Top");
                break;
            case Dir_Define.DOWN:
                if (IE_StatusSkill_Bottom != null)
                {
                    StopCoroutine(IE_StatusSkill_Bottom);
                }
                // show explosion
                dataPlayerSkill.effectSkillSpiderManBottom.fxExplosion.SetActive(true);
                // hide other effect
                dataPlayerSkill.effectSkillSpiderManBottom.fxFly.SetActive(false);
                dataPlayerSkill.effectSkillSpiderManBottom.fxIdle.SetActive(false);
                dataPlayerSkill.effectSkillSpiderManBottom.fxAlert.SetActive(false);
                Helper.ShowDebugColor("RemoveTrap_Bottom");
                break;
            case Dir_Define.RIGHT:
                if (IE_StatusSkill_Right != null)
                {
                    StopCoroutine(IE_StatusSkill_Right);
                }
                // show explosion
                dataPlayerSkill.effectSkillSpiderManRight.fxExplosion.SetActive(true);
                // hide other effect
                dataPlayerSkill.effectSkillSpiderManRight.fxFly.SetActive(false);
                dataPlayerSkill.effectSkillSpiderManRight.fxIdle.SetActive(false);
                dataPlayerSkill.effectSkillSpiderManRight.fxAlert.SetActive(false);
                Helper.ShowDebugColor("RemoveTrap_Right");
                break;
            case Dir_Define.LEFT:
                if (IE_StatusSkill_Left != null)
                {
                    StopCoroutine(IE_StatusSkill_Left);
                }
                // show explosion
                dataPlayerSkill.effectSkillSpiderManLeft.fxExplosion.SetActive(true);
                // hide other effect
                dataPlayerSkill.effectSkillSpiderManLeft.fxFly.SetActive(false);
                dataPlayerSkill.effectSkillSpiderManLeft.fxIdle.SetActive(false);
                dataPlayerSkill.effectSkillSpiderManLeft.fxAlert.SetActive(false);
                Helper.ShowDebugColor("RemoveTrap_Left");
                break;
        }
    }

    /// <summary>
    ///     Reconnet skill and effect skill again if you continue cast skill
    /// </summary>
    /// <param name="timeRemainLoadSkill">Time remain cast skill</param>
    /// <param name="timeEffectSkill">Time effect skill</param>
    ///
    /// EX: if time passed >= cast skill + effect skill, the skill is finished
    ///     if time passed < time cast skill, run cast skill again
    public override void SkillReconnet(float timeRemainLoadSkill, float timeEffectSkill = 0)
    {
        // is start cast again
        MainManage.instance.uiIngame.ReloadSkill(characterInfo.timeReloadSkill, timeRemainLoadSkill);
        // Elapsed time equals the full reload minus what remains. With a reload of 10 and 7
        // remaining, 3 s have passed.
        float currenttime = characterInfo.timeReloadSkill - timeRemainLoadSkill;

        // if current time > (casting progress skill) => hide effect skill flash and no more effect skill
        if (currenttime >= (characterInfo.castSkill + timeEffectSkill))
        {
            Helper.ShowDebug("Đã thực hiện xong Skill");
        }
        // if real time < (casting progress skill) => replay effect skill
        else if (currenttime < characterInfo.castSkill)
        {
            Helper.ShowDebug("Đang thực hiện phần cast Skill");
            // count down time skill => create waitskill
            float tempTime = (characterInfo.castSkill) - currenttime;
            WaitForSeconds waitSkill = new WaitForSeconds(tempTime);

            if (startCastSkillIE != null)
            {
                // Any cast coroutine already running is stopped first, so two coroutines cannot
                // both clear isUseSkill at different times.
                StopCoroutine(startCastSkillIE);
            }
            startCastSkillIE = StartCastSkillReconnect(waitSkill);
            StartCoroutine(startCastSkillIE);
        }
    }

    // run once cast skill and run waitSkill progress
    protected IEnumerator StartCastSkillReconnect(WaitForSeconds waitCast)
    {
        // start time cast skill
        playerState.isUseSkill = true;

        // show time effect cast skill
        yield return waitCast;

        // end time cast skill
        playerState.isUseSkill = false;
    }

    #endregion
}
