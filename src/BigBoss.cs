/*
 * Runs a boss enemy that occupies one of three three-cell-deep edge strips of an 11-row by
 * 17-column cell grid: the top rows (cells 0–50), the left columns 0–2 or the right columns 14–16.
 * Entering a strip saves and zeroes the strip's map node values and hides its elements; leaving it
 * restores both. Inside the strip the boss patrols a lane one cell in from the edge, and FindPath
 * picks targets near the player. FixedUpdate drives everything through Move. While the boss is
 * active, Move may teleport it (Blink, BlinkIE, InitBoss), fire freeze waves across the grid
 * (UseSkill, Skill, FreezeMap) or strike a player who enters its strip (CheckPlayer, Skill1), with
 * isBlink, enemyState.isMove and the cooldown flags deciding what may start.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BigBoss : Enemy
{
    public Animator animator;
    public GameObject boss;
    /// <summary>
    /// Strip the boss occupies: 0 is the top rows, 1 the left columns and 2 the right columns. Any
    /// other value makes every switch in this class do nothing. The first InitBoss call, from
    /// Start, keeps whatever value this has.
    /// </summary>
    public int areaCurent;
    /// <summary>
    /// Depth of each strip in cells, so the strip index tables hold 17*area or 11*area entries.
    /// </summary>
    private int area=3;

    private Vector3 angle = Vector3.zero;
    /// <summary>
    /// Lane cells the boss walks along in each strip, filled in Start; for example, the up lane is
    /// row 1, columns 1–15, cells 18–32.
    /// </summary>
    private int[] arrayCellMoveUp;
    private int[] arrayCellMoveLeft;
    private int[] arrayCellMoveRight;

    /// <summary>
    /// Saved node values of each strip, aligned index by index with the matching arrayAreaMove*
    /// table; ChangeMap fills them and UpdateMap writes them back.
    /// </summary>
    private int[] arrayMapUp;
    private int[] arrayMapLeft;
    private int[] arrayMapRight;

    /// <summary>
    /// Every cell index inside each strip, used to save and zero node values, hide or show elements
    /// and test whether the player stands in the strip.
    /// </summary>
    private int[] arrayAreaMoveUp;
    private int[] arrayAreaMoveLeft;
    private int[] arrayAreaMoveRight;

    /// <summary>
    /// Still false during the first InitBoss call, so the random strip swap there is skipped.
    /// </summary>
    private bool isInit;
    /// <summary>
    /// True while the boss is placed and active; Move does nothing while it is false, which is
    /// during BlinkIE and from InitBoss until FindPath's first call.
    /// </summary>
    public bool isBlink;

    /// <summary>
    /// Lane of the current strip; target is an index into this array, not a grid cell index.
    /// </summary>
    private int[] arrayCellMoveCurrent;
    private int target;

    /// <summary>
    /// True only for the top strip, whose lane runs along x; the side lanes run along z, so arrival
    /// and centring checks switch axis on this flag.
    /// </summary>
    private bool isVertical;

    /// <summary>
    /// Holds the two strip ids the boss is not in; InitBoss swaps the chosen entry with areaCurent,
    /// so the pair always stays the complement of the current strip.
    /// </summary>
    private int[] random = new int[] { 1, 2 };

    private WaitForSeconds timeIntro = new WaitForSeconds(4);

    private WaitForSeconds timeSkill = new WaitForSeconds(2);
    private WaitForSeconds timeSkill1 = new WaitForSeconds(1);
    private WaitForSeconds timeLoadSkill = new WaitForSeconds(3);
    private WaitForSeconds timeLoadSkillSpecial=new WaitForSeconds(2);
    private WaitForSeconds timeCheckUseSkillSpecial = new WaitForSeconds(0.5f);

    /// <summary>
    /// Grid cells of the boss and player, refreshed by UseSkill on each active step and then read
    /// by CheckPlayer and Skill1.
    /// </summary>
    private int indexCellBoss;
    private int indexCellPlayer;
    private Vector3 direction = Vector3.zero;

    /// <summary>
    /// Cooldown flags, each cleared when its skill starts and set again by the matching Load
    /// coroutine, or at the end of Skill1 for isUseSkill1. Blink requires the first three to be
    /// true.
    /// </summary>
    private bool isUseSkill = true;
    private bool isUseSkill1 = true;
    private bool isUseSkillSpecial=true;
    /// <summary>
    /// Limits RandomSkillSpecial to one roll per 0.5 s.
    /// </summary>
    private bool isCheckUseSkillSpecial = true;

    /// <summary>
    /// Boss cell where the last directed skill fired, so UseSkill fires at most once per cell until
    /// the boss moves on.
    /// </summary>
    private int indexCheck = -1;

    private List<GameObject> listStorm;

    /// <summary>
    /// Seconds of timeRun before Blink is considered; BlinkIE resets timeRun to zero.
    /// </summary>
    private float timeBlink = 10;
    private float timeRun;

    private bool isFindPlayer;

    /// <summary>
    /// One-shot request for FixedUpdate to turn the model toward direction; Skill1 sets it and
    /// RotationBoss clears it.
    /// </summary>
    private bool isOnlyRotation;
    // Start is called before the first frame update
    void Start()
    {
        mapControl = MainManage.instance.mapController;
        // These allocations are replaced a few lines below by the Get* results, which have the
        // same lengths (15, 9, 9, 51, 33, 33) for an 11 by 17 grid.
        arrayCellMoveUp = new int[15];
        arrayCellMoveLeft = new int[9];
        arrayCellMoveRight = new int[9];

        arrayAreaMoveUp = new int[17 * area];
        arrayAreaMoveLeft = new int[11 * area];
        arrayAreaMoveRight = new int[11 * area];


        // The save buffers must be exactly as long as the strip tables, because UpdateMap and
        // ChangeMap index both with the same i.
        arrayMapUp = new int[17 * area];
        arrayMapLeft = new int[11 * area];
        arrayMapRight = new int[11 * area];

        arrayAreaMoveUp = GetListAreaMoveUpBoss(11, 17, area);
        arrayAreaMoveLeft = GetListAreaMoveLeftBoss(11, 17, area);
        arrayAreaMoveRight = GetListAreaMoveRightBoss(11, 17, area);

        arrayCellMoveUp = GetListCellMoveUpBoss(11, 17);
        arrayCellMoveLeft = GetListCellMoveLeftBoss(11, 17);
        arrayCellMoveRight = GetListCellMoveRightBoss(11, 17);

        characterInfo = new CharacterInfo();

        // isInit is set only after this call, so the first placement uses the current areaCurent
        // instead of a random strip.
        InitBoss(-1);
        isInit = true;
    }

    private void FixedUpdate()
    {
        // timeRun counts physics seconds since the last blink. Move runs the boss's behaviour on
        // each physics step, and the rotation is applied after the move only when Skill1 asked for
        // it.
        timeRun += Time.fixedDeltaTime;
        Move(direction);
        if (isOnlyRotation)
        {
            RotationBoss(direction);
        }
    }

    private IEnumerator IntroIE()
    {
        // Pause of four seconds after every placement before the boss starts walking.
        yield return timeIntro;
        enemyState.isMove = true;
    }

    /// <summary>
    /// Picks the next lane index target and sets direction from lane cell indexCell toward it.
    /// While active, the start becomes the previous target, so the passed index is ignored. It
    /// takes the first lane cell in the player's column (top strip) or within 11 indices of the
    /// player (sides), re-rolls at random if that is already the target, and falls back to a random
    /// target when nothing matches.
    /// </summary>
    private void FindPath(int[] array,MapControl controlMap,int indexCell)
    {
        direction = Vector3.zero;
        if (isBlink)
        {
            indexCell = target;

            for (int i = 0; i < array.Length; i++)
            {
                isFindPlayer = false;
                if(isVertical)
                {
                    // Example: lane cell 20 and player cell 71 differ by 51, a multiple of 17, so
                    // both are in column 3.
                    if ((array[i] - controlMap.GetIndexCell(MainManage.instance.player.transform.position)) % 17== 0)
                    {
                        if (target == i)
                        {
                            target = Random.Range(0, array.Length);
                        }
                        else
                        {
                            target = i;
                        }
                        isFindPlayer = true;
                        break;
                    }
                }
                else if (Mathf.Abs(array[i] - controlMap.GetIndexCell(MainManage.instance.player.transform.position)) < 11)
                {
                    if (target == i)
                    {
                        target = Random.Range(0, array.Length);
                    }
                    else
                    {
                        target = i;
                    }
                    isFindPlayer = true;
                    break;
                }
            }
            if (!isFindPlayer)
            {
                target = Random.Range(0, array.Length);
            }
        }
        else
        {
            // First call after InitBoss: marks the boss active but halted, picks a random target
            // and starts the intro pause.
            isBlink = true;
            enemyState.isMove = false;
            target = Random.Range(0, array.Length);
            StartCoroutine(IntroIE());

        }

        // If target equals the start cell, the difference is zero and direction stays a zero
        // vector.
        direction = (controlMap.listPositionCell[array[target]] - controlMap.listPositionCell[array[indexCell]]).normalized;
        print(direction);
    }

    /// <summary>
    /// Writes the saved values back into the current strip's nodes; it must follow a ChangeMap made
    /// with the same areaCurent, since the buffer is chosen by areaCurent.
    /// </summary>
    private void UpdateMap()
    {
        switch (areaCurent)
        {
            case 0:
                for (int i = 0; i < arrayAreaMoveUp.Length; i++)
                {
                    mapControl.listNoteMap[arrayAreaMoveUp[i]].value = arrayMapUp[i];
                }
                break;
            case 1:
                for(int i=0;i<arrayAreaMoveLeft.Length;i++)
                {
                    mapControl.listNoteMap[arrayAreaMoveLeft[i]].value = arrayMapLeft[i];
                }
                break;
            case 2:
                for (int i = 0; i < arrayAreaMoveRight.Length; i++)
                {
                    mapControl.listNoteMap[arrayAreaMoveRight[i]].value = arrayMapRight[i];
                }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Saves the current strip's node values into its buffer and zeroes them; areaCurent must
    /// already name the new strip when this runs.
    /// </summary>
    private void ChangeMap()
    {
        switch (areaCurent)
        {
            case 0:
                for (int i = 0; i < arrayAreaMoveUp.Length; i++)
                {
                    arrayMapUp[i] = mapControl.listNoteMap[arrayAreaMoveUp[i]].value;
                    mapControl.listNoteMap[arrayAreaMoveUp[i]].value = 0;
                }
                break;
            case 1:
                for (int i = 0; i < arrayAreaMoveLeft.Length; i++)
                {
                    arrayMapLeft[i] = mapControl.listNoteMap[arrayAreaMoveLeft[i]].value;
                    mapControl.listNoteMap[arrayAreaMoveLeft[i]].value = 0;
                }
                break;
            case 2:
                for (int i = 0; i < arrayAreaMoveRight.Length; i++)
                {
                    arrayMapRight[i] = mapControl.listNoteMap[arrayAreaMoveRight[i]].value;
                    mapControl.listNoteMap[arrayAreaMoveRight[i]].value = 0;
                }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Undoes ChangeMap and SetBoss for the current strip: restores node values and reactivates the
    /// hidden elements. In the top strip only, a player standing on a cell whose element reappears
    /// gets HP(9999).
    /// </summary>
    private void RestoreMap()
    {
        UpdateMap();
        int index = mapControl.GetIndexCell(MainManage.instance.player.transform.position);
        switch (areaCurent)
        {
            case 0:
                for (int i = 0; i < arrayAreaMoveUp.Length; i++)
                {
                    if (mapControl.listElement[arrayAreaMoveUp[i]] != null)
                    {
                        if(index==arrayAreaMoveUp[i])
                        {
                            MainManage.instance.player.HP(9999);
                        }
                        mapControl.listElement[arrayAreaMoveUp[i]].SetActive(true);

                    }
                }
                break;
            case 2:
                for(int i=0;i<arrayAreaMoveRight.Length;i++)
                {
                    if (mapControl.listElement[arrayAreaMoveRight[i]] != null)
                    {
                        mapControl.listElement[arrayAreaMoveRight[i]].SetActive(true);
                    }
                }
                break;
            case 1:
                for(int i=0;i<arrayAreaMoveLeft.Length;i++)
                {
                    if (mapControl.listElement[arrayAreaMoveLeft[i]] != null)
                    {
                        mapControl.listElement[arrayAreaMoveLeft[i]].SetActive(true);
                    }
                }
                break;
            default:
                break;
        }

    }

    /// <summary>
    /// Puts the boss on a random lane cell, hides every element in the strip and calls HP(9999) on
    /// the player if they stand anywhere in it. It then starts pathing from that lane index;
    /// because InitBoss cleared isBlink, FindPath takes its first-call branch.
    /// </summary>
    private void SetBoss(PlayerBehavior player,int[] arrayCellMove,int[] arrayAreaMove)
    {
        int rand = 0;
        rand= Random.Range(0, arrayCellMove.Length);
        arrayCellMoveCurrent = arrayCellMove;
        transform.position = mapControl.listPositionCell[arrayCellMove[rand]];
        for (int i = 0; i < arrayAreaMove.Length; i++)
        {
            if (mapControl.listElement[arrayAreaMove[i]] != null)
            {
                mapControl.listElement[arrayAreaMove[i]].SetActive(false);
            }

            if (mapControl.GetIndexCell(player.transform.position) == arrayAreaMove[i])
            {
                player.HP(9999);
            }
        }
        FindPath(arrayCellMoveCurrent, mapControl, rand);
    }

    /// <summary>
    /// With area -1, picks one of the two other strips at random; otherwise moves to the given
    /// strip, restoring the old one first. Example with -1: areaCurent 0 and random {1,2} with rand
    /// 1 give areaCurent 2 and random {1,0}. ChangeMap then empties the new strip, and the switch
    /// sets the facing (y 180, 90 or 270) and lane.
    /// </summary>
    private void InitBoss(int area)
    {
        int randBefore=0;
        int rand = 0;
        isBlink = false;
        boss.SetActive(true);
        // Clears any model rotation left by Skill1 so the boss faces the strip's default
        // direction.
        transCharacter.localEulerAngles = Vector3.zero;
        if (area==-1)
        {
            // From BlinkIE the old strip has already been restored, so this branch only swaps ids.
            if(isInit)
            {
                randBefore = areaCurent;
                rand = Random.Range(0, 2);
                areaCurent = random[rand];
                random[rand] = randBefore;
            }
        }
        else
        {
            RestoreMap();
            // Keeps random equal to the two strips other than the new one, for the next random
            // blink.
            for(int i=0;i<random.Length;i++)
            {
                if(random[i]==area)
                {
                    random[i] = areaCurent;
                }
            }
            areaCurent = area;
        }

        ChangeMap();

        switch (areaCurent)
        {
            case 0:
                isVertical = true;
                angle.y = 180;
                transform.eulerAngles = angle;
                SetBoss(MainManage.instance.player, arrayCellMoveUp, arrayAreaMoveUp);
                break;
            case 1:
                isVertical = false;
                angle.y = 90;
                transform.eulerAngles = angle;
                SetBoss(MainManage.instance.player, arrayCellMoveLeft, arrayAreaMoveLeft);
                break;
            case 2:
                isVertical = false;
                angle.y = 270;
                transform.eulerAngles = angle;
                SetBoss(MainManage.instance.player, arrayCellMoveRight, arrayAreaMoveRight);
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// Lane along row 1: col-2 cells starting at col+1, which for 17 columns is cells 18..32.
    /// </summary>
    private int[] GetListCellMoveUpBoss(int row,int col)
    {
        int leng = col - 2;
        int[] arr = new int[leng];
        for (int i = 0; i < leng; i++)
        {
            arr[i] = col + i + 1;
        }
        return arr;
    }

    /// <summary>
    /// Same lane along row row-2; for 11 by 17 this is cells 154..168.
    /// </summary>
    private int[] GetListCellMoveDownBoss(int row, int col)
    {
        int leng = col - 2;
        int l = row - 2;
        int[] arr = new int[leng];
        for (int i = 0; i < leng; i++)
        {
            arr[i] = col * l + i + 1;
        }
        return arr;
    }

    /// <summary>
    /// Lane down column 1 over rows 1..row-2, giving 18, 35, …, 154 for 11 by 17; its length comes
    /// from row.
    /// </summary>
    private int[] GetListCellMoveLeftBoss(int row, int col)
    {
        int leng = row - 2;
        int[] arr = new int[leng];
        for (int i = 0; i < leng; i++)
        {
            arr[i] = col * (i + 1) + 1;
        }
        return arr;
    }

    /// <summary>
    /// Lane down column col-2 over rows 1..row-2, giving 32, 49, …, 168; here leng is the column
    /// offset and l the count.
    /// </summary>
    private int[] GetListCellMoveRightBoss(int row, int col)
    {
        int leng = col - 2;
        int l = row - 2;
        int[] arr = new int[l];
        for (int i = 0; i < l; i++)
        {
            arr[i] = col * (i + 1) + leng;
        }
        return arr;
    }

    /// <summary>
    /// First area rows in row-major order: cells 0..col*area-1, which is 0..50 for 17 columns and
    /// area 3.
    /// </summary>
    private int[] GetListAreaMoveUpBoss(int row, int col,int area)
    {
        int[] arr = new int[col*area];
        for (int j = 0; j < area; j++)
        {
            for (int i = 0; i < col; i++)
            {
                arr[j*col+ i] = col * j + i;
            }
        }
        return arr;
    }



    /// <summary>
    /// First area columns, one column at a time: column 0 as 0, 17, …, 170, then columns 1 and 2,
    /// giving 33 cells.
    /// </summary>
    private int[] GetListAreaMoveLeftBoss(int row, int col,int area)
    {
        int[] arr = new int[row*area];
        for (int j = 0; j < area; j++)
        {
            for (int i = 0; i < row; i++)
            {
                arr[j* row + i] = col * i + j;
            }
        }
        return arr;
    }

    /// <summary>
    /// Last area columns: column col-area+j, which is 14, 15 and 16 for 17 columns.
    /// </summary>
    private int[] GetListAreaMoveRightBoss(int row, int col,int area)
    {
        int[] arr = new int[row*area];
        for (int j = 0; j < area; j++)
        {
            for (int i = 0; i < row; i++)
            {
                arr[j*row + i] = col * i + (col-area)+j;
            }
        }
        return arr;
    }

    /// <summary>
    /// Steps sizeExplosion cells downward from indexBomb, one row (columns) at a time, and collects
    /// each one's lower neighbour from Helper, dropping -1 and -2 results. The list is ordered away
    /// from the start, which mmm relies on to time the wave.
    /// </summary>
    public static List<int> GetListIndexFreezeCellDown(NodeMap[] matrix, int indexBomb, int sizeExplosion, int columns,
        int rows)
    {
        List<int> result = new List<int>();

        int currentIndexBomb;
        int index;
        for (int i = 0; i < sizeExplosion; i++)
        {
            currentIndexBomb = indexBomb + i * columns;
            index = Helper.GetIndexNeighboorDown(currentIndexBomb, matrix, columns, rows);
            if (index != -1 && index != -2)
            {
                result.Add(index);
            }
        }

        return result;
    }

    /// <summary>
    /// Same walk stepping one cell left each time and collecting left neighbours.
    /// </summary>
    public static List<int> GetListIndexFreezeCellLeft(NodeMap[] matrix, int indexBomb, int sizeExplosion, int columns,
        int rows)
    {
        List<int> result = new List<int>();

        int currentIndexBomb;
        int index;
        for (int i = 0; i < sizeExplosion; i++)
        {
            currentIndexBomb = indexBomb - i;
            index = Helper.GetIndexNeighboorLeft(currentIndexBomb, matrix, columns, rows);
            if (index != -1 && index != -2)
            {
                result.Add(index);
            }
        }

        return result;
    }

    /// <summary>
    /// Same walk stepping one cell right each time and collecting right neighbours.
    /// </summary>
    public static List<int> GetListIndexFreezeCellRight(NodeMap[] matrix, int indexBomb, int sizeExplosion, int columns,
        int rows)
    {
        List<int> result = new List<int>();

        int currentIndexBomb;
        int index;
        for (int i = 0; i < sizeExplosion; i++)
        {
            currentIndexBomb = indexBomb + i;
            index = Helper.GetIndexNeighboorRight(currentIndexBomb, matrix, columns, rows);
            if (index != -1 && index != -2)
            {
                result.Add(index);
            }
        }

        return result;
    }

    /// <summary>
    /// Decides on a teleport only while active and with every cooldown clear. The player's column
    /// is cell % 17. Columns 0–2 send the boss to the left strip, or to the top if it is already
    /// there and the player is in the top rows (cell &lt; 51). Columns 14–16 do the same with the
    /// right strip. Example: player cell 36 is column 2, so a boss in the top strip blinks to 1.
    /// </summary>
    private void Blink (MapControl controlMap, PlayerBehavior player)
    {
        if(isUseSkill)
        {
            if (isBlink)
            {
                if(isUseSkill1)
                {
                    if(isUseSkillSpecial)
                    {
                        if(controlMap.GetIndexCell(player.transform.position) %17 < 3)
                        {
                            if(areaCurent!=1)
                            {
                                StartCoroutine(BlinkIE(1));
                                return;
                            }
                            else
                            {
                                if(controlMap.GetIndexCell(player.transform.position)<51)
                                {
                                    StartCoroutine(BlinkIE(0));
                                    return;
                                }
                            }
                        }
                        if(controlMap.GetIndexCell(player.transform.position)%17>13)
                        {
                            if (areaCurent != 2)
                            {
                                StartCoroutine(BlinkIE(2));
                                return;
                            }
                            else
                            {
                                if (controlMap.GetIndexCell(player.transform.position) < 51)
                                {
                                    StartCoroutine(BlinkIE(0));
                                    return;
                                }
                            }
                        }
                        // After 50 s without a blink: a player in rows 0–9 (cell < 170) pulls the
                        // boss to the top strip if it is elsewhere, and a player in row 10
                        // triggers a random other strip.
                        if(timeRun>50)
                        {
                            if(controlMap.GetIndexCell(player.transform.position)<170)
                            {
                                if (areaCurent != 0)
                                {
                                    StartCoroutine(BlinkIE(0));
                                    return;
                                }
                            }
                            else
                            {
                                StartCoroutine(BlinkIE(-1));
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Clearing isBlink first stops Move, so no skills or second blink start during the 3 s
    /// animation. The old strip is restored after 1 s, and InitBoss then places the boss, which
    /// waits through IntroIE.
    /// </summary>
    private IEnumerator BlinkIE(int area)
    {
        timeRun = 0;
        isBlink = false;
        animator.SetBool("Blink", true);
        yield return new WaitForSeconds(1);
        RestoreMap();
        yield return new WaitForSeconds(2);
        animator.SetBool("Blink", false);
        InitBoss(area);

    }

    private void SkillSpecial()
    {
    }

    /// <summary>
    /// While moving, fires RandomSkill at most once per boss cell when the player is ahead of the
    /// boss within one row or column of its line. The boss must also be within one physics step of
    /// its cell centre along the lane axis.
    /// </summary>
    public void UseSkill(MapControl controlMap, PlayerBehavior player)
    {
        indexCellBoss = controlMap.GetIndexCell(transform.position);
        indexCellPlayer = controlMap.GetIndexCell(player.transform.position);
        
        if (indexCheck != indexCellBoss)
        {
            if (enemyState.isMove)
            {
                if (areaCurent == 0)
                {
                    // Top strip: the player must be more than one row below. The mod-17 test
                    // accepts the same or an adjacent column; for example, boss 20 and player 72
                    // give 72-20-1 = 51.
                    if ((indexCellBoss + 17) < indexCellPlayer)
                    {
                        if (Mathf.Abs(transform.position.x - controlMap.listPositionCell[indexCellBoss].x) < characterInfo.speed * Time.fixedDeltaTime)
                        {
                            if ((indexCellPlayer - indexCellBoss) % 17 == 0 || (indexCellPlayer - indexCellBoss
                                - 1) % 17 == 0
                                || (indexCellPlayer - indexCellBoss + 1) % 17 == 0)
                            {
                                indexCheck = indexCellBoss;
                                RandomSkill();
                            }
                        }
                    }
               
                }
                else if (areaCurent == 1)
                {
                    // Left strip: the player index must be beyond the next cell, with the player's
                    // row (cell / 17) within one of the boss's row.
                    if ((indexCellBoss + 1) < indexCellPlayer)
                    {
                        if (Mathf.Abs(transform.position.z - controlMap.listPositionCell[indexCellBoss].z) < characterInfo.speed * Time.fixedDeltaTime)
                        {
                            if ((indexCellPlayer) / 17 == (indexCellBoss) / 17 || (indexCellPlayer / 17) + 1 == (indexCellBoss) / 17 || (indexCellPlayer / 17) - 1 == (indexCellBoss) / 17)
                            {
                                indexCheck = indexCellBoss;
                                RandomSkill();

                            }
                        }

                    }
                }
                else
                {
                    // Right strip mirrors this: the player index must be below the previous cell.
                    if ((indexCellBoss - 1) > indexCellPlayer)
                    {
                        if (Mathf.Abs(transform.position.z - controlMap.listPositionCell[indexCellBoss].z) < characterInfo.speed * Time.fixedDeltaTime)
                        {
                            if ((indexCellPlayer) / 17 == (indexCellBoss) / 17 || (indexCellPlayer / 17) + 1 == (indexCellBoss) / 17 || (indexCellPlayer / 17) - 1 == (indexCellBoss) / 17)
                            {
                                indexCheck = indexCellBoss;
                                RandomSkill();
                            }
                        }

                    }
                }

                // Separate from the directed checks, centring on x also rolls the special skill;
                // this roll is limited by isCheckUseSkillSpecial, not by indexCheck.
                if (Mathf.Abs(transform.position.x - controlMap.listPositionCell[indexCellBoss].x) < characterInfo.speed * Time.fixedDeltaTime)
                {
                    RandomSkillSpecial();
                }
            }
        }
    }

    /// <summary>
    /// Ends the Skill animation after 2 s and lets the boss walk again.
    /// </summary>
    private IEnumerator SkillIE()
    {
        yield return timeSkill;
        animator.SetBool("Skill", false);
        
        enemyState.isMove = true;
        

    }

    /// <summary>
    /// Cooldown of 3 s for Skill; Blink also waits on this flag.
    /// </summary>
    private IEnumerator LoadSkill()
    {
        yield return timeLoadSkill;
        isUseSkill = true;
    }

    /// <summary>
    /// Cooldown of 2 s for the special skill, which Blink also waits on.
    /// </summary>
    private IEnumerator LoadSkillSpecial()
    {
        yield return timeLoadSkillSpecial;
        isUseSkillSpecial = true;
    }

    private IEnumerator checkSkillSpecial()
    {
        yield return timeCheckUseSkillSpecial;
        isCheckUseSkillSpecial = true;
    }
    /// <summary>
    /// Uses Skill and starts its reload when the cooldown is clear; otherwise falls back to a
    /// special-skill roll.
    /// </summary>
    private void RandomSkill()
    {
        int ran = 0;
        ran = Random.Range(0, 10);
        if(ran>-1)
        {
            if (isUseSkill)
            {
                isUseSkill = false;
                Skill();
                StartCoroutine(LoadSkill());
                
            }
            else
            {
                RandomSkillSpecial();
            }
        }
        else
        {
            RandomSkillSpecial();
        }
    }

    /// <summary>
    /// At most one roll per 0.5 s; values 5–9 out of 0–9 give an even chance, and the special skill
    /// runs only if its own cooldown is clear.
    /// </summary>
    private void RandomSkillSpecial()
    {
        int rand = 0;
        if (isCheckUseSkillSpecial)
        {
            isCheckUseSkillSpecial = false;
            StartCoroutine(checkSkillSpecial());
            rand= Random.Range(0, 10);
            if(rand>4)
            {
                if(isUseSkillSpecial)
                {
                    isUseSkillSpecial = false;
                    SkillSpecial();
                    StartCoroutine(LoadSkillSpecial());
                }
            }
        }
    }

    /// <summary>
    /// Starts three parallel freeze waves from the cells in front of the boss along three adjacent
    /// lines. Top strip: from one row below the boss's column and its neighbours, going down row-3
    /// = 8 steps. Left strip: from one cell right in the boss's row and the rows above and below,
    /// going right col-3 = 14 steps. Right strip mirrors this leftward. Example: boss at 20 gives
    /// starts 37, 38 and 36.
    /// </summary>
    private void FreezeMap(MapControl controlMap,int col,int row)
    {
        int ii;
        ii = controlMap.GetIndexCell(transform.position);
        switch(areaCurent)
        {
            case 0:
                ii +=col;
                StartCoroutine(mmm(GetListIndexFreezeCellDown(controlMap.listNoteMap,ii,row-3,col,row)));
                StartCoroutine(mmm(GetListIndexFreezeCellDown(controlMap.listNoteMap, ii+1, row-3, col, row)));
                StartCoroutine(mmm(GetListIndexFreezeCellDown(controlMap.listNoteMap, ii-1, row-3, col, row)));
                break;
            case 1:
                ii += 1;
                StartCoroutine(mmm(GetListIndexFreezeCellRight(controlMap.listNoteMap,ii,col-3,col,row)));
                StartCoroutine(mmm(GetListIndexFreezeCellRight(controlMap.listNoteMap, ii+col, col-3, col, row)));
                StartCoroutine(mmm(GetListIndexFreezeCellRight(controlMap.listNoteMap, ii-col, col-3, col, row)));
                break;
            case 2:
                ii -= 1;
                StartCoroutine(mmm(GetListIndexFreezeCellLeft(controlMap.listNoteMap,ii,col-3,col,row)));
                StartCoroutine(mmm(GetListIndexFreezeCellLeft(controlMap.listNoteMap, ii+col, col-3, col, row)));
                StartCoroutine(mmm(GetListIndexFreezeCellLeft(controlMap.listNoteMap, ii-col, col-3, col, row)));
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// After 1 s, steps through the cells 0.1 s apart and applies EffectedIce(80) while the player
    /// is on the current cell, so the freeze travels outward and the player can leave its path.
    /// </summary>
    private IEnumerator mmm(List<int> arr)
    {
        yield return new WaitForSeconds(1);
        for (int i = 0; i < arr.Count; i++)
        {
            if (mapControl.GetIndexCell(MainManage.instance.player.transform.position) == arr[i])
            {
                MainManage.instance.player.EffectedIce(80f);
            }
            yield return new WaitForSeconds(0.1f);
        }
    }

    /// <summary>
    /// Halts movement, squares up the model and plays the animation before the waves start; SkillIE
    /// resumes movement after 2 s. The grid is passed as 17 columns and 11 rows.
    /// </summary>
    public override void Skill()
    {
        enemyState.isMove = false;
        transCharacter.localEulerAngles = Vector3.zero;
        animator.SetBool("Skill", true);
        StartCoroutine(SkillIE());
        FreezeMap(mapControl, 17, 11);
    }

    /// <summary>
    /// Strike on a player inside the boss's strip, aimed by the direction CheckPlayer set, which
    /// FixedUpdate uses once to turn the model. Move keeps running, so after 0.5 s the hit test
    /// uses the latest indexCellPlayer from UseSkill.
    /// </summary>
    private IEnumerator Skill1(PlayerBehavior player)
    {
        enemyState.isMove = false;
        isUseSkill1 = false;
        isOnlyRotation = true;
        animator.SetBool("Skill", true);
        yield return new WaitForSeconds(0.5f);
        switch (areaCurent)
        {
            case 0:
                if (indexCellPlayer < 51)
                {
                    player.HP(9999);
                }

                break;
            case 1:
                for(int i=0;i<arrayAreaMoveLeft.Length;i++)
                {
                    if(indexCellPlayer==arrayAreaMoveLeft[i])
                    {
                        player.HP(9999);
                        break;
                    }
                }
                break;
            case 2:
                for (int i = 0; i < arrayAreaMoveRight.Length; i++)
                {
                    if (indexCellPlayer == arrayAreaMoveRight[i])
                    {
                        player.HP(9999);
                        break;
                    }
                }
                break;
            default:
                break;
        }
        // After a further second, ends the animation, re-enables Skill1 and picks a new path.
        // Movement resumes only if the player is alive.
        yield return timeSkill1;
        animator.SetBool("Skill", false);
        // LoadSkill1 only waits, so the reset of isUseSkill1 on the next line takes effect
        // immediately.
        StartCoroutine(LoadSkill1());
        isUseSkill1 = true;
        FindPath(arrayCellMoveCurrent, mapControl, 0);
        if (!player.playerState.isDie)
        {
            enemyState.isMove = true;
        }
    }

    private IEnumerator LoadSkill1()
    {
        yield return timeLoadSkill;
    }

    private void RotationBoss(Vector3 direct)
    {
        // Turns the model toward direct; a zero direct is possible when both cells share a row or
        // column.
        quanternion = Quaternion.LookRotation(direct);
        transCharacter.rotation = quanternion;
        isOnlyRotation = false;
    }

    /// <summary>
    /// Runs on each physics step only while the boss is active and alive. Order matters here:
    /// UseSkill refreshes indexCellBoss and indexCellPlayer before CheckPlayer reads them.
    /// </summary>
    public override void Move(Vector3 direct)
    {
        if (isBlink)
        {
            if(!enemyState.isDie)
            {
                base.Move(direct);

                if (timeRun > timeBlink)
                {
                    Blink(mapControl, MainManage.instance.player);
                }

                UseSkill(mapControl, MainManage.instance.player);
                CheckPlayer(MainManage.instance.player);
                // Once within one step of the target lane cell along the lane axis, FindPath
                // chains the next leg; the 0 passed is replaced by the current target.
                if (isVertical)
                {
                    if (Mathf.Abs(transform.position.x - mapControl.listPositionCell[arrayCellMoveCurrent[target]].x) < characterInfo.speed * Time.fixedDeltaTime)
                    {

                        FindPath(arrayCellMoveCurrent, mapControl, 0);
                    }
                }
                else
                {
                    if (Mathf.Abs(transform.position.z - mapControl.listPositionCell[arrayCellMoveCurrent[target]].z) < characterInfo.speed * Time.fixedDeltaTime)
                    {

                        FindPath(arrayCellMoveCurrent, mapControl, 0);
                    }
                }
            }
        }
    }

    /// <summary>
    /// When the player enters the strip while Skill1 is ready and the boss is moving, aims
    /// direction at the player's line and starts Skill1.
    /// </summary>
    private void CheckPlayer(PlayerBehavior player)
    {
        switch (areaCurent)
        {
            case 0:
                if (indexCellPlayer < 51)
                {
                    if (isUseSkill1 && enemyState.isMove)
                    {
                        // Top strip: the vector between the row-0 cells of the two columns, so it
                        // lies along x.
                        direction = (mapControl.listPositionCell[indexCellPlayer % 17] - mapControl.listPositionCell[indexCellBoss % 17]).normalized;
                        StartCoroutine(Skill1(player));
                    }
                }

                break;
            case 1:
                for (int i = 0; i < arrayAreaMoveLeft.Length; i++)
                {
                    if (indexCellPlayer == arrayAreaMoveLeft[i])
                    {
                        if (isUseSkill1 && enemyState.isMove)
                        {
                            // Side strips: the vector between the first cells of the two rows
                            // (cell / 17 * 17), so it lies along z; for example, player 60 maps to
                            // cell 51.
                            direction = (mapControl.listPositionCell[(indexCellPlayer / 17) * 17] - mapControl.listPositionCell[(indexCellBoss / 17) * 17]).normalized;
                            StartCoroutine(Skill1(player));
                        }
                    }
                }
                break;
            case 2:
                for (int i = 0; i < arrayAreaMoveRight.Length; i++)
                {
                    if (indexCellPlayer == arrayAreaMoveRight[i])
                    {
                        if (isUseSkill1 && enemyState.isMove)
                        {
                            direction = (mapControl.listPositionCell[(indexCellPlayer / 17) * 17] - mapControl.listPositionCell[(indexCellBoss / 17) * 17]).normalized;
                            StartCoroutine(Skill1(player));
                        }
                    }
                }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// After the base update of characterInfo.hp, a value of zero or below halts the boss, marks it
    /// dead so Move stops acting, and plays Die.
    /// </summary>
    public override void HP(float hp)
    {
        base.HP(hp);
        if (characterInfo.hp <= 0)
        {
            enemyState.isMove = false;
            enemyState.isDie = true;
            animator.SetBool("Die", true);
        }
    }


}
