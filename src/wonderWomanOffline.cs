/*
 * Throws a rope from the player in the current rocket direction and moves it cell by cell until it
 * reaches an enemy, a blocked cell or the skill range. ProcessSkill sets isSkillWonderWoman, and
 * BeginSKillWonderWoman places the rope and picks its first target. FixedUpdate then advances the
 * rope through GotoTaget_WonderWoman, which requests each next cell from
 * GetTargetNext_WonderWoman. A hit stuns the enemy for the skill duration. Every stop goes through
 * CompleteSkill_WonderWoman, which snaps the rope onto its last target along the throw axis and
 * clears the skill flag.
 */
using UnityEngine;
using System.Collections;

public class WonderWomanOffline : PlayerOffline
{
    public DataWonderWomanOffline dataPlayerOffline;
    private WaitForSeconds timeCountdowm;
    private IEnumerator skillIE;
    /// <summary>
    /// Pauses rope movement while a target is being chosen or the rope is finishing.
    /// </summary>
    private bool isGettingTargetNext_WonderWoman;
    /// <summary>
    /// Next cell for the rope, or -1 before any target is chosen.
    /// </summary>
    private int target_SkillWonderWoman;
    private int index_SkillWonderWoman;
    /// <summary>
    /// Number of target requests so far; going past the skill range ends the rope.
    /// </summary>
    private int tmpRangeSkill;
    /// <summary>
    /// Throw direction captured at launch; both target selection and the move step use it.
    /// </summary>
    private Vector3 dirRope_WonderWoman;

    public override void Awake()
    {
        dataPlayerOffline = GetComponent<DataWonderWomanOffline>();
        dataPlayerOffline.InitSkillWonderWoman();
        base.Awake();
    }
    protected override void FixedUpdate()
    {
        base.FixedUpdate();
        GotoTaget_WonderWoman();
    }
    /// <summary>
    /// No isUseSkill lock is set here; the rope starts at once. The cached wait holds the duration
    /// read on the first call.
    /// </summary>
    public override void Skill()
    {
        if (timeCountdowm == null)
        {
            timeCountdowm = new WaitForSeconds(GameManager.instance.data.infoWonderWoman.skill.duration);
        }
        ProcessSkill();
    }

    void ProcessSkill()
    {
        AnimationSkill();
        // The flag is set before BeginSKillWonderWoman so that a stop right away inside that call
        // can clear it again.
        playerState.isSkillWonderWoman = true;
        dataPlayerOffline.FxRopeSkill.SetActive(true);
        BeginSKillWonderWoman();
    }

    /// <summary>
    /// Stuns a PVE opponent: it sets isStunByLoki on that player and moves both stun effects under
    /// its transform at its origin. It clears the flag after time seconds. The effects stay
    /// parented to that player afterwards, and only their active state is reset.
    /// </summary>
    public IEnumerator Stun_SkillWonderWoman(float time, PlayerBehavior player)
    {
        player.playerState.isStunByLoki = true;
        dataPlayerOffline.FxStun2Skill.transform.SetParent(player.transform, false);
        dataPlayerOffline.FxStun1Skill.transform.SetParent(player.transform, false);
        dataPlayerOffline.FxStun1Skill.transform.localPosition = Vector3.zero;
        dataPlayerOffline.FxStun2Skill.transform.localPosition = Vector3.zero;

        dataPlayerOffline.FxStun1Skill.SetActive(true);
        dataPlayerOffline.FxStun2Skill.SetActive(true);
        yield return new WaitForSeconds(time);
        dataPlayerOffline.FxStun1Skill.SetActive(false);
        dataPlayerOffline.FxStun2Skill.SetActive(false);
        player.playerState.isStunByLoki = false;
    }

