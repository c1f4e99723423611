/*
 * Holds the shared grid-movement state and helpers for enemies on a cell map, read through
 * MainManage.instance.mapController. SearchPath runs a path search to completion in one call and
 * reports whether the target was reached. GetIndexCellNow samples the cells just behind and ahead
 * of the enemy along its current direction. The emotion-icon methods spawn one pooled icon at a
 * time, and some of them use coroutine cooldowns. The stun coroutines raise enemyState.isStun for
 * a given time and then clear it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Base for enemy behaviours: subclasses override the virtual path, goal and direction methods to
/// use their own grid, and keep the cell indices and flags declared here.
/// </summary>
public class Enemy : AbstractCharacterBehavior
{
    public SkinnedMeshRenderer[] listMesh;
    public Texture[] listTexture;
    public Animator aniControl;
    public TypeMonster typeMonster;
    public TypeMiniBoss typeMiniBoss;
    public TypeEnemyFeature typeEnemyFeature;
    public TypeDragon typeDragon;
    public EnemyState enemyState;
    [HideInInspector]
    public bool isResetPath;
    [HideInInspector]
    public bool isUpdatePathPlaceBomb;
    [HideInInspector]
    public bool isChangeDirectionByGoal = true;
    [HideInInspector]
    public bool isChangeDirectionByZero;
    [HideInInspector]
    public bool isEventPlaceBomb;
    public Vector3 pos1;
    public Vector3 pos2;
    public int indexCell;
    public int indexCellCollider2;
    public int indexCellCollider;
    [HideInInspector]
    public int rateAttack;
    public bool isCheckBomb;
    [HideInInspector]
    public int idEnemy;
    [HideInInspector]
    public bool isMapDefence;

    public float timeInvisiableDie = 2;

    public bool isEnemyPlaceBomb;
    public bool isEnemyMove;
    public bool isEnemyDragon;
    public bool isEnemyFeature;
    public int levelAI;
    public bool isDoingCountDownFindPathAgain;

    public int indexX;
    public int indexY;
    public bool isGotoAvoidDanger;
    public bool isAutoAvoidDanger;
    public bool isFindPathTarget;
    public bool isDoingDanger;
    public bool isAutoUpRanger;

    /// <summary>
    /// Bounds of the area in cell coordinates: [0] lowest X, [1] highest X, [2] lowest Y, [3]
    /// highest Y, as SetUpRangerArea uses them; -1 means not set.
    /// </summary>
    public int[] rangerArea = { -1, -1, -1, -1 };
    public int rangerAttack = -1;
    public int indexPrevious = -1;
    public int[] neighBoorValue = { -1, -1, -1, -1 };
    /// <summary>
    /// Starts with room for the four orthogonal neighbours a cell can have.
    /// </summary>
    public List<int> listNeighboorIndexPossiableMove = new List<int>(4);
    public int sizeDefence = 5;
    public bool isAttackTower;
    public bool isAttackPlayer;
    public float timeFIsChangeDir = 3;
    public int indexTarget = -1;
    public bool isDefence;
    public List<int> listIndexAttackTower;
    public List<int> listIndexProtectTower;


    /// <summary>
    /// Cells already visited by the random next-cell walk; ResetAboutAutoFindNode empties it.
    /// </summary>
    public List<int> listIndexChecked = new List<int>(80);
    public List<int> listGoals;
    public Vector3 tempVector3Cell = new(0, 0, 0);
    protected EmotionController emotionController;
    protected Graph graphEnemy;
    protected Search searchEnemy;
    protected SearchTargets searchEnemyNew;
    protected SearchPathAStarGoals searchPathAStar;
    protected SearchPlaceBomb searchEnemyPlaceBomb;
    protected bool isAvoidDanger;
    protected int indexCellNext;
    protected int indexCellGoal;
    protected bool isFindPathAgain;
    protected MapControl mapControl;
    protected bool isFindTarget;
    protected float distanceCollider = 0.1f;
    protected PlayerOffline playerOffine;
    protected GameObject objEmotion;
    protected List<int> listCellDefence;

    protected List<Node> pathNew = new();
    protected List<Node> pathNull = new();
    protected List<Node> tempList;
    protected Vector3 directionCurrentMove = Vector3.zero;
    private Vector3 tempVertor3 = Vector3.zero;
    /// <summary>
    /// Cached yield instructions, so the coroutines do not allocate a new WaitForSeconds each time
    /// they run.
    /// </summary>
    protected WaitForSeconds timeIEFindAgain = new WaitForSeconds(0.5f);
    protected int sizeProtectTower = 3;
    protected int tempInt = -1;
    protected Vector3 tempVector3Zero = Vector3.zero;

    protected bool isAbleMotionChase = true;
    protected bool isAbleMotionNormal = true;
    protected WaitForSeconds timeAgainMotionChase = new WaitForSeconds(4f);
    protected WaitForSeconds timeAgainMotionNormal = new WaitForSeconds(4f);
    /// <summary>
    /// Caches the player as PlayerOffline; the base GetIndexGoal reads playerOffine, so Init must
    /// run before any goal search.
    /// </summary>
    public virtual void Init()
    {
        playerOffine = (PlayerOffline)MainManage.instance.player;
    }
    /// <summary>
    /// Returns the unit vector from the first node's cell position to the second's, which is the
    /// step the enemy is about to take; a path with fewer than two nodes gives Vector3.zero.
    /// </summary>
    protected virtual Vector3 GetDirectionInPath(List<Node> path)
    {
        if (path.Count > 1)
        {
            if (mapControl == null)
            {
                mapControl = MainManage.instance.mapController;
            }
            tempVertor3 = MainManage.instance.mapController.listPositionCell[path[1].id] - MainManage.instance.mapController.listPositionCell[path[0].id];
            tempVertor3 = tempVertor3.normalized;
        }
        else
        {
            tempVertor3 = Vector3.zero;
        }
        return tempVertor3;
    }

    /// <summary>
    /// Danger avoidance is switched on when a bomb-placing enemy still has bombs left. It is
    /// switched off for AI levels below 2, and otherwise keeps its last value.
    /// </summary>
    protected virtual List<Node> SearchPath(int indexFisrt, int indexFinish)
    {
        if (isEnemyPlaceBomb && characterInfo.tempQuantityBomb > 0)
        {
            if (!isAvoidDanger)
            {
                isAvoidDanger = true;
            }
        }
        else if (levelAI < 2)
        {

            isAvoidDanger = false;
        }
        if (mapControl == null)
        {
            mapControl = MainManage.instance.mapController;
        }
        // The graph is rebuilt from the live map before every search, so bombs and blocked cells
        // placed since the last search are taken into account.
        graphEnemy.UpdateGrap(mapControl.listNoteMap);
        searchEnemy.InitSearch(graphEnemy);
        searchEnemy.Start(graphEnemy.nodes[indexFisrt], graphEnemy.nodes[indexFinish], isAvoidDanger);
        // The search is stepped until it finishes in this same frame; nothing is spread across
        // frames.
        while (!searchEnemy.isFinished)
        {
            searchEnemy.Step();
        }
        // With no full path, isFindTarget becomes false and the search's pathTmpMax is returned
        // instead, so callers still get a list to walk.
        if (searchEnemy.path.Count < 1)
        {
            isFindTarget = false;
            return searchEnemy.pathTmpMax;
        }
        else
        {
            isFindTarget = true;
            return searchEnemy.path;
        }
    }


    protected virtual void SetInfoAI()
    {

    }

    /// <summary>
    /// True when the flat distance is under 40% of the limit; for example, limitSizeFollow 5 gives
    /// a threshold of 2.0.
    /// </summary>
    protected bool IsFollowTarget(Vector3 pos1, Vector3 pos2, int limitSizeFollow)
    {
        if (GetDistance(pos1, pos2) < limitSizeFollow * 0.4f)
        {
            return true;
        }

        return false;

    }

    protected virtual void GetIndexGoal()
    {
        listGoals.Clear();
        listGoals.Add(playerOffine.indexCellPlayer);
    }

    /// <summary>
    /// Horizontal distance only, with the y difference dropped: a=(3,5,4) and b=(0,0,0) give 5.
    /// </summary>
    protected float GetDistance(Vector3 a, Vector3 b)
    {
        tempVertor3 = a - b;
        tempVertor3.y = 0;
        return tempVertor3.magnitude;
    }

    /// <summary>
    /// A cell counts as dangerous when it is exploding now or lies in a bomb's blast path.
    /// </summary>
    protected virtual bool IsIndexCurrentDanger(int index, MapControl mapControl)
    {
        if (mapControl.listNoteMap[index].value == (int)MapValues.BeingBlowUp || mapControl.listNoteMap[index].value == (int)MapValues.DangerousWay)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Starts a fresh random walk: the visited list is cleared and the current cell becomes the
    /// previous one.
    /// </summary>
    protected void ResetAboutAutoFindNode()
    {
        listIndexChecked.Clear();
        indexPrevious = indexCell;
    }
    /// <summary>
    /// Each bound is widened only when it already holds a value above 0. The -1 defaults and bounds
    /// of 0 are left unchanged.
    /// </summary>
    protected void SetUpRangerArea()
    {
        if (indexX > rangerArea[1] && rangerArea[1] > 0)
        {
            rangerArea[1] = indexX;
        }
        if (indexX < rangerArea[0] && rangerArea[0] > 0)
        {
            rangerArea[0] = indexX;
        }
        if (indexY > rangerArea[3] && rangerArea[3] > 0)
        {
            rangerArea[3] = indexY;
        }
        if (indexY < rangerArea[2] && rangerArea[2] > 0)
        {
            rangerArea[2] = indexY;
        }
    }

    /// <summary>
    /// Points from index2 toward index1, which is the reverse of the argument order.
    /// </summary>
    protected virtual Vector3 GetDirectionFormToPoint(int index1, int index2)
    {
        Vector3 direction = MainManage.instance.mapController.listPositionCell[index1] - MainManage.instance.mapController.listPositionCell[index2];
        direction = direction.normalized;
        return direction;
    }
    /// <summary>
    /// Row-major split: with 15 columns, index 37 gives X = 37 % 15 = 7 and Y = 37 / 15 = 2.
    /// </summary>
    protected virtual void SetIndexXY(int index, MapControl mapControl)
    {
        indexX = index % mapControl.columns;
        indexY = index / mapControl.columns;
    }


    /// <summary>
    /// Stops movement as well as flagging victory, so movement code that checks isMove stops
    /// driving this enemy.
    /// </summary>
    public virtual void SetVictory()
    {
        enemyState.isVictory = true;
        enemyState.isMove = false;
    }
    public virtual void SetDie()
    {

    }
    #region ani
    public virtual void SetAniDie()
    {
        aniControl.SetTrigger("TriggerDie");
    }
    public virtual void SetAniAttack()
    {
        aniControl.SetTrigger("Attack");
    }
    public virtual void SetAniLOL()
    {
        aniControl.SetTrigger("Lol");
    }

    public virtual void SetAniIntro()
    {
        aniControl.SetTrigger("Intro");
    }

    #endregion
    #region motion
    /// <summary>
    /// Each emotion method returns at once while an icon is still showing, so icons never overlap.
    /// </summary>
    public virtual void SetMotionLaugh()
    {
        if (objEmotion != null && objEmotion.activeSelf)
        {
            return;
        }
        tempInt = Helper.GetIdMotionPlayerBeingHitting();
        emotionController = MainManage.instance.poolManager.SpawnMotion(tempInt, transform);
        objEmotion = emotionController.GameObj;
        objEmotion.SetActive(true);
        emotionController.DisableGameObj(tempInt);
        emotionController.SetPosition();

    }
    public virtual void SetMotionChasePlayer()
    {
        // Besides the visible-icon check, this is limited by a 4 s cooldown; the cooldown starts
        // before the icon is spawned.
        if (objEmotion != null && objEmotion.activeSelf || !isAbleMotionChase)
        {
            return;
        }
        isAbleMotionChase = false;
        StartCoroutine(ActiveMotionChase());
        tempInt = Helper.GetIdMotionChasePlayer();
        emotionController = MainManage.instance.poolManager.SpawnMotion(tempInt, transform);
        objEmotion = emotionController.GameObj;
        objEmotion.SetActive(true);
        emotionController.DisableGameObj(tempInt);
        emotionController.SetPosition();
    }

    /// <summary>
    /// Re-enables the chase icon once the cooldown has run out.
    /// </summary>
    IEnumerator ActiveMotionChase()
    {
        yield return timeAgainMotionChase;
        isAbleMotionChase = true;
    }
    public virtual void SetMotionBeingHitting()
    {
        if (objEmotion != null && objEmotion.activeSelf)
        {
            return;
        }
        tempInt = Helper.GetIdMotionBeingHitting();
        emotionController = MainManage.instance.poolManager.SpawnMotion(tempInt, transform);
        objEmotion = emotionController.GameObj;
        objEmotion.SetActive(true);
        emotionController.DisableGameObj(tempInt);
        emotionController.SetPosition();
    }

    /// <summary>
    /// The death icon replaces any current icon, is placed at the centre of indexCell, and is
    /// hidden after 2 s. It relies on mapControl already being set.
    /// </summary>
    public virtual void SetMotionDie()
    {
        if (objEmotion != null)
        {
            objEmotion.SetActive(false);
        }

        objEmotion = MainManage.instance.poolManager.SpawnMotionDie(MainManage.instance.dataInGame.objMotionDie);
        objEmotion.SetActive(true);
        emotionController = objEmotion.GetComponent<EmotionController>();
        emotionController.SetPosition(mapControl.listPositionCell[indexCell]);
        emotionController.InvisiableMotionDie(2f);
    }

    public virtual void SetMotionSuprise()
    {
        if (objEmotion != null && objEmotion.activeSelf)
        {
            return;
        }
        tempInt = Helper.GetIdMotionEnemyHitPlayer();
        emotionController = MainManage.instance.poolManager.SpawnMotion(tempInt, transform);
        objEmotion = emotionController.GameObj;
        objEmotion.SetActive(true);
        emotionController.DisableGameObj(tempInt);
        emotionController.SetPosition();
    }
    public virtual void SetMotionNormal()
    {
        if (objEmotion != null && objEmotion.activeSelf || !isAbleMotionNormal)
        {
            return;
        }
        // The cooldown starts before the random roll, so a failed roll still blocks another try
        // for 4 s.
        isAbleMotionNormal = false;
        StartCoroutine(ActiveMotionNormal());
        // The integer Range(0, 101) gives 0 to 100; only 31 of those 101 values (0 to 30) go on to
        // show an icon.
        tempInt = Random.Range(0, 101);
        if (tempInt > 30)
        {
            return;
        }
        tempInt = Helper.GetIdMotionNormal();
        emotionController = MainManage.instance.poolManager.SpawnMotion(tempInt, transform);
        objEmotion = emotionController.GameObj;       
        objEmotion.SetActive(true);
        emotionController.DisableGameObj(tempInt);
        emotionController.SetPosition();
    }

    IEnumerator ActiveMotionNormal()
    {
        yield return timeAgainMotionNormal;
        isAbleMotionNormal = true;
    }
    #endregion

    /// <summary>
    /// By default the next cell is the current one; subclasses supply real path choices.
    /// </summary>
    public virtual int GetCellNext(int index)
    {
        return index;
    }
    public void GetIndexCellNow()
    {
        // When standing still, both collider indices are the cell under the enemy's pivot.
        if (directionCurrentMove == Vector3.zero)
        {
            indexCellCollider = mapControl.GetIndexCell(transform.position);
            indexCellCollider2 = indexCellCollider;

        }
        else
        {
            // Moving along z, the two sample points lie distanceCollider (0.1) behind and ahead of
            // the position on the z axis, so both cells the body overlaps are caught while it
            // crosses a border.
            if (directionCurrentMove == Vector3.forward || directionCurrentMove == Vector3.back)
            {
                tempVector3Cell.x = transform.position.x;
                tempVector3Cell.y = transform.position.y;
                tempVector3Cell.z = transform.position.z - distanceCollider;
                indexCellCollider = mapControl.GetIndexCell(tempVector3Cell);
                tempVector3Cell.x = transform.position.x;
                tempVector3Cell.y = transform.position.y;
                tempVector3Cell.z = transform.position.z + distanceCollider;
                indexCellCollider2 = mapControl.GetIndexCell(tempVector3Cell);
            }
            else if (directionCurrentMove == Vector3.right || directionCurrentMove == Vector3.left)
            {
                tempVector3Cell.x = transform.position.x - distanceCollider;
                tempVector3Cell.y = transform.position.y;
                tempVector3Cell.z = transform.position.z;
                indexCellCollider = mapControl.GetIndexCell(tempVector3Cell);
                tempVector3Cell.x = transform.position.x + distanceCollider;
                tempVector3Cell.y = transform.position.y;
                tempVector3Cell.z = transform.position.z;
                indexCellCollider2 = mapControl.GetIndexCell(tempVector3Cell);
            }
        }
    }

    /// <summary>
    /// Both stun effects are parented to this enemy at its local origin, so they follow it while it
    /// is stunned. They are hidden, though not unparented, when the time runs out.
    /// </summary>
    public IEnumerator Stun_SkillWonderWoman(float time, DataWonderWomanOffline dataWonderWomanOffline)
    {
        enemyState.isStun = true;
        dataWonderWomanOffline.FxStun2Skill.transform.SetParent(transform,false);
        dataWonderWomanOffline.FxStun1Skill.transform.SetParent(transform, false);
        dataWonderWomanOffline.FxStun1Skill.transform.localPosition = Vector3.zero;
        dataWonderWomanOffline.FxStun2Skill.transform.localPosition = Vector3.zero;
        dataWonderWomanOffline.FxStun1Skill.SetActive(true);
        dataWonderWomanOffline.FxStun2Skill.SetActive(true);
        yield return new WaitForSeconds(time);
        dataWonderWomanOffline.FxStun1Skill.SetActive(false);
        dataWonderWomanOffline.FxStun2Skill.SetActive(false);
        enemyState.isStun = false;
    }

    /// <summary>
    /// This effect is placed at the enemy's position once, without being parented. After the stun
    /// it is hidden and handed back to the pool's fxStun store.
    /// </summary>
    public IEnumerator Stun_SkillLoki(float time)
    {
        GameObject g = MainManage.instance.poolManager.SpawnFxStun();
        g.SetActive(true);
        g.transform.position = transform.position;
        enemyState.isStun = true;
        yield return new WaitForSeconds(time);
        enemyState.isStun = false;
        g.SetActive(false);
        MainManage.instance.poolManager.fxStun.Store(g);
    }

}
