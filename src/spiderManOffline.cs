/*
 * Fires four projectiles from the player's cell across the grid, one each down, up, left and
 * right, and steps them cell by cell until they hit an enemy, meet a blocked cell or use up the
 * skill range. Skill starts a coroutine that holds isUseSkill for the cast time, while
 * ProcessSkill shows the flying effects and BeginSKillSpiderMan resets the per-direction state and
 * picks each first target cell. FixedUpdate then moves every active projectile through
 * GotoTaget_SpiderMan and asks GetTargetNext_* for the next neighbouring cell each time a target
 * is reached. Every stop goes through a CompleteSkill_* method, which tweens the projectile onto
 * its last target cell and then either shows an explosion after a hit or starts that map cell's
 * own SkillSpiderMan coroutine. Direction ids are 0 bottom, 1 top, 2 left and 3 right throughout.
 */
using UnityEngine;
using System.Collections;

public class SpiderManOffline : PlayerOffline
{
    /// <summary>
    /// Taken from the same GameObject in Awake; it supplies the four projectile effects, one per
    /// direction.
    /// </summary>
    public DataSpiderManOffline dataPlayerOffline;
    private WaitForSeconds timeCountdowm;
    private WaitForSeconds timeAnimation;
    private IEnumerator skillIE;
    private int indexSkillCurrent;
    /// <summary>
    /// Cell each projectile is heading for, or -1 before a first target is chosen; CompleteSkill_*
    /// treats -1 as nothing to tween to and only hides the projectile.
    /// </summary>
    private int target_SkillSpiderMan_Left;
    private int target_SkillSpiderMan_Right;
    private int target_SkillSpiderMan_Top;
    private int target_SkillSpiderMan_Bottom;
    /// <summary>
    /// Cell each projectile currently sits in, recomputed from its world position on every physics
    /// step while it moves.
    /// </summary>
    private int index_SkillSpiderMan_Left;
    private int index_SkillSpiderMan_Right;
    private int index_SkillSpiderMan_Top;
    private int index_SkillSpiderMan_Bottom;
    /// <summary>
    /// True while a web sits waiting for its next target cell, or once it has hit a target.
    /// BeginSKillSpiderMan sets all four to true so FixedUpdate leaves the webs alone until their
    /// first targets are chosen.
    /// </summary>
    private bool isGettingTargetNext_SpiderManLeft;
    private bool isGettingTargetNext_SpiderManRight;
    private bool isGettingTargetNext_SpiderManTop;
    private bool isGettingTargetNext_SpiderManBottom;
    /// <summary>
    /// True while that projectile is in flight; cleared only by its CompleteSkill_* method, after
    /// which FixedUpdate leaves it alone.
    /// </summary>
    private bool isCheck_SkillSpiderMan_Left;
    private bool isCheck_SkillSpiderMan_Right;
    private bool isCheck_SkillSpiderMan_Top;
    private bool isCheck_SkillSpiderMan_Bottom;
    /// <summary>
    /// Count of target requests made for that direction; once it passes the skill range, the
    /// projectile stops on the cell it has reached.
    /// </summary>
    private int tmpRangeSkill_Left;
    private int tmpRangeSkill_Right;
    private int tmpRangeSkill_Top;
    private int tmpRangeSkill_Bottom;

    /// <summary>
    /// InitSkillSpiderMan runs before base.Awake, so the projectile effects are prepared before the
    /// base class initialises.
    /// </summary>
    public override void Awake()
    {
        dataPlayerOffline = GetComponent<DataSpiderManOffline>();
        dataPlayerOffline.InitSkillSpiderMan();
        base.Awake();
    }
    /// <summary>
    /// base.FixedUpdate runs first, then every active projectile advances by one fixed step.
    /// </summary>
    protected override void FixedUpdate()
    {
        base.FixedUpdate();
        GotoTaget_SpiderMan();
    }
    public override void Skill()
    {
        // Both waits are cached on the first cast, so the duration and cast time read then are
        // kept for every later cast.
        if (timeCountdowm == null)
        {
            timeCountdowm = new WaitForSeconds(GameManager.instance.data.infoSpiderMan.skill.duration);
            timeAnimation = new WaitForSeconds(characterInfo.castSkill);
        }
        StartCoroutine(StartSkill());
    }

