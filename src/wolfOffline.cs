/*
 * Casts a self-buff: Skill holds isUseSkill for one second of animation, then ProcessSkill shows
 * the effect, heals by a percentage of max HP and raises damage by a percentage of base damage.
 * The effect hides again one second later.
 */
using UnityEngine;
using System.Collections;

public class WolfOffline : PlayerOffline
{
    public DataWolverinOffline dataPlayerOffline;
    private WaitForSeconds timeAnimation;
    private IEnumerator skillIE;
    public override void Awake()
    {
        dataPlayerOffline = GetComponent<DataWolverinOffline>();
        base.Awake();
    }
    public override void Skill()
    {
        if (timeAnimation == null)
            timeAnimation = new WaitForSeconds(1f);

        StartCoroutine(StartSkill());
    }

    IEnumerator StartSkill()
    {
        playerState.isUseSkill = true;
        AnimationSkill();
        yield return timeAnimation;
        playerState.isUseSkill = false;
        ProcessSkill();
    }


    void ProcessSkill()
    {
        dataPlayerOffline.fxSkill.SetActive(true);
        DisableSkill();
        // With HPMax 1000 and regen 20 this adds 200, capped by AddHp.
        AddHp(characterInfo.GetHPMax() * GameManager.instance.data.infoWolverine.skill.regen / 100f);
        // The bonus adds to the current damage on each cast, and this class never takes it off.
        characterInfo.damage += characterInfo.GetDamageBase() * GameManager.instance.data.infoWolverine.skill.damageUp / 100f;
    }
    void DisableSkill()
    {
        // Stopping the pending hide restarts the one-second timer when casts overlap.
        if (skillIE != null)
        {
            StopCoroutine(skillIE);
        }
        skillIE = DisableSkillIE();
        StartCoroutine(skillIE);
    }
    IEnumerator DisableSkillIE()
    {
        yield return timeAnimation;
        dataPlayerOffline.fxSkill.SetActive(false);
    }

    /// <summary>
    /// Clamps HP at max, plays a sound only when the heal overflows, and sets the HP bar fill to hp
    /// / max.
    /// </summary>
    public override void AddHp(float hp)
    {
        characterInfo.hp += hp;
        if (characterInfo.hp > characterInfo.GetHPMax())
        {
            characterInfo.hp = characterInfo.GetHPMax();
            SoundManager.instance.PlayFxSound("FullHP", false);
        }
        publicController.imgHp.fillAmount = characterInfo.hp / characterInfo.GetHPMax();
    }
}
