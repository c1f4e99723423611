/*
 * Runs the Hulk skill. ProcessSkill shows the effect, swaps the second material slot to the skill
 * material, raises speed and starts DisableSkillIE, which reverts all of these after the
 * configured duration. FinishSkill takes an end position from DataFinishSkill, clears the skill
 * flag and forces a move to that position.
 */
using System.Collections;
using UnityEngine;

public class HulkMineController : PlayerMineController
{
    public DataHulkOffline dataPlayerSkin;
    private int tempInt;
    private Vector3 tempVector3 = default(Vector3);

    protected override void Start()
    {
        base.Start();
        this.dataPlayerSkin = base.GetComponent<DataHulkOffline>();
        // Cast time plus reload time; for example, 1 s + 10 s gives 11 s.
        this.timeLongSkill = this.characterInfo.castSkill + this.characterInfo.timeReloadSkill;
        if (this.timeWaitCountdowm == null)
        {
            this.timeWaitCountdowm = new WaitForSeconds(GameManager.instance.data.infoHulk.skill.duration);
            this.timeWaitAnimation = new WaitForSeconds(GameManager.instance.data.infoHulk.castSkill);
        }
    }

    protected override void ProcessSkill(WaitForSeconds waitSkill)
    {
        this.dataPlayerSkin.fxSkill.SetActive(true);
        this.publicController.listMatSkill[1] = this.publicController.listPrefabMatSkill[1];
        // The whole array is reassigned so the renderer picks up the changed slot.
        this.publicController.skinnedMessPlayer.materials = this.publicController.listMatSkill;
        // The bonus is a percentage of base speed; for example, speed 5 with a bonus of 20 gives
        // 6.
        this.characterInfo.speedForSkill = this.characterInfo.speed * (1f + GameManager.instance.data.infoHulk.skill.speedBonus / 100f);
        this.playerState.isSkillHulk = true;
        // Restarting the countdown on a repeat cast makes the effect last a full duration from the
        // latest cast.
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
        this.dataPlayerSkin.fxSkill.SetActive(false);
        this.publicController.listMatSkill[1] = this.publicController.listPrefabMatSkill[0];
        this.publicController.skinnedMessPlayer.materials = this.publicController.listMatSkill;
        this.playerState.isSkillHulk = false;
        this.characterInfo.speedForSkill = 0f;
        this.aniController.SetAniSkillEnd();
    }

    public override void FinishSkill(DataFinishSkill data)
    {
        this.playerState.isSkillHulk = false;
        this.tempVector3.x = data.posX;
        this.tempVector3.z = data.posZ;
        // Keeps the current height and takes only x and z from the data.
        this.tempVector3.y = base.transform.position.y;
        this.moveController.OnforceMove(this.tempVector3);
        Helper.ShowDebugColor("Blink Hulk");
    }
}