    /// <summary>
    /// isUseSkill stays true for the cast-animation time, but ProcessSkill runs right away, so the
    /// projectiles launch at the start of the animation rather than after it.
    /// </summary>
    IEnumerator StartSkill()
    {
        playerState.isUseSkill = true;
        AnimationSkill();
        ProcessSkill();
        yield return timeAnimation;
        playerState.isUseSkill = false;
    }

    /// <summary>
    /// fxFly is switched on before BeginSKillSpiderMan because a projectile that is blocked at once
    /// has it switched off again inside that call.
    /// </summary>
    void ProcessSkill()
    {
        dataPlayerOffline.effectSkillSpiderManBottom.fxFly.SetActive(true);
        dataPlayerOffline.effectSkillSpiderManLeft.fxFly.SetActive(true);
        dataPlayerOffline.effectSkillSpiderManRight.fxFly.SetActive(true);
        dataPlayerOffline.effectSkillSpiderManTop.fxFly.SetActive(true);
        BeginSKillSpiderMan();
    }

    /// <summary>
    /// Maps a direction id to its handler: 0 bottom, 1 top, 2 left, 3 right; any other id does
    /// nothing.
    /// </summary>
    private void GetTargetNext_SpiderMan(int id)
    {
        switch (id)
        {
            case 0:
                GetTargetNext_SpiderMan_Bottom();
                break;
            case 1:
                GetTargetNext_SpiderMan_Top();
                break;
            case 2:
                GetTargetNext_SpiderMan_Left();
                break;
            case 3:
                GetTargetNext_SpiderMan_Right();
                break;
        }
    }

    /// <summary>
    /// Chooses the next cell one row further down. Example with range 3: the call from
    /// BeginSKillSpiderMan makes the counter 1, and each target reached adds 1. The fourth request
    /// makes it 4, so the projectile stops after three cells.
    /// </summary>
    private void GetTargetNext_SpiderMan_Bottom()
    {
        tmpRangeSkill_Bottom++;
        // Past the range, the projectile completes on the cell it already reached with isNextSkill
        // true, so that cell's own SkillSpiderMan coroutine runs.
        if (tmpRangeSkill_Bottom > GameManager.instance.data.infoSpiderMan.skill.range)
        {
            CompleteSkill_SpiderMan_Bottom(true);
            return;
        }
        // The neighbour value is only tested for walkability; the target itself comes from index
        // arithmetic. On a grid with 10 columns, index 25 gives target 35.
        int _tmpIndex = AiHelper.GetValueNeighboorDown(index_SkillSpiderMan_Bottom, mapControl.listNoteMap, mapControl.columns, mapControl.rows);
        if (Helper.isAbleMove(_tmpIndex))
        {
            target_SkillSpiderMan_Bottom = index_SkillSpiderMan_Bottom + mapControl.columns;
        }
        else
        {
            CompleteSkill_SpiderMan_Bottom(true);
            return;
        }
        // The pause is cleared only once a target is set, which lets GotoTaget_SpiderMan_Bottom
        // resume moving; the return paths above leave the flag true, so the projectile stays
        // parked.
        isGettingTargetNext_SpiderManBottom = false;
    }

    /// <summary>
    /// Same rule as the bottom case, one row up: with 10 columns, index 25 gives target 15.
    /// </summary>
    private void GetTargetNext_SpiderMan_Top()
    {
        tmpRangeSkill_Top++;
        if (tmpRangeSkill_Top > GameManager.instance.data.infoSpiderMan.skill.range)
        {
            CompleteSkill_SpiderMan_Top(true);
            return;
        }
        int _tmpIndex = AiHelper.GetValueNeighboorUp(index_SkillSpiderMan_Top, mapControl.listNoteMap, mapControl.columns, mapControl.rows);
        if (Helper.isAbleMove(_tmpIndex))
        {
            target_SkillSpiderMan_Top = index_SkillSpiderMan_Top - mapControl.columns;
        }
        else
        {
            CompleteSkill_SpiderMan_Top(true);
            return;
        }
        isGettingTargetNext_SpiderManTop = false;
    }

    /// <summary>
    /// Same stepping rule leftward along the row: index 25 gives target 24.
    /// </summary>
    private void GetTargetNext_SpiderMan_Left()
    {
        tmpRangeSkill_Left++;
        if (tmpRangeSkill_Left > GameManager.instance.data.infoSpiderMan.skill.range)
        {
            CompleteSkill_SpiderMan_Left(true);
            return;
        }
        int _tmpIndex = AiHelper.GetValueNeighboorLeft(index_SkillSpiderMan_Left, mapControl.listNoteMap, mapControl.columns, mapControl.rows);
        if (Helper.isAbleMove(_tmpIndex))
        {
            target_SkillSpiderMan_Left = index_SkillSpiderMan_Left - 1;
        }
        else
        {
            CompleteSkill_SpiderMan_Left(true);
            return;
        }
        isGettingTargetNext_SpiderManLeft = false;
    }

