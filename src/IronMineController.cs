/*
 * Gives Iron Man a timed boost. ProcessSkill swaps in the skill material, replaces the bomb range
 * with the skill's attack range, raises speed up to the maximum and enables passing through walls.
 * DisableSkillIE undoes each change after the skill duration. rangeBombExplosionTemp is the state
 * the two share, holding the range to restore.
 */
using System.Collections;
using UnityEngine;

public class IronMineController : PlayerMineController
{
    private int tempint;

    protected override void Start()
    {
        base.Start();
        if (this.timeWaitCountdowm == null)
        {
            this.timeWaitCountdowm = new WaitForSeconds(GameManager.instance.data.infoIronMan.skill.duration);
            this.timeWaitAnimation = new WaitForSeconds(this.characterInfo.castSkill);
        }
    }

    protected override void ProcessSkill(WaitForSeconds waitSkill)
    {
        this.publicController.listMatSkill[1] = this.publicController.listPrefabMatSkill[1];
        this.publicController.skinnedMessPlayer.materials = this.publicController.listMatSkill;
        // The original range is saved first so DisableSkillIE can restore it; a second cast before
        // expiry keeps the range saved by the first cast.
        if (this.rangeBombExplosionTemp == 0)
        {
            this.rangeBombExplosionTemp = this.characterInfo.rangeBombExplosion;
        }
        this.characterInfo.rangeBombExplosion = GameManager.instance.data.infoIronMan.skill.attackRange;
        // The cast to float avoids integer division, so speedUp 50 gives 1.5. Multiplied by speed
        // 4 this gives 6, which is cut to GetSpeedMax if it is higher.
        this.characterInfo.speedForSkill = (float)GameManager.instance.data.infoIronMan.skill.speedUp / 100f + 1f;
        this.characterInfo.speedForSkill = this.characterInfo.speedForSkill * this.characterInfo.speed;
        if (this.characterInfo.speedForSkill > this.characterInfo.GetSpeedMax())
        {
            this.characterInfo.speedForSkill = this.characterInfo.GetSpeedMax();
        }

        this.playerState.isUseSkillThroughWall = true;
        // A recast restarts the countdown, so the boost ends a full duration after the latest
        // cast.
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
        this.publicController.listMatSkill[1] = this.publicController.listPrefabMatSkill[0];
        this.publicController.skinnedMessPlayer.materials = this.publicController.listMatSkill;
        this.characterInfo.speedForSkill = 0f;
        this.characterInfo.rangeBombExplosion = this.rangeBombExplosionTemp;
        // Zeroing the saved range lets the next cast save the current range again.
        this.rangeBombExplosionTemp = 0;
        this.playerState.isUseSkillThroughWall = false;
        this.aniController.SetAniSkillEnd();
    }
}
