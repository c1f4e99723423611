/*
 * On destruction, also marks the offline player as winning.
 */
using UnityEngine;

public class TowerEnemy : AbstractTower
{
    public override void Die()
    {
        base.Die();
        ((PlayerOffline)MainManage.instance.player).SetVitory();
    }
}
