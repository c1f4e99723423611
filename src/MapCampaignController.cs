using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Inject phần cho campaign vào map
/// </summary>
public class MapCampaignController : MapControl
{
    /// <summary>
    /// Thao tác hiển thị map
    /// </summary>
    public override void IntializeMap(TypeMap typeMap, int[] arrayMap)
    {
        // Base setup runs first, since the tower indices, columns and rows read below come from
        // it.
        base.IntializeMap(typeMap, arrayMap);

        // set lại tower là của tao và của nó
        if (MainManage.instance.campaignSceneManager != null && MainManage.instance.campaignSceneManager.isMapDefence)
        {
            // Each side's tower index expands into four cell indices, filled in place by
            // GetListIndexTower.
            this.listIndexTowerEnemy = new int[4];
            this.listIndexTowerPlayer = new int[4];
            AiDefenceHelper.GetListIndexTower(this.indexTowerEnemy, this.listIndexTowerEnemy, this.columns, this.rows);
            AiDefenceHelper.GetListIndexTower(this.indexTowerPlayer, this.listIndexTowerPlayer, this.columns, this.rows);

            // lây danh sách cell bị towerPlayer tấn công
            this.listCellAttackTowerPlayer = new List<int>();
            // Needs listIndexTowerPlayer filled above. Only defence maps get this list; it stays
            // unset elsewhere.
            AiDefenceHelper.GetListIndexAttackTowerPlayer(this.listIndexTowerPlayer, this.listCellAttackTowerPlayer, this);
        }

        // Runs on every map, defence or not.
        this.IntializeMapBoss(15, 21);
    }
}