    /// <summary>
    /// Adds one to the range counter and, if the neighbouring cell in dir is walkable, targets it:
    /// forward is index - columns, back is index + columns and right is +1, while any other
    /// direction is treated as left, -1. With 10 columns, index 25 going forward gives 15. A
    /// blocked cell or a count past the range ends the rope.
    /// </summary>
    private void GetTargetNext_WonderWoman(Vector3 dir)
    {
        tmpRangeSkill++;
        if (tmpRangeSkill > GameManager.instance.data.infoWonderWoman.skill.range)
        {
            CompleteSkill_WonderWoman();
            return;
        }
        if (dir == Vector3.forward)
        {
            int _tmpIndex = AiHelper.GetValueNeighboorUp(index_SkillWonderWoman, mapControl.listNoteMap, mapControl.columns, mapControl.rows);
            if (Helper.isAbleMove(_tmpIndex))
            {
                target_SkillWonderWoman = index_SkillWonderWoman - mapControl.columns;
            }
            else
            {
                CompleteSkill_WonderWoman();
                return;
            }
        }
        else if (dir == Vector3.back)
        {
            int _tmpIndex = AiHelper.GetValueNeighboorDown(index_SkillWonderWoman, mapControl.listNoteMap, mapControl.columns, mapControl.rows);
            if (Helper.isAbleMove(_tmpIndex))
            {
                target_SkillWonderWoman = index_SkillWonderWoman + mapControl.columns;
            }
            else
            {
                CompleteSkill_WonderWoman();
                return;
            }
        }
        else if (dir == Vector3.right)
        {
            int _tmpIndex = AiHelper.GetValueNeighboorRight(index_SkillWonderWoman, mapControl.listNoteMap, mapControl.columns, mapControl.rows);
            if (Helper.isAbleMove(_tmpIndex))
            {
                target_SkillWonderWoman = index_SkillWonderWoman + 1;
            }
            else
            {
                CompleteSkill_WonderWoman();
                return;
            }
        }
        else
        {
            int _tmpIndex = AiHelper.GetValueNeighboorLeft(index_SkillWonderWoman, mapControl.listNoteMap, mapControl.columns, mapControl.rows);
            if (Helper.isAbleMove(_tmpIndex))
            {
                target_SkillWonderWoman = index_SkillWonderWoman - 1;
            }
            else
            {
                CompleteSkill_WonderWoman();
                return;
            }
        }
        // The pause is cleared only here, so every stop path above leaves the rope paused.
        isGettingTargetNext_WonderWoman = false;
    }

    /// <summary>
    /// Pausing first freezes the rope in GotoTaget_WonderWoman. With no target, the rope ends at
    /// once. Otherwise, over 0.2 s, only the coordinate along the throw axis moves to the target
    /// cell, and the other coordinate keeps the rope's current value.
    /// </summary>
    private void CompleteSkill_WonderWoman()
    {
        isGettingTargetNext_WonderWoman = true;
        if (target_SkillWonderWoman == -1)
        {
            playerState.isSkillWonderWoman = false;
            dataPlayerOffline.FxRopeSkillDown.SetActive(false);
            dataPlayerOffline.FxRopeSkill.SetActive(false);
            return;
        }
        Vector3 _tmpPos = dataPlayerOffline.FxRopeSkill.transform.position;
        if (dirRope_WonderWoman == Vector3.forward || dirRope_WonderWoman == Vector3.back)
        {
            _tmpPos.z = mapControl.listPositionCell[target_SkillWonderWoman].z;
        }
        else
        {
            _tmpPos.x = mapControl.listPositionCell[target_SkillWonderWoman].x;
        }
        // When the tween ends, the skill flag clears and FxRopeSkillDown hides at once, and
        // FxRopeSkill hides half a second later.
        LeanTween.move(dataPlayerOffline.FxRopeSkill, _tmpPos, 0.2f).setOnComplete(() =>
            {
                playerState.isSkillWonderWoman = false;
                StartCoroutine(HideFXSkillWonderWoman());
                dataPlayerOffline.FxRopeSkillDown.SetActive(false);
            });
    }
    IEnumerator HideFXSkillWonderWoman()
    {
        yield return new WaitForSeconds(0.5f);
        dataPlayerOffline.FxRopeSkill.SetActive(false);
    }

