/*
 * Extends the walking enemy with bomb placing. Init reads quantity, radius, delay and damage for
 * the character's power level from the first skill of its enemy data. On defence maps it also
 * precomputes the cells from which towers lie in blast range. On each arrival ActionEnemy first
 * asks IsPlaceBomb, which checks chance rolls, nearby destructible elements, the distance to the
 * player or goal, and tower cells. IsPlaceBomb agrees only when an escape cell outside the new
 * bomb's blast exists. PlaceBomb then spawns a pooled bomb that matches the monster and flags
 * every monster to check for bombs nearby.
 */
using UnityEngine;
using System.Collections.Generic;

public class MonsterPlaceBomb : MonsterMove
{
    public bool isDoingAttack;
    /// <summary>
    /// When true, IsPlaceBomb always returns false, because the escape check and the true result
    /// only happen while this is false.
    /// </summary>
    public bool isPlaceBombSafe;

    /// <summary>
    /// The bomb most recently taken from the pool or instantiated. SpawnBomb fills it and
    /// SetPlaceBomb configures it right after.
    /// </summary>
    BombEnemy bombEnemy;

    /// <summary>
    /// Scratch storage reused by SearchPathEscapeDangerAffectPlaceBomb: the cells the planned bomb
    /// would hit, a map copy sized to the live map, and a second list that AiHelper fills along
    /// with the first.
    /// </summary>
    List<int> tempListExplosionEnemyPlaceBomb;
    NodeMap[] tempMapEnemyPlaceBomb;
    List<int> tempListExplosionDir;

    /// <summary>
    /// Per-power bomb stats read in Init: how many bombs may be out at once, the blast length, the
    /// fuse delay and the damage.
    /// </summary>
    int bomb_Quantity;
    int bomb_Length;
    int bomb_Delay;
    int bomb_Dmg;
    /// <summary>
    /// Chances passed to AiHelper.isRateLarger. SetInfoAI overwrites both defaults of 100 according
    /// to levelAI.
    /// </summary>
    public int percentageAttackPlayer = 100;
    public int percentageAttackElement = 100;


    int indexXPlayer = -1;
    int indexYPlayer = -1;

    Vector3 tempVector3 = Vector3.zero;

    /// <summary>
    /// Sets everything up here instead of calling the base Init. The stats are read first because
    /// rangeBombExplosion feeds the tower cell lists built further down. characterInfo.power must
    /// be a valid index into every skill array. The scratch map gets one NodeMap per map cell, so
    /// AiHelper.UpdateMap can write into it without allocating on each search.
    /// </summary>
    public override void Init()
    {
        //Set các chỉ số
        EnemyPlaceBoom EnemyPacingBoom = new EnemyPlaceBoom();
        EnemyPacingBoom = (EnemyPlaceBoom)GameManager.instance.data.listEnemy[idEnemy].skill[0];
        bomb_Quantity = EnemyPacingBoom.quantity[characterInfo.power];
        bomb_Length = EnemyPacingBoom.radius[characterInfo.power];
        bomb_Delay = EnemyPacingBoom.delay[characterInfo.power];
        bomb_Dmg = EnemyPacingBoom.damage[characterInfo.power];
        characterInfo.rangeBombExplosion = bomb_Length;

        SetInfoAI();
        enemyState = new EnemyState();
        transform.eulerAngles = new Vector3(0, 180, 0);

        mapControl = MainManage.instance.mapController;

        if (mapControl != null && mapControl.isIntializeMap)
        {
            graphEnemy = new Graph(mapControl.listNoteMap, mapControl.rows, mapControl.columns);
            searchPathAStar = new SearchPathAStarGoals(graphEnemy);
            enemyState.isMove = false;
            if (MainManage.instance.campaignSceneManager.isMapDefence)
            {
                isMapDefence = true;
                // Tower attackers get two lists: cells from which the player's towers are in blast
                // range, which IsPlaceBomb treats as places to bomb, and cells around their own
                // towers, where it refuses to bomb. All other enemies get only the second list.
                if (isAttackTower)
                {
                    listIndexAttackTower = new List<int>();
                    AiDefenceHelper.GetListIndexAttackTower(listIndexAttackTower, mapControl, mapControl.listIndexTowerPlayer, characterInfo.rangeBombExplosion);
                    listIndexProtectTower = new List<int>();
                    AiDefenceHelper.GetListIndexAttackTower(listIndexProtectTower, mapControl, mapControl.listIndexTowerEnemy, characterInfo.rangeBombExplosion);
                }
                else
                {
                    listIndexProtectTower = new List<int>();
                    AiDefenceHelper.GetListIndexAttackTower(listIndexProtectTower, mapControl, mapControl.listIndexTowerEnemy, characterInfo.rangeBombExplosion);
                }
            }
            StartCoroutine(StartRunEnemy());
        }
        playerOffine = (PlayerOffline)MainManage.instance.player;
        tempListExplosionEnemyPlaceBomb = new List<int>();
        tempMapEnemyPlaceBomb = new NodeMap[mapControl.listNoteMap.Length];
        for (int i = 0; i < tempMapEnemyPlaceBomb.Length; i++)
        {
            tempMapEnemyPlaceBomb[i] = new NodeMap();
        }
        tempListExplosionDir = new List<int>();
    }

