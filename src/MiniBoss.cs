/*
 * Drives a mini boss over its own map grid (mapMiniBoss, listPositionCellMiniboss, columsBoss) in
 * place of the normal enemy grid. Each FixedUpdate refreshes the current cell and may turn back
 * from a bomb ahead. It asks GetCellNext for the next cell when a new direction is due, then calls
 * Move. Move starts a 0.5 s idle countdown when there is nowhere to go, and calls ActionEnemy on
 * reaching the next cell's centre. GetCellNext picks an escape search on dangerous cells, an A*
 * search to listGoals when isFindPathTarget is set, or else a random neighbour. HP marks the boss
 * dead once and calls MainManage.instance.Win.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


/// <summary>
/// Mini-boss behaviour built on MonsterMove, with every grid lookup moved onto the boss map.
/// </summary>
public class MiniBoss : MonsterMove
{
    protected bool isAttackSkillNormal;
    protected bool isAttackSkillSpecial;
    private Transform transTarget;
    protected int indexCellCurrent;
    protected EnemyAoe infoSkillSpecial;
    protected EnemyAoe infoSkillNormal;
    protected EnemyPlaceBoom infoSkillPlaceBombSpecial;
    protected WaitForSeconds timeIECountSkillSpecial;
    protected WaitForSeconds timeIECountSkillNormal;
    public int[] tempNeighBoor = new int[4];
    /// <summary>
    /// Starts with all four slots set to -1.
    /// </summary>
    public int[] indexAround = { -1, -1, -1, -1 };
    protected Vector3 directionAttack = Vector3.zero;
    protected bool isAbleAttackSkillNormal = true;
    protected int indexCellGoadAttack = -1;
    /// <summary>
    /// The four axis directions, in the order forward, back, right, left.
    /// </summary>
    protected Vector3[] directionalVectors = new Vector3[4] { Vector3.forward, Vector3.back, Vector3.right, Vector3.left };
    protected int indexSkill = 56;

    protected WaitForSeconds timeStartRun = new WaitForSeconds(3.26f);
    protected List<int> listDestroy = new List<int>();


    /// <summary>
    /// The whole step is skipped while all enemies are frozen, after death, or while the game is
    /// stopped.
    /// </summary>
    private void FixedUpdate()
    {
        if (MainManage.instance.campaignSceneManager.isFreezeAllEnemy)
        {
            return;
        }
        if (enemyState.isDie || MainManage.instance.CheckStopGame())
        {
            return;
        }
        if (enemyState.isMove)
        {
            SetAniMove();
            indexCell = mapControl.GetIndexCellMiniBoss(transform.position);
            // A one-shot flag, cleared on first read.
            if (isEventPlaceBomb)
            {
                isEventPlaceBomb = false;
                // If a bomb sits in the next cell up and the boss is already more than one step
                // past its cell centre toward it, it reverses. Setting indexCellNext to the
                // current cell makes it walk back to this centre. For example, speed 2 and a step
                // of 0.02 s give a 0.04 threshold.
                if (directionCurrentMove == Vector3.forward)
                {
                    if (MiniBossHelper.IsNeighborUpBomb(mapControl, indexCell))
                    {
                        if (transform.position.z - mapControl.listPositionCellMiniboss[indexCell].z > characterInfo.speed * Time.fixedDeltaTime)
                        {
                            directionCurrentMove = Vector3.back;
                            indexCellNext = indexCell;
                        }

                    }
                }
                else if (directionCurrentMove == Vector3.back)
                {
                    if (MiniBossHelper.IsNeighborDownBomb(mapControl, indexCell))
                    {
                        if (transform.position.z - mapControl.listPositionCellMiniboss[indexCell].z < -characterInfo.speed * Time.fixedDeltaTime)
                        {
                            directionCurrentMove = Vector3.forward;
                            indexCellNext = indexCell;
                        }

                    }
                }
                else if (directionCurrentMove == Vector3.right)
                {
                    if (MiniBossHelper.IsNeighborRightBomb(mapControl, indexCell))
                    {
                        if (transform.position.x - mapControl.listPositionCellMiniboss[indexCell].x > characterInfo.speed * Time.fixedDeltaTime)
                        {
                            directionCurrentMove = Vector3.left;
                            indexCellNext = indexCell;
                        }
                    }
                }
                else if (directionCurrentMove == Vector3.left)
                {
                    if (MiniBossHelper.IsNeighborLeftBomb(mapControl, indexCell))
                    {
                        if (transform.position.x - mapControl.listPositionCellMiniboss[indexCell].x < -characterInfo.speed * Time.fixedDeltaTime)
                        {
                            directionCurrentMove = Vector3.right;
                            indexCellNext = indexCell;
                        }
                    }
                }
            }

            // A new next cell is chosen only when a direction change is due and no retry countdown
            // is running. The flag is then cleared, so later steps keep the same target while it
            // stays false.
            if (isChangeDirectionByGoal && !isDoingCountDownFindPathAgain)
            {
                indexCellNext = GetCellNext(indexCell);
                // -1 means no usable cell; Move(zero) then goes idle and starts the retry
                // countdown.
                if (indexCellNext == -1)
                {
                    Move(tempVector3Zero);
                    return;
                }
                indexPrevious = indexCell;
                isChangeDirectionByGoal = false;
                // The arguments are (next, current), so the result points from the current cell
                // toward the next one.
                directionCurrentMove = GetDirectionFormToPoint(indexCellNext, indexCell);
            }
            // Movement pauses while this flag is set; FindPathAgain clears it.
            if (isChangeDirectionByZero)
            {
                return;
            }
            if (indexCellNext == -1)
            {
                Move(tempVector3Zero);
                return;
            }

            Move(directionCurrentMove);
        }
        else
        {
            SetAniIdle();
        }

    }

    public override void Move(Vector3 direct)
    {
        // A zero direction starts at most one 0.5 s retry countdown at a time, guarded by
        // isDoingCountDownFindPathAgain.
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

            // Arrival is tested only on the axis of motion: within one physics step of the next
            // cell's centre. ActionEnemy then runs, unless a new direction is already pending.
            if (direct == Vector3.forward || direct == Vector3.back)
            {
                if (Mathf.Abs(transform.position.z - MainManage.instance.mapController.listPositionCellMiniboss[indexCellNext].z) < Time.fixedDeltaTime * characterInfo.speed)
                {
                    if (!isChangeDirectionByGoal)
                    {
                        ActionEnemy();
                    }
                }
            }
            else if (direct == Vector3.right || direct == Vector3.left)
            {
                if (Mathf.Abs(transform.position.x - MainManage.instance.mapController.listPositionCellMiniboss[indexCellNext].x) < Time.fixedDeltaTime * characterInfo.speed)
                {
                    if (!isChangeDirectionByGoal)
                    {
                        ActionEnemy();
                    }
                }
            }
            SetAniMove();
            base.Move(direct);
        }

    }
    /// <summary>
    /// After 0.5 s both flags are cleared, so FixedUpdate chooses a next cell again.
    /// </summary>
    protected IEnumerator FindPathAgain()
    {
        yield return timeIEFindAgain;
        isDoingCountDownFindPathAgain = false;
        isChangeDirectionByZero = false;
    }
    public override int GetCellNext(int index)
    {
        // The danger check runs only with isAutoAvoidDanger set. isFindPathTarget is one-shot: it
        // is cleared before the A* search, so later choices fall back to the random walk until it
        // is set again.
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
    /// A null path falls back to the random walk. A one-node path means the boss already stands on
    /// a safe cell, so -1 is returned. Otherwise the second node is the next cell.
    /// </summary>
    protected override int GetCellNetByStartToEmpty(int index)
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
    /// The finish index is not used as a target here: the search is stepped with StepToEmpty until
    /// done and looks for an empty cell from the start. An empty result gives null.
    /// </summary>
    protected override List<Node> SearchPathEscapeDanger(int indexFisrt, int indexFinish)
    {
        if (mapControl == null)
        {
            mapControl = MainManage.instance.mapController;
        }
        graphEnemy.UpdateGrap(mapControl.mapMiniBoss);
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
    /// The walk's visited list is seeded with the current cell before the first pick. A -1 result
    /// resets the walk.
    /// </summary>
    protected override int GetCellNextByRandom(int index, bool isAvoidDanger)
    {
        if (listIndexChecked.Count == 0)
        {
            listIndexChecked.Add(indexCell);
        }
        tempInt = SearchNodeNextRandom.GetNodeNextMiniBoss(index, mapControl, this, isAvoidDanger);
        if (tempInt == -1)
        {
            ResetAboutAutoFindNode();
        }
        return tempInt;
    }

    /// <summary>
    /// GetIndexGoal is empty in this class, so listGoals keeps whatever it already holds. An empty
    /// list leads to the random walk.
    /// </summary>
    protected override int GetCellNextByAStart(int index)
    {
        GetIndexGoal();
        if (listGoals.Count > 0)
        {
            tempList = SearchPathToGoals(index, listGoals);
        }
        else
        {
            tempList = null;
        }
        if (tempList == null)
        {
            tempInt = GetCellNextByRandom(index, isAutoAvoidDanger);
        }
        else
        {
            // As in the escape search: one node means the goal is reached (-1), and more than one
            // gives the next cell.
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
    /// On success the goal that was reached is stored in indexCellGoadAttack, beside the returned
    /// path.
    /// </summary>
    protected override List<Node> SearchPathToGoals(int indexFisrt, List<int> listGoals)
    {
        if (mapControl == null)
        {
            mapControl = MainManage.instance.mapController;
        }
        graphEnemy.UpdateGrap(mapControl.mapMiniBoss);
        searchPathAStar.InitSearch(graphEnemy);
        searchPathAStar.Start(graphEnemy.nodes[indexFisrt], listGoals, isAutoAvoidDanger);
        while (!searchPathAStar.isFinished)
        {
            searchPathAStar.Step();
        }
        if (searchPathAStar.path.Count > 0)
        {

            isFindTarget = true;
            indexCellGoadAttack = searchPathAStar.indexGoal;
            return searchPathAStar.path;
        }
        return null;
    }

    protected override Vector3 GetDirectionFormToPoint(int index1, int index2)
    {
        Vector3 direction = MainManage.instance.mapController.listPositionCellMiniboss[index1] - MainManage.instance.mapController.listPositionCellMiniboss[index2];
        direction = direction.normalized;
        return direction;
    }


    protected override bool IsIndexCurrentDanger(int index, MapControl mapControl)
    {
        if (mapControl.mapMiniBoss[index].value == (int)MapValues.BeingBlowUp || mapControl.mapMiniBoss[index].value == (int)MapValues.DangerousWay)
        {
            return true;
        }
        return false;
    }

    protected override Vector3 GetDirectionInPath(List<Node> path)
    {
        Vector3 directionArrow2d;
        if (path.Count > 1)
        {
            if (mapControl == null)
            {
                mapControl = MainManage.instance.mapController;
            }

            directionArrow2d = MainManage.instance.mapController.listPositionCellMiniboss[path[1].id] - MainManage.instance.mapController.listPositionCellMiniboss[path[0].id];
            directionArrow2d = directionArrow2d.normalized;
        }
        else
        {
            directionArrow2d = Vector3.zero;
        }
        return directionArrow2d;
    }

    /// <summary>
    /// Left empty, so listGoals is not rebuilt from the player's cell as in the base class.
    /// </summary>
    protected override void GetIndexGoal()
    {

    }
    #region ani
    /// <summary>
    /// The two bools are always set together, so the animator sees exactly one of idle or move.
    /// </summary>
    protected void SetAniMove()
    {
        aniControl.SetBool("isIdle", false);
        aniControl.SetBool("isMove", true);
    }
    protected void SetAniIdle()
    {
        aniControl.SetBool("isIdle", true);
        aniControl.SetBool("isMove", false);
    }
    protected void SetAniDie()
    {
        aniControl.SetTrigger("TriggerDie");
    }

    protected void SetAniSkillSpecial()
    {
        aniControl.SetTrigger("TriggerSkillSpecial");
    }

    protected void SetAniSkillNormal()
    {
        aniControl.SetTrigger("triggerSkillNormal");
    }
    protected void SeteAniDie()
    {
        aniControl.SetTrigger("TriggerDie");
    }
    #endregion
    protected override void ActionEnemy()
    {

    }

    public virtual void SetRateAttack()
    {

    }
    public virtual void AttackNormal()
    {

    }

    protected virtual IEnumerator CountTimeSkillNormal()
    {
        yield return timeIECountSkillNormal;
        isAbleAttackSkillNormal = true;
    }
    /// <summary>
    /// Does not call the base Init, so playerOffine is not assigned by this class.
    /// </summary>
    public override void Init()
    {

    }

    /// <summary>
    /// Uses the boss grid width: with columsBoss 10, index 23 gives X 3 and Y 2.
    /// </summary>
    protected override void SetIndexXY(int index, MapControl mapControl)
    {
        indexX = index % mapControl.columsBoss;
        indexY = index / mapControl.columsBoss;
    }

    /// <summary>
    /// Damage is subtracted first. The isDie check lets the death sequence and Win run only once,
    /// even if further hits land. For example, hp 10 and a hit of 15 give -5, which is clamped to
    /// 0.
    /// </summary>
    public override void HP(float hp)
    {
        characterInfo.hp -= hp;
        if (characterInfo.hp <= 0 && !enemyState.isDie)
        {
            characterInfo.hp = 0;
            StartCoroutine(Die());
            enemyState.isMove = false;
            enemyState.isDie = true;
            MainManage.instance.Win();
            return;
        }

    }

}
