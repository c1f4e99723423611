/*
 * A grid pickup. Outside PVP mode, it checks each frame whether a player stands in its map cell
 * and, if so, applies its effect. It also deactivates itself after a second explosion flag appears
 * in that cell. OnEnable caches the map controller, this item's cell index and either the single
 * player or the endless-mode player list. Update reads the shared explosion array and then runs
 * the cell check. Any deactivation leads to OnDisable, which clears the map's records for the cell
 * and stores the object back in the pool matching its type.
 */
using UnityEngine;
using System.Collections.Generic;

public class ControlItem : MonoBehaviour
{
	/// <summary>
	/// Selects both the effect applied in CheckCollider and the pool used in Despawn.
	/// </summary>
	public TypeItemIngame typeItem;
	private PlayerBehavior player;
	private Material mat;
	private MapControl mapController;
    private int indexCell;
    /// <summary>
    /// Set by the first explosion flag seen in this item's cell since it was enabled. A later flag
    /// in the same cell deactivates the item.
    /// </summary>
    private bool isCheckExploision;

    /// <summary>
    /// Only used in ENDLESS mode. numPlayerPVE caches the list's Count on the first enable only, so
    /// players added afterwards are not checked.
    /// </summary>
    private List<PlayerBehavior> listPlayerPVE;
    private int numPlayerPVE;

    private PoolController poolManager;

    /// <summary>
    /// Manager references are cached only once, while mapController is still null. indexCell and
    /// the explosion flag are reset on every enable, so a reused pooled object picks up its new
    /// position.
    /// </summary>
    void OnEnable()
    {
        if (GameManager.instance.type_Mode == TYPE_MODE.PVP)
        {
            return;
        }
        if (mapController == null)
        {
            if (GameManager.instance.type_Mode == TYPE_MODE.ENDLESS)
            {
                listPlayerPVE = MainManage.instance.pveSceneManager.listPlayerPVE;
                numPlayerPVE = listPlayerPVE.Count;
            }
            else
            {
                player = MainManage.instance.player;
            }
            mapController = MainManage.instance.mapController;
        }
        isCheckExploision = false;
        indexCell = mapController.GetIndexCell(this.transform.position);
    }