    /// <summary>
    /// Bomb placement comes first. When IsPlaceBomb agrees, it has already aimed the enemy at an
    /// escape cell and cleared isChangeDirectionByGoal so FixedUpdate keeps that target. PlaceBomb
    /// then runs and chase selection is skipped for this arrival. On a defence map with
    /// isAttackPlayer false, no chase is requested. The chase motion is shown off defence maps, and
    /// on defence maps only for enemies that do not attack towers.
    /// </summary>
    protected override void ActionEnemy()
    {
        SetIndexXY(indexCell, mapControl);
        SetUpRangerArea();
        isChangeDirectionByGoal = true;

        if (IsPlaceBomb(indexCell))
        {
            PlaceBomb();
            return;
        }

        if (isMapDefence && !isAttackPlayer)
        {

        }
        else
        {
            if (rangerAttack > 0)
            {
                if (IsFollowTarget(transform.position, playerOffine.transform.position, rangerAttack))
                {
                    isFindPathTarget = true;
                }
            }
            else if (rangerAttack == 0)
            {
                isFindPathTarget = true;
            }
            else if (rangerAttack == -1)
            {
                isFindPathTarget = false;
            }
        }
        if (!isMapDefence && isFindPathTarget)
        {
            SetMotionChasePlayer();
        }
        else if (isMapDefence && isFindPathTarget && !isAttackTower)
        {
            SetMotionChasePlayer();
        }
        else
        {
            SetMotionNormal();
        }
    }

    /// <summary>
    /// Both switches can place a bomb: a water or island feature drops an ice or land bomb, and the
    /// monster type may add another. Each placement is gated by tempQuantityBomb being below
    /// bomb_Quantity, and the first one increments that count, so the cap holds across both.
    /// UpdateInfoPlaceBomb runs after every call, even when nothing was placed.
    /// </summary>
    public override void PlaceBomb()
    {
        Helper.SetLayer(13, gameObject);
        switch (typeEnemyFeature)
        {
            case TypeEnemyFeature.FEATURE_WATER:
                if (characterInfo.tempQuantityBomb < bomb_Quantity)
                {
                    SetPlaceBomb(characterInfo, TypeBomb.BOMB_ENEMY_ICE, indexCell);
                }
                break;
            case TypeEnemyFeature.FEATURE_ISLAND:
                if (characterInfo.tempQuantityBomb < bomb_Quantity)
                {
                    SetPlaceBomb(characterInfo, TypeBomb.BOMB_ENEMY_LAND, indexCell);
                }

                break;
        }
        switch (typeMonster)
        {
            case TypeMonster.ENEMY_BOMB_NORMAL1_PIG:
                if (characterInfo.tempQuantityBomb < bomb_Quantity)
                {
                    SetPlaceBomb(characterInfo, TypeBomb.BOMB_ENEMY_NORMAL, indexCell);
                }
                break;

            case TypeMonster.ENEMY_BOMB_NORMAL2:
                if (characterInfo.tempQuantityBomb < bomb_Quantity)
                {
                    SetPlaceBomb(characterInfo, TypeBomb.BOMB_ENEMY_NORMAL, indexCell);
                }
                break;
            case TypeMonster.ENEMY_BOMB_NORMAL3:
                if (characterInfo.tempQuantityBomb < bomb_Quantity)
                {
                    SetPlaceBomb(characterInfo, TypeBomb.BOMB_ENEMY_NORMAL, indexCell);
                }
                break;
            case TypeMonster.ENEMY_BOMB_WATER:
                if (characterInfo.tempQuantityBomb < bomb_Quantity)
                {
                    SetPlaceBomb(characterInfo, TypeBomb.BOMB_ENEMY_WATER, indexCell);
                }
                break;
        }
        UpdateInfoPlaceBomb();
    }

