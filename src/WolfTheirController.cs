/*
 * Runs a healing skill for a player driven by another client. ProcessSkill turns on the effect,
 * swaps the second material slot and heals a share of maximum HP, capped at that maximum. It then
 * starts a countdown that later restores the material and hides the effect.
 */
using System.Collections;
using UnityEngine;

public class WolfTheirController : PlayerThierController
{
    private DataWolverinOffline dataSkill;
    protected override void Start()
    {
        base.Start();
        dataSkill = GetComponent<DataWolverinOffline>();
        if (timeWaitCountdowmSkill == null)
        {
            this.timeWaitCountdowmSkill = new WaitForSeconds(GameManager.instance.data.infoWolverine.skill.immuneTime);
            this.timeWaitAnimation = new WaitForSeconds(characterInfo.castSkill);
        }
    }
    protected override void ProcessSkill(WaitForSeconds waitSkill)
    {
        dataSkill.fxSkill.SetActive(true);
        // Slot 1 takes prefab material 1 while the skill lasts and prefab material 0 afterwards;
        // the array is assigned to the renderer again so the swap shows.
        publicController.listMatSkill[1] = publicController.listPrefabMatSkill[1];
        publicController.skinnedMessPlayer.materials = publicController.listMatSkill;
        // Example: hp 300 of 1000 with regen 20 gives 300 + 200 = 500, while hp 900 gives 1100,
        // which is capped to 1000.
        float hpMissing = characterInfo.hp + characterInfo.GetHPMax() * GameManager.instance.data.infoWolverine.skill.regen / 100f;
        if (hpMissing > characterInfo.GetHPMax())
            characterInfo.hp = characterInfo.GetHPMax();
        else
            characterInfo.hp = hpMissing;
        publicController.SetUiHp(hpMissing, characterInfo.GetHPMax());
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
        publicController.listMatSkill[1] = publicController.listPrefabMatSkill[0];
        publicController.skinnedMessPlayer.materials = publicController.listMatSkill;
        dataSkill.fxSkill.SetActive(false);
    }
}
