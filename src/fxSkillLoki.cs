/*
 * Toggles the three effect objects of a skill: InitFX hides all of them, StartSKill shows the
 * start and lightning effects, and EndSKill shows the end effect, then hides start and lightning
 * after a one-second wait in the EndSkill coroutine.
 */
using UnityEngine;
using System.Collections;

public class FXSkillLoki : MonoBehaviour
{
    public GameObject fxSkillEnd;
    public GameObject fxSkillStart;
    public GameObject fxLightning;
    WaitForSeconds time = new WaitForSeconds(1f);

    public void InitFX()
    {
        fxSkillEnd.SetActive(false);
        fxSkillStart.SetActive(false);
        fxLightning.SetActive(false);
    }

    public void StartSKill()
    {
        fxSkillEnd.SetActive(false);
        fxSkillStart.SetActive(true);
        fxLightning.SetActive(true);
    }
    public void EndSKill()
    {
        fxSkillEnd.SetActive(true);
        StartCoroutine(EndSkill());
    }

    IEnumerator EndSkill()
    {
        yield return time;
        fxLightning.SetActive(false);
        fxSkillStart.SetActive(false);
    }
}