    /// <summary>
    /// Rightward counterpart: index 25 gives target 26.
    /// </summary>
    private void GetTargetNext_SpiderMan_Right()
    {
        tmpRangeSkill_Right++;
        if (tmpRangeSkill_Right > GameManager.instance.data.infoSpiderMan.skill.range)
        {
            CompleteSkill_SpiderMan_Right(true);
            return;
        }
        int _tmpIndex = AiHelper.GetValueNeighboorRight(index_SkillSpiderMan_Right, mapControl.listNoteMap, mapControl.columns, mapControl.rows);
        if (Helper.isAbleMove(_tmpIndex))
        {
            target_SkillSpiderMan_Right = index_SkillSpiderMan_Right + 1;
        }
        else
        {
            CompleteSkill_SpiderMan_Right(true);
            return;
        }
        isGettingTargetNext_SpiderManRight = false;
    }

    /// <summary>
    /// Called only from CheckColliderSkill after a hit, so it passes isNextSkill false and the
    /// projectile ends in an explosion instead of handing off to the map cell.
    /// </summary>
    private void CompleteSkill_SpiderMan(int id)
    {
        switch (id)
        {
            case 0:
                CompleteSkill_SpiderMan_Bottom(false);
                break;
            case 1:
                CompleteSkill_SpiderMan_Top(false);
                break;
            case 2:
                CompleteSkill_SpiderMan_Left(false);
                break;
            case 3:
                CompleteSkill_SpiderMan_Right(false);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Finishes the bottom projectile. With no target yet (-1), it only hides the flying effect.
    /// Otherwise it tweens the projectile over 0.1 s to the target cell's x and z, keeping its
    /// height, and then starts the target cell's SkillSpiderMan coroutine or shows the explosion.
    /// </summary>
    private void CompleteSkill_SpiderMan_Bottom(bool isNextSkill = true)
    {
        if (target_SkillSpiderMan_Bottom == -1)
        {
            dataPlayerOffline.effectSkillSpiderManBottom.fxFly.SetActive(false);
            isCheck_SkillSpiderMan_Bottom = false;
            return;
        }
        Vector3 _tmpPos = dataPlayerOffline.effectSkillSpiderManBottom.transform.position;
        _tmpPos.z = mapControl.listPositionCell[target_SkillSpiderMan_Bottom].z;
        _tmpPos.x = mapControl.listPositionCell[target_SkillSpiderMan_Bottom].x;
        LeanTween.move(dataPlayerOffline.effectSkillSpiderManBottom.gameObject, _tmpPos, 0.1f).setOnComplete(() =>
            {
                dataPlayerOffline.effectSkillSpiderManBottom.fxFly.SetActive(false);
                // isCheck is cleared only when the tween ends; until then, the paused flag keeps
                // GotoTaget_SpiderMan_Bottom from moving the projectile.
                isCheck_SkillSpiderMan_Bottom = false;
                if (isNextSkill)
                {
                    StartCoroutine(mapControl.listNoteMap[target_SkillSpiderMan_Bottom].SkillSpiderMan(dataPlayerOffline.effectSkillSpiderManBottom));
                }
                else
                {
                    dataPlayerOffline.effectSkillSpiderManBottom.fxExplosion.SetActive(true);
                }
            });
    }

    /// <summary>
    /// Top counterpart of CompleteSkill_SpiderMan_Bottom, using the top projectile and its target.
    /// </summary>
    private void CompleteSkill_SpiderMan_Top(bool isNextSkill = true)
    {
        if (target_SkillSpiderMan_Top == -1)
        {
            dataPlayerOffline.effectSkillSpiderManTop.fxFly.SetActive(false);
            isCheck_SkillSpiderMan_Top = false;
            return;
        }
        Vector3 _tmpPos = dataPlayerOffline.effectSkillSpiderManTop.transform.position;
        _tmpPos.z = mapControl.listPositionCell[target_SkillSpiderMan_Top].z;
        _tmpPos.x = mapControl.listPositionCell[target_SkillSpiderMan_Top].x;

        LeanTween.move(dataPlayerOffline.effectSkillSpiderManTop.gameObject, _tmpPos, 0.1f).setOnComplete(() =>
            {
                dataPlayerOffline.effectSkillSpiderManTop.fxFly.SetActive(false);
                isCheck_SkillSpiderMan_Top = false;
                if (isNextSkill)
                {
                    StartCoroutine(mapControl.listNoteMap[target_SkillSpiderMan_Top].SkillSpiderMan(dataPlayerOffline.effectSkillSpiderManTop));
                }
                else
                {
                    dataPlayerOffline.effectSkillSpiderManTop.fxExplosion.SetActive(true);
                }
            });
    }

    /// <summary>
    /// Left counterpart; only x and z are taken from the cell, so the projectile keeps its launch
    /// height.
    /// </summary>
    private void CompleteSkill_SpiderMan_Left(bool isNextSkill = true)
    {
        if (target_SkillSpiderMan_Left == -1)
        {
            dataPlayerOffline.effectSkillSpiderManLeft.fxFly.SetActive(false);
            isCheck_SkillSpiderMan_Left = false;
            return;
        }
        Vector3 _tmpPos = dataPlayerOffline.effectSkillSpiderManLeft.transform.position;
        _tmpPos.x = mapControl.listPositionCell[target_SkillSpiderMan_Left].x;
        _tmpPos.z = mapControl.listPositionCell[target_SkillSpiderMan_Left].z;
        LeanTween.move(dataPlayerOffline.effectSkillSpiderManLeft.gameObject, _tmpPos, 0.1f).setOnComplete(() =>
            {
                dataPlayerOffline.effectSkillSpiderManLeft.fxFly.SetActive(false);
                isCheck_SkillSpiderMan_Left = false;
                if (isNextSkill)
                {
                    StartCoroutine(mapControl.listNoteMap[target_SkillSpiderMan_Left].SkillSpiderMan(dataPlayerOffline.effectSkillSpiderManLeft));
                }
                else
                {
                    dataPlayerOffline.effectSkillSpiderManLeft.fxExplosion.SetActive(true);
                }
            });
    }

    /// <summary>
    /// Right counterpart, with the same tween and hand-off.
    /// </summary>
    private void CompleteSkill_SpiderMan_Right(bool isNextSkill = true)
    {
        if (target_SkillSpiderMan_Right == -1)
        {
            dataPlayerOffline.effectSkillSpiderManRight.fxFly.SetActive(false);
            isCheck_SkillSpiderMan_Right = false;
            return;
        }
        Vector3 _tmpPos = dataPlayerOffline.effectSkillSpiderManRight.transform.position;
        _tmpPos.x = mapControl.listPositionCell[target_SkillSpiderMan_Right].x;
        _tmpPos.z = mapControl.listPositionCell[target_SkillSpiderMan_Right].z;

        LeanTween.move(dataPlayerOffline.effectSkillSpiderManRight.gameObject, _tmpPos, 0.1f).setOnComplete(() =>
            {
                dataPlayerOffline.effectSkillSpiderManRight.fxFly.SetActive(false);
                isCheck_SkillSpiderMan_Right = false;
                if (isNextSkill)
                {
                    StartCoroutine(mapControl.listNoteMap[target_SkillSpiderMan_Right].SkillSpiderMan(dataPlayerOffline.effectSkillSpiderManRight));
                }
                else
                {
                    dataPlayerOffline.effectSkillSpiderManRight.fxExplosion.SetActive(true);
                }
            });
    }

    /// <summary>
    /// Each direction is updated on its own, so one projectile stopping does not affect the others.
    /// </summary>
    private void GotoTaget_SpiderMan()
    {
        GotoTaget_SpiderMan_Bottom();
        GotoTaget_SpiderMan_Top();
        GotoTaget_SpiderMan_Left();
        GotoTaget_SpiderMan_Right();
    }

    /// <summary>
    /// While the top projectile is active and short of its target and not paused, it moves forward
    /// by speed × fixedDeltaTime, re-reads its cell and tests that cell for an enemy. Once its cell
    /// equals the target, it pauses, tests the cell again and, if the cell is empty, requests the
    /// next target.
    /// </summary>
    private void GotoTaget_SpiderMan_Top()
    {
        if (isCheck_SkillSpiderMan_Top)
        {
            if (index_SkillSpiderMan_Top != target_SkillSpiderMan_Top)
            {
                if (!isGettingTargetNext_SpiderManTop)
                {
                    dataPlayerOffline.effectSkillSpiderManTop.transform.position += GameManager.instance.data.infoSpiderMan.skill.speed * Time.fixedDeltaTime * Vector3.forward;
                    index_SkillSpiderMan_Top = mapControl.GetIndexCell(dataPlayerOffline.effectSkillSpiderManTop.transform.position);
                    // A hit returns true, which pauses the projectile; CheckColliderSkill has
                    // already started its completion.
                    isGettingTargetNext_SpiderManTop = CheckColliderSkill(index_SkillSpiderMan_Top, 1);
                }
            }
            else
            {
                if (!isGettingTargetNext_SpiderManTop)
                {
                    // The pause is set before the check and the request, so a stop inside either
                    // leaves the projectile paused.
                    isGettingTargetNext_SpiderManTop = true;
                    if (!CheckColliderSkill(index_SkillSpiderMan_Top, 1))
                    {
                        GetTargetNext_SpiderMan_Top();
                    }
                }
            }
        }
    }

    /// <summary>
    /// Bottom counterpart, moving along Vector3.back (-z), which matches index + columns in
    /// GetTargetNext_SpiderMan_Bottom.
    /// </summary>
    private void GotoTaget_SpiderMan_Bottom()
    {
        if (isCheck_SkillSpiderMan_Bottom)
        {
            if (index_SkillSpiderMan_Bottom != target_SkillSpiderMan_Bottom)
            {
                if (!isGettingTargetNext_SpiderManBottom)
                {
                    dataPlayerOffline.effectSkillSpiderManBottom.transform.position += GameManager.instance.data.infoSpiderMan.skill.speed * Time.fixedDeltaTime * Vector3.back;
                    index_SkillSpiderMan_Bottom = mapControl.GetIndexCell(dataPlayerOffline.effectSkillSpiderManBottom.transform.position);
                    isGettingTargetNext_SpiderManBottom = CheckColliderSkill(index_SkillSpiderMan_Bottom, 0);
                }
            }
            else
            {
                if (!isGettingTargetNext_SpiderManBottom)
                {
                    isGettingTargetNext_SpiderManBottom = true;
                    if (!CheckColliderSkill(index_SkillSpiderMan_Bottom, 0))
                    {
                        GetTargetNext_SpiderMan_Bottom();
                    }
                }
            }
        }
    }

    /// <summary>
    /// Left counterpart, moving along -x, which matches index - 1.
    /// </summary>
    private void GotoTaget_SpiderMan_Left()
    {
        if (isCheck_SkillSpiderMan_Left)
        {
            if (index_SkillSpiderMan_Left != target_SkillSpiderMan_Left)
            {
                if (!isGettingTargetNext_SpiderManLeft)
                {
                    dataPlayerOffline.effectSkillSpiderManLeft.transform.position += GameManager.instance.data.infoSpiderMan.skill.speed * Time.fixedDeltaTime * Vector3.left;
                    index_SkillSpiderMan_Left = mapControl.GetIndexCell(dataPlayerOffline.effectSkillSpiderManLeft.transform.position);
                    isGettingTargetNext_SpiderManLeft = CheckColliderSkill(index_SkillSpiderMan_Left, 2);
                }
            }
            else
            {
                if (!isGettingTargetNext_SpiderManLeft)
                {
                    isGettingTargetNext_SpiderManLeft = true;
                    if (!CheckColliderSkill(index_SkillSpiderMan_Left, 2))
                    {
                        GetTargetNext_SpiderMan_Left();
                    }
                }
            }
        }
    }

    /// <summary>
    /// Right counterpart, moving along +x, which matches index + 1.
    /// </summary>
    private void GotoTaget_SpiderMan_Right()
    {
        if (isCheck_SkillSpiderMan_Right)
        {
            if (index_SkillSpiderMan_Right != target_SkillSpiderMan_Right)
            {
                if (!isGettingTargetNext_SpiderManRight)
                {
                    dataPlayerOffline.effectSkillSpiderManRight.transform.position += GameManager.instance.data.infoSpiderMan.skill.speed * Time.fixedDeltaTime * Vector3.right;
                    index_SkillSpiderMan_Right = mapControl.GetIndexCell(dataPlayerOffline.effectSkillSpiderManRight.transform.position);
                    isGettingTargetNext_SpiderManRight = CheckColliderSkill(index_SkillSpiderMan_Right, 3);
                }
            }
            else
            {
                if (!isGettingTargetNext_SpiderManRight)
                {
                    isGettingTargetNext_SpiderManRight = true;
                    if (!CheckColliderSkill(index_SkillSpiderMan_Right, 3))
                    {
                        GetTargetNext_SpiderMan_Right();
                    }
                }
            }
        }
    }

    /// <summary>
    /// Looks for an enemy on the given cell by mode: in CAMPAIGN it checks monsters and then
    /// dragons, and in PVE it checks players whose idPlayer differs from this one. Only the first
    /// match takes characterInfo.damage, and the projectile with that id is completed before the
    /// damage is applied. Any other mode returns false.
    /// </summary>
    bool CheckColliderSkill(int index, int id)
    {
        if (GameManager.instance.type_Mode == TYPE_MODE.CAMPAIGN)
        {
            for (int i = 0; i < listMonster.Count; i++)
            {
                if (listMonster[i].indexCell == index)
                {
                    CompleteSkill_SpiderMan(id);
                    listMonster[i].HP(characterInfo.damage);
                    return true;
                }
            }
            for (int i = 0; i < listDragon.Count; i++)
            {
                if (listDragon[i].indexCell == index)
                {
                    CompleteSkill_SpiderMan(id);
                    listDragon[i].HP(characterInfo.damage);
                    return true;
                }
            }
        }

        if (GameManager.instance.type_Mode == TYPE_MODE.PVE)
        {
            for (int i = 0; i < listPVE.Count; i++)
            {
                if (listPVE[i].indexCellPlayer == index && listPVE[i].publicController.idPlayer != publicController.idPlayer)
                {
                    CompleteSkill_SpiderMan(id);
                    listPVE[i].HP(characterInfo.damage);
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Resets all per-direction state and launches the four projectiles from the player's cell.
    /// Targets start at -1, so a projectile blocked on its first step completes without a tween.
    /// </summary>
    public void BeginSKillSpiderMan()
    {
        tmpRangeSkill_Bottom = 0;
        tmpRangeSkill_Top = 0;
        tmpRangeSkill_Left = 0;
        tmpRangeSkill_Right = 0;
        indexSkillCurrent = -1;
        target_SkillSpiderMan_Bottom = -1;
        target_SkillSpiderMan_Left = -1;
        target_SkillSpiderMan_Right = -1;
        target_SkillSpiderMan_Top = -1;
        // Both flags are true here: each projectile counts as active but stays paused until
        // GetTargetNext_* sets its first target and clears the pause.
        isCheck_SkillSpiderMan_Bottom = true;
        isCheck_SkillSpiderMan_Top = true;
        isCheck_SkillSpiderMan_Right = true;
        isCheck_SkillSpiderMan_Left = true;
        isGettingTargetNext_SpiderManBottom = true;
        isGettingTargetNext_SpiderManLeft = true;
        isGettingTargetNext_SpiderManRight = true;
        isGettingTargetNext_SpiderManTop = true;

        // The projectiles start at the player's cell centre on x and z and at the height of point.
        Vector3 pos = Vector3.zero;
        pos.x = mapControl.listPositionCell[indexCellPlayer].x;
        pos.y = point.position.y;
        pos.z = mapControl.listPositionCell[indexCellPlayer].z;
        dataPlayerOffline.effectSkillSpiderManBottom.transform.position = pos;
        dataPlayerOffline.effectSkillSpiderManLeft.transform.position = pos;
        dataPlayerOffline.effectSkillSpiderManRight.transform.position = pos;
        dataPlayerOffline.effectSkillSpiderManTop.transform.position = pos;

        // All four share one starting index, read back from the placed position. The start cell
        // itself is not tested for enemies; the first test follows the first movement step.
        index_SkillSpiderMan_Bottom = mapControl.GetIndexCell(dataPlayerOffline.effectSkillSpiderManBottom.transform.position);
        index_SkillSpiderMan_Top = index_SkillSpiderMan_Bottom;
        index_SkillSpiderMan_Left = index_SkillSpiderMan_Bottom;
        index_SkillSpiderMan_Right = index_SkillSpiderMan_Bottom;

        // Ids 0 to 3 are bottom, top, left and right; each call can end its projectile at once if
        // the neighbouring cell is blocked.
        GetTargetNext_SpiderMan(0);
        GetTargetNext_SpiderMan(1);
        GetTargetNext_SpiderMan(2);
        GetTargetNext_SpiderMan(3);
    }
}