	/// <summary>
	/// Pickup and explosion both end in SetActive(false), so every removal passes through here.
	/// </summary>
	void OnDisable(){
		Despawn (typeItem);
	}
    private void CheckColliderPVE()
    {
        for (int i = 0; i < numPlayerPVE; i++)
        {
            CheckCollider(listPlayerPVE[i]);
        }
    }
    /// <summary>
    /// Collision is a match of grid cell indices, not physics. A match applies the effect once,
    /// because deactivating the object stops further Update calls.
    /// </summary>
    private void CheckCollider(PlayerBehavior playerBehavior)
    {
        if (playerBehavior.indexCellPlayer == indexCell)
        {
            switch (typeItem)
            {
                // SPEED, UP_RANGE_EXPLOSION and UP_NUMBER_BOMB pass the matching "max reached"
                // flag from uiIngame to CollectController, when one exists.
                case TypeItemIngame.SPEED:
                    SoundManager.instance.PlayFxSound("GoodItem");
                    MainManage.instance.statisticDataIngame.collectedItemNum++;
                    playerBehavior.UpSpeedInMap(playerBehavior);
                    // In Unity, SetActive(false) runs OnDisable immediately, so Despawn has
                    // already stored this object before the lines below run.
                    this.gameObject.SetActive(false);
                    playerBehavior.OpenEffectItemInMap((int)typeItem, 1);
                    if (MainManage.instance.uiIngame.isMaxSpeed == true)
                    {
                        if (CollectController.instance != null)
                        {
                            CollectController.instance.SetQuantityShose(true, playerBehavior);
                        }
                    }
                    else
                    {
                        if (CollectController.instance != null)
                        {
                            CollectController.instance.SetQuantityShose(false, playerBehavior);
                        }
                    }
                    break;
                case TypeItemIngame.FREEZE:
                    SoundManager.instance.PlayFxSound("BadItem");
                    MainManage.instance.statisticDataIngame.collectedItemNum++;
                    // With isSkillHulk set, a bad item is still consumed, counted and deactivated,
                    // but its effect is skipped.
                    if (playerBehavior.playerState.isSkillHulk == false)
                    {
                        playerBehavior.FreezeInMap(playerBehavior);
                    }
                    this.gameObject.SetActive(false);
                    break;
                case TypeItemIngame.UP_RANGE_EXPLOSION:
                    playerBehavior.OpenEffectItemInMap((int)typeItem, 1);
                    SoundManager.instance.PlayFxSound("GoodItem");
                    MainManage.instance.statisticDataIngame.collectedItemNum++;
                    playerBehavior.UpRangeItemInMap(playerBehavior);
                    this.gameObject.SetActive(false);
                    if (MainManage.instance.uiIngame.isMaxBombLength == true)
                    {
                        if (CollectController.instance != null)
                        {
                            CollectController.instance.SetQuantityRanger(true, playerBehavior);
                        }
                    }
                    else
                    {
                        if (CollectController.instance != null)
                        {
                            CollectController.instance.SetQuantityRanger(false, playerBehavior);
                        }
                    }
                    break;
                case TypeItemIngame.UP_NUMBER_BOMB:
                    playerBehavior.OpenEffectItemInMap((int)typeItem, 1);
                    SoundManager.instance.PlayFxSound("GoodItem");
                    MainManage.instance.statisticDataIngame.collectedItemNum++;
                    playerBehavior.MoreBombInMap(playerBehavior);
                    this.gameObject.SetActive(false);
                    if (MainManage.instance.uiIngame.isMaxBombQuantity == true)
                    {
                        if (CollectController.instance != null)
                        {
                            CollectController.instance.SetQuantityBomb(true, playerBehavior);
                        }
                    }
                    else
                    {
                        if (CollectController.instance != null)
                        {
                            CollectController.instance.SetQuantityBomb(false, playerBehavior);
                        }
                    }
                    break;
                case TypeItemIngame.MAGIC:
                    SoundManager.instance.PlayFxSound("BadItem");
                    MainManage.instance.statisticDataIngame.collectedItemNum++;
                    if (playerBehavior.playerState.isSkillHulk == false)
                    {
                        playerBehavior.MagicInMap(playerBehavior);
                    }
                    this.gameObject.SetActive(false);
                    break;
                // COIN is not counted in collectedItemNum, and Despawn has no COIN case, so no
                // pool receives it.
                case TypeItemIngame.COIN:
                    playerBehavior.OpenEffectItemInMap((int)typeItem, 1);
                    SoundManager.instance.PlayFxSound("Coin");
                    // Only non-PVE players add coins. The amount is value1 of entry 6 in
                    // listInfoItemShop.
                    if (playerBehavior.publicController.isPlayerPVE == false)
                    {
                        MainManage.instance.statisticDataIngame.collectedCoinNum += GameManager.instance.data.listInfoItemShop[6].value1;
                    }
                    this.gameObject.SetActive(false);
                    break;
                default:
                    break;
            }
        }
    }
    /// <summary>
    /// The explosion check runs before the pickup check, so an item deactivated by an explosion
    /// this frame still runs the pickup check below, and a player in the cell still receives its
    /// effect.
    /// </summary>
    private void Update()
    {
        if (GameManager.instance.type_Mode == TYPE_MODE.PVP)
        {
            return;
        }
        // arrExploision is shared and indexed by cell, and a value of 1 marks an explosion there.
        // Reading the flag also clears it, so each explosion is counted once.
        if (MainManage.instance.arrExploision[indexCell] == 1)
        {
            if (isCheckExploision)
            {
                this.gameObject.SetActive(false);
            }
            else
            {
                isCheckExploision = true;
            }
            MainManage.instance.arrExploision[indexCell] = 0;
        }
        // ENDLESS checks every cached player. All other non-PVP modes check only the single cached
        // player.
        if (GameManager.instance.type_Mode == TYPE_MODE.ENDLESS)
        {
            CheckColliderPVE();
            return;
        }
        CheckCollider(player);
    }

	/// <summary>
	/// In PVP mode only the pool reference is fetched. In other modes the cell's map bookkeeping is
	/// cleared first: idItem -1 marks the cell empty, and the item is removed from the lists that
	/// track it. If MainManage.instance is null here, nothing is cleared or stored.
	/// </summary>
	void Despawn(TypeItemIngame typeItem){
        switch (GameManager.instance.type_Mode)
        {
            case TYPE_MODE.PVP:
                poolManager = MainManage.instance.poolManager;
                break;
            default:
                if (MainManage.instance == null)
                {
                    return;
                }
                MapControl mapController = MainManage.instance.mapController;
                poolManager = MainManage.instance.poolManager;
                mapController.listNoteMap[indexCell].idItem = -1;
                mapController.listObjItem.Remove(this.transform);
                mapController.listItemAppear.Remove(indexCell);
                mapController.listItemAppearMapPVE[indexCell] = null;
                break;
        }
		switch (typeItem) {
			case TypeItemIngame.MAGIC:
				poolManager.itemMagic.Store(gameObject);
				break;
			case TypeItemIngame.UP_RANGE_EXPLOSION:
				poolManager.itemUpRangeEplosion.Store (gameObject);
                    // In the tutorial scene, despawning a range item also closes the matching
                    // tutorial step.
                    if (GameManager.instance.isSceneTutorial)
                    {
                        TutorialController.instance.CloseStep0Map2();
                    }
				break;
			case TypeItemIngame.FREEZE:
				poolManager.itemFreeze.Store (gameObject);
				break;
			case TypeItemIngame.UP_NUMBER_BOMB:
				poolManager.itemUpNumberBomb.Store (gameObject);
				break;
			case TypeItemIngame.SPEED:
				poolManager.itemSpeed.Store (gameObject);
				break;
			default:
				break;
		}
	}
}
