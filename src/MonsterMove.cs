/*
 * Drives an enemy that walks the map grid cell by cell. Init builds a pathfinding graph from the
 * map controller's cell list, and StartRunEnemy turns movement on after a random delay. On each
 * physics step FixedUpdate finds the current cell, fires any trap flagged on it, and may turn back
 * from a newly placed bomb. When isChangeDirectionByGoal is set, it asks GetCellNext for a target
 * cell and walks toward it through Move. On arrival, ActionEnemy chooses between chasing and
 * wandering and sets the flag again, so the next step picks a new target. Damage through HP
 * updates the health bar and, at zero, Die lowers the scene's monster count.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;


public class MonsterMove : Enemy
{
    public int idMonter;
    /// <summary>
    /// Fill image of the health bar. HP sets its fillAmount to current hp over maximum hp, so 1
    /// means full.
    /// </summary>
    public Image imgHP;
    /// <summary>
    /// Health bar object. Init hides it, StartRunEnemy shows it when the start delay ends, and
    /// MoveDiePig hides it again.
    /// </summary>
    public GameObject objHp;

    /// <summary>
    /// StartRunEnemy overwrites this value with a random 3.2 to 4.5 seconds before the enemy
    /// starts, so the inspector value is not what gets used.
    /// </summary>
    public float timeStartAttack = 1.2f;
    readonly WaitForSeconds timeFinishPlaceBomb = new WaitForSeconds(0.7f);

    /// <summary>
    /// Resets the enemy for a fresh start: a full but hidden health bar, a new EnemyState, a
    /// rotation of 180 degrees about Y and an empty goal list. SetInfoAI runs first so the levelAI
    /// settings are ready before anything reads them. The graph, the A* searcher and the delayed
    /// start are created only when the map controller exists and reports an initialized map.
    /// Otherwise this Init starts no movement at all.
    /// </summary>
    public override void Init()
    {
        SetInfoAI();
        objHp.SetActive(false);
        imgHP.fillAmount = 1;
        enemyState = new EnemyState();
        transform.eulerAngles = new Vector3(0, 180, 0);

        mapControl = MainManage.instance.mapController;
        listGoals = new List<int>();

        SetAniStartGame();

        if (mapControl != null && mapControl.isIntializeMap)
        {
            graphEnemy = new Graph(mapControl.listNoteMap, mapControl.rows, mapControl.columns);
            searchPathAStar = new SearchPathAStarGoals(graphEnemy);
            // isMove stays false during the start delay, so until StartRunEnemy switches it on
            // FixedUpdate only keeps the idle animation.
            enemyState.isMove = false;
            if (MainManage.instance.campaignSceneManager.isMapDefence)
            {
                isMapDefence = true;
            }
            StartCoroutine(StartRunEnemy());
        }

        base.Init();
    }
    /// <summary>
    /// Spider man nhện đi qua sẽ nổ
    /// </summary>
    private void CheckSkillSpiderMan(int index)
    {

        // The trap fires only while the current cell is not the cell already targeted as next. The
        // flag is cleared before damage is applied, so each trap cell hurts once. The damage dealt
        // equals the player's own damage value.
        if (index != indexCellNext)
        {
            if (mapControl.listNoteMap[index].isSkillSpiderMan)
            {
                mapControl.listNoteMap[index].isSkillSpiderMan = false;
                HP(MainManage.instance.player.characterInfo.damage);
                mapControl.listNoteMap[index].skillSpiderMan.fxExplosion.SetActive(true);
                mapControl.listNoteMap[index].skillSpiderMan.fxAlert.SetActive(false);
                mapControl.listNoteMap[index].skillSpiderMan.fxIdle.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Waits a random 3.2 to 4.5 seconds and then arms the enemy. It shows the health bar, plays
    /// the moving animation, sets isAttack and isMove, and records the current cell. It sets
    /// isChangeDirectionByGoal so the next FixedUpdate picks the first target cell. The Intro
    /// trigger fires only for the ghost and spider types, or for the none and island features.
    /// </summary>
    public IEnumerator StartRunEnemy()
    {
        timeStartAttack = Random.Range(3.2f, 4.5f);
        yield return new WaitForSeconds(timeStartAttack);
        if (typeMonster == TypeMonster.ENEMY_MOVE1_GHOST || typeMonster == TypeMonster.ENEMY_MOVE2_SPIDER || typeEnemyFeature == TypeEnemyFeature.FEATURE_NONE || typeEnemyFeature == TypeEnemyFeature.FEATURE_ISLAND)
        {
            aniControl.SetTrigger("Intro");
        }
        objHp.SetActive(true);
        SetAniMoving();
        enemyState.isAttack = true;
        enemyState.isMove = true;
        indexCell = mapControl.GetIndexCell(transform.position);
        GetIndexCellNow();
        ResetAboutAutoFindNode();
        isChangeDirectionByGoal = true;
    }


    void FixedUpdate()
    {
        // While all enemies are frozen, the game is stopped, or this enemy is dead or stunned,
        // nothing runs and the animation stays as it was.
        if (MainManage.instance.campaignSceneManager.isFreezeAllEnemy || enemyState.isDie || MainManage.instance.CheckStopGame() || enemyState.isStun)
        {
            return;
        }

        if (enemyState.isMove)
        {
            // The cell is recomputed from the world position on every physics step, so trap checks
            // and arrival tests use the cell the body is inside right now.
            indexCell = mapControl.GetIndexCell(transform.position);
            CheckSkillSpiderMan(indexCell);
            GetIndexCellNow();

            // MonsterPlaceBomb sets isEventPlaceBomb on every listed monster after it places a
            // bomb, and this step consumes it once. If the cell ahead holds a bomb and the body
            // has already passed its cell centre by more than one step of travel, the enemy
            // reverses and targets its current cell. For example, with speed 2 and a fixed step of
            // 0.02 the limit is 0.04, so an offset of 0.1 causes a turn back toward the centre.
            if (isEventPlaceBomb)
            {
                isEventPlaceBomb = false;
                if (directionCurrentMove == Vector3.forward)
                {
                    if (AiHelper.IsNeighborUpBomb(indexCell, mapControl.listNoteMap, 17, 11))
                    {
                        if (transform.position.z - mapControl.listPositionCell[indexCell].z > characterInfo.speed * Time.fixedDeltaTime)
                        {
                            directionCurrentMove = Vector3.back;
                            indexCellNext = indexCell;
                        }
                    }
                }
                else if (directionCurrentMove == Vector3.back)
                {
                    if (AiHelper.IsNeighborDownBomb(indexCell, mapControl.listNoteMap, 17, 11))
                    {
                        // This mirrors the forward case for motion toward negative z: a negative
                        // offset beyond one step's travel means the centre is already behind the
                        // body.
                        if (transform.position.z - mapControl.listPositionCell[indexCell].z < -characterInfo.speed * Time.fixedDeltaTime)
                        {
                            directionCurrentMove = Vector3.forward;
                            indexCellNext = indexCell;
                        }
                    }
                }
                else if (directionCurrentMove == Vector3.right)
                {
                    if (AiHelper.IsNeighborRightBomb(indexCell, mapControl.listNoteMap, 17, 11))
                    {
                        if (transform.position.x - mapControl.listPositionCell[indexCell].x > characterInfo.speed * Time.fixedDeltaTime)
                        {
                            directionCurrentMove = Vector3.left;
                            indexCellNext = indexCell;
                        }
                    }
                }
                else if (directionCurrentMove == Vector3.left)
                {
                    if (AiHelper.IsNeighborLeftBomb(indexCell, mapControl.listNoteMap, 17, 11))
                    {
                        if (transform.position.x - mapControl.listPositionCell[indexCell].x < -characterInfo.speed * Time.fixedDeltaTime)
                        {
                            directionCurrentMove = Vector3.right;
                            indexCellNext = indexCell;
                        }
                    }
                }
            }
            // A new target is chosen only after the previous one was reached, or at the start, and
            // only while no FindPathAgain wait is running. A result of -1 means no cell is
            // available. Move with the zero vector then starts that wait, and
            // isChangeDirectionByGoal stays set so the choice is retried once the wait ends.
            if (isChangeDirectionByGoal && !isDoingCountDownFindPathAgain)
            {
                indexCellNext = GetCellNext(indexCell);
                if (indexCellNext == -1)
                {
                    Move(tempVector3Zero);
                    return;
                }
                indexPrevious = indexCell;
                isChangeDirectionByGoal = false;
                directionCurrentMove = GetDirectionFormToPoint(indexCellNext, indexCell);
            }
            // While isChangeDirectionByZero is set the enemy does not move. FindPathAgain clears
            // it at the end of its wait.
            if (isChangeDirectionByZero)
            {
                return;
            }
            else
            {
                // indexCellNext can still be -1 here when it was set outside the goal branch, for
                // example by the bomb-escape search in MonsterPlaceBomb. Move uses it to index the
                // cell positions, so it must not receive -1.
                if (indexCellNext == -1)
                {
                    Move(tempVector3Zero);
                    return;
                }
                Move(directionCurrentMove);
            }
        }
        else
        {
            // When isMove is off, the idle animation is set again on every physics step.
            SetAniIdle();
        }
    }
    /// <summary>
    /// The zero vector means no target. The enemy goes idle and one FindPathAgain wait starts, and
    /// isDoingCountDownFindPathAgain stops repeated zero calls from starting more coroutines.
    /// Otherwise the target counts as reached once the coordinate on the moving axis is within one
    /// step of travel (speed times fixed delta time) of the target cell's centre. For example,
    /// speed 3 with a step of 0.02 gives 0.06. ActionEnemy then runs once, because it sets
    /// isChangeDirectionByGoal, and that blocks further calls until a new target is picked.
    /// </summary>
    public override void Move(Vector3 direct)
    {
        if (direct == tempVector3Zero)
        {
            if (!isDoingCountDownFindPathAgain)
            {
                SetAniIdle();
                isDoingCountDownFindPathAgain = true;
                StartCoroutine(FindPathAgain());
            }
            return;
        }

        if (enemyState.isMove)
        {
            if ((direct == Vector3.forward || direct == Vector3.back)
                && Mathf.Abs(transform.position.z - MainManage.instance.mapController.listPositionCell[indexCellNext].z) < Time.fixedDeltaTime * characterInfo.speed)
            {
                if (!isChangeDirectionByGoal)
                {
                    ActionEnemy();
                }
            }
            else if ((direct == Vector3.right || direct == Vector3.left)
                    && Mathf.Abs(transform.position.x - MainManage.instance.mapController.listPositionCell[indexCellNext].x) < Time.fixedDeltaTime * characterInfo.speed)
            {
                if (!isChangeDirectionByGoal)
                {
                    ActionEnemy();
                }
            }

            SetAniMoving();
            base.Move(direct);
        }
    }

    /// <summary>
    /// Runs each time a target cell is reached. It refreshes the grid coordinates and range area,
    /// re-arms target selection, and decides whether the next cell should come from the A* goal
    /// search. On a defence map that happens when the player's cell lies inside the range area.
    /// Elsewhere it depends on rangerAttack: a positive value chases only when IsFollowTarget
    /// accepts the player, 0 always chases and -1 never does. A failed check does not clear
    /// isFindPathTarget. GetCellNext clears it when it uses it.
    /// </summary>
    protected virtual void ActionEnemy()
    {
        SetIndexXY(indexCell, mapControl);
        SetUpRangerArea();

        isChangeDirectionByGoal = true;
        if (isMapDefence)
        {
            if (IsInAreaProtectTower(playerOffine.indexCellPlayer))
            {
                isFindPathTarget = true;
            }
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

        if (isFindPathTarget)
        {
            SetMotionChasePlayer();
        }
        else
        {
            SetMotionNormal();
        }
    }

    // tìm đường lại
    IEnumerator FindPathAgain()
    {
        // Random.Range(0, 100) returns 0 to 99, so values above 50 happen 49 times in 100. In that
        // case the LOL animation plays and the wait is 5.3 s for the pig type, 1.7 s for the none
        // or island feature, and timeIEFindAgain otherwise. Every other case waits timeIEFindAgain
        // without the animation.
        if (Random.Range(0, 100) > 50)
        {
            SetAniLOL();
            if (typeMonster == TypeMonster.ENEMY_BOMB_NORMAL1_PIG)
            {
                yield return new WaitForSeconds(5.3f);
            }
            else if (typeEnemyFeature == TypeEnemyFeature.FEATURE_NONE)
            {
                yield return new WaitForSeconds(1.7f);
            }
            else if (typeEnemyFeature == TypeEnemyFeature.FEATURE_ISLAND)
            {
                yield return new WaitForSeconds(1.7f);
            }
            else
            {
                yield return timeIEFindAgain;
            }
        }
        else
        {
            yield return timeIEFindAgain;
        }
        // Clearing this flag reopens target selection. isChangeDirectionByGoal is still set from
        // the failed attempt, so the very next FixedUpdate calls GetCellNext again.
        isDoingCountDownFindPathAgain = false;
        isChangeDirectionByZero = false;
    }

    /// <summary>
    /// Chooses the next cell in priority order. When danger avoidance is on and the current cell is
    /// dangerous, it takes a step toward a safe cell. Otherwise, if a chase was requested, it takes
    /// the first step of the A* path to the goals. Failing both, it picks a random neighbour.
    /// isFindPathTarget is reset whenever it is used, so one chase request produces one step. The
    /// result goes through the shared tempInt field and can be -1.
    /// </summary>
    public override int GetCellNext(int index)
    {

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

    protected virtual int GetCellNextByRandom(int index, bool isAvoidDanger)
    {
        // listIndexChecked is seeded with the current cell when it is empty, before
        // SearchNodeNextRandom uses it. A -1 result calls ResetAboutAutoFindNode before returning.
        if (listIndexChecked.Count == 0)
        {
            listIndexChecked.Add(indexCell);
        }
        tempInt = SearchNodeNextRandom.GetNodeNext(index, mapControl, this, isAvoidDanger);
        if (tempInt == -1)
        {
            ResetAboutAutoFindNode();
        }
        return tempInt;
    }
    /// <summary>
    /// SearchPathToGoals returns either null or a path of at least one node. Element 1 is taken as
    /// the next step. A one-node path returns -1, which sends Move into the idle retry wait. A null
    /// path falls back to a random neighbour that uses the current danger-avoidance setting.
    /// </summary>
    protected virtual int GetCellNextByAStart(int index)
    {
        GetIndexGoal();
        tempList = SearchPathToGoals(index, listGoals);
        if (tempList == null)
        {
            tempInt = GetCellNextByRandom(index, isAutoAvoidDanger);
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
    /// Works like the goal step, but the search runs from the current cell toward a cell the
    /// searcher treats as empty. When no escape path exists it falls back to a random neighbour
    /// without danger avoidance.
    /// </summary>
    protected virtual int GetCellNetByStartToEmpty(int index)
    {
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
    /// Rebuilds the graph from the live map on every call, so bombs and obstacles added since the
    /// last search are taken into account. The A* search then runs to completion within this call.
    /// On success it sets isFindTarget and returns the searcher's path list. An empty path returns
    /// null.
    /// </summary>
    protected virtual List<Node> SearchPathToGoals(int indexFisrt, List<int> listGoals)
    {
        if (mapControl == null)
        {
            mapControl = MainManage.instance.mapController;
        }
        graphEnemy.UpdateGrap(mapControl.listNoteMap);
        searchPathAStar.InitSearch(graphEnemy);
        searchPathAStar.Start(graphEnemy.nodes[indexFisrt], listGoals, isAutoAvoidDanger);
        while (!searchPathAStar.isFinished)
        {
            searchPathAStar.Step();
        }
        if (searchPathAStar.path.Count > 0)
        {
            isFindTarget = true;
            return searchPathAStar.path;
        }
        return null;
    }

    /// <summary>
    /// Same pattern as SearchPathToGoals, but it uses the escape variant of the search, with the
    /// current cell passed as both start and finish.
    /// </summary>
    protected virtual List<Node> SearchPathEscapeDanger(int indexFisrt, int indexFinish)
    {
        if (mapControl == null)
        {
            mapControl = MainManage.instance.mapController;
        }
        graphEnemy.UpdateGrap(mapControl.listNoteMap);
        searchPathAStar.InitSearch(graphEnemy);
        searchPathAStar.StartToEmpty(graphEnemy.nodes[indexFisrt], graphEnemy.nodes[indexFinish], isAutoAvoidDanger);
        while (!searchPathAStar.isFinished)
        {
            searchPathAStar.StepToEmpty();
        }
        if (searchPathAStar.path.Count > 0)
        {
            isFindTarget = true;
            return searchPathAStar.path;
        }
        return null;
    }

    /// <summary>
    /// True when SearchNodeNextRandom.IsZone places the player's cell inside rangerArea, which
    /// SetUpRangerArea refreshes on each arrival.
    /// </summary>
    bool IsInAreaProtectTower(int indexCellPlayer)
    {
        return SearchNodeNextRandom.IsZone(indexCellPlayer, rangerArea, mapControl);
    }


    #region Animation

    void SetAniMoving()
    {
        aniControl.SetBool("isIdle", false);
        aniControl.SetBool("isMove", true);
    }
    void SetAniIdle()
    {
        aniControl.SetBool("isIdle", true);
        aniControl.SetBool("isMove", false);
    }

    // bắt đầu
    void SetAniStartGame()
    {
        // Setting both flags false leaves the animator neither idle nor moving. Init uses this
        // before the start delay and SetVictory uses it at the end.
        aniControl.SetBool("isIdle", false);
        aniControl.SetBool("isMove", false);
    }
    protected virtual void SetAniIntro()
    {
        aniControl.SetTrigger("Intro");
    }

    #endregion

    /// <summary>
    /// Applies the hp change through the base class and then sets the bar fill to current over
    /// maximum hp, so 30 of 120 gives 0.25. Below 1 hp on a living enemy, Die starts once, because
    /// SetDie marks isDie right away. Any other hit hides the emotion object and plays the
    /// being-hit motion, and that includes hits that land after death.
    /// </summary>
    public override void HP(float hp)
    {
        base.HP(hp);
        imgHP.fillAmount = characterInfo.hp / characterInfo.GetHPMax();

        if (characterInfo.hp < 1 && !enemyState.isDie)
        {
            StartCoroutine(Die());
        }
        else
        {
            if (objEmotion != null)
            {
                objEmotion.SetActive(false);
            }
            SetMotionBeingHitting();
        }
    }

    /// <summary>
    /// SetDie runs at once, so the enemy stops moving and is counted out right away. One second
    /// later the death motion plays, and after timeInvisiableDie more seconds the object is
    /// deactivated.
    /// </summary>
    public IEnumerator Die()
    {
        SetDie();
        yield return new WaitForSeconds(1);
        SetMotionDie();
        yield return new WaitForSeconds(timeInvisiableDie);
        gameObject.SetActive(false);
    }
    /// <summary>
    /// Decrements the scene's monster count. When the count reaches zero, the player wins in the
    /// offline tutorial or when the campaign data type is 0 or 1. The monster is removed from
    /// listMonster, so it no longer receives the bomb flags set by UpdateInfoPlaceBomb. The pig
    /// type also starts its sliding exit.
    /// </summary>
    public override void SetDie()
    {
        enemyState.isDie = true;
        enemyState.isMove = false;
        MainManage.instance.campaignSceneManager.numMonster--;
        if (MainManage.instance.campaignSceneManager.numMonster <= 0)
        {
            if (GameManager.instance.isSceneTutorialOffline)
            {
                ((PlayerOffline)MainManage.instance.player).SetVitory();
            }
            else if (MainManage.instance.campaignSceneManager.dataCampaignServer.type == 0 || MainManage.instance.campaignSceneManager.dataCampaignServer.type == 1)
            {
                ((PlayerOffline)MainManage.instance.player).SetVitory();
            }
        }
        aniControl.SetTrigger("TriggerDie");
        MainManage.instance.campaignSceneManager.listMonster.Remove(this);
        if (typeMonster == TypeMonster.ENEMY_BOMB_NORMAL1_PIG)
        {
            StartCoroutine(MoveDiePig());
        }
    }
    public override void SetVictory()
    {
        // Faces the same 180 degrees as at Init and clears both move animation flags before the
        // base victory logic runs.
        transform.eulerAngles = new Vector3(0, 180, 0);
        SetAniStartGame();
        base.SetVictory();
    }
    public override void SetAniAttack()
    {
        aniControl.SetTrigger("Attack");
    }
    public override void Skill()
    {
        // This only stops movement. Nothing in this method turns it back on.
        enemyState.isMove = false;
    }

    /// <summary>
    /// Maps levelAI to behaviour. Level 0 never chases (rangerAttack -1). Levels 1 to 4 chase
    /// within ranges 2 to 5. Level 5, and any level that reaches the default, including negative
    /// ones, chases within range 6 and also avoids danger.
    /// </summary>
    protected override void SetInfoAI()
    {
        switch (levelAI)
        {
            case 0:
                {
                    rangerAttack = -1;
                    isAutoAvoidDanger = false;
                    isAutoUpRanger = true;
                    break;
                }
            case 1:
                {
                    rangerAttack = 2;
                    isAutoAvoidDanger = false;
                    isAutoUpRanger = true;
                    break;
                }
            case 2:
                {
                    rangerAttack = 3;
                    isAutoAvoidDanger = false;
                    isAutoUpRanger = true;
                    break;
                }
            case 3:
                {
                    rangerAttack = 4;
                    isAutoAvoidDanger = false;
                    isAutoUpRanger = true;
                    break;
                }
            case 4:
                {
                    rangerAttack = 5;
                    isAutoAvoidDanger = false;
                    isAutoUpRanger = true;
                    break;
                }
            case 5:
                {
                    rangerAttack = 6;
                    isAutoAvoidDanger = true;
                    isAutoUpRanger = true;
                    break;
                }
            default:
                {
                    rangerAttack = 6;
                    isAutoAvoidDanger = true;
                    isAutoUpRanger = true;
                    break;
                }
        }
    }

    /// <summary>
    /// Waits 4.6 seconds, turns the model to face the last movement direction, and uses LeanTween
    /// to slide the whole object 7 units that way over 7 seconds. With no direction it moves toward
    /// positive z while the model faces -180 degrees.
    /// </summary>
    IEnumerator MoveDiePig()
    {
        objHp.SetActive(false);
        yield return new WaitForSeconds(4.6f);
        if (directionCurrentMove == Vector3.forward)
        {
            transCharacter.eulerAngles = new Vector3(0, 0, 0);
            tempVector3Cell = transform.position;
            tempVector3Cell.z += 7;
            LeanTween.move(gameObject, tempVector3Cell, 7);
        }
        else if (directionCurrentMove == Vector3.back)
        {
            transCharacter.eulerAngles = new Vector3(0, -180, 0);
            tempVector3Cell = transform.position;
            tempVector3Cell.z -= 7;
            LeanTween.move(gameObject, tempVector3Cell, 7);
        }
        else if (directionCurrentMove == Vector3.right)
        {
            transCharacter.eulerAngles = new Vector3(0, 90, 0);
            tempVector3Cell = transform.position;
            tempVector3Cell.x += 7;
            LeanTween.move(gameObject, tempVector3Cell, 7);
        }
        else if (directionCurrentMove == Vector3.left)
        {
            transCharacter.eulerAngles = new Vector3(0, -90, 0);
            tempVector3Cell = transform.position;
            tempVector3Cell.x -= 7;
            LeanTween.move(gameObject, tempVector3Cell, 7);
        }
        else if (directionCurrentMove == Vector3.zero)
        {
            transCharacter.eulerAngles = new Vector3(0, -180, 0);
            tempVector3Cell = transform.position;
            tempVector3Cell.z += 7;
            LeanTween.move(gameObject, tempVector3Cell, 7);
        }
    }
}
