/*
 * Drives a boss that patrols the border cells of a 21-column by 15-row boss grid and chooses among
 * five skills. FixedUpdate moves it toward a target cell chosen by FindPath and calls
 * CheckUseSkill. CheckUseSkill fires a skill only when the boss sits on a cell centre and no other
 * skill is running. Each skill sets isUseSkill and stops movement; a coroutine later resumes
 * movement and clears the flag, and later coroutine steps clear the cooldown flags. Teleporting
 * reruns InitBoss to move the boss to another edge, and HP ends the fight through MainManage.Win.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Saturn : Enemy
{
    /// <summary>
    /// Spawn point for the storm effect in IESkill.
    /// </summary>
    public Transform posMouth;
    /// <summary>
    /// True until the first FindPath call. While it is true, InitBoss keeps areaCurent instead of
    /// choosing a new edge, and FindPath uses the change to false to start the intro timer.
    /// </summary>
    private bool isInit = true;
    private bool isBlink = false;
    /// <summary>
    /// Edge the boss is on: 0 uses arrayCellMoveUp, 1 Left, 2 Down, 3 Right. It also selects the x
    /// or z axis in Move and CheckUseSkill and the cell offsets in SetBoss and CheckPlayer.
    /// </summary>
    public int areaCurent = 0;
    private bool isUseSkill = false;
    /// <summary>
    /// Each skill flag is true while that skill cannot be chosen. isSkill starts true and
    /// IELoadSkill frees it after 5 s. Skill3 sets isSkill3 and nothing in the class clears it, so
    /// that skill runs at most once.
    /// </summary>
    private bool isSkill = true, isSkill2 = false, isSkill3 = false, isSkill4 = false;
    private Vector3 angle = Vector3.zero;
    public TestLine skill1;
    /// <summary>
    /// Always holds the three edge numbers other than areaCurent; InitBoss swaps the edge it leaves
    /// back in.
    /// </summary>
    private int[] randomArea = new int[] { 1, 2, 3 };
    /// <summary>
    /// Boss-grid cell indices (row * 21 + column) of the boss and the player, refreshed every tick
    /// by CheckUseSkill.
    /// </summary>
    private int indexCellBoss;
    private int indexCellPlayer;
    /// <summary>
    /// Index in listPositionCellBoss the boss walks toward. During a line attack CheckUseSkill sets
    /// it to the boss's own cell, so Move stops there.
    /// </summary>
    private int target;
    private int[] arrayCellMoveUp;
    private int[] arrayCellMoveDown;
    private int[] arrayCellMoveLeft;
    private int[] arrayCellMoveRight;
    private int[] arrayCellMoveCurrent;

    private GameObject tmpSkill;
    private Vector3 direction = Vector3.zero;
    private WaitForSeconds timeIntro = new WaitForSeconds(12.5f);
    private WaitForSeconds timeEndSkill = new WaitForSeconds(1.65f),
        timeEndSkill1 = new WaitForSeconds(2),
        timeEndSkill2 = new WaitForSeconds(2),
        timeEndSkill3 = new WaitForSeconds(1),
        timeEndSkill4 = new WaitForSeconds(1.5f);
    /// <summary>
    /// Storm cooldown counted after movement resumes, and meteorite cooldown counted after the
    /// meteorites spawn.
    /// </summary>
    private WaitForSeconds timeLoadSkill = new WaitForSeconds(5),
    timeLoadSkill2 = new WaitForSeconds(8);

    private WaitForSeconds timeStartSkill = new WaitForSeconds(.67f),
        timeStartSkill1 = new WaitForSeconds(.8f),
        timeStartSkill2 = new WaitForSeconds(2),
        timeStartSkill3 = new WaitForSeconds(.5f),
        timeStartSkill4 = new WaitForSeconds(3);

    private WaitForSeconds timeResetSkill = new WaitForSeconds(.5f);
    //float
    private float hpCallEnemy = 300;
    /// <summary>
    /// Health thresholds: meteorites are considered below 500 hp and Skill3 below 300 hp.
    /// </summary>
    private float hpMeteorite = 500;
    /// <summary>
    /// Seconds spent moving since the last teleport; only FixedUpdate adds to it, and only while
    /// enemyState.isMove is true.
    /// </summary>
    private float timeBossRun = 0;
    /// <summary>
    /// A teleport is forced once timeBossRun passes 30 s, and from 10 s it is allowed when
    /// CheckPosPlayer returns true.
    /// </summary>
    private float timeBlink = 30, timeMinBlink = 10;
    /// <summary>
    /// True while a line attack holds the boss on its cell; Move then zeroes direction instead of
    /// calling FindPath.
    /// </summary>
    private bool isAttack = false;
    private bool isStart = true;
    private EnemyAoe infoSkill1, infoSkill2, infoSkill3;

    /// <summary>
    /// Builds the four edge arrays for 15 rows and 21 columns, then places the boss. Because isInit
    /// is still true, InitBoss keeps area 0 and SetBoss uses the middle of arrayCellMoveUp, cell
    /// 10. The storm becomes ready after 5 s, and FixedUpdate starts acting after 10 s.
    /// </summary>
    void Start()
    {
        enemyState = new EnemyState();
        arrayCellMoveUp = GetListCellMoveUpBoss(15, 21);
        arrayCellMoveDown = GetListCellMoveDownBoss(15, 21);
        arrayCellMoveLeft = GetListCellMoveLeftBoss(15, 21);
        arrayCellMoveRight = GetListCellMoveRightBoss(15, 21);
        AnimationIdle();
        mapControl = MainManage.instance.mapController;
        InitBoss();
        StartCoroutine(IELoadSkill());
        StartCoroutine(CheckStart());
    }

    /// <summary>
    /// Skill1 reads infoSkill2, and the storm and meteorites read infoSkill1 and infoSkill3 when
    /// they create new instances. This method must therefore run before any of them fires, and the
    /// first three skill entries must be EnemyAoe or the casts throw.
    /// </summary>
    public void InitInfoSkill()
    {
        infoSkill1 = (EnemyAoe)characterInfo.infoEnemy.skill[0];
        infoSkill2 = (EnemyAoe)characterInfo.infoEnemy.skill[1];
        infoSkill3 = (EnemyAoe)characterInfo.infoEnemy.skill[2];
    }

    IEnumerator CheckStart()
    {
        yield return new WaitForSeconds(10);
        isStart = false;
    }
    void FixedUpdate()
    {
        // Nothing moves or casts during the first 10 s, after death, or while the game is stopped.
        if (isStart || enemyState.isDie || MainManage.instance.CheckStopGame())
        {
            return;
        }
        if (enemyState.isMove)
        {
            timeBossRun += Time.fixedDeltaTime;
            Move(direction);
        }
        CheckUseSkill(mapControl, MainManage.instance.player);
    }

    /// <summary>
    /// True when the two indices share a column in a grid of col columns, because their difference
    /// is a multiple of col. Example with col 21: 10 and 52 differ by 42, so true; 10 and 53 differ
    /// by 43, so false.
    /// </summary>
    private bool CheckPositionVertical(int posBoss, int posPlayer, int col, int row)
    {
        int tmp = posBoss - posPlayer;
        if (tmp % col == 0)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// True when both indices lie in the same row of col cells. Example: 21 and 30 are both in
    /// row 1, so the result is true.
    /// </summary>
    private bool CheckPositionHorizontal(int posBoss, int posPlayer, int col, int row)
    {
        if (posBoss / col == posPlayer / col)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Returns the row-0 cells between the corners: with 21 columns that is col - 2 = 19 cells,
    /// indices 1 to 19.
    /// </summary>
    private int[] GetListCellMoveUpBoss(int row, int col)
    {
        int num = col - 2;
        int[] arr = new int[num];
        for (int i = 0; i < num; i++)
        {
            arr[i] = i + 1;
        }
        return arr;
    }

    /// <summary>
    /// Returns the last row without its corners: col * (row - 1) + 1 = 21 * 14 + 1 = 295, so
    /// indices 295 to 313.
    /// </summary>
    private int[] GetListCellMoveDownBoss(int row, int col)
    {
        int num = col - 2;
        int[] arr = new int[num];
        for (int i = 0; i < num; i++)
        {
            arr[i] = col * (row - 1) + 1 + i;
        }
        return arr;
    }

    /// <summary>
    /// Returns the first column without its corners: row - 2 = 13 cells, 21, 42 and so on up to
    /// 273.
    /// </summary>
    private int[] GetListCellMoveLeftBoss(int row, int col)
    {
        int num = row - 2;
        int[] arr = new int[num];
        for (int i = 0; i < num; i++)
        {
            arr[i] = col * (1 + i);
        }
        return arr;
    }

    /// <summary>
    /// Returns the last column without its corners: 21 * (1 + i) + 20 gives 41, 62 and so on up to
    /// 293.
    /// </summary>
    private int[] GetListCellMoveRightBoss(int row, int col)
    {
        int num = row - 2;
        int[] arr = new int[num];
        for (int i = 0; i < num; i++)
        {
            arr[i] = col * (1 + i) + col - 1;
        }
        return arr;
    }

    /// <summary>
    /// Chooses the edge and start cell and turns the boss to face the arena. On later calls it asks
    /// CheckAreaPlayer: -1 means a random edge from randomArea, any other value means the player's
    /// edge. The edge number then sets the yaw (0 gives 180, 1 gives 90, 2 gives 0, 3 gives 270)
    /// and the cell list passed to SetBoss.
    /// </summary>
    private void InitBoss()
    {
        int tmp = 0, tmpArea = 0;
        bool tmpRandom = true;
        transCharacter.localEulerAngles = Vector3.zero;
        if (!isInit)
        {
            tmp = CheckAreaPlayer(mapControl, MainManage.instance.player);
            if (tmp == -1)
            {
                // The swap keeps randomArea as the three edges other than areaCurent. With
                // areaCurent 0 and randomArea {1,2,3}, picking index 1 gives areaCurent 2 and
                // randomArea {1,0,3}.
                tmp = Random.Range(0, randomArea.Length);
                tmpArea = areaCurent;
                areaCurent = randomArea[tmp];
                randomArea[tmp] = tmpArea;
            }
            else
            {
                // The player's edge is chosen, so SetBoss places the boss relative to the player
                // instead of at the middle of the edge. If that edge is already areaCurent, no
                // entry matches and randomArea stays as it is.
                tmpRandom = false;
                tmpArea = areaCurent;
                areaCurent = tmp;
                for (int i = 0; i < randomArea.Length; i++)
                {
                    if (randomArea[i] == tmp)
                    {
                        randomArea[i] = tmpArea;
                    }
                }
            }
        }
        switch (areaCurent)
        {
            case 0:
                angle.y = 180;
                transform.eulerAngles = angle;
                SetBoss(mapControl, arrayCellMoveUp, tmpRandom, MainManage.instance.player);
                break;
            case 1:
                angle.y = 90;
                transform.eulerAngles = angle;
                SetBoss(mapControl, arrayCellMoveLeft, tmpRandom, MainManage.instance.player);
                break;
            case 2:
                angle.y = 0;
                transform.eulerAngles = angle;
                SetBoss(mapControl, arrayCellMoveDown, tmpRandom, MainManage.instance.player);
                break;
            case 3:
                angle.y = 270;
                transform.eulerAngles = angle;
                SetBoss(mapControl, arrayCellMoveRight, tmpRandom, MainManage.instance.player);
                break;
        }
    }

    /// <summary>
    /// Places the boss on a cell, then starts it moving by calling FindPath. Random placement takes
    /// the middle entry: index 9, cell 10 for area 0, or index 6, cell 147 for area 1. Otherwise it
    /// offsets the player's boss-grid cell two rows (42) or two columns (2) toward the edge; in
    /// area 0, a player on cell 52 puts the boss on cell 10.
    /// </summary>
    private void SetBoss(MapControl controlMap, int[] arrayCellMove, bool isRandom, PlayerBehavior player)
    {
        int tmp = 0;
        arrayCellMoveCurrent = arrayCellMove;
        if (isRandom)
        {
            tmp = arrayCellMove.Length / 2;
            tmp = arrayCellMove[tmp];
        }
        else
        {
            tmp = controlMap.GetIndexCellBoss(player.transform.position);
            if (areaCurent == 0)
            {
                tmp -= 42;
            }
            else if (areaCurent == 1)
            {
                tmp -= 2;
            }
            else if (areaCurent == 2)
            {
                tmp += 42;
            }
            else
            {
                tmp += 2;
            }

        }
        transform.position = controlMap.listPositionCellBoss[tmp];
        FindPath(arrayCellMoveCurrent, mapControl, MainManage.instance.player, 21, 15);
    }

    IEnumerator IntroIE()
    {
        // The boss stays still for 12.5 s after the first FindPath, then switches to the move
        // animation and lets FixedUpdate move it.
        yield return timeIntro;
        AnimationMove();
        enemyState.isMove = true;
    }

    /// <summary>
    /// Sets target and the unit direction toward it. For areas 0 and 2 the target is the first edge
    /// cell in the player's column, and for areas 1 and 3 the first one in the player's row. With
    /// no match, a random edge cell is used. Every caller passes col 21 and row 15.
    /// </summary>
    private void FindPath(int[] arrayCellMove, MapControl controlMap, PlayerBehavior player, int col, int row)
    {
        int tmp = 0;
        bool tmpIsColisinion = false;
        if (isBlink)
        {
            return;
        }
        if (isInit)
        {
            isInit = false;
            StartCoroutine(IntroIE());
        }
        indexCellBoss = controlMap.GetIndexCellBoss(transform.position);
        for (int i = 0; i < arrayCellMove.Length; i++)
        {
            if (areaCurent == 0 || areaCurent == 2)
            {
                // Only a zero result is tested, so a negative difference still matches. Example:
                // edge cell 10 and player cell 52 give -42 % 21 = 0, so target becomes 10.
                tmp = (arrayCellMove[i] - controlMap.GetIndexCellBoss(player.transform.position)) % col;
                if (tmp == 0)
                {
                    target = arrayCellMove[i];
                    tmpIsColisinion = true;
                    break;
                }
            }
            else
            {
                // Side edges use the same rule as CheckPositionHorizontal: both cells in the same
                // row.
                tmp = arrayCellMove[i] / col - controlMap.GetIndexCellBoss(player.transform.position) / col;
                if (tmp == 0)
                {
                    target = arrayCellMove[i];
                    tmpIsColisinion = true;
                    break;
                }
            }
        }
        if (!tmpIsColisinion)
        {
            target = Random.Range(0, arrayCellMove.Length);
            target = arrayCellMove[target];
        }
        // The direction starts from the centre of the boss's current cell, not from its exact
        // position.
        direction = (controlMap.listPositionCellBoss[target] - controlMap.listPositionCellBoss[indexCellBoss]).normalized;
    }

    /// <summary>
    /// Once the boss is within one fixed step of the target, it either halts by zeroing direction
    /// during a line attack or asks FindPath for a new target. The distance is measured along x in
    /// areas 0 and 2 and along z in areas 1 and 3.
    /// </summary>
    public override void Move(UnityEngine.Vector3 direct)
    {
        if (enemyState.isDie)
        {
            return;
        }
        if (areaCurent == 0 || areaCurent == 2)
        {
            // The tolerance is speed times the step length; for example, speed 4 and a 0.02 s step
            // give 0.08.
            if (Mathf.Abs(transform.position.x - mapControl.listPositionCellBoss[target].x) < characterInfo.speed * Time.fixedDeltaTime)
            {
                if (isAttack)
                {
                    if (direction != Vector3.zero)
                    {
                        direction = Vector3.zero;
                    }
                }
                else
                {
                    FindPath(arrayCellMoveCurrent, mapControl, MainManage.instance.player, 21, 15);
                }

            }
        }
        else
        {
            if (Mathf.Abs(transform.position.z - mapControl.listPositionCellBoss[target].z) < characterInfo.speed * Time.fixedDeltaTime)
            {
                if (isAttack)
                {
                    if (direction != Vector3.zero)
                    {
                        direction = Vector3.zero;
                    }
                }
                else
                {
                    FindPath(arrayCellMoveCurrent, mapControl, MainManage.instance.player, 21, 15);
                }
            }
        }

        base.Move(direct);
    }

    /// <summary>
    /// True when any of the four BossHelper tests fails for the player's cell on the map grid,
    /// which uses GetIndexCell with the map's columns and rows rather than the 21 by 15 boss grid.
    /// CheckUseSkill uses it to allow an early teleport.
    /// </summary>
    private bool CheckPosPlayer(MapControl controlMap, PlayerBehavior player)
    {
        if (!BossHelper.IsLeft(controlMap.GetIndexCell(player.transform.position), controlMap.listNoteMap, controlMap.columns, controlMap.rows)
        || !BossHelper.IsRight(controlMap.GetIndexCell(player.transform.position), controlMap.listNoteMap, controlMap.columns, controlMap.rows)
         || !BossHelper.IsUp(controlMap.GetIndexCell(player.transform.position), controlMap.listNoteMap, controlMap.columns, controlMap.rows)
        || !BossHelper.IsDown(controlMap.GetIndexCell(player.transform.position), controlMap.listNoteMap, controlMap.columns, controlMap.rows))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Returns the number of the first BossHelper test that fails for the player's cell, checked in
    /// the order IsUp (0), IsLeft (1), IsDown (2), IsRight (3). Returns -1 when all four pass.
    /// These numbers are the edge numbers InitBoss uses.
    /// </summary>
    private int CheckAreaPlayer(MapControl controlMap, PlayerBehavior player)
    {
        //Xét vùng
        if (!BossHelper.IsUp(controlMap.GetIndexCell(player.transform.position), controlMap.listNoteMap, controlMap.columns, controlMap.rows))
        {
            return 0;
        }
        else if (!BossHelper.IsLeft(controlMap.GetIndexCell(player.transform.position), controlMap.listNoteMap, controlMap.columns, controlMap.rows))
        {
            return 1;
        }
        else if (!BossHelper.IsDown(controlMap.GetIndexCell(player.transform.position), controlMap.listNoteMap, controlMap.columns, controlMap.rows))
        {
            return 2;
        }
        else if (!BossHelper.IsRight(controlMap.GetIndexCell(player.transform.position), controlMap.listNoteMap, controlMap.columns, controlMap.rows))
        {
            return 3;
        }
        else
        {
            return -1;
        }
    }

    /// <summary>
    /// Refreshes both boss-grid indices each tick; CheckPlayer reads them later. On a cell centre
    /// with no skill running, a player in the boss's column (or row, on areas 1 and 3) or next to
    /// it triggers the line attack. Otherwise the first ready skill in the order storm, meteorites,
    /// Skill3 is used. Between cell centres only the teleport can start.
    /// </summary>
    private void CheckUseSkill(MapControl controlMap, PlayerBehavior player)
    {
        indexCellBoss = controlMap.GetIndexCellBoss(transform.position);
        indexCellPlayer = controlMap.GetIndexCellBoss(player.transform.position);
        if (areaCurent == 0 || areaCurent == 2)
        {
            if (Mathf.Abs(transform.position.x - controlMap.listPositionCellBoss[indexCellBoss].x) < characterInfo.speed * Time.fixedDeltaTime)
            {
                if (!isUseSkill)
                {
                    // Passing indexCellPlayer - 1 and + 1 widens the check to neighbouring
                    // columns: a boss on cell 10 fires for player cells 51, 52 or 53.
                    if (CheckPositionVertical(indexCellBoss, indexCellPlayer, 21, 15)
                    || CheckPositionVertical(indexCellBoss, indexCellPlayer - 1, 21, 15)
                    || CheckPositionVertical(indexCellBoss, indexCellPlayer + 1, 21, 15))
                    {
                        Skill1();
                        // Targeting its own cell makes Move stop the boss instead of picking a new
                        // path while isAttack is true.
                        target = indexCellBoss;
                        isAttack = true;
                    }
                    else
                    {
                        isAttack = false;
                        if (!isSkill)
                        {
                            Skill();
                        }
                        else if (!isSkill2)
                        {
                            // The chain is else-if, so Skill3 is only considered while the
                            // meteorites are cooling down. At 250 hp with the storm on cooldown, a
                            // ready meteorite shower is cast first, and Skill3 follows on a later
                            // tick.
                            if (characterInfo.hp < hpMeteorite)
                            {
                                Skill2();
                            }
                        }
                        else if (!isSkill3)
                        {
                            if (characterInfo.hp < hpCallEnemy)
                            {
                                Skill3();
                            }
                        }
                    }
                }
            }
            else
            {
                if (!isUseSkill && !isSkill4)
                {
                    // The timer is reset before Skill4, so the next teleport again needs at least
                    // 10 s of movement.
                    if (timeBlink < timeBossRun)
                    {
                        timeBossRun = 0;
                        Skill4();
                    }
                    else if (timeMinBlink < timeBossRun)
                    {
                        if (CheckPosPlayer(controlMap, player))
                        {
                            timeBossRun = 0;
                            Skill4();
                        }
                    }
                }
            }

        }
        if (areaCurent == 1 || areaCurent == 3)
        {
            if (Mathf.Abs(transform.position.z - controlMap.listPositionCellBoss[indexCellBoss].z) < characterInfo.speed * Time.fixedDeltaTime)
            {
                if (!isUseSkill)
                {
                    // The player - 1 and + 1 indices can wrap across rows. A boss on 147 (row 7)
                    // also fires for a player on 168, the first cell of row 8, because 167 is in
                    // row 7.
                    if (CheckPositionHorizontal(indexCellBoss, indexCellPlayer, 21, 15)
                    || CheckPositionHorizontal(indexCellBoss, indexCellPlayer - 1, 21, 15)
                    || CheckPositionHorizontal(indexCellBoss, indexCellPlayer + 1, 21, 15))
                    {
                        Skill1();
                        target = indexCellBoss;
                        isAttack = true;
                    }
                    else
                    {
                        isAttack = false;
                        if (!isSkill)
                        {
                            Skill();
                        }
                        else if (!isSkill2)
                        {
                            if (characterInfo.hp < hpMeteorite)
                            {
                                Skill2();
                            }
                        }
                        else if (!isSkill3)
                        {
                            if (characterInfo.hp < hpCallEnemy)
                            {
                                Skill3();
                            }
                        }
                    }
                }
            }
            else
            {
                if (!isUseSkill && !isSkill4)
                {
                    if (timeBlink < timeBossRun)
                    {
                        timeBossRun = 0;
                        Skill4();
                    }
                    else if (timeMinBlink < timeBossRun)
                    {
                        if (CheckPosPlayer(controlMap, player))
                        {
                            timeBossRun = 0;
                            Skill4();
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Storm: turns the model toward the player, stops movement and plays skill animation 1, then
    /// IESkill spawns the effect and runs the cooldown. isSkill stays true from here until IESkill
    /// finishes.
    /// </summary>
    public override void Skill()
    {
        SoundManager.instance.PlayFxSound("ItemToss", false);
        isUseSkill = true;
        isSkill = true;
        transCharacter.localEulerAngles = Vector3.zero;
        quanternion = Quaternion.LookRotation((-transform.position + MainManage.instance.player.transform.position).normalized);
        transCharacter.rotation = quanternion;
        enemyState.isMove = false;
        StartCoroutine(AnimationSkill(1));
        StartCoroutine(IESkill());
    }

    IEnumerator IESkill()
    {


        // After 0.67 s the effect is taken from the pool. Only a newly created instance gets its
        // damage set from infoSkill1; a pooled one is used as it is.
        yield return timeStartSkill;
        tmpSkill = MainManage.instance.poolManager.effectStorm.New();
        if (tmpSkill == null)
        {
            tmpSkill = Instantiate(MainManage.instance.dataInGame.listPrefabEffect[4]);
            Skill1BossSaturn skill1BossSaturn = tmpSkill.GetComponent<Skill1BossSaturn>();
            skill1BossSaturn.damage = infoSkill1.damage[0];
        }
        tmpSkill.transform.parent = MainManage.instance.poolManager.transform;
        tmpSkill.transform.position = posMouth.position;
        tmpSkill.SetActive(true);
        // Movement resumes 1.65 s after the spawn, and the storm is ready again 5 s later, about
        // 7.3 s after the cast.
        yield return timeEndSkill;
        AnimationMove();
        isUseSkill = false;
        enemyState.isMove = true;
        yield return timeLoadSkill;
        isSkill = false;
    }

    /// <summary>
    /// The first storm becomes available 5 s after Start.
    /// </summary>
    IEnumerator IELoadSkill()
    {
        yield return timeLoadSkill;
        isSkill = false;
    }
    /// <summary>
    /// Line attack with no cooldown flag of its own: it can fire again as soon as IESkill1 clears
    /// isUseSkill, 2.8 s after the cast.
    /// </summary>
    public void Skill1()
    {
        isUseSkill = true;
        transCharacter.localEulerAngles = Vector3.zero;
        enemyState.isMove = false;
        StartCoroutine(AnimationSkill(2));
        StartCoroutine(IESkill1());
    }
    IEnumerator IESkill1()
    {
        yield return timeStartSkill1;
        // The line object receives the edge number, the boss position and the damage from
        // infoSkill2.
        skill1.Init(areaCurent, transform.position, infoSkill2.damage[0]);
        skill1.gameObject.SetActive(true);
        yield return timeEndSkill1;
        AnimationMove();
        isUseSkill = false;
        enemyState.isMove = true;
    }
    /// <summary>
    /// Meteorites neither set isUseSkill nor stop the boss, so it keeps moving and can cast other
    /// skills meanwhile. The shower lands 2 s after the cast, and the next one is possible 8 s
    /// after that.
    /// </summary>
    public void Skill2()
    {
        SoundManager.instance.PlayFxSound("MeteoriteFalling", false);
        isSkill2 = true;
        StartCoroutine(IESkill2());
    }
    IEnumerator IESkill2()
    {
        yield return timeStartSkill2;
        SetPostMeteorite(mapControl);
        yield return timeLoadSkill2;
        isSkill2 = false;
    }

    /// <summary>
    /// Collects every map cell whose note value is 0 and drops meteorites on a third of them. Cells
    /// are picked at random without repeats, because each chosen index is removed. Example: 90 free
    /// cells give 30 meteorites, and fewer than 3 free cells give none.
    /// </summary>
    private void SetPostMeteorite(MapControl controlMap)
    {
        List<int> tmpList = new List<int>();
        for (int i = 0; i < controlMap.listNoteMap.Length; i++)
        {
            if (controlMap.listNoteMap[i].value == 0)
            {
                tmpList.Add(i);
            }
        }
        int tmpCount = tmpList.Count / 3;
        int r;
        for (int i = 0; i < tmpCount; i++)
        {
            r = Random.Range(0, tmpList.Count);
            SpawnMeteorite(controlMap.listPositionCell[tmpList[r]], MainManage.instance.dataInGame.listPrefabEffect[2]);
            tmpList.RemoveAt(r);
        }
    }

    /// <summary>
    /// Takes a meteorite from the pool, or creates one from the prefab and sets its damage from
    /// infoSkill3. It then parents the meteorite under the pool and activates it at pos.
    /// </summary>
    private void SpawnMeteorite(Vector3 pos, GameObject gMeteorite)
    {
        GameObject tmpMeteorite = MainManage.instance.poolManager.meteorite.New();
        if (tmpMeteorite == null)
        {
            tmpMeteorite = Instantiate(gMeteorite);
            SkillMeteorite skillMeteorite = tmpMeteorite.GetComponent<SkillMeteorite>();
            skillMeteorite.dame = infoSkill3.damage[0];
        }
        tmpMeteorite.transform.parent = MainManage.instance.poolManager.transform;
        tmpMeteorite.transform.position = pos;
        tmpMeteorite.SetActive(true);
    }
    /// <summary>
    /// Plays the roar and skill animation 3 and stops the boss for 1.5 s; isSkill3 stays set
    /// afterwards.
    /// </summary>
    public void Skill3()
    {
        SoundManager.instance.PlayFxSound("Roar", false);
        isSkill3 = true;
        isUseSkill = true;
        transCharacter.localEulerAngles = Vector3.zero;
        enemyState.isMove = false;
        StartCoroutine(AnimationSkill(3));
        StartCoroutine(IESkill3());
    }
    IEnumerator IESkill3()
    {
        yield return timeStartSkill3;

        yield return timeEndSkill3;
        AnimationMove();
        isUseSkill = false;
        enemyState.isMove = true;
    }
    /// <summary>
    /// Teleport: plays animation 4, then IESkill4 waits 3 s, moves the boss with InitBoss,
    /// reactivates transCharacter and plays animation 5. The reset step of animation 5 checks for a
    /// landing hit.
    /// </summary>
    public void Skill4()
    {
        SoundManager.instance.PlayFxSound("Teleport", false);
        isUseSkill = true;
        isSkill4 = true;
        transCharacter.localEulerAngles = Vector3.zero;
        enemyState.isMove = false;
        StartCoroutine(AnimationSkill(4));
        StartCoroutine(IESkill4());
    }

    IEnumerator IESkill4()
    {
        yield return timeStartSkill4;
        // isInit is false by now, so InitBoss picks a new edge from the player's position or from
        // randomArea.
        InitBoss();
        transCharacter.gameObject.SetActive(true);
        StartCoroutine(AnimationSkill(5));
        yield return timeEndSkill4;

        AnimationMove();
        isUseSkill = false;
        // isSkill4 blocks a second teleport until 4.5 s after the cast.
        isSkill4 = false;
        enemyState.isMove = true;
    }

    /// <summary>
    /// Damages the player once with characterInfo.damage when their boss-grid cell is two rows or
    /// columns from the boss into the arena, or one of the two cells beside that cell along the
    /// edge. It uses indexCellBoss and indexCellPlayer as CheckUseSkill last stored them. Example
    /// for area 0 with the boss on cell 10: cells 51, 52 and 53 are hit.
    /// </summary>
    private void CheckPlayer(PlayerBehavior player)
    {
        switch (areaCurent)
        {
            case 0:
                if (indexCellPlayer == indexCellBoss + 42)
                {
                    player.HP(characterInfo.damage);
                }
                else
                {
                    if (indexCellPlayer == indexCellBoss + 42 + 1)
                    {
                        player.HP(characterInfo.damage);
                    }
                    else
                    {
                        if (indexCellPlayer == indexCellBoss + 42 - 1)
                        {
                            player.HP(characterInfo.damage);
                        }
                    }
                }
                break;
            case 1:
                if (indexCellPlayer == indexCellBoss + 2)
                {
                    player.HP(characterInfo.damage);
                }
                else
                {
                    if (indexCellPlayer == indexCellBoss + 2 + 21)
                    {
                        player.HP(characterInfo.damage);
                    }
                    else
                    {
                        if (indexCellPlayer == indexCellBoss + 2 - 21)
                        {
                            player.HP(characterInfo.damage);
                        }
                    }
                }
                break;
            case 2:
                if (indexCellPlayer == indexCellBoss - 42)
                {
                    player.HP(characterInfo.damage);
                }
                else
                {
                    if (indexCellPlayer == indexCellBoss - 42 + 1)
                    {
                        player.HP(characterInfo.damage);
                    }
                    else
                    {
                        if (indexCellPlayer == indexCellBoss - 42 - 1)
                        {
                            player.HP(characterInfo.damage);
                        }
                    }
                }
                break;
            case 3:
                if (indexCellPlayer == indexCellBoss - 2)
                {
                    player.HP(characterInfo.damage);
                }
                else
                {
                    if (indexCellPlayer == indexCellBoss - 2 + 21)
                    {
                        player.HP(characterInfo.damage);
                    }
                    else
                    {
                        if (indexCellPlayer == indexCellBoss - 2 - 21)
                        {
                            player.HP(characterInfo.damage);
                        }
                    }
                }
                break;
        }
    }

    private void AnimationMove()
    {
        aniControl.SetBool("isMove", true);
        aniControl.SetBool("isIdle", false);
    }

    private void AnimationIdle()
    {
        aniControl.SetBool("isMove", false);
        aniControl.SetBool("isIdle", true);
    }

    /// <summary>
    /// Sets the skill animator integer, resets it to 0 after 0.5 s and returns to idle. Each
    /// caller's skill coroutine waits longer than 0.5 s before it switches to the move animation.
    /// </summary>
    IEnumerator AnimationSkill(int idSkill)
    {
        aniControl.SetInteger("skill", idSkill);
        yield return timeResetSkill;
        // Only IESkill4 starts id 5, so the landing hit is checked 0.5 s after the boss reappears.
        if (idSkill == 5)
        {
            CheckPlayer(MainManage.instance.player);
        }
        aniControl.SetInteger("skill", 0);

        AnimationIdle();
    }

    /// <summary>
    /// Applies the change through the base class, then sets the boss bar to hp divided by max hp;
    /// for example, 250 of 1000 gives 0.25.
    /// </summary>
    public override void HP(float hp)
    {
        base.HP(hp);
        MainManage.instance.campaignSceneManager.uiSceneCampain.imgHPBoss.fillAmount = characterInfo.hp / characterInfo.GetHPMax();
        // isDie guards this branch so the die trigger and MainManage.Win run only once.
        if (characterInfo.hp <= 0 && !enemyState.isDie)
        {
            MainManage.instance.campaignSceneManager.uiSceneCampain.imgHPBoss.fillAmount = 0;
            enemyState.isMove = false;
            enemyState.isDie = true;
            aniControl.SetTrigger("die");
            MainManage.instance.Win();
        }
    }
}
