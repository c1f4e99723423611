/*
 * Sends four traps out from the player's cell each cast, one per direction, sliding them every
 * frame until each reaches its range, meets a blocked cell or is stopped from outside.
 * SetPosTrapStop pins a trap at a given spot and starts its idle-then-alert timer, and
 * RemoveTrapTimeUp shows its explosion. Directions are coded 1 up (+z), 2 right (+x), 3 down (-z)
 * and 4 left (-x) in every method here. The temp fields are scratch values shared across these
 * methods, so each caller reads them straight after setting them.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SpiderTheirController : PlayerThierController
{
    public DataSpiderManOffline dataPlayerSkill;

    /// <summary>
    /// Range in cells from the skill data; IsAbleMove turns it into a world distance by multiplying
    /// by 0.4.
    /// </summary>
    private int rangerSkill;
    private float speedSkill;
    /// <summary>
    /// Seconds short of the skill duration at which a stopped trap swaps its idle effect for the
    /// alert effect.
    /// </summary>
    private float timeAlertExploision = 2f;
    /// <summary>
    /// Centre of the cell all four traps left from, at the height of point; every range check
    /// measures from here.
    /// </summary>
    private Vector3 posStartSkill;

    /// <summary>
    /// The four trap transforms are fixed in Start and reused for every cast rather than spawned
    /// anew.
    /// </summary>
    private Transform transSkillUp;
    private Transform transSkillDown;
    private Transform transSkillLeft;
    private Transform transSkillRight;

    /// <summary>
    /// Last cell index each trap was seen in; Skill resets them to -1 so the first frame counts as
    /// entering a new cell.
    /// </summary>
    private int indexSkillTop;
    private int indexSkillDown;
    private int indexSkillLeft;
    private int indexSkillRight;

    /// <summary>
    /// A true flag freezes that trap; all four start true so Update moves nothing before the first
    /// cast.
    /// </summary>
    private bool isStopUp;
    private bool isStopDown;
    private bool isStopLeft;
    private bool isStopRight;

    /// <summary>
    /// World units each moving trap advances this frame, shared by all four directions.
    /// </summary>
    private float deltaDis;

    /// <summary>
    /// Overwritten by each call, so their values carry no meaning from one method to the next.
    /// </summary>
    private Vector3 tempVector3 = new Vector3(0f, 0f, 0f);
    private int tempInt;
    private float tempFloat;
    private bool tempBool;

    /// <summary>
    /// Handles of the running idle-to-alert coroutines, kept so RemoveTrapTimeUp can stop one
    /// before it swaps effects.
    /// </summary>
    private IEnumerator IE_StatusSkill_Top;
    private IEnumerator IE_StatusSkill_Bottom;
    private IEnumerator IE_StatusSkill_Left;
    private IEnumerator IE_StatusSkill_Right;
    protected override void Start()
    {
        base.Start();
        dataPlayerSkill = GetComponent<DataSpiderManOffline>();
        dataPlayerSkill.InitSkillSpiderMan();
        transSkillUp = dataPlayerSkill.effectSkillSpiderManTop.transform;
        transSkillDown = dataPlayerSkill.effectSkillSpiderManBottom.transform;
        transSkillLeft = dataPlayerSkill.effectSkillSpiderManLeft.transform;
        transSkillRight = dataPlayerSkill.effectSkillSpiderManRight.transform;
        isStopDown = true;
        isStopUp = true;
        isStopLeft = true;
        isStopRight = true;
        speedSkill = GameManager.instance.data.infoSpiderMan.skill.speed;
        rangerSkill = GameManager.instance.data.infoSpiderMan.skill.range;
        // Only the y of point is used, as the height the traps fly at.
        point = publicController.transformSubHp;
        if (timeWaitCountdowmSkill == null)
        {
            this.timeWaitCountdowmSkill = new WaitForSeconds(GameManager.instance.data.infoSpiderMan.skill.duration);
            // The animation wait is castSkill plus one second and, like the countdown, is built
            // only the first time this branch runs.
            this.timeWaitAnimation = new WaitForSeconds(characterInfo.castSkill + 1);
            // The step is taken from the frame time again every Update. For example, speed 3 with
            // a 0.02 s frame gives 0.06 units that frame.
            deltaDis = speedSkill * Time.deltaTime;
        }

    }
    protected void Update()
    {
        deltaDis = speedSkill * Time.deltaTime;
        // MoveSkill runs every frame, but each direction returns at once while its stop flag is
        // set.
        MoveSkill();
    }
    public override void Skill(DataActiveSkillPVP data)
    {
        // Clearing the stop flags releases all four traps for Update, and resetting the cell
        // indices to -1 makes each trap's first move run IsAbleMove on its starting cell.
        base.Skill();
        isStopDown = false;
        isStopUp = false;
        isStopLeft = false;
        isStopRight = false;
        indexSkillDown = -1;
        indexSkillTop = -1;
        indexSkillLeft = -1;
        indexSkillRight = -1;
        if (timeWaitCountdowmSkill == null)
        {
            this.timeWaitCountdowmSkill = new WaitForSeconds(GameManager.instance.data.infoSpiderMan.skill.duration);
            deltaDis = speedSkill * Time.deltaTime;
        }
        // The traps are placed in the same frame, so Update's next MoveSkill starts them from the
        // player's cell.
        ProcessSkill(timeWaitCountdowmSkill);
    }
    protected override void ProcessSkill(WaitForSeconds waitSkill)
    {
        Helper.ShowDebug("Bomb Spider Run");
        AnimationSkill();
        // The flying effect stays on until SetPosTrapStop or RemoveTrapTimeUp hides it for that
        // direction.
        dataPlayerSkill.effectSkillSpiderManBottom.fxFly.SetActive(true);
        dataPlayerSkill.effectSkillSpiderManLeft.fxFly.SetActive(true);
        dataPlayerSkill.effectSkillSpiderManRight.fxFly.SetActive(true);
        dataPlayerSkill.effectSkillSpiderManTop.fxFly.SetActive(true);

        // All four traps start on the centre of the player's cell in x and z, raised to the height
        // of point.
        Vector3 posPlayer = Vector3.zero;
        posPlayer.x = mapControl.listPositionCell[indexCellPlayer].x;
        posPlayer.y = point.position.y;
        posPlayer.z = mapControl.listPositionCell[indexCellPlayer].z;
        Helper.ShowDebug(posPlayer, "Vi tri ra skill");
        transSkillDown.transform.position = posPlayer;
        transSkillUp.transform.position = posPlayer;
        transSkillLeft.transform.position = posPlayer;
        transSkillRight.transform.position = posPlayer;
        posStartSkill = posPlayer;
    }
    private void MoveSkill()
    {
        MoveUp();
        MoveDown();
        MoveLeft();
        MoveRight();

    }
    private void MoveUp()
    {
        if (isStopUp)
            return;
        // The cell check runs only when the trap enters a new cell, so each cell is tested once.
        // The index is stored before IsAbleMove runs, because IsAbleMove overwrites tempInt.
        tempInt = mapControl.GetIndexCell(transSkillUp.position);
        if (tempInt != indexSkillTop)
        {
            indexSkillTop = tempInt;
            if (IsAbleMove(1, indexSkillTop) == false)
            {
                isStopUp = true;
            }

        }
        // The trap still takes this frame's step after being stopped; from the next frame on the
        // method returns at the top.
        this.MoveFXSkill(1, transSkillUp);
    }
    private void MoveDown()
    {
        if (isStopDown)
            return;
        // Same steps as MoveUp, using direction code 3 along -z.
        tempInt = mapControl.GetIndexCell(transSkillDown.position);
        if (tempInt != indexSkillDown)
        {
            indexSkillDown = tempInt;
            if (IsAbleMove(3, indexSkillDown) == false)
            {
                isStopDown = true;
            }
        }
        this.MoveFXSkill(3, transSkillDown);
    }
    private void MoveLeft()
    {
        if (isStopLeft)
            return;
        tempInt = mapControl.GetIndexCell(transSkillLeft.position);
        if (tempInt != indexSkillLeft)
        {
            indexSkillLeft = tempInt;
            if (IsAbleMove(4, indexSkillLeft) == false)
            {
                isStopLeft = true;
            }
        }
        this.MoveFXSkill(4, transSkillLeft);
    }
    private void MoveRight()
    {
        if (isStopRight)
            return;
        tempInt = mapControl.GetIndexCell(transSkillRight.position);
        if (tempInt != indexSkillRight)
        {
            indexSkillRight = tempInt;
            if (IsAbleMove(2, indexSkillRight) == false)
            {
                isStopRight = true;
            }
        }
        this.MoveFXSkill(2, transSkillRight);
    }
    /// <summary>
    /// Moves one trap a single deltaDis step along its axis; a dir outside 1 to 4 leaves it where
    /// it is.
    /// </summary>
    private void MoveFXSkill(int dir, Transform trans)
    {
        Helper.ShowDebug("Di chuyen skill Spieder nao");
        tempVector3 = trans.position;
        switch (dir)
        {
            case 1:
                tempVector3.z += deltaDis;
                trans.position = tempVector3;
                Helper.ShowDebug(tempVector3, "Up");
                break;
            case 3:
                tempVector3.z -= deltaDis;
                trans.position = tempVector3;
                Helper.ShowDebug(tempVector3, "Down");
                break;
            case 2:
                tempVector3.x += deltaDis;
                trans.position = tempVector3;
                Helper.ShowDebug(tempVector3, "Right");
                break;
            case 4:
                tempVector3.x -= deltaDis;
                trans.position = tempVector3;
                Helper.ShowDebug(tempVector3, "Left");
                break;
        }

    }
    //Đổi status cho mìn
    void ChangeStatusSkill_Top()
    {
        // The handle is stored so a later RemoveTrapTimeUp for the same direction can stop it.
        IE_StatusSkill_Top = IEChangeStatusSkill_Top(dataPlayerSkill.effectSkillSpiderManTop);
        StartCoroutine(IE_StatusSkill_Top);
    }
    void ChangeStatusSkill_Left()
    {
        IE_StatusSkill_Left = IEChangeStatusSkill_Left(dataPlayerSkill.effectSkillSpiderManLeft);
        StartCoroutine(IE_StatusSkill_Left);
    }
    void ChangeStatusSkill_Bottom()
    {
        IE_StatusSkill_Bottom = IEChangeStatusSkill_Bottom(dataPlayerSkill.effectSkillSpiderManBottom);
        StartCoroutine(IE_StatusSkill_Bottom);
    }
    void ChangeStatusSkill_Right()
    {
        IE_StatusSkill_Right = IEChangeStatusSkill_Right(dataPlayerSkill.effectSkillSpiderManRight);
        StartCoroutine(IE_StatusSkill_Right);
    }
    IEnumerator IEChangeStatusSkill_Top(FXSkillSpiderMan skillSpiderMan)
    {
        skillSpiderMan.fxIdle.SetActive(true);
        // Example: a duration of 5 seconds shows the alert 3 seconds after the trap stops, 2
        // seconds short of the full duration.
        yield return new WaitForSeconds(GameManager.instance.data.infoSpiderMan.skill.duration - timeAlertExploision);
        skillSpiderMan.fxAlert.SetActive(true);
        skillSpiderMan.fxIdle.SetActive(false);
    }
    IEnumerator IEChangeStatusSkill_Bottom(FXSkillSpiderMan skillSpiderMan)
    {
        skillSpiderMan.fxIdle.SetActive(true);
        yield return new WaitForSeconds(GameManager.instance.data.infoSpiderMan.skill.duration - timeAlertExploision);
        skillSpiderMan.fxAlert.SetActive(true);
        skillSpiderMan.fxIdle.SetActive(false);
    }
    IEnumerator IEChangeStatusSkill_Left(FXSkillSpiderMan skillSpiderMan)
    {
        skillSpiderMan.fxIdle.SetActive(true);
        yield return new WaitForSeconds(GameManager.instance.data.infoSpiderMan.skill.duration - timeAlertExploision);
        skillSpiderMan.fxAlert.SetActive(true);
        skillSpiderMan.fxIdle.SetActive(false);
    }
    IEnumerator IEChangeStatusSkill_Right(FXSkillSpiderMan skillSpiderMan)
    {
        skillSpiderMan.fxIdle.SetActive(true);
        yield return new WaitForSeconds(GameManager.instance.data.infoSpiderMan.skill.duration - timeAlertExploision);
        skillSpiderMan.fxAlert.SetActive(true);
        skillSpiderMan.fxIdle.SetActive(false);
    }
    /// <summary>
    /// Pins the trap for dir at (posX, posZ), keeping its current height, so the position given
    /// replaces wherever it had slid to. It also stops its movement, hides its flying effect and
    /// starts its idle-then-alert timer.
    /// </summary>
    public override void SetPosTrapStop(int dir, float posX, float posZ)
    {

        tempVector3.x = posX;
        tempVector3.z = posZ;
        switch (dir)
        {
            case 1:
                isStopUp = true;
                tempVector3.y = transSkillUp.position.y;
                transSkillUp.position = tempVector3;
                dataPlayerSkill.effectSkillSpiderManTop.fxFly.SetActive(false);
                ChangeStatusSkill_Top();
                Helper.ShowDebug(tempVector3, "Stop UP");
                break;
            case 3:
                isStopDown = true;
                tempVector3.y = transSkillDown.position.y;
                transSkillDown.position = tempVector3;
                dataPlayerSkill.effectSkillSpiderManBottom.fxFly.SetActive(false);
                ChangeStatusSkill_Bottom();

                Helper.ShowDebug(tempVector3, "Stop Down");
                break;
            case 4:
                isStopLeft = true;
                tempVector3.y = transSkillLeft.position.y;
                transSkillLeft.position = tempVector3;
                dataPlayerSkill.effectSkillSpiderManLeft.fxFly.SetActive(false);
                ChangeStatusSkill_Left();

                Helper.ShowDebug(tempVector3, "Stop Left");
                break;
            case 2:
                isStopRight = true;
                tempVector3.y = transSkillRight.position.y;
                transSkillRight.position = tempVector3;
                dataPlayerSkill.effectSkillSpiderManRight.fxFly.SetActive(false);
                ChangeStatusSkill_Right();
                Helper.ShowDebug(tempVector3, "Stop Right");
                break;
        }
    }
    private bool IsAbleMove(int dir, int index)
    {
        bool result = true;
        // Range is measured from the start cell to the centre of the trap's current cell with
        // squared lengths, skipping a square root. Example: range 5 gives a limit of 2 units, so 4
        // squared; a cell 2.4 units away gives 5.76 and fails.
        tempVector3 = mapControl.listPositionCell[index] - posStartSkill;
        tempFloat = tempVector3.sqrMagnitude;
        Helper.ShowDebug(rangerSkill, "rangeSkill");
        if (tempFloat > Mathf.Pow(0.4f * rangerSkill, 2))
        {
            Helper.ShowDebug("Vuot range");
            result = false;
        }
        // The neighbour in the travel direction is read from listNoteMap with 17 and 11 passed as
        // given; a trap is stopped by -1 or by any value other than 0.
        switch (dir)
        {
            case 1:
                tempInt = AiHelper.GetValueNeighboorUp(index, mapControl.listNoteMap, 17, 11);
                break;
            case 3:
                tempInt = AiHelper.GetValueNeighboorDown(index, mapControl.listNoteMap, 17, 11);
                break;
            case 4:
                tempInt = AiHelper.GetValueNeighboorLeft(index, mapControl.listNoteMap, 17, 11);
                break;
            case 2:
                tempInt = AiHelper.GetValueNeighboorRight(index, mapControl.listNoteMap, 17, 11);
                break;
        }
        if (tempInt == -1 || IsValueMove(tempInt) == false)
        {
            result = false;
        }
        Helper.ShowDebug(result, "Move");
        return result;
    }
    /// <summary>
    /// Only a map value of 0 lets a trap pass.
    /// </summary>
    bool IsValueMove(int value)
    {
        if (value == 0)
            return true;
        return false;
    }
    /// <summary>
    /// Sets off the trap for dir. Its pending status coroutine is stopped first so it cannot turn
    /// the alert on after the explosion; then the explosion shows and the other three effects are
    /// hidden.
    /// </summary>
    public override void RemoveTrapTimeUp(int dir)
    {
        switch (dir)
        {
            case 1:                
                if (IE_StatusSkill_Top != null) StopCoroutine(IE_StatusSkill_Top);
                dataPlayerSkill.effectSkillSpiderManTop.fxExplosion.SetActive(true);
                dataPlayerSkill.effectSkillSpiderManTop.fxFly.SetActive(false);
                dataPlayerSkill.effectSkillSpiderManTop.fxIdle.SetActive(false);
                dataPlayerSkill.effectSkillSpiderManTop.fxAlert.SetActive(false);
                Helper.ShowDebugColor("RemoveTrap_Top");
                break;
            case 3:
                if (IE_StatusSkill_Bottom != null) StopCoroutine(IE_StatusSkill_Bottom);
                dataPlayerSkill.effectSkillSpiderManBottom.fxExplosion.SetActive(true);
                dataPlayerSkill.effectSkillSpiderManBottom.fxFly.SetActive(false);
                dataPlayerSkill.effectSkillSpiderManBottom.fxIdle.SetActive(false);
                dataPlayerSkill.effectSkillSpiderManBottom.fxAlert.SetActive(false);
                Helper.ShowDebugColor("RemoveTrap_Bottom");
                break;
            case 2:
                if(IE_StatusSkill_Right!=null)StopCoroutine(IE_StatusSkill_Right);
                dataPlayerSkill.effectSkillSpiderManRight.fxExplosion.SetActive(true);
                dataPlayerSkill.effectSkillSpiderManRight.fxFly.SetActive(false);
                dataPlayerSkill.effectSkillSpiderManRight.fxIdle.SetActive(false);
                dataPlayerSkill.effectSkillSpiderManRight.fxAlert.SetActive(false);

                Helper.ShowDebugColor("RemoveTrap_Right");
                break;
            case 4:
                if(IE_StatusSkill_Left!=null) StopCoroutine(IE_StatusSkill_Left);
                dataPlayerSkill.effectSkillSpiderManLeft.fxExplosion.SetActive(true);
                dataPlayerSkill.effectSkillSpiderManLeft.fxFly.SetActive(false);
                dataPlayerSkill.effectSkillSpiderManLeft.fxIdle.SetActive(false);
                dataPlayerSkill.effectSkillSpiderManLeft.fxAlert.SetActive(false);
                Helper.ShowDebugColor("RemoveTrap_Left");
                break;
        }
    }
    public override void SkillReconnet(float timeRemainLoadSkill, float timeEffectSkill = 0f)
    {
        
    }
}
