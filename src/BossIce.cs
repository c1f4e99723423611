/*
 * Drives a boss that lives in one of three three-cell-thick strips along the top, left and right
 * edges of an 11-row by 17-column grid, walking back and forth along the strip's inner line of
 * cells. Start precomputes each strip's walk cells and covered cells. InitBoss then claims a
 * strip: ChangeMap saves and zeroes its node values, and SetBoss hides its elements, places the
 * boss and calls FindPath, which on the first call runs the intro instead. Each FixedUpdate calls
 * Move, which steps the boss, may teleport it to another strip through BlinkIE, tries the freeze,
 * the stomp (Skill1) and a storm, and picks a new target cell on arrival. The flags isBlink,
 * enemyState.isMove and the isUseSkill* cooldowns gate these steps, and RestoreMap must run on the
 * old strip before InitBoss moves to a new one.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BossIce : Enemy
{
    /// <summary>
    /// Receives the "run" bool and the IsBlink1, IsBlink2, IsSkill, IsSkill1 and IsDie triggers set
    /// in this class.
    /// </summary>
    public Animator animator;

    /// <summary>
    /// Hidden for the 1.5 s gap of a blink; its position is what CheckCollider tests against the
    /// player's cell.
    /// </summary>
    public GameObject boss;

    /// <summary>
    /// Strip the boss occupies: 0 is the top three rows (cells 0–50), 1 the left three columns, 2
    /// the right three columns; every switch below uses it to pick the Up, Left or Right arrays.
    /// </summary>
    public int areaCurent;

    /// <summary>
    /// hieu ung danh thuong cua boss
    /// </summary>
    public GameObject effectAttack;


    /// <summary>
    /// Thickness of each strip in cells; it sizes the saved-value arrays (17 × 3 = 51 for the top,
    /// 11 × 3 = 33 for each side).
    /// </summary>
    private int area = 3;

    /// <summary>
    /// True from the start of BlinkIE until the boss reappears; while set, Move does nothing,
    /// CheckCollider skips the contact hit and FindPath picks a random target.
    /// </summary>
    public bool isBlink = false;

    /// <summary>
    /// The two strips other than areaCurent; InitBoss swaps entries with areaCurent on each move so
    /// the pair stays the strips the boss is not in, given that the serialized areaCurent starts at
    /// 0.
    /// </summary>
    int[] random = { 1, 2 };

    /// <summary>
    /// Reused Euler angles; only y is set, to 180, 90 or 270 for the top, left or right strip.
    /// </summary>
    Vector3 angle = Vector3.zero;

    /// <summary>
    /// mang bao gom index cua cac cell trong position cell ma boss di chuyen qua
    /// </summary>
    int[] arrayCellMoveUp;
    /// <summary>
    /// The walk line is the strip's inner row or column, one cell in from the edge: with 11 × 17
    /// the top walk is cells 18–32, the left walk 18, 35 … 154 and the right walk 32, 49 … 168.
    /// </summary>
    int[] arrayCellMoveLeft;
    int[] arrayCellMoveRight;

    /// <summary>
    /// mang luu tru gia tri value cua map di qua cac cell
    /// </summary>
    int[] arrayMapUp;
    /// <summary>
    /// Filled by ChangeMap with the node values the strip had before the boss zeroed them, in the
    /// same order as the matching arrayAreaMove array, and written back by UpdateMap.
    /// </summary>
    int[] arrayMapLeft;
    int[] arrayMapRight;

    /// <summary>
    /// mang luu tru index cua cac cell trong node map va map element
    /// </summary>
    int[] arrayAreaMoveUp;
    /// <summary>
    /// The top list is row-major (0–50); the side lists run column by column, so entry i × 11 + j
    /// is row j of the strip's i-th column.
    /// </summary>
    int[] arrayAreaMoveLeft;
    int[] arrayAreaMoveRight;

    /// <summary>
    /// False until the first FindPath call starts IntroIE, which sets it; InitBoss only picks a new
    /// strip once it is true, so the first placement uses the serialized areaCurent.
    /// </summary>
    private bool isInit = false;

    /// <summary>
    /// mang index cac cell ma boss di chuyen qua trong area hien tai
    /// </summary>
    int[] arrayCellMoveCurrent;

    /// <summary>
    /// Pause after the boss appears before it starts moving.
    /// </summary>
    WaitForSeconds timeIntro = new WaitForSeconds(4f);

    /// <summary>
    /// Cooldown of the freeze skill, taken from the first skill's delay in InitInfoSkill; LoadSkill
    /// waits on it before setting isUseSkill again.
    /// </summary>
    WaitForSeconds timeLoadSkill ;

    /// <summary>
    /// How long the boss stands still after the freeze skill before SkillIE lets it move.
    /// </summary>
    WaitForSeconds timeSkill = new WaitForSeconds(2f);

    /// <summary>
    /// Recovery after the stomp in Skill1 before the boss can stomp again and walk on.
    /// </summary>
    WaitForSeconds timeSkill1 = new WaitForSeconds(1.7f);

    //thoi gian thoi chieu skill 1
    WaitForSeconds timeLoadSkillSpecial = new WaitForSeconds(5f);

    //thoi gian tan skill 1
    WaitForSeconds timeCheckUseSkillSpecial = new WaitForSeconds(0.5f);

    /// <summary>
    /// Index into arrayCellMoveCurrent, not a map cell, of the cell the boss is walking toward;
    /// once reached, FindPath treats it as the new origin.
    /// </summary>
    int target;

    /// <summary>
    /// huong di chuyen
    /// </summary>
    Vector3 direction = Vector3.zero;

    /// <summary>
    /// true => boss o khu vuc phia tren, di chuyen theo truc x
    /// false => boss o khu vuc trai hoac phai, di chuyen theo truc z
    /// </summary>
    private bool isVertical;

    /// <summary>
    /// Freeze ready; cleared by RandomSkill and set again by LoadSkill. While it is false, FindPath
    /// ignores the player and wanders.
    /// </summary>
    private bool isUseSkill =true;

    /// <summary>
    /// Stomp ready; it is false for the whole of Skill1, which also keeps Blink and a second stomp
    /// from starting.
    /// </summary>
    private bool isUseSkill1 =true;

    /// <summary>
    /// Storm ready; cleared when a storm is cast and reset by LoadSkillSpecial.
    /// </summary>
    private bool isUseSkillSpecial = true;

    /// <summary>
    /// Throttle on storm rolls: at most one roll per 0.5 s, whether or not the roll succeeds.
    /// </summary>
    private bool isCheckUseSkillSpecial =true;

    /// <summary>
    /// Boss cell at which the freeze decision last fired, so UseSkill acts once per cell passed
    /// rather than on every physics step spent in it; -1 means none yet.
    /// </summary>
    private int indexCheckSkill = -1;

    /// <summary>
    /// Seconds of walking before Move starts asking Blink whether to teleport; InitInfoSkill
    /// replaces it with the third skill's delay.
    /// </summary>
    private float timeBlinkMin = 10;

    /// <summary>
    /// After this many seconds Blink teleports even if the player has not entered another strip.
    /// </summary>
    private float timeBlinkMax  = 20;

    /// <summary>
    /// Map cells of boss and player, refreshed in UseSkill and read later in the same Move call by
    /// CheckPlayer, and by Skill1.
    /// </summary>
    private int indexCellBoss;
    private int indexCellPlayer;

    List<GameObject> listStorm;

    /// <summary>
    /// Middle walk cell of the current strip, where the stomp effect is shown.
    /// </summary>
    Vector3 posEffectAttack = Vector3.zero;

    /// <summary>
    /// Physics time since the last blink; BlinkIE resets it.
    /// </summary>
    float timeRun = 0;

    /// <summary>
    /// Set by FindPath when some walk cell lines up with the player.
    /// </summary>
    private bool isFindPlayer = false;

    GameObject tmpIce;

    GameObject tmpStorm;

    /// <summary>
    /// One-shot request for FixedUpdate to turn the model toward direction; set by Skill1 and
    /// cleared by RotationBoss.
    /// </summary>
    bool isOnlyRotation = false;

    /// <summary>
    /// info cac skill cua enemy
    /// </summary>
    EnemyAoe infoSkill1 ;
    /// <summary>
    /// The second entry of the enemy's skill list drives the storm (damage and cooldown); the third
    /// supplies only the minimum blink time.
    /// </summary>
    EnemyCooldown infoSkill2 ;
    EnemyCooldown infoSkill3;
  
    //danh sach bom nha PlayerBehavious
    Bomb[] listBomb;

    /// <summary>
    /// Order matters: the area and walk arrays must exist before InitBoss, which zeroes the
    /// starting strip's node values, hides its elements and, through SetBoss and FindPath, launches
    /// the intro because isInit is still false. The model stays hidden until IntroIE shows it.
    /// </summary>
    private void Start()
    {
        listBomb = MainManage.instance.listBomb;
        enemyState = new EnemyState();
        transCharacter.gameObject.SetActive(false);
        mapControl = MainManage.instance.mapController;

        arrayMapUp = new int[17 * area];
        arrayMapLeft = new int[11 * area];
        arrayMapRight = new int[11 * area];

        arrayAreaMoveUp = GetListAreaMoveUpBoss(11, 17, area);
        arrayAreaMoveLeft = GetListAreaMoveLeftBoss(11, 17, area);
        arrayAreaMoveRight = GetListAreaMoveRightBoss(11, 17, area);

        arrayCellMoveUp = GetListCellMoveUpBoss(11, 17);
        arrayCellMoveLeft = GetListCellMoveLeftBoss(11, 17);
        arrayCellMoveRight = GetListCellMoveRightBoss(11, 17);

        InitBoss();
    }

    /// <summary>
    /// load ngay cac gia tri skill
    /// </summary>
    public void InitInfoSkill()
    {
        // The casts expect the list order Aoe, Cooldown, Cooldown; any other type at these
        // positions throws InvalidCastException. Only delay[0] and damage[0] are read.
        infoSkill1 = (EnemyAoe)(characterInfo.infoEnemy.skill[0]);
        infoSkill2 = (EnemyCooldown)(characterInfo.infoEnemy.skill[1]);
        infoSkill3 = (EnemyCooldown)(characterInfo.infoEnemy.skill[2]);

        timeLoadSkill = new WaitForSeconds(infoSkill1.delay[0]);
        timeLoadSkillSpecial = new WaitForSeconds(infoSkill2.delay[0]);
        timeBlinkMin = infoSkill3.delay[0];
    }


    /// <summary>
    /// Each physics step checks contact first, then walks and runs the skill logic, then applies
    /// any facing change that Skill1 requested inside the same Move call.
    /// </summary>
    private void FixedUpdate()
    {
        if (MainManage.instance.CheckStopGame() )
        {
            return;
        }

        // The timer runs even during a blink or a skill, because only Move is gated.
        timeRun += Time.fixedDeltaTime;
        CheckCollider(MainManage.instance.player, mapControl);
        Move(direction);
        if (isOnlyRotation)
        {
            RotationBoss(direction);
        }
       
       
    }

    /// <summary>
    /// Runs the first-call steps only once: it sets isInit at once, so later FindPath calls take
    /// the normal path while the intro is still playing, then shakes the camera and waits 2.8 s.
    /// After that it shows the model, shakes lightly and waits timeIntro before enabling movement.
    /// </summary>
    IEnumerator IntroIE()
    {
        if (!isInit)
        {
            isInit = true;
            MainManage.instance.cam.ShakeCamera(10f, 2f);
            yield return new WaitForSeconds(2.8f);
        }

        transCharacter.gameObject.SetActive(true);
        yield return new WaitForSeconds(0.01f);
        MainManage.instance.cam.ShakeCamera(3, 0.03f);
        yield return timeIntro;
        enemyState.isMove = true;
        animator.SetBool("run", true);
    }

    /// <summary>
    /// Chooses the next target on the strip and sets direction from the origin cell toward it.
    /// Outside a blink the origin is the previous target, so the caller's indexCell is overwritten;
    /// during a blink the caller's index is used (SetBoss passes the middle cell). On the very
    /// first call it only picks a random target and starts IntroIE.
    /// </summary>
    private void FindPath(int[] array, MapControl controlMap, int indexCell)
    {
        direction = Vector3.zero;
        if (isInit)
        {
            if (isBlink == false)
            {
                indexCell = target;
                // Takes the first walk cell lined up with the player; if the boss already stands
                // on it (target == i), it moves to a neighbour instead so it leaves that cell:
                // index 1 from the first cell, otherwise the previous one.
                for (int i = 0; i < array.Length; i++)
                {
                    isFindPlayer = false;
                    if (isVertical)
                    {
                        // Top strip: a zero remainder means the walk cell and the player's cell
                        // share a column, e.g. walk cell 25 and player cell 110 differ by 85 = 5 ×
                        // 17.
                        if ((array[i] - controlMap.GetIndexCell(MainManage.instance.player.transform.position)) % 17 == 0)
                        {
                            if (target == i)
                            {
                                if (i == 0)
                                {
                                    target = i + 1;
                                }
                                else
                                {
                                    target = i - 1;
                                }
                            }

                            else
                            {
                                target = i;
                            }

                            isFindPlayer = true;
                            break;
                        }
                    }
                    else
                    {
                        // Side strips: it matches when the walk cell is fewer than 11 indices from
                        // the player's cell, e.g. walk cell 86 and player 90 give |−4| < 11, and a
                        // nearby cell of an adjacent row such as 76 also matches.
                        if (Mathf.Abs(array[i] - controlMap.GetIndexCell(MainManage.instance.player.transform.position)) < 11)
                        {
                            if (target == i)
                            {
                                if (i == array.Length - 1)
                                {
                                    target = i - 1;
                                }
                                else
                                {
                                    target = i + 1;
                                }
                            }
                            else
                            {
                                target = i;
                            }
                            isFindPlayer = true;
                            break;
                        }

                    }
                }

                // Wanders when nothing lines up or the freeze is cooling down: it picks a random
                // walk cell and moves it one index if it equals the origin, down at the last cell
                // and up elsewhere. With 15 top cells and origin 14, a roll of 14 becomes 13.
                if (isFindPlayer == false || isUseSkill == false)
                {
                    target = UnityEngine.Random.Range(0, array.Length);
                    if (target == indexCell)
                    {
                        if (indexCell == array.Length - 1)
                        {
                            target = indexCell - 1;
                        }
                        else
                        {
                            target = indexCell + 1;
                        }
                    }
                }
            }
            else
            {
                // During a blink the same random choice is made, starting from the caller's
                // origin.
                target = UnityEngine.Random.Range(0, array.Length);
                if (target == indexCell)
                {
                    if (indexCell == array.Length - 1)
                    {
                        target = indexCell - 1;
                    }
                    else
                    {
                        target = indexCell + 1;
                    }
                }
            }
        }
        else
        {
            // First call: the boss does not move yet; IntroIE enables movement once the boss has
            // appeared.
            enemyState.isMove = false;
            target = UnityEngine.Random.Range(0, array.Length);
            StartCoroutine(IntroIE());
        }

        // Unit vector between the two cells' world positions; both are walk cells of one strip, so
        // it runs along the strip, x for the top and z for the sides, and it is zero if target and
        // origin are the same.
        direction = (controlMap.listPositionCell[array[target]] - controlMap.listPositionCell[array[indexCell]]).normalized;
        print("direction " + direction + " target " + target + "indexcell" + indexCell+"isFindPlayer "+isFindPlayer + "isUseSkill"+ isUseSkill);
    }



    /// <summary>
    ///map moi se duoc.update
    /// </summary>

    private void UpdateMap()
    {
        // Writes back the node values ChangeMap saved for the current strip, index for index; it
        // must run before areaCurent changes, or the wrong strip would be restored.
        switch (areaCurent)
        {
            case 0:
                for (int i = 0; i < arrayAreaMoveUp.Length; i++)
                {
                    mapControl.listNoteMap[arrayAreaMoveUp[i]].value = arrayMapUp[i];
                }

                break;
            case 1:
                for (int i = 0; i < arrayAreaMoveLeft.Length; i++)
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
        }
    }

    /// <summary>
    /// khi boss di chuyen thi map cu se duoc update value = 0
    /// </summary>
    private void ChangeMap()
    {
        // Saves each node value of the current strip into the matching arrayMap slot and then sets
        // it to 0, so listNoteMap holds 0 across the strip while the boss is there. A second call
        // on the same strip without UpdateMap in between would save the zeros over the old values.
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

        }
    }

    /// <summary>
    /// khi boss da di chuyen het thi phai tra lai cai element mat map
    /// </summary>
    private void RestoreMap()
    {
        // Restores the old strip's node values and re-enables its hidden elements; BlinkIE calls
        // it before InitBoss so areaCurent still names the strip being left.
        UpdateMap();
        int curentCell = mapControl.GetIndexCell(MainManage.instance.player.transform.position);
        switch (areaCurent)
        {
            case 0:
                for (int i = 0; i < arrayAreaMoveUp.Length; i++)
                {
                    if (mapControl.listElement[arrayAreaMoveUp[i]] != null)
                    {
                        // Only in the top strip: if an element reappears on the player's cell, the
                        // player takes 9999 damage.
                        if (curentCell == arrayAreaMoveUp[i])
                        {
                            MainManage.instance.player.HP(9999);
                        }
                        mapControl.listElement[arrayAreaMoveUp[i]].SetActive(true);
                    }
                }

                break;
            case 2:
                for (int i = 0; i < arrayAreaMoveRight.Length; i++)
                {
                    if (mapControl.listElement[arrayAreaMoveRight[i]] != null)
                    {
                        mapControl.listElement[arrayAreaMoveRight[i]].SetActive(true);
                    }
                }

                break;
            case 1:
                for (int i = 0; i < arrayAreaMoveLeft.Length; i++)
                {
                    if (mapControl.listElement[arrayAreaMoveLeft[i]] != null)
                    {
                        mapControl.listElement[arrayAreaMoveLeft[i]].SetActive(true);
                    }
                }

                break;
        }
    }

    /// <summary>
    /// load boss xuat hien vao map 1 cach ngau nhien
    /// </summary>
    private void SetBoss(MapControl controlMap, PlayerBehavior player, int[] arrayCellMove, int[] arrayAreaMove)
    {
        // Places the boss on the middle walk cell (length / 2 is index 7 of 15 for the top and 4
        // of 9 for a side, map cells 25, 86 and 100), stores that spot for the stomp effect, hides
        // every element in the strip and picks the first target from there.
        int index = 0;

        index = arrayCellMove.Length / 2;

        arrayCellMoveCurrent = arrayCellMove;
        transform.position = controlMap.listPositionCell[arrayCellMove[index]];
        posEffectAttack = transform.position;

        for (int i = 0; i < arrayAreaMove.Length; i++)
        {
            if (controlMap.listElement[arrayAreaMove[i]] != null)
            {
                controlMap.listElement[arrayAreaMove[i]].SetActive(false);

            }
        }

        FindPath(arrayCellMoveCurrent, mapControl, index);
    }

    /// <summary>
    /// load area boss
    /// </summary>
    private void InitBoss()
    {

        // Picks the strip and places the boss. After the intro it goes to the strip the player
        // stands in (top if cell < 51, left if column < 3, right if column > 13); if the player is
        // in none, it goes to one of the two strips in random at even odds.
        int curentIndex = mapControl.GetIndexCell(MainManage.instance.player.transform.position);
        int valueIndex = curentIndex % 17;
        int curentArea = -1;
        transCharacter.localEulerAngles = Vector3.zero;

        if (isInit)
        {
            boss.SetActive(true);

            // The top test comes first, so a corner cell such as 2 counts as top.
            if (curentIndex < 51)
            {
                curentArea = 0;
            }
            else if (valueIndex < 3)
            {
                curentArea = 1;
            }
            else if (valueIndex > 13)
            {
                curentArea = 2;
            }

            if (curentArea > -1)
            {
                // Example: boss on 0, random {1, 2}, player in column 1 of row 5: curentArea 1 is
                // replaced by 0, giving random {0, 2} and areaCurent 1. If the player is in the
                // boss's own strip, nothing matches and the boss stays there.
                for (int i = 0; i < random.Length; i++)
                {
                    if (random[i] == curentArea)
                    {
                        random[i] = areaCurent;
                    }
                }

                areaCurent = curentArea;
            }
            else
            {
                // Random.Range(0, 2) gives 0 or 1, so one of the two other strips is taken and the
                // old strip goes into its slot.
                valueIndex = areaCurent;
                curentIndex = UnityEngine.Random.Range(0, 2);
                areaCurent = random[curentIndex];
                random[curentIndex] = valueIndex;
            }
        }

        // Runs after areaCurent is final, so the strip being entered is the one saved and zeroed.
        ChangeMap();

        // The top strip faces y 180 and walks along x; the side strips face 90 or 270 and walk
        // along z, which Move's arrival test reads through isVertical.
        switch (areaCurent)
        {
            case 0:
                isVertical = true;
                angle.y = 180;
                transform.eulerAngles = angle;
                SetBoss(mapControl, MainManage.instance.player, arrayCellMoveUp, arrayAreaMoveUp);
                break;
            case 1:
                isVertical = false;
                angle.y = 90;
                transform.eulerAngles = angle;
                SetBoss(mapControl, MainManage.instance.player, arrayCellMoveLeft, arrayAreaMoveLeft);
                break;
            case 2:
                isVertical = false;
                angle.y = 270;
                transform.eulerAngles = angle;
                SetBoss(mapControl, MainManage.instance.player, arrayCellMoveRight, arrayAreaMoveRight);
                break;
        }
    }

    /// <summary>
    /// Inner row of the top strip: row 1, columns 1 to col − 2, so cells 18–32 for 17 columns; row
    /// is not read.
    /// </summary>
    private int[] GetListCellMoveUpBoss(int row, int col)
    {
        int lengtArray = col - 2;
        int[] CellMoveUp = new int[lengtArray];

        for (int i = 0; i < lengtArray; i++)
        {
            CellMoveUp[i] = col + i + 1;
        }

        return CellMoveUp;
    }

    /// <summary>
    /// Same walk for the bottom edge: row row − 2, columns 1 to col − 2, so cells 154–168 for 11 ×
    /// 17.
    /// </summary>
    private int[] GetListCellMoveDownBoss(int row, int col)
    {
        int lengtArray = col - 2;
        int rowUse = row - 2;
        int[] CellMoveDown = new int[lengtArray];
        for (int i = 0; i < lengtArray; i++)
        {
            CellMoveDown[i] = (col * (rowUse) + i + 1);
        }

        return CellMoveDown;
    }

    /// <summary>
    /// Column 1, rows 1 to row − 2: cells 18, 35, …, 154 for 11 × 17.
    /// </summary>
    private int[] GetListCellMoveLeftBoss(int row, int col)
    {
        int lengtArray = row - 2;

        int[] CellMoveLeft = new int[lengtArray];
        for (int i = 0; i < lengtArray; i++)
        {
            CellMoveLeft[i] = col * (i + 1) + 1;
        }

        return CellMoveLeft;
    }

    /// <summary>
    /// Column col − 2, rows 1 to row − 2: cells 32, 49, …, 168.
    /// </summary>
    private int[] GetListCellMoveRightBoss(int row, int col)
    {
        int valueCol = col - 2;
        int valueRow = row - 2;

        int[] CellMoveRight = new int[valueRow];
        for (int i = 0; i < valueRow; i++)
        {
            CellMoveRight[i] = (col * (i + 1)) + valueCol;
        }

        return CellMoveRight;
    }

    /// <summary>
    /// All cells of the first area rows in row-major order: 0–50 for three rows of 17.
    /// </summary>
    private int[] GetListAreaMoveUpBoss(int row, int col, int area)
    {
        int[] ArrayArea = new int[col * area];
        for (int i = 0; i < area; i++)
        {
            for (int j = 0; j < col; j++)
            {
                ArrayArea[i * col + j] = (col * i + j);
            }
        }

        return ArrayArea;
    }

    /// <summary>
    /// The first area columns of every row, grouped by column: entries 0–10 are cells 0, 17, …,
    /// 170, then come column 1 and column 2.
    /// </summary>
    private int[] GetListAreaMoveLeftBoss(int row, int col, int area)
    {
        int[] ArrayArea = new int[row * area];
        for (int i = 0; i < area; i++)
        {
            for (int j = 0; j < row; j++)
            {
                ArrayArea[i * row + j] = (col * j + i);
            }
        }

        return ArrayArea;
    }

    /// <summary>
    /// col − area + i gives columns 14, 15 and 16, so the first group is 14, 31, …, 184.
    /// </summary>
    private int[] GetListAreaMoveRightBoss(int row, int col, int area)
    {
        int[] ArrayArea = new int[row * area];
        for (int i = 0; i < area; i++)
        {
            for (int j = 0; j < row; j++)
            {
                ArrayArea[i * row + j] = (col * j + (col - area + i));
            }
        }

        return ArrayArea;
    }

    //ham dong bang, may`tas
    public static List<int> GetListIndexFreezeCellDown(NodeMap[] matrix, int indexBomb, int sizeExplosion, int columns, int rows)
    {
        // For each step i it asks Helper for the cell below indexBomb + i × columns and keeps it
        // unless Helper returns INVALID_CELL or STOP_BY_BOX_CELL. A rejected step is skipped
        // rather than ending the loop, so the result can hold fewer than sizeExplosion cells.
        List<int> listIndexFreezeCell = new List<int>();
        int indexNeigboor;
        int indexBombNeigboor;
        for (int i = 0; i < sizeExplosion; i++)
        {
            indexBombNeigboor = indexBomb + i * columns;
            indexNeigboor = Helper.GetIndexNeighboorDown(indexBombNeigboor, matrix, columns, rows);
            if (((indexNeigboor != Helper.INVALID_CELL)) && ((indexNeigboor != Helper.STOP_BY_BOX_CELL)))
            {
                listIndexFreezeCell.Add(indexNeigboor);
            }
        }

        return listIndexFreezeCell;
    }

    /// <summary>
    /// Same scan, moving one cell left per step from indexBomb, with the same rejection rule.
    /// </summary>
    public static List<int> GetListIndexFreezeCellLeft(NodeMap[] matrix, int indexBomb, int sizeExplosion, int columns, int rows)
    {
        List<int> listIndexFreezeCell = new List<int>();
        int indexNeigboor;
        int indexBombNeigboor;
        for (int i = 0; i < sizeExplosion; i++)
        {
            indexBombNeigboor = indexBomb - 1 * i;
            indexNeigboor = Helper.GetIndexNeighboorLeft(indexBombNeigboor, matrix, columns, rows);
            if (((indexNeigboor != Helper.INVALID_CELL)) && ((indexNeigboor != Helper.STOP_BY_BOX_CELL)))
            {
                listIndexFreezeCell.Add(indexNeigboor);
            }
        }

        return listIndexFreezeCell;
    }

    /// <summary>
    /// Same scan, moving one cell right per step.
    /// </summary>
    public static List<int> GetListIndexFreezeCellRight(NodeMap[] matrix, int indexBomb, int sizeExplosion, int columns, int rows)
    {
        List<int> listIndexFreezeCell = new List<int>();
        int indexNeigboor;
        int indexBombNeigboor;
        for (int i = 0; i < sizeExplosion; i++)
        {
            indexBombNeigboor = indexBomb + 1 * i;
            indexNeigboor = Helper.GetIndexNeighboorRight(indexBombNeigboor, matrix, columns, rows);
            if (((indexNeigboor != Helper.INVALID_CELL)) && ((indexNeigboor != Helper.STOP_BY_BOX_CELL)))
            {
                listIndexFreezeCell.Add(indexNeigboor);
            }
        }

        return listIndexFreezeCell;
    }

    /// <summary>
    /// Decides whether to teleport. Nothing happens while the freeze, stomp or storm is cooling
    /// down or a blink is running; otherwise the boss blinks as soon as the player is in either
    /// other strip, or else once timeRun exceeds timeBlinkMax. Move calls it only after
    /// timeBlinkMin seconds.
    /// </summary>
    private void Blink(MapControl controlMap, PlayerBehavior player)
    {
        int curentCellPlayer = 0;
        int valueIndex = 0;
       
        if (isUseSkill && !isBlink && isUseSkill1 && isUseSkillSpecial)
        {
            curentCellPlayer = controlMap.GetIndexCell(player.transform.position);
            valueIndex = curentCellPlayer % 17;
            if (areaCurent == 0) //xu ly boss o khu vuc trung tam
            {
                // Example with the boss on top: player cell 103 is row 6, column 1, so 103 > 50
                // and 103 % 17 = 1 < 3 sends the boss away.
                if (curentCellPlayer > 50)
                {
                   
                    if (valueIndex < 3 || valueIndex > 13)//soat xem nguoi choi chi bi boss danh neu nguoi choi di chuyen vao khu vuc xung quanh boss
                    {
                       
                        StartCoroutine(BlinkIE());
                        return;
                    }
                }
            }
            else if (areaCurent == 1)
            {
                if (curentCellPlayer < 51)
                {
                  
                    StartCoroutine(BlinkIE());
                    return;
                }
                if (valueIndex > 13)
                {
                   
                    StartCoroutine(BlinkIE());
                    return;
                }
            }
            else
            {
                if (curentCellPlayer < 51)
                {
                   
                    StartCoroutine(BlinkIE());
                    return;
                }
                if (valueIndex < 3)
                {
                    
                    StartCoroutine(BlinkIE());
                    return;
                }
            }
            if (timeRun > this.timeBlinkMax)
            {
              
                StartCoroutine(BlinkIE());
                return;
            }
        }
    }

    /// <summary>
    /// Teleport sequence. Setting isBlink and stopping movement freeze the walk at once. After 0.5
    /// s the old strip is restored and InitBoss claims the new one; its FindPath sees isBlink and
    /// picks a random target from the middle cell. The boss stays hidden for 1.5 s while the alert
    /// shows the new strip, then reappears and deals 9999 damage if the player's cell lies in that
    /// strip. Walking resumes 2 s later.
    /// </summary>
    IEnumerator BlinkIE()
    {
        
        timeRun = 0;
        isBlink = true;
        enemyState.isMove = false;
        animator.SetTrigger("IsBlink1");
        yield return new WaitForSeconds(0.5f);
        RestoreMap();
        InitBoss();
        MainManage.instance.dataInGame.OpenAlert(areaCurent);
        boss.SetActive(false);
        yield return new WaitForSeconds(1.5f);
        boss.SetActive(true);
        animator.SetTrigger("IsBlink2");
        isBlink = false;

        switch (areaCurent)
        {
            case 0:
                for (int i = 0; i < arrayAreaMoveUp.Length; i++)
                {
                    if (mapControl.GetIndexCell(MainManage.instance.player.transform.position) == arrayAreaMoveUp[i])
                    {
                        MainManage.instance.player.HP(9999);
                    }
                }
                break;
            case 1:
                for (int i = 0; i < arrayAreaMoveLeft.Length; i++)
                {
                    if (mapControl.GetIndexCell(MainManage.instance.player.transform.position) == arrayAreaMoveLeft[i])
                    {
                        MainManage.instance.player.HP(9999);
                    }
                }
                break;
            case 2:
                for (int i = 0; i < arrayAreaMoveRight.Length; i++)
                {
                    if (mapControl.GetIndexCell(MainManage.instance.player.transform.position) == arrayAreaMoveRight[i])
                    {
                        MainManage.instance.player.HP(9999);
                    }
                }
                break;
        }
        MainManage.instance.dataInGame.CloseAlert();

        yield return new WaitForSeconds(2);
        enemyState.isMove = true;
        animator.SetBool("run", true);
    }

    /// <summary>
    /// Casts the storm: it takes one from the pool, or creates one when the pool returns null and
    /// gives only that new one the storm skill's damage, then parents it under the pool manager and
    /// activates it.
    /// </summary>
    void SkillSpecial()
    {
        tmpStorm = MainManage.instance.poolManager.effectStorm.New();
        if (tmpStorm == null)
        {
            tmpStorm = Instantiate(MainManage.instance.dataInGame.LoadStorm());
            tmpStorm.GetComponent<Storm>().damage = infoSkill2.damage[0];
        }

        tmpStorm.transform.parent = MainManage.instance.poolManager.transform;
        tmpStorm.SetActive(true);
    }

    /// <summary>
    /// Runs on each moving step. Once per boss cell, it tries the freeze when the boss is centred
    /// on that cell along its walk axis, closer than one step (speed × fixedDeltaTime), and the
    /// player is deeper in the map within one column or row. A storm roll is also made whenever the
    /// boss is centred along x.
    /// </summary>
    public void UseSkill(MapControl controlMap, PlayerBehavior player)
    {

        indexCellBoss = controlMap.GetIndexCell(transform.position);
        indexCellPlayer = controlMap.GetIndexCell(player.transform.position);
        if (indexCheckSkill != indexCellBoss)
        {
            // kiem tra xem vi tri khi boss dung giua o de dua ra quyet dinh danh
            if (enemyState.isMove)
            {
                if (areaCurent == 0)
                {
                    if (indexCellBoss + 17 < indexCellPlayer)
                    {
                        // Example: speed 3 and a fixedDeltaTime of 0.02 give a 0.06-unit window
                        // around the cell centre.
                        if (Mathf.Abs(transform.position.x - controlMap.listPositionCell[indexCellBoss].x) < characterInfo.speed * Time.fixedDeltaTime)
                        {
                            // The player has the higher index, so the differences are positive; a
                            // multiple of 17, or one more or less than one, means the same or an
                            // adjacent column, e.g. boss 25 and player 60 give 60 − 25 − 1 = 34 =
                            // 2 × 17.
                            if ((indexCellPlayer - indexCellBoss) % 17 == 0 || ((indexCellPlayer - indexCellBoss - 1) % 17 == 0) || ((indexCellPlayer - indexCellBoss + 1) % 17 == 0))
                            {
                                indexCheckSkill = indexCellBoss;

                                RandomSkill();

                            }
                        }

                    }
                }
                else if (areaCurent == 1)
                {
                    if (indexCellBoss + 1 < indexCellPlayer)
                    {
                        if (Mathf.Abs(transform.position.z - controlMap.listPositionCell[indexCellBoss].z) < characterInfo.speed * Time.fixedDeltaTime)
                        {
                            // Side strips: index / 17 is the row. The player must be further into
                            // the map and in the boss's row or a neighbouring one.
                            if ((indexCellPlayer / 17 == indexCellBoss / 17) || (indexCellPlayer / 17 + 1 == indexCellBoss / 17) || (indexCellPlayer / 17 - 1 == indexCellBoss / 17))
                            {
                                indexCheckSkill = indexCellBoss;

                                RandomSkill();

                            }
                        }
                    }
                }
                else
                {
                    // Right strip mirrors the left: the player must have a lower index than the
                    // boss's left neighbour.
                    if (indexCellBoss - 1 > indexCellPlayer)
                    {
                        if (Mathf.Abs(transform.position.z - controlMap.listPositionCell[indexCellBoss].z) < characterInfo.speed * Time.fixedDeltaTime)
                        {
                            if ((indexCellPlayer / 17 == indexCellBoss / 17)  || (indexCellPlayer / 17 + 1 == indexCellBoss / 17) || (indexCellPlayer / 17 - 1 == indexCellBoss / 17))
                            {

                                indexCheckSkill = indexCellBoss;

                                RandomSkill();

                            }
                        }
                    }
                }
               
                // The storm roll uses the x distance for every strip.
                if (Mathf.Abs(transform.position.x - controlMap.listPositionCell[indexCellBoss].x) < characterInfo.speed * Time.fixedDeltaTime)
                {
                    RandomSkillSpecial();
                }
            }
        }
    }

    /// <summary>
    /// Ends the freeze skill's standstill.
    /// </summary>
    IEnumerator SkillIE()
    {
        yield return timeSkill;
        enemyState.isMove = true;
    }

    IEnumerator LoadSkill()
    {
        yield return timeLoadSkill;
        isUseSkill = true;
    }

    IEnumerator LoadSkillSpecial()
    {
        yield return timeLoadSkillSpecial;
        isUseSkillSpecial = true;
    }

    /// <summary>
    /// Reopens the storm roll after 0.5 s.
    /// </summary>
    IEnumerator checkSkillSpecial()
    {
        yield return timeCheckUseSkillSpecial;
        isCheckUseSkillSpecial = true;
    }
       
    /// <summary>
    /// Uses the freeze if it is ready and starts its cooldown; while it is cooling down, the storm
    /// is tried instead.
    /// </summary>
    private void RandomSkill()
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

    /// <summary>
    /// Random.Range(0, 10) yields 0–9, so &gt; 4 passes for 5 of 10 values, a 50% chance; the 0.5 s
    /// throttle starts even when the roll fails or the storm is cooling down.
    /// </summary>
    private void RandomSkillSpecial()
    {
        if (isCheckUseSkillSpecial)
        {
            isCheckUseSkillSpecial = false;
            StartCoroutine(checkSkillSpecial());
            if ( (UnityEngine.Random.Range(0,10) > 4) &&isUseSkillSpecial)
            {
                isUseSkillSpecial = false;
                SkillSpecial();
                StartCoroutine(LoadSkillSpecial());
            }
        }
    }

    /// <summary>
    /// Starts three parallel freeze lines from the cell in front of the boss. For the top strip the
    /// lines start one row down, from that cell and its left and right neighbours, going down row −
    /// 3 = 8 steps. For the left strip they start one cell right, from that row and the rows above
    /// and below, going right col − 3 = 14 steps; the right strip mirrors this to the left.
    /// </summary>
    private void FreezeMap(MapControl controlMap, int col , int row) //lam dong bang khu vuc phia truoc
    {
        int indexCenter = controlMap.GetIndexCell(transform.position); 
        switch (areaCurent)
        {
            case 0:
                indexCenter = indexCenter + col;
                StartCoroutine(FreezeCellIE(GetListIndexFreezeCellDown(controlMap.listNoteMap, indexCenter,row -3, col, row)));
                StartCoroutine(FreezeCellIE(GetListIndexFreezeCellDown(controlMap.listNoteMap, indexCenter+1, row - 3, col, row)));
                StartCoroutine(FreezeCellIE(GetListIndexFreezeCellDown(controlMap.listNoteMap, indexCenter-1, row - 3, col, row)));
                break;
            case 1:
                indexCenter ++;
                StartCoroutine(FreezeCellIE(GetListIndexFreezeCellRight(controlMap.listNoteMap, indexCenter, col -3, col, row)));
                StartCoroutine(FreezeCellIE(GetListIndexFreezeCellRight(controlMap.listNoteMap, indexCenter+col, col-3, col, row)));
                StartCoroutine(FreezeCellIE(GetListIndexFreezeCellRight(controlMap.listNoteMap, indexCenter-col, col-3, col, row)));
                break;
            case 2:
                indexCenter--;
                StartCoroutine(FreezeCellIE(GetListIndexFreezeCellLeft(controlMap.listNoteMap, indexCenter, col - 3, col, row)));
                StartCoroutine(FreezeCellIE(GetListIndexFreezeCellLeft(controlMap.listNoteMap, indexCenter + col, col - 3, col, row)));
                StartCoroutine(FreezeCellIE(GetListIndexFreezeCellLeft(controlMap.listNoteMap, indexCenter - col, col - 3, col, row)));
                break;
        }
    }

    /// <summary>
    /// ham lam key cho khoi dong bang =>player se bi danh boi skill
    /// </summary>
    /// <param name="arr">mang index cac cell bi dong bang</param>
    IEnumerator FreezeCellIE(List<int> arr ) //  ham lam key cho khoi dong bang
    {
        // After a 1 s warning it visits the cells in order, 0.05 s apart, and hits the player with
        // the first skill's damage only if they stand on the cell being visited; an 8-cell line
        // ends about 1.4 s after the cast.
        yield return new WaitForSeconds(1);
        for (int i = 0; i < arr.Count; ++i)
        {
            if (mapControl.GetIndexCell(MainManage.instance.player.transform.position) == arr[i])
            {
                MainManage.instance.player.EffectIceOfBoss(infoSkill1.damage[0]);
            }

            yield return new WaitForSeconds(0.05f);
        }
    }

    /// <summary>
    /// Freeze cast: stops the walk, resets the model's facing and starts the three lines; SkillIE
    /// resumes walking after timeSkill.
    /// </summary>
    public override void Skill()
    {
        enemyState.isMove = false;
        transCharacter.localEulerAngles = Vector3.zero;

        animator.SetTrigger("IsSkill");
        StartCoroutine(SkillIE());
        FreezeMap(mapControl, 17, 11);
        SoundManager.instance.PlayFxSound("Smoke", false);
    }

    //skill cua boss no
    IEnumerator Skill1(PlayerBehavior player, Bomb[] listBomb)
    {
        // StartCoroutine runs these lines at once, up to the first yield, so FixedUpdate sees
        // isOnlyRotation in the same step and turns the model toward the direction CheckPlayer
        // set.
        enemyState.isMove = false;
        SoundManager.instance.PlayFxSound("Landing", false);
        isUseSkill1 = false;
        isOnlyRotation = true;
        animator.SetBool("run", false);
        animator.SetTrigger("IsSkill1");
        yield return new WaitForSeconds(0.5f);
        // Toggling the effect off and on restarts it at the strip's middle cell.
        effectAttack.SetActive(false);
        effectAttack.transform.position = posEffectAttack;
        effectAttack.SetActive(true);
        yield return new WaitForSeconds(0.05f);// animation o trang thai dap xung 
        MainManage.instance.cam.ShakeCamera(3, 0.03f);
        // The hit lands 0.55 s after the start and uses the player's position at that moment:
        // inside the strip they take 9999 damage, otherwise each bomb lying in the strip gets
        // isCheckExplosion set.
        indexCellPlayer = mapControl.GetIndexCell(player.transform.position);
        switch (areaCurent)
        {
            case 0:
                if (indexCellPlayer < 51)
                {
                    player.HP(9999);
                }
                else
                {
                    for (int i = 0; i < listBomb.Length; i++)
                    {
                       
                        if (listBomb[i] != null && listBomb[i].indexCell < 51 )
                        {
                            listBomb[i].isCheckExplosion = true;
                        }
                    }
                }
                break;
            case 1:
                if (indexCellPlayer % 17 < 3)
                {
                    player.HP(9999);
                }
                else
                {
                    for (int i = 0; i < listBomb.Length; i++)
                    {
                        if (listBomb[i] != null && listBomb[i].indexCell % 17 < 3)
                        {
                            listBomb[i].isCheckExplosion = true;
                        }
                    }
                }
                break;
            case 2:
                if (indexCellPlayer % 17 > 13)
                {
                    player.HP(9999);
                }
                else
                {
                    for (int i = 0; i < listBomb.Length; i++)
                    {
                        if (listBomb[i] != null && listBomb[i].indexCell % 17 > 13)
                        {
                            listBomb[i].isCheckExplosion = true;
                        }
                    }
                }
                break;
        }
        // After timeSkill1 the stomp is ready again and a new target is chosen from the last one;
        // walking resumes only if the player is alive.
        yield return timeSkill1;
        isUseSkill1 = true;
        FindPath(arrayCellMoveCurrent, mapControl,0);

        if (!player.playerState.isDie)
        {
            enemyState.isMove = true;
            animator.SetBool("run", true);
        }
    }



    /// <summary>
    /// Turns the model toward direct once and clears the request; quanternion is the inherited
    /// field.
    /// </summary>
    private void RotationBoss(Vector3 direct)
    {
        quanternion = Quaternion.LookRotation(direct);
        transCharacter.rotation = quanternion;
        isOnlyRotation = false;
    }

    /// <summary>
    /// Runs only when the boss is visible, alive and allowed to move. UseSkill must run before
    /// CheckPlayer, which reads the cell indices UseSkill has just refreshed. Reaching the target
    /// within 0.1 units on the walk axis calls FindPath; passing 0 works because outside a blink
    /// FindPath takes the old target as origin.
    /// </summary>
    public override void Move(Vector3 direct)
    {
        if (isBlink == false && enemyState.isDie == false && enemyState.isMove)
        {
            base.Move(direct);
            if (timeRun > timeBlinkMin)
            {
                Blink(mapControl, MainManage.instance.player);
            }
            UseSkill(mapControl, MainManage.instance.player);

            CheckPlayer(MainManage.instance.player);
            if (isVertical)
            {
                if (Mathf.Abs(transform.position.x - mapControl.listPositionCell[arrayCellMoveCurrent[target]].x) < 0.1f)
                {
                    FindPath(arrayCellMoveCurrent, mapControl, 0);
                }

            }
            else
            {
                if (Mathf.Abs(transform.position.z - mapControl.listPositionCell[arrayCellMoveCurrent[target]].z) < 0.1f)
                {
                    FindPath(arrayCellMoveCurrent, mapControl, 0);
                }
            }
        }
    }
    /// <summary>
    /// Starts the stomp when the player stands in the boss's strip, the stomp is ready and the boss
    /// is moving. direction is set here to aim the model; Skill1 stops the walk and recomputes
    /// direction through FindPath when it ends.
    /// </summary>
    private void CheckPlayer(PlayerBehavior player)  // kiem tra xem khi nao thi se dang danh boom vao player
    {
        switch (areaCurent)
        {
            case 0:
                if (indexCellPlayer < 51 && isUseSkill1 && enemyState.isMove)
                {
                    // Both cells are mapped to row 0 of their columns (index % 17), so the facing
                    // runs along the top strip toward the player's column, e.g. player 40 and boss
                    // 25 use cells 6 and 8.
                    direction = (mapControl.listPositionCell[indexCellPlayer % 17] - mapControl.listPositionCell[indexCellBoss % 17]).normalized;
                    StartCoroutine(Skill1(player, listBomb));
                }
                break;
            case 1:
                // Linear scan of the 33 strip cells for the player's cell.
                for (int i = 0; i < arrayAreaMoveLeft.Length; i++)
                {
                    if (indexCellPlayer == arrayAreaMoveLeft[i] && isUseSkill1 && enemyState.isMove)
                    {
                        // index / 17 * 17 is column 0 of the same row, so the facing runs along
                        // the strip toward the player's row, e.g. player 40 and boss 86 use cells
                        // 34 and 85.
                        direction = (mapControl.listPositionCell[indexCellPlayer / 17 * 17] - mapControl.listPositionCell[indexCellBoss / 17 * 17]).normalized;
                        StartCoroutine(Skill1(player, listBomb));
                        break;
                    }
                }
                break;
            case 2:
                for (int i = 0; i < arrayAreaMoveRight.Length; i++)
                {
                    if (indexCellPlayer == arrayAreaMoveRight[i] && isUseSkill1 && enemyState.isMove)
                    {
                        direction = (mapControl.listPositionCell[indexCellPlayer/17 * 17] - mapControl.listPositionCell[indexCellBoss/17*17]).normalized;
                        StartCoroutine(Skill1(player, listBomb));
                        break;
                    }
                }
                break;
        }
    }

    /// <summary>
    /// Contact hit: PosBoss returns an array of cells for the boss's current cell, and if the
    /// player's indexCellPlayer is among them the player takes 9999 damage. It is skipped while
    /// blinking but runs even when the boss is standing still.
    /// </summary>
    private void CheckCollider(PlayerBehavior player, MapControl controlMap)  //kiem tra hit player
    {
        if (!isBlink)
        {
            int indexCell = controlMap.GetIndexCell(boss.transform.position);
            int[] arrPlayerIndex = controlMap.PosBoss(indexCell);
            for (int i = 0; i < arrPlayerIndex.Length; i++)
            {
                if (arrPlayerIndex[i] == player.indexCellPlayer)
                {
                    player.HP(9999);
                    break;
                }
            }
        }
    }


    public override void HP(float hp)
    {
        // Damage is passed on only while alive, yet the boss bar is refreshed on every call from
        // hp / GetHPMax().
        if (enemyState.isDie == false)
        {
            base.HP(hp);
        }
        MainManage.instance.campaignSceneManager.uiSceneCampain.imgHPBoss.fillAmount = characterInfo.hp / characterInfo.GetHPMax();
        // The win path runs only on the call that brings the boss down.
        if(characterInfo.hp <= 0 && !enemyState.isDie)
        {
            // Setting isDie here is what keeps later calls out of base.HP and out of this block.
            MainManage.instance.campaignSceneManager.uiSceneCampain.imgHPBoss.fillAmount = 0;
            enemyState.isMove = false;
            enemyState.isDie = true;
            animator.SetTrigger("IsDie");
            
            MainManage.instance.Win();
        }
    }

}
