/*
 * Places a Loki gate effect on the player's cell. Unlike the base flow, StartCastSkill calls
 * ProcessSkill before waiting out the cast, so the gate appears as the cast begins. DisableSkillIE
 * then ends the gate after gateTime. The effect object is created once in Start and reused by
 * every cast. After a reconnect, SkillReconnet resumes only the cast lock, based on the time
 * already spent since the skill was used.
 */
using System;
using System.Collections;
using UnityEngine;

public class LokiMineController : PlayerMineController
{
    public DataLokiOffline dataSkillLoki;
    private FXSkillLoki fxSkillLoki;

    protected override void Start()
    {
        base.Start();
        this.dataSkillLoki = base.GetComponent<DataLokiOffline>();
        if (this.timeWaitCountdowm == null)
        {
            this.timeWaitAnimation = new WaitForSeconds(this.characterInfo.castSkill);
            // The gate lasts gateTime in total, counted from the cast, where ProcessSkill starts
            // the countdown; e.g. gateTime 5 s gives 5 s.
            this.timeWaitCountdowm = new WaitForSeconds(GameManager.instance.data.infoLoki.skill.gateTime);
            // The effect is created only when the waits are unset, so a single instance serves all
            // casts.
            this.fxSkillLoki = UnityEngine.Object.Instantiate<GameObject>(this.dataSkillLoki.PerfabFXSkill).GetComponent<FXSkillLoki>();
            this.fxSkillLoki.InitFX();
        }
    }

    protected override IEnumerator StartCastSkill(WaitForSeconds waitCast, WaitForSeconds waitSkill, bool isShowAni = true)
    {
        this.playerState.isUseSkill = true;
        if (isShowAni)
        {
            this.AnimationSkill();
        }

        // Running ProcessSkill before the wait starts the gate at once; the cast wait then only
        // holds isUseSkill.
        this.ProcessSkill(waitSkill);
        yield return waitCast;
        this.playerState.isUseSkill = false;
    }

    protected override void ProcessSkill(WaitForSeconds waitSkill)
    {
        // Centre of the cell the player stands in, taken from the map's list of cell positions.
        this.fxSkillLoki.transform.position = this.mapControl.listPositionCell[this.indexCellPlayer];
        this.fxSkillLoki.StartSKill();
        // A recast stops the pending end, so the gate stays until gateTime after the latest cast.
        if (this.skillCountDownIE != null)
        {
            base.StopCoroutine(this.skillCountDownIE);
        }
        this.skillCountDownIE = this.DisableSkillIE(waitSkill);
        base.StartCoroutine(this.skillCountDownIE);
    }

    protected override IEnumerator DisableSkillIE(WaitForSeconds waitSkill)
    {
        yield return waitSkill;
        this.fxSkillLoki.EndSKill();
    }

    public override void SkillReconnet(float timeRemainLoadSkill, float timeEffectSkill = 0f)
    {
        MainManage.instance.uiIngame.ReloadSkill(this.characterInfo.timeReloadSkill, timeRemainLoadSkill);
        // Time elapsed since use. For example, a 12 s reload with 9 s left gives 3 s; with a 1 s
        // cast and a 2 s effect, this counts as finished.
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
    /// Keeps isUseSkill set for the remaining cast without placing a gate.
    /// </summary>
    protected IEnumerator StartCastSkillReconnect(WaitForSeconds waitCast)
    {
        this.playerState.isUseSkill = true;

        yield return waitCast;
        this.playerState.isUseSkill = false;
    }
}