    /// <summary>
    /// Sets isEventPlaceBomb on every monster in the scene list, so each one's FixedUpdate checks
    /// on its next step whether it is walking into a bomb.
    /// </summary>
    void UpdateInfoPlaceBomb()
    {
        for (int i = 0; i < MainManage.instance.campaignSceneManager.listMonster.Count; i++)
        {
            MainManage.instance.campaignSceneManager.listMonster[i].isEventPlaceBomb = true;
        }
        for (int i = 0; i < MainManage.instance.campaignSceneManager.listMonster.Count; i++)
        {
            MainManage.instance.campaignSceneManager.listMonster[i].isEventPlaceBomb = true;
        }
    }

    /// <summary>
    /// Takes a bomb of the requested type from its pool, and any unlisted type uses the normal
    /// pool. If the pool returns null, a new bomb is instantiated from listPrefabBombEnemy using
    /// the enum value as the index, so that list must follow the order of TypeBomb. The bomb is
    /// deactivated before Active places it at the cell centre.
    /// </summary>
    void SpawnBomb(TypeBomb typeBomb, int indexCell)
    {
        bombEnemy = null;
        switch (typeBomb)
        {
            case TypeBomb.BOMB_ENEMY_NORMAL:
                {
                    bombEnemy = MainManage.instance.poolManager.bombEnemyNormal.New();
                    break;
                }
            case TypeBomb.BOMB_ENEMY_ICE:
                {
                    bombEnemy = MainManage.instance.poolManager.bombEnemyIce.New();
                    break;
                }
            case TypeBomb.BOMB_ENEMY_LAND:
                {
                    bombEnemy = MainManage.instance.poolManager.bombEnemyLand.New();
                    break;
                }
            case TypeBomb.BOMB_ENEMY_WATER:
                {
                    bombEnemy = MainManage.instance.poolManager.bombEnemyWater.New();
                    break;
                }
            default:
                {
                    bombEnemy = MainManage.instance.poolManager.bombEnemyNormal.New();
                    break;
                }
        }
        if (bombEnemy == null)
        {
            bombEnemy = Instantiate(MainManage.instance.dataInGame.listPrefabBombEnemy[(int)typeBomb]);
        }
        bombEnemy.gameObject.SetActive(false);
        bombEnemy.Active(mapControl.listPositionCell[indexCell]);
    }

    void SetPlaceBomb(CharacterInfo charaterInfo, TypeBomb typeBomb, int indexCell)
    {
        // The count is raised before spawning, so the cap checks in PlaceBomb see this bomb at
        // once.
        characterInfo.tempQuantityBomb++;
        SpawnBomb(typeBomb, indexCell);
        // Writes -8 into the live map cell, which SearchPathToGoals and SearchPathEscapeDanger
        // rebuild their graph from.
        mapControl.listNoteMap[indexCell].value = -8;
        bombEnemy.player = this;
        bombEnemy.sizeExplosion = bomb_Length;
        bombEnemy.timeExplosion = bomb_Delay;
        bombEnemy.damage = bomb_Dmg;
        bombEnemy.typeBomb = typeBomb;
        // The bomb is registered in listBomb at its cell after every field is set, so
        // UpdateAreaExplosion sees the final length and damage.
        MainManage.instance.listBomb[indexCell] = bombEnemy;
        MainManage.instance.listBomb[indexCell].UpdateAreaExplosion();
    }

