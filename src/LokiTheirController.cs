/*
 * Runs the cast of this player's skill for a character driven by another client. A cast coroutine
 * flags the skill as in use and places one shared portal effect on the player's cell. A separate
 * countdown coroutine ends that effect later. Start must run before any cast, since it builds both
 * waits and the effect instance.
 */
using System.Collections;
using UnityEngine;

public class LokiTheirController : PlayerThierController
{
    public DataLokiOffline dataSkillLoki;
    private FXSkillLoki fxSkillLoki;
    protected override void Start()
    {
        base.Start();
        dataSkillLoki = GetComponent<DataLokiOffline>();
        if (timeWaitCountdowmSkill == null)
        {
            this.timeWaitAnimation = new WaitForSeconds(characterInfo.castSkill);
            // The portal stays up for gateTime counted from the cast, and the countdown starts at
            // the cast itself. For example, gateTime 5 gives a 5 second wait.
            this.timeWaitCountdowmSkill = new WaitForSeconds(GameManager.instance.data.infoLoki.skill.gateTime);
            // The effect is instantiated only inside the same branch that builds the waits, and
            // the one instance is moved and reused for every cast.
            fxSkillLoki = Instantiate(dataSkillLoki.PerfabFXSkill).GetComponent<FXSkillLoki>();
            fxSkillLoki.InitFX();
        }
    }
    protected override IEnumerator StartCastSkill(WaitForSeconds waitCast, WaitForSeconds waitSkill, bool isShowAni = true)
    {
        playerState.isUseSkill = true;
        if (isShowAni)
        {
            AnimationSkill();
        }
        ProcessSkill(waitSkill);
        // isUseSkill stays true only for the cast wait, while the portal's own countdown runs on
        // independently.
        yield return waitCast;
        playerState.isUseSkill = false;
    }
    protected override void ProcessSkill(WaitForSeconds waitSkill)
    {
        fxSkillLoki.transform.position = mapControl.listPositionCell[indexCellPlayer];
        fxSkillLoki.StartSKill();
        // Stopping the previous countdown makes a recast restart the full wait, so an older
        // coroutine cannot end the new portal early.
        if (skillCountDownIE != null)
        {
            StopCoroutine(skillCountDownIE);
        }
        skillCountDownIE = DisableSkillIE(waitSkill);
        StartCoroutine(skillCountDownIE);
    }
    protected override IEnumerator DisableSkillIE(WaitForSeconds waitSkill)
    {
        yield return waitSkill;
        fxSkillLoki.EndSKill();
    }
    public override void SkillReconnet(float timeRemainLoadSkill, float timeEffectSkill = 0f)
    {

    }
}