    /// <summary>
    /// While the skill flag is set: if the rope is short of its target and not paused, it moves one
    /// fixed step and tests its new cell. When it sits on the target, it pauses and requests the
    /// next cell.
    /// </summary>
    private void GotoTaget_WonderWoman()
    {
        if (playerState.isSkillWonderWoman)
        {
            if (index_SkillWonderWoman != target_SkillWonderWoman)
            {
                if (!isGettingTargetNext_WonderWoman)
                {
                    // This uses the direction taken when the rope was thrown, so the rope path
                    // stays straight.
                    dataPlayerOffline.FxRopeSkill.transform.position += GameManager.instance.data.infoWonderWoman.skill.speed * Time.fixedDeltaTime * dirRope_WonderWoman;
                    index_SkillWonderWoman = mapControl.GetIndexCell(dataPlayerOffline.FxRopeSkill.transform.position);
                    // Only the first enemy found on the cell is stunned, and each hit ends the
                    // rope. Monsters and dragons use their own Stun_SkillWonderWoman, while PVE
                    // players use this class's version.
                    if (GameManager.instance.type_Mode == TYPE_MODE.CAMPAIGN)
                    {
                        for (int i = 0; i < listMonster.Count; i++)
                        {
                            if (listMonster[i].indexCell == index_SkillWonderWoman)
                            {
                                StartCoroutine(listMonster[i].Stun_SkillWonderWoman(GameManager.instance.data.infoWonderWoman.skill.duration, dataPlayerOffline));
                                CompleteSkill_WonderWoman();
                                return;
                            }
                        }
                        for (int i = 0; i < listDragon.Count; i++)
                        {
                            if (listDragon[i].indexCell == index_SkillWonderWoman)
                            {
                                StartCoroutine(listDragon[i].Stun_SkillWonderWoman(GameManager.instance.data.infoWonderWoman.skill.duration, dataPlayerOffline));
                                CompleteSkill_WonderWoman();
                                return;
                            }
                        }
                    }

                    if (GameManager.instance.type_Mode == TYPE_MODE.PVE)
                    {
                        for (int i = 0; i < listPVE.Count; i++)
                        {
                            // The idPlayer comparison keeps the caster from stunning itself.
                            if (listPVE[i].indexCellPlayer == index_SkillWonderWoman && listPVE[i].publicController.idPlayer != publicController.idPlayer)
                            {
                                StartCoroutine(Stun_SkillWonderWoman(GameManager.instance.data.infoWonderWoman.skill.duration, listPVE[i]));
                                CompleteSkill_WonderWoman();
                                return;
                            }
                        }
                    }
                }
            }
            else
            {
                // No enemy test happens here, because the move step that brought the rope onto
                // this cell already tested it.
                if (!isGettingTargetNext_WonderWoman)
                {
                    isGettingTargetNext_WonderWoman = true;
                    GetTargetNext_WonderWoman(dirRope_WonderWoman);
                }
            }
        }
    }

    /// <summary>
    /// Resets the range counter and target, then places the rope at point's position rather than a
    /// cell centre and reads its cell and the throw direction. Last, it picks the first target.
    /// FxRopeSkill is switched on by ProcessSkill, not here.
    /// </summary>
    public void BeginSKillWonderWoman()
    {
        tmpRangeSkill = 0;
        target_SkillWonderWoman = -1;
        isGettingTargetNext_WonderWoman = true;
        dataPlayerOffline.FxRopeSkill.transform.position = point.position;
        dataPlayerOffline.FxRopeSkillDown.SetActive(true);
        index_SkillWonderWoman = mapControl.GetIndexCell(dataPlayerOffline.FxRopeSkill.transform.position);
        dirRope_WonderWoman = moveController.directionRocket;
        GetTargetNext_WonderWoman(dirRope_WonderWoman);
    }
}
