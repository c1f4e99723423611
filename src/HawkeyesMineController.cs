/*
 * Fires a Hawkeyes arrow that travels along one grid axis until the cell ahead is blocked. Skill
 * records the direction and starts StartCastSkill. That coroutine waits for the cast time, then
 * calls ProcessSkill to place, aim and release the arrow. Update then moves the arrow every frame,
 * and each time it enters a new cell CheckAbleMove looks up the neighbour ahead. When that
 * neighbour is -1 or non-zero, CompleteSkill stops the movement and either hides the arrow or
 * first slides it onto its cell centre. Every switch uses the same direction codes: 1 is +z, 3 is
 * -z, 2 is +x and 4 is -x.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HawkeyesMineController : PlayerMineController
{
    public DataHawkeyesOffline dataSkill;
    /// <summary>
    /// Direction code from the activating data. It picks the axis in MoveArrow, the neighbour in
    /// CheckAbleMove and the yaw in ProcessSkill.
    /// </summary>
    private int dirArrow;
    private float speedArrow;
    private float deltaDis;
    /// <summary>
    /// ProcessSkill sets this and CompleteSkill clears it; Update moves the arrow only while it is
    /// true.
    /// </summary>
    private bool isMoveSkill;
    private bool isStop;
    private Transform arrowTrans;
    /// <summary>
    /// Cell index the arrow was last found in. Update compares against it so the blocking check
    /// runs once per cell rather than once per frame.
    /// </summary>
    private int indexArrow;
    /// <summary>
    /// Scratch value shared by Update and CheckAbleMove: first it holds a cell index, then the
    /// neighbour's map value.
    /// </summary>
    private int tempInt;

    private Vector3 tempVector3 = new Vector3(0f, 0f, 0f);

    protected override void Start()
    {
        base.Start();
        // Resets the model's rotation to zero on start.
        publicController.transformModel.eulerAngles = new Vector3(0f, 0f, 0f);
        this.dataSkill = base.GetComponent<DataHawkeyesOffline>();
        this.dataSkill.InitSkill();
        // The waits are built only when none exist. The skill wait is zero because ProcessSkill
        // does not use it; the arrow's lifetime comes from the map.
        if (this.timeWaitCountdowm == null)
        {
            this.timeWaitCountdowm = new WaitForSeconds(0f);
            this.timeWaitAnimation = new WaitForSeconds(this.characterInfo.castSkill);
        }

        this.arrowTrans = this.dataSkill.skillHawkeyes.transform;
        this.speedArrow = GameManager.instance.data.infoHawkeyes.skill.speed;
    }

    protected void Update()
    {
        if (this.isStop)
        {
            return;
        }

        if (!this.isMoveSkill)
        {
            return;
        }

        // The arrow moves before the cell lookup, so the index reflects this frame's position. For
        // example, crossing from cell 39 into cell 40 triggers exactly one CheckAbleMove for cell
        // 40.
        this.MoveArrow(this.dirArrow);
        this.tempInt = this.mapControl.GetIndexCell(this.arrowTrans.position);
        if (this.tempInt != this.indexArrow)
        {
            this.indexArrow = this.tempInt;
            this.CheckAbleMove(this.dirArrow);
        }
    }

    public override void Skill(DataActiveSkillPVP data)
    {
        this.StartCounDownReloadSkill();
        // Only the first trap entry is read, so the list must hold at least one item.
        this.dirArrow = data.listInfoTrap[0].dirSkill;
        Helper.ShowDebug(this.dirArrow, "Huong Arrow Hawkeyes");
        // A running cast is stopped first so that two casts cannot both launch the arrow.
        if (this.startCastSkillIE != null)
        {
            base.StopCoroutine(this.startCastSkillIE);
        }

        this.startCastSkillIE = this.StartCastSkill(this.timeWaitAnimation, this.timeWaitCountdowm, true);
        base.StartCoroutine(this.startCastSkillIE);
    }

    protected override IEnumerator StartCastSkill(WaitForSeconds waitCast, WaitForSeconds waitSkill, bool isShowAni = true)
    {
        this.playerState.isUseSkill = true;

        if (isShowAni)
        {
            this.AnimationSkill();
        }

        // The arrow launches only after the cast time, and isUseSkill stays set for a further 0.2
        // s after launch.
        yield return waitCast;
        this.ProcessSkill(waitSkill);
        yield return new WaitForSeconds(0.2f);

        this.playerState.isUseSkill = false;
    }

    protected override void ProcessSkill(WaitForSeconds waitSkill)
    {
        this.isStop = false;
        this.isMoveSkill = true;
        this.dataSkill.fxUseSkill.SetActive(true);
        this.dataSkill.skillHawkeyes.SetActive(true);
        this.dataSkill.skillHawkeyes.transform.position = this.point.position;
        // The starting cell is checked at once, so an arrow spawned in front of a blocked cell
        // completes before it ever moves.
        this.indexArrow = this.mapControl.GetIndexCell(this.dataSkill.skillHawkeyes.transform.position);
        this.CheckAbleMove(this.dirArrow);

        // Yaw per direction: 1 gives 90, 3 gives -90, 2 gives 180 and 4 gives 0, matching the axes
        // MoveArrow uses. Only y is changed, so the other angles are kept.
        switch (this.dirArrow)
        {
            case 1:
                this.tempVector3 = this.arrowTrans.eulerAngles;
                this.tempVector3.y = 90f;
                this.arrowTrans.eulerAngles = this.tempVector3;
                break;
            case 3:
                this.tempVector3 = this.arrowTrans.eulerAngles;
                this.tempVector3.y = -90f;
                this.arrowTrans.eulerAngles = this.tempVector3;
                break;
            case 4:
                this.tempVector3 = this.arrowTrans.eulerAngles;
                this.tempVector3.y = 0f;
                this.arrowTrans.eulerAngles = this.tempVector3;
                break;
            case 2:
                this.tempVector3 = this.arrowTrans.eulerAngles;
                this.tempVector3.y = 180f;
                this.arrowTrans.eulerAngles = this.tempVector3;
                break;
            default:
                break;
        }
    }

    private void MoveArrow(int dir)
    {
        Helper.ShowDebug("Di chuyen skill arrow nao");

        // Distance scales with frame time; for example, speed 8 at 0.02 s per frame moves 0.16
        // units. An unknown direction code leaves the position unchanged.
        this.deltaDis = this.speedArrow * Time.deltaTime;
        this.tempVector3 = this.arrowTrans.position;
        switch (dir)
        {
            case 1:
                this.tempVector3.z += this.deltaDis;
                break;
            case 3:
                this.tempVector3.z -= this.deltaDis;
                break;
            case 2:
                this.tempVector3.x += this.deltaDis;
                break;
            case 4:
                this.tempVector3.x -= this.deltaDis;
                break;
            default:
                break;
        }

        this.arrowTrans.position = this.tempVector3;
    }

    private void CheckAbleMove(int dir)
    {
        switch (dir)
        {
            case 1:
                // Each lookup returns the map value of the neighbour in the travel direction, and
                // -1 is treated below as a stop. The arguments 17 and 11 are the same in every
                // case.
                this.tempInt = AiHelper.GetValueNeighboorUp(this.indexArrow, this.mapControl.listNoteMap, 17, 11);
                break;
            case 3:
                this.tempInt = AiHelper.GetValueNeighboorDown(this.indexArrow, this.mapControl.listNoteMap, 17, 11);
                break;
            case 4:
                this.tempInt = AiHelper.GetValueNeighboorLeft(this.indexArrow, this.mapControl.listNoteMap, 17, 11);
                break;
            case 2:
                this.tempInt = AiHelper.GetValueNeighboorRight(this.indexArrow, this.mapControl.listNoteMap, 17, 11);
                break;
            default:
                break;
        }

        // Only a neighbour value of 0 lets the arrow continue; -1 or any other value ends the
        // skill.
        if (this.tempInt == -1 || this.IsValueMove(this.tempInt) == false)
        {
            this.isStop = true;
        }

        if (this.isStop)
        {
            this.CompleteSkill();
        }

        // isStop is cleared again after completion. What keeps Update from moving the arrow
        // afterwards is isMoveSkill being false.
        this.isStop = false;
    }

    private bool IsValueMove(int value)
    {
        if (value == 0)
        {
            return true;
        }

        return false;
    }

    public override void CompleteSkill()
    {
        this.isStop = true;
        this.isMoveSkill = false;
        // If the arrow's own cell is non-zero, the arrow is hidden at once. Otherwise it glides to
        // the centre line of its cell on the travel axis and then hides.
        if (this.mapControl.listNoteMap[this.indexArrow].value != 0)
        {
            this.dataSkill.skillHawkeyes.SetActive(false);
        }
        else
        {
            // Only the coordinate along the travel axis is snapped; for example, moving in +z
            // keeps x and takes z from the cell centre.
            this.tempVector3 = this.dataSkill.skillHawkeyes.transform.position;
            switch (this.dirArrow)
            {
                case 1:
                    this.tempVector3.z = this.mapControl.listPositionCell[this.indexArrow].z;
                    break;
                case 3:
                    this.tempVector3.z = this.mapControl.listPositionCell[this.indexArrow].z;
                    break;
                case 4:
                    this.tempVector3.x = this.mapControl.listPositionCell[this.indexArrow].x;
                    break;
                case 2:
                    this.tempVector3.x = this.mapControl.listPositionCell[this.indexArrow].x;
                    break;
                default:
                    break;
            }

            // The 0.1 s tween hides the arrow when it finishes and calls ShowFXDestroyElement with
            // the target position.
            LeanTween.move(this.dataSkill.skillHawkeyes, this.tempVector3, 0.1f).setOnComplete(delegate ()
             {
                 this.dataSkill.skillHawkeyes.SetActive(false);
                 this.ShowFXDestroyElement(this.tempVector3);
             });

            Helper.ShowDebugColor("Hoan thanh skill Hawkeyes");
        }
    }

    private void ShowFXDestroyElement(Vector3 pos)
    {
    }

    public override void Disconnected(bool isDisconnect)
    {
        base.Disconnected(isDisconnect);
    }

    /// <summary>
    /// After a reconnect, restores the reload bar and uses the time already spent to decide whether
    /// the cast is still running.
    /// </summary>
    public override void SkillReconnet(float timeRemainLoadSkill, float timeEffectSkill = 0f)
    {
        MainManage.instance.uiIngame.ReloadSkill(this.characterInfo.timeReloadSkill, timeRemainLoadSkill);
        // Time elapsed since the skill was used. For example, a 10 s reload with 7 s remaining
        // gives 3 s; with a 1 s cast and no effect time, the skill is already over.
        float timeUsedSkill = this.characterInfo.timeReloadSkill - timeRemainLoadSkill;
        if (timeUsedSkill >= this.characterInfo.castSkill + timeEffectSkill)
        {
            //Kiểm tra đã hoàn thành xong xuôi
            Helper.ShowDebug("Đã thực hiện xong Skill");
            
            return;
        }
        else if (timeUsedSkill < this.characterInfo.castSkill)
        {
            Helper.ShowDebug("Đang thực hiện phần cast Skill");
            //Cast Skill trong thời gian chưa được thực hiện
            float timeCast = this.characterInfo.castSkill - timeUsedSkill;
            WaitForSeconds waitCast = new WaitForSeconds(timeCast);

            if (this.startCastSkillIE != null)
            {
                base.StopCoroutine(this.startCastSkillIE);
            }
            this.startCastSkillIE = this.StartCastSkillReconnect(waitCast);
            base.StartCoroutine(this.startCastSkillIE);
        }
    }

    /// <summary>
    /// Holds isUseSkill for the rest of the cast without launching the arrow.
    /// </summary>
    protected IEnumerator StartCastSkillReconnect(WaitForSeconds waitCast)
    {
        this.playerState.isUseSkill = true;

        yield return waitCast;
        this.playerState.isUseSkill = false;
    }
}