    public bool IsPlaceBomb(int ratePlace)
    {

        //Kiểm tra số lượng bom
        bool isPlacebomb = false;
        // Refuses at the bomb cap, and on defence maps while standing on any protect-tower cell.
        if (characterInfo.tempQuantityBomb == bomb_Quantity)
        {
            return false;
        }

        if (isMapDefence)
        {
            for (int i = 0; i < listIndexProtectTower.Count; i++)
            {
                if (indexCell == listIndexProtectTower[i])
                {
                    return false;
                }
            }
        }

        // kiểm tra phá vật cản
        if (AiHelper.isRateLarger(percentageAttackElement) && AiHelper.IsAbleAroundElementDestroy(indexCell, mapControl.listNoteMap, mapControl.columns, mapControl.rows, bomb_Length))
        {
            isPlacebomb = true;
        }
        //kiểm tra tấn công người chơi
        else if (AiHelper.isRateLarger(percentageAttackPlayer))
        {
            // This branch runs only when the element check fails. Off defence maps, the player
            // must be closer than 0.4 per unit of rangerAttack: rangerAttack 3 gives 1.2, and -1
            // gives -0.4, so that check can never pass. On defence maps the enemy must be within
            // 0.01 of the goal cell's position, which means it is standing on it.
            float dis;
            float disAttack;
            if (!isMapDefence)
            {
                dis = Vector3.Distance(transform.position, MainManage.instance.player.transform.position);
                disAttack = 0.4f * rangerAttack;
            }
            else
            {
                dis = Vector3.Distance(transform.position, mapControl.listPositionCell[indexCellGoal]);
                disAttack = 0.01f;
            }
            if (dis < disAttack)
            {
                isPlacebomb = true;
            }
        }
        // A tower attacker also bombs whenever it stands on one of the precomputed attack-tower
        // cells, with no chance roll involved.
        if (!isPlacebomb && isMapDefence && isAttackTower)
        {
            for (int i = 0; i < listIndexAttackTower.Count; i++)
            {
                if (indexCell == listIndexAttackTower[i])
                {
                    isPlacebomb = true;
                }
            }
        }

        // A wanted bomb is placed only if an escape cell exists, searched as if the bomb were
        // already on indexCell. When one is found, it becomes the target and direction here, and
        // that is what lets PlaceBomb run. -1 cancels the bomb.
        if (isPlacebomb && !isPlaceBombSafe)
        {
            indexCellNext = SearchPathEscapeDangerAffectPlaceBomb(indexCell, indexCell);
            if (indexCellNext != -1)
            {
                isChangeDirectionByGoal = false;
                directionCurrentMove = GetDirectionFormToPoint(indexCellNext, indexCell);
                return true;
            }
        }
        else
        {
            return false;
        }
        return false;
    }

    protected override int GetCellNetByStartToEmpty(int index)
    {
        // Same steps as the base version: escape when a path exists, -1 when already on a safe
        // cell, and otherwise a random neighbour without avoidance.
        tempList = SearchPathEscapeDanger(index, index);
        if (tempList == null)
        {
            tempInt = GetCellNextByRandom(index, false);
        }
        else
        {
            if (tempList.Count == 1)
            {
                tempInt = -1;
                ResetAboutAutoFindNode();
            }
            else if (tempList.Count > 1)
            {
                tempInt = tempList[1].id;
                ResetAboutAutoFindNode();
            }
        }
        return tempInt;
    }

