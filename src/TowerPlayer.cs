/*
 * On destruction, deals 999999 damage to the player and records TowerDestroyed as the lose reason.
 */
using UnityEngine;

public class TowerPlayer :AbstractTower {

    public override void Die()
    {
        base.Die();
        MainManage.instance.player.HP(999999);
        MainManage.instance.loseReason = LoseReason.TowerDestroyed;
    }
}
