/*
 * Holds one map cell's state and effects, and drives two timed sequences as coroutines: a
 * skill-effect countdown that each time re-checks isSkillSpiderMan before moving on, and a trap
 * flag that ProcessColliderTrap1MapThuy sets and IETrap1 clears after a wait.
 */
using System.Collections;
using UnityEngine;

public class NodeMap 
{
    public int value;
    public int id;
    public bool isUnEnelement;
    public int valueReal;
    public Animator ani;
    public bool isTrapAttack1;
    public bool isSkillSpiderMan;
    public FXSkillSpiderMan skillSpiderMan;
    public bool isItemBad;
    public float timeExplosion = -1f; //  thời gian tạo ra quả bom
    public int idItem = -1;
    public IEnumerator SkillSpiderMan(FXSkillSpiderMan skillSpiderMan)
    {
        this.skillSpiderMan = skillSpiderMan;
        this.isSkillSpiderMan = true;
        skillSpiderMan.fxIdle.SetActive(true);
        // The idle phase ends 2 seconds early so the 2-second alert below fills out the full
        // duration, e.g. duration 5 gives 3 s idle plus 2 s alert.
        yield return new WaitForSeconds(GameManager.instance.data.infoSpiderMan.skill.duration - 2);
        if (this.isSkillSpiderMan)
        {
            skillSpiderMan.fxAlert.SetActive(true);
            skillSpiderMan.fxIdle.SetActive(false);
            yield return new WaitForSeconds(2);
            if (this.isSkillSpiderMan)
            {
                skillSpiderMan.fxAlert.SetActive(false);
                skillSpiderMan.fxExplosion.SetActive(true);
                this.isSkillSpiderMan = false;
            }
        }
    }

    public IEnumerator IETrap1(WaitForSeconds timeWait)
    {
        yield return timeWait;
        this.isTrapAttack1 = false;
    }

    public void ProcessColliderTrap1MapThuy(PlayerBehavior player)
    {
        this.isTrapAttack1 = true;
        player.HP(100);
        // The attack animation plays on the cell at the player's current index, not necessarily on
        // this node.
        MainManage.instance.mapController.listNoteMap[player.indexCellPlayer].ani.SetTrigger("isAttack");
    }
}