    /// <summary>
    /// Simulates the bomb before it exists. AiHelper lists the cells its blast would cover from
    /// indexCell, UpdateMap builds the scratch map from the live map and that list, and the graph
    /// is rebuilt from the scratch map before the escape search runs to completion. It returns path
    /// node 1, the first step away, or -1 when the path has fewer than two nodes. The next live-map
    /// search rebuilds the graph again.
    /// </summary>
    int SearchPathEscapeDangerAffectPlaceBomb(int indexFisrt, int indexFinish)
    {
        AiHelper.GetListIndexExplosion(tempListExplosionEnemyPlaceBomb, tempListExplosionDir, mapControl, indexCell, this.bomb_Length);
        AiHelper.UpdateMap(tempMapEnemyPlaceBomb, mapControl.listNoteMap, tempListExplosionEnemyPlaceBomb, indexCell, false);
        graphEnemy.UpdateGrap(tempMapEnemyPlaceBomb);
        searchPathAStar.InitSearch(graphEnemy);
        searchPathAStar.StartToEmpty(graphEnemy.nodes[indexCell], graphEnemy.nodes[indexCell], false);
        while (!searchPathAStar.isFinished)
        {
            searchPathAStar.StepToEmpty();
        }
        if (searchPathAStar.path.Count > 1)
        {
            return searchPathAStar.path[1].id;
        }

        return -1;
    }


    /// <summary>
    /// While any of this monster's bombs is out (tempQuantityBomb above 0), danger avoidance is
    /// forced on. At 0, SetInfoAI restores the level's settings, including rangerAttack and both
    /// chances. After that, cells are chosen in the same order as in the base class.
    /// </summary>
    public override int GetCellNext(int index)
    {

        if (characterInfo.tempQuantityBomb > 0)
        {
            if (!isAutoAvoidDanger)
            {
                isAutoAvoidDanger = true;
            }
        }
        else
        {
            SetInfoAI();
        }
        if (isAutoAvoidDanger)
        {
            isDoingDanger = IsIndexCurrentDanger(index, mapControl);
            if (isDoingDanger)
            {
                tempInt = GetCellNetByStartToEmpty(index);
            }
            else
            {
                if (isFindPathTarget)
                {
                    isFindPathTarget = false;
                    tempInt = GetCellNextByAStart(index);
                }
                else
                {
                    tempInt = GetCellNextByRandom(index, true);
                }
            }
        }
        else
        {
            if (isFindPathTarget)
            {
                isFindPathTarget = false;
                tempInt = GetCellNextByAStart(index);
            }
            else
            {
                tempInt = GetCellNextByRandom(index, false);
            }
        }
        return tempInt;
    }

    /// <summary>
    /// Gives each levelAI its own chase range and chance values. For example, level 4 uses range 4,
    /// chances of 50 for the player and 25 for elements, and danger avoidance. Levels above 5 and
    /// negative levels fall to the default: no chasing (-1), chances of 10 and 0, and no danger
    /// avoidance. Levels 4 and 5 are the only ones that start with avoidance on.
    /// </summary>
    protected override void SetInfoAI()
    {
        switch (levelAI)
        {
            case 0:
                {
                    rangerAttack = 1;
                    isAutoAvoidDanger = false;
                    isAutoUpRanger = true;
                    percentageAttackPlayer = 15;
                    percentageAttackElement = 5;
                    break;
                }
            case 1:
                {
                    rangerAttack = 2;
                    isAutoAvoidDanger = false;
                    isAutoUpRanger = true;
                    percentageAttackPlayer = 30;
                    percentageAttackElement = 15;
                    break;
                }
            case 2:
                {
                    rangerAttack = 2;
                    isAutoAvoidDanger = false;
                    isAutoUpRanger = true;
                    percentageAttackPlayer = 25;
                    percentageAttackElement = 10;
                    break;
                }
            case 3:
                {
                    rangerAttack = 3;
                    isAutoAvoidDanger = false;
                    isAutoUpRanger = true;
                    percentageAttackPlayer = 30;
                    percentageAttackElement = 20;
                    break;
                }
            case 4:
                {
                    rangerAttack = 4;
                    isAutoAvoidDanger = true;
                    isAutoUpRanger = true;
                    percentageAttackPlayer = 50;
                    percentageAttackElement = 25;
                    break;
                }
            case 5:
                {
                    rangerAttack = 5;
                    isAutoAvoidDanger = true;
                    isAutoUpRanger = true;
                    percentageAttackPlayer = 80;
                    percentageAttackElement = 50;
                    break;
                }
            default:
                {
                    rangerAttack = -1;
                    isAutoAvoidDanger = false;
                    isAutoUpRanger = true;
                    percentageAttackPlayer = 10;
                    percentageAttackElement = 0;
                    break;
                }
        }

    }
}
