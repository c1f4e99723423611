/*
 * Turns joystick or keyboard input into movement for a player on a grid of map cells. Each
 * UpdateMove reads the stick and turns its angle into one of eight directions, reversed while
 * playerState.isMagic is set. Move then sends that direction to a cardinal or a diagonal handler.
 * Cardinal handlers check the next cell; when it is blocked they slide the player around a corner
 * or just turn it in place. Diagonal handlers walk a staircase of cell-to-cell legs kept in shared
 * fields between calls. Every move goes through MoveDirection to the PlayerBehavior given to Init,
 * so Init must run before any movement call.
 */
using System;
using UnityEngine;
using ControlFreak2;

/// <summary>
/// Derived controllers can override UpdateMove, MoveDirection and the empty hooks OnMove,
/// OnForceMove, OnforceMove and FinishThroughWall. This changes how input becomes motion while the
/// grid logic here stays the same.
/// </summary>
public class MoveController : MonoBehaviour
{
    /// <summary>
    /// Set by Init. It supplies indexCellPlayer (the player's current cell), the animation
    /// controller, publicController.typePlayer, characterInfo.speed and the Move call that finally
    /// moves the player.
    /// </summary>
    protected PlayerBehavior playerController;
    /// <summary>
    /// Taken from playerController.playerState in Init. Its flags decide whether input is read at
    /// all, whether the direction is reversed (isMagic), and whether through-wall, Hulk or
    /// bomb-pushing rules lift a block. InputJoyStick writes its isMove flag.
    /// </summary>
    private PlayerState playerState;
    /// <summary>
    /// Stored by Init; the movement code in this class reads speed through
    /// playerController.characterInfo rather than through this field.
    /// </summary>
    protected CharacterInfo characterInfo;

    /// <summary>
    /// Cardinal unit vector of the last leg chosen by MoveScalar or GetDirectionCurrent: forward
    /// for UP, back for DOWN, right or left for the side moves. It keeps its last value while the
    /// player stands still or only turns.
    /// </summary>
    public Vector3 directionRocket = new Vector3(0, 0, 0);

    /// <summary>
    /// Map data behind every movement decision. listPositionCell gives the per-cell position that
    /// off-centre distances are measured from, and listNoteMap holds the cell values the Helper and
    /// AiHelper checks read. The diagonal handlers use columns for the up/down index step and pass
    /// columns and rows to the neighbour checks.
    /// </summary>
    protected MapControl mapController;

    /// <summary>
    /// Stick vector in the ground plane: x comes from the Horizontal axis and z from the Vertical
    /// axis.
    /// </summary>
    private Vector3 inputDirection;
    /// <summary>
    /// Direction that Move dispatches on. ConvertDirection8 or ConvertDirection4 write it after the
    /// isMagic reversal; InputDirectionPC sets it directly, without that reversal.
    /// </summary>
    private DIRECTTION_INPUT inputPlayer;
    /// <summary>
    /// Scratch result of the most recent Helper neighbour query. Each IsObstacles* call and each
    /// corner check overwrites it, so its value only means something right after it is assigned.
    /// </summary>
    private bool isObstacles;
    /// <summary>
    /// Vector finally handed to MoveDirection. Cardinal handlers first set it to the plain unit
    /// vector; MoveScalar and GetDirectionCurrent replace it with the vector moveHelper computes
    /// for the player's cell.
    /// </summary>
    Vector3 directionCurrent = new Vector3(0, 0, 0);

    /// <summary>
    /// Index order matters: 0 is forward (UP), 1 back (DOWN), 2 right, 3 left. The handlers index
    /// this array by these numbers and compare leg directions against its entries. The codes passed
    /// to moveHelper use a different order: 0 right, 1 left, 2 up, 3 down.
    /// </summary>
    Vector3[] directionalVectors = {
        Vector3.forward,
        Vector3.back,
        Vector3.right,
        Vector3.left
    };

    /// <summary>
    /// Cell index the current diagonal leg is heading for, or -1 when no leg is planned. The
    /// diagonal handlers move only while it is not -1.
    /// </summary>
    int indexTarGetDiagonalFisrt = -1;
    /// <summary>
    /// Cell index of the leg queued after the current one, or -1 when none. When the current target
    /// is reached, this leg is promoted and the field is set back to -1 before a new follow-up is
    /// searched.
    /// </summary>
    int indexTarGetDiagonalFinal = -1;
    /// <summary>
    /// Direction of the current leg: one of directionalVectors' entries, or Vector3.zero after a
    /// reset. The handlers branch on it with ==, so zero matches no branch.
    /// </summary>
    Vector3 directionTargetfisrt = Vector3.zero;
    /// <summary>
    /// Direction of the queued leg; it moves into directionTargetfisrt together with its cell index
    /// when the current leg ends.
    /// </summary>
    Vector3 directionTargetFinal = Vector3.zero;
    /// <summary>
    /// Marks that MoveRightUpRight has already planned a path. Every diagonal handler clears all
    /// four flags through ResetAllMoveSpcecial before setting its own, and every cardinal move
    /// clears them too. So at most one flag is true, and changing direction discards the planned
    /// legs.
    /// </summary>
    bool isDoingUpRight;
    bool isDoingUpLeft;
    bool isDoingDownRight;
    bool isDoingDownLeft;
    /// <summary>
    /// Computes the movement vector for a cell and a direction code; only MoveScalar and
    /// GetDirectionCurrent call it.
    /// </summary>
    MoveHelper moveHelper = new MoveHelper();
    /// <summary>
    /// Scratch offsets from the current cell's stored position. Inside one cardinal handler,
    /// distanceTmp first holds the offset on the cross axis and later the offset on the movement
    /// axis, so read it only right after it is set.
    /// </summary>
    float distanceTmp;
    float distanceTmp2;
    /// <summary>
    /// Off-centre distance on the cross axis beyond which a blocked cardinal move tries to slide
    /// along the wall. With a wall to the right, a z offset of 0.08 triggers the up or down check
    /// and 0.03 does not.
    /// </summary>
    float distanceAutoMove = 0.05f;

    /// <summary>
    /// Squared stick length saved by InputJoyStick on each call that moves the player.
    /// </summary>
    float speedtmp;

    /// <summary>
    /// Caches the PlayerBehavior and the state, map and character info it exposes. Every other
    /// method reads these fields, so Init must run before UpdateMove or any Move call; calling it
    /// again points the controller at the new player.
    /// </summary>
    public virtual void Init(PlayerBehavior playerController)
    {
        this.playerController = playerController;
        this.playerState = playerController.playerState;
        this.mapController = playerController.mapControl;
        this.characterInfo = playerController.characterInfo;
    }
    /// <summary>
    /// Per-update entry point. The base version only polls the joystick, and derived controllers
    /// may replace it.
    /// </summary>
    public virtual void UpdateMove()
    {
        InputJoyStick();
    }
    /// <summary>
    /// Does nothing here; derived controllers override it to apply a DataMovePVP.
    /// </summary>
    public virtual void OnMove(DataMovePVP data)
    {
    }

    /// <summary>
    /// Does nothing here; derived controllers supply a body.
    /// </summary>
    public virtual void OnForceMove(int index)
    {
    }
    /// <summary>
    /// Does nothing here. The lower-case f makes this a separate virtual method, not an overload of
    /// OnForceMove.
    /// </summary>
    public virtual void OnforceMove(Vector3 pos)
    {
    }
    /// <summary>
    /// Does nothing here; derived controllers supply a body for DataFinishThroughWall.
    /// </summary>
    public virtual void FinishThroughWall(DataFinishThroughWall data)
    {
        
    }

    /// <summary>
    /// Reads the ControlFreak2 stick, turns its angle into one of eight directions and moves one
    /// step. It also keeps playerState.isMove and the walk or idle animation matched to whether the
    /// stick is pushed.
    /// </summary>
    protected void InputJoyStick()
    {
        // While any blocking state is active the method returns at once. playerState.isMove and
        // the animation then keep whatever values they had when the block began.
        if (!IsPermissionMove())
        {
            return;
        }
        inputDirection.z = CF2Input.GetAxis("Vertical");
        inputDirection.x = CF2Input.GetAxis("Horizontal");
        // y is zeroed so that the squared length and the Atan2 angle below depend only on the
        // horizontal plane.
        inputDirection.y = 0f;
        // A stick at exact rest clears isMove and returns without calling Idle. Only the
        // small-but-nonzero case below switches the animation to idle.
        if (Mathf.Abs(inputDirection.z) == 0 && Mathf.Abs(inputDirection.x) == 0)
        {
            playerState.isMove = false;
            return;
        }
        // Dead zone on the squared length: x = 0.05 and z = 0.02 give 0.0029 and move, while x = z
        // = 0.02 give 0.0008 and fall to the idle branch.
        if (inputDirection.sqrMagnitude > 0.001f)
        {
            //Move Player
            playerState.isMove = true;
            // Kept for reference only; the direction choice below uses the angle alone, so a
            // half-pushed and a fully pushed stick choose the same handler.
            speedtmp= inputDirection.sqrMagnitude;
            // Atan2(x, z) measures the angle from forward: 0 for straight up the map, 90 for
            // right, -90 for left and ±180 for down. For example, x = 0.7 and z = 0.7 give 45,
            // which ConvertDirection8 maps to UP_RIGHT.
            ConvertDirection8(Mathf.Rad2Deg * Mathf.Atan2(inputDirection.x, inputDirection.z));
            // The move is issued first, and the walk animation starts in the same call.
            Move();
            playerController.aniController.Move();
        }
        else
        {
            // Reached only when the squared length is nonzero but at most 0.001, i.e. the stick is
            // barely off centre.
            playerState.isMove = false;          
            playerController.aniController.Idle();
            return;
        }
    }

    /// <summary>
    /// Returns false when any of the eleven listed state flags is set, and true otherwise.
    /// InputJoyStick asks it on every call; InputDirectionPC tests nine of these flags itself
    /// instead.
    /// </summary>
    private bool IsPermissionMove()
    {
        if (playerState.isDie || playerState.isVictory || playerState.isUseSkill
                || playerState.isTrap3 || playerState.isStunByLoki || playerState.isStunByWonder
                || playerState.isStunByItemMap || playerState.isSkillWonderWoman || playerState.isWater || playerState.isIce || playerState.isDisconnected)
        {
            return false;
        }
        return true;
    }
    
    /// <summary>
    /// Sorts the stick angle into eight directions. Each cardinal direction gets an 80-degree band,
    /// and each diagonal only a 10-degree band centred on ±45 or ±135, so a diagonal needs the
    /// stick held close to the corner. The result then passes through CollisionTrapMagic.
    /// </summary>
    private void ConvertDirection8(float angle)
    {
        // The bounds here exclude the ends and the diagonal tests below include them, so exactly
        // 50 becomes UP_RIGHT and exactly 130 DOWN_RIGHT.
        if (angle > 50 && angle < 130)
        {
            inputPlayer = DIRECTTION_INPUT.RIGHT;
        }
        else if (angle > -130 && angle < -50)
        {
            inputPlayer = DIRECTTION_INPUT.LEFT;
        }
        else if ((angle > 0 && angle < 40) || (angle > -40 && angle <= 0))
        {
            // The two halves of the test together cover -40 < angle < 40; an angle of exactly 0
            // falls into the second half.
            inputPlayer = DIRECTTION_INPUT.UP;
        }
        else if ((angle > 140 || angle < -140))
        {
            // Atan2 returns values in [-180, 180], so these two tails together form the band
            // around straight down. Exactly 140 and -140 stay diagonal.
            inputPlayer = DIRECTTION_INPUT.DOWN;
        }
        else if (angle >= 40 && angle <= 50)
        {
            inputPlayer = DIRECTTION_INPUT.UP_RIGHT;
        }
        else if (angle >= -50 && angle <= -40)
        {
            inputPlayer = DIRECTTION_INPUT.UP_LEFT;
        }
        else if (angle >= 130 && angle <= 140)
        {
            inputPlayer = DIRECTTION_INPUT.DOWN_RIGHT;
        }
        else
        {
            // Only angles from -140 to -130, both ends included, reach this fallback; every other
            // angle in [-180, 180] matches an earlier test.
            inputPlayer = DIRECTTION_INPUT.DOWN_LEFT;
        }
        // Runs last, so the reversal acts on the final direction.
        CollisionTrapMagic();
    }
    /// <summary>
    /// Four-way variant with 90-degree bands that include their lower bound: 45 gives RIGHT, -45
    /// gives UP, 135 gives DOWN and -135 gives LEFT. Like ConvertDirection8, it ends with the
    /// isMagic reversal.
    /// </summary>
    private void ConvertDirection4(float angle)
    {
        if (angle >= 45 && angle < 135)
        {
            inputPlayer = DIRECTTION_INPUT.RIGHT;

        }
        else if (angle >= -135 && angle < -45)
        {
            inputPlayer = DIRECTTION_INPUT.LEFT;
        }
        else if ((angle < 0 && angle >= -45) || (angle >= 0 && angle < 45))
        {
            inputPlayer = DIRECTTION_INPUT.UP;

        }
        else
        {
            // Every angle from 135 upward and every angle below -135 lands here.
            inputPlayer = DIRECTTION_INPUT.DOWN;
        }
        CollisionTrapMagic();
    }

    /// <summary>
    /// While playerState.isMagic is set, replaces inputPlayer with its opposite (RIGHT with LEFT,
    /// UP with DOWN, UP_LEFT with DOWN_RIGHT and so on), so the stick steers the player backwards.
    /// Without the flag, inputPlayer keeps the value just chosen.
    /// </summary>
    private void CollisionTrapMagic()
    {
        if (!playerState.isMagic)
        {
            return;
        }
        // Each case maps a direction to its mirror through the centre; a value outside the eight
        // cases is left as it is.
        switch (inputPlayer)
        {
            case DIRECTTION_INPUT.RIGHT:
                inputPlayer = DIRECTTION_INPUT.LEFT;
                break;
            case DIRECTTION_INPUT.LEFT:
                inputPlayer = DIRECTTION_INPUT.RIGHT;
                break;
            case DIRECTTION_INPUT.DOWN:
                inputPlayer = DIRECTTION_INPUT.UP;
                break;
            case DIRECTTION_INPUT.UP:
                inputPlayer = DIRECTTION_INPUT.DOWN;
                break;
            case DIRECTTION_INPUT.UP_LEFT:
                inputPlayer = DIRECTTION_INPUT.DOWN_RIGHT;
                break;

            case DIRECTTION_INPUT.UP_RIGHT:
                inputPlayer = DIRECTTION_INPUT.DOWN_LEFT;
                break;

            case DIRECTTION_INPUT.DOWN_LEFT:
                inputPlayer = DIRECTTION_INPUT.UP_RIGHT;
                break;
            case DIRECTTION_INPUT.DOWN_RIGHT:
                inputPlayer = DIRECTTION_INPUT.UP_LEFT;
                break;
        }
    }

    /// <summary>
    /// Calls playerController.HidePlace, then routes inputPlayer to its handler. An inputPlayer
    /// outside the eight cases only gets the HidePlace call.
    /// </summary>
    public void Move()
    {
        playerController.HidePlace();
        switch (inputPlayer)
        {
            case DIRECTTION_INPUT.UP:
                MoveUp();
                break;
            case DIRECTTION_INPUT.DOWN:
                MoveDown();
                break;
            case DIRECTTION_INPUT.RIGHT:
                MoveRight();
                break;
            case DIRECTTION_INPUT.LEFT:
                MoveLeft();
                break;
            case DIRECTTION_INPUT.UP_RIGHT:
                MoveRightUpRight();
                break;
            case DIRECTTION_INPUT.UP_LEFT:
                MoveLeftUpLeft();
                break;
            case DIRECTTION_INPUT.DOWN_RIGHT:
                MoveRightDownRight();
                break;
            case DIRECTTION_INPUT.DOWN_LEFT:
                MoveLeftDownLeft();
                break;
        }
    }

    /// <summary>
    /// Moves right across the cell grid. If the right neighbour is open, MoveScalar moves right. If
    /// it is blocked, the player first finishes reaching its cell's x position. It may then slide
    /// up or down when far enough off-centre on z; otherwise it only turns to face right or hands a
    /// plain right vector to MoveDirection.
    /// </summary>
    private void MoveRight()
    {
        // A cardinal move ends any diagonal path in progress.
        ResetAllMoveSpcecial();
        directionCurrent = directionalVectors[2];
        // IsObstaclesRight already applies the through-wall, Hulk and bomb-pushing exceptions, so
        // true here means none of them lifts the block.
        if (IsObstaclesRight(playerController.indexCellPlayer))
        {
            // Offsets of the player from its cell's stored position: a positive z offset is ahead
            // (up) of it and a positive x offset is to the right of it.
            distanceTmp = transform.position.z - mapController.listPositionCell[playerController.indexCellPlayer].z;
            distanceTmp2 = transform.position.x - mapController.listPositionCell[playerController.indexCellPlayer].x;
            // Still left of the cell position: the blocked neighbour is further on, so the move
            // right continues as if the way were open.
            if (distanceTmp2 < 0)
            {
                MoveScalar(DIRECTTION_INPUT.RIGHT);
                return;
            }
            // More than distanceAutoMove above the cell position: a corner check decides whether
            // to slide up instead of moving right.
            if (Math.Abs(distanceTmp) > distanceAutoMove && distanceTmp > 0)
            {
                // The slide up happens when Helper.IsNeighborRightUpAbleMove returns false;
                // otherwise control falls through to the facing check below.
                isObstacles = Helper.IsNeighborRightUpAbleMove(playerController.indexCellPlayer, mapController.listNoteMap, 17, 11);
                if (!isObstacles)
                {
                    MoveScalar(DIRECTTION_INPUT.UP);
                    return;
                }
            }
            else if (Math.Abs(distanceTmp) > distanceAutoMove && distanceTmp < 0)
            {
                // The same test, mirrored for a player more than distanceAutoMove below the cell
                // position, sliding down.
                isObstacles = Helper.IsNeighborRightDownAbleMove(playerController.indexCellPlayer, mapController.listNoteMap, 17, 11);
                if (!isObstacles)
                {
                    MoveScalar(DIRECTTION_INPUT.DOWN);
                    return;
                }
            }
            // distanceTmp now holds the x offset, which is zero or positive here because a
            // negative offset returned earlier.
            distanceTmp = transform.position.x - mapController.listPositionCell[playerController.indexCellPlayer].x;
            // More than one fixed step past the cell position toward the wall: the player only
            // turns to face right and does not move this call. One step is fixedDeltaTime times
            // speed, for example 0.02 × 5 = 0.1.
            if (distanceTmp > Time.fixedDeltaTime * playerController.characterInfo.speed)
            {
                RotationPlayer(directionalVectors[2]);
                return;
            }
            // Within one step of the cell position: the plain right vector goes to MoveDirection
            // without the moveHelper adjustment MoveScalar would apply. playerController.Move
            // decides what happens against the blocked cell.
            MoveDirection(directionCurrent);
        }
        else
        {
            // Open neighbour: MoveScalar uses the moveHelper vector for moving right.
            MoveScalar(DIRECTTION_INPUT.RIGHT);
        }
    }
    /// <summary>
    /// Mirror of MoveRight along z. When the way ahead is blocked, the player first reaches its
    /// cell's z position. It may then slide left or right when more than distanceAutoMove
    /// off-centre on x; otherwise it turns to face forward or passes on the plain forward vector.
    /// </summary>
    private void MoveUp()
    {
        ResetAllMoveSpcecial();
        directionCurrent =directionalVectors[0];
        if (IsObstaclesUp(playerController.indexCellPlayer))
        {
            {
                // Here distanceTmp is the x offset (positive means right of the cell position) and
                // distanceTmp2 is the z offset (positive means ahead).
                distanceTmp = transform.position.x - mapController.listPositionCell[playerController.indexCellPlayer].x;
                distanceTmp2 = transform.position.z - mapController.listPositionCell[playerController.indexCellPlayer].z;
                // Still behind the cell position on z, so the move up continues as if the way were
                // open.
                if (distanceTmp2 < 0)
                {
                    MoveScalar(DIRECTTION_INPUT.UP);
                    return;
                }
                // More than distanceAutoMove left of centre: slide left when
                // Helper.IsNeighborUpLeftAbleMove returns false.
                if (Math.Abs(distanceTmp) > distanceAutoMove && distanceTmp < 0)
                {
                    isObstacles = Helper.IsNeighborUpLeftAbleMove(playerController.indexCellPlayer, mapController.listNoteMap, 17, 11);
                    if (!isObstacles)
                    {
                        MoveScalar(DIRECTTION_INPUT.LEFT);
                        return;
                    }
                }
                else if (Math.Abs(distanceTmp) > distanceAutoMove && distanceTmp > 0)
                {
                    // More than distanceAutoMove right of centre: slide right when
                    // Helper.IsNeighborUpRightAbleMove returns false.
                    isObstacles = Helper.IsNeighborUpRightAbleMove(playerController.indexCellPlayer, mapController.listNoteMap, 17, 11);
                    if (!isObstacles)
                    {
                        MoveScalar(DIRECTTION_INPUT.RIGHT);
                        return;
                    }
                }
                // distanceTmp now holds the z offset, which is zero or positive at this point.
                distanceTmp = transform.position.z - mapController.listPositionCell[playerController.indexCellPlayer].z;
                // More than one step ahead of the cell position: turn to face forward only.
                if (distanceTmp > Time.fixedDeltaTime * playerController.characterInfo.speed)
                {
                    RotationPlayer(directionalVectors[0]);
                    return;
                }
            }
            // The plain forward vector is passed on, as in MoveRight.
            MoveDirection(directionCurrent);
        }
        else
        {
            // Open neighbour: MoveScalar uses the moveHelper vector for moving up.
            MoveScalar(DIRECTTION_INPUT.UP);
        }
    }
    /// <summary>
    /// Mirror of MoveRight toward negative x. The approach check, the up/down slides and the facing
    /// check all use flipped signs.
    /// </summary>
    private void MoveLeft()
    {
        ResetAllMoveSpcecial();
        directionCurrent = directionalVectors[3];
        isObstacles = Helper.IsNeighborLeftUnableMove(playerController.indexCellPlayer, mapController.listNoteMap, 17, 11);
        
        if (IsObstaclesLeft(playerController.indexCellPlayer))
        {
          
            // distanceTmp is the z offset and distanceTmp2 the x offset.
            distanceTmp = transform.position.z - mapController.listPositionCell[playerController.indexCellPlayer].z;
            distanceTmp2 = transform.position.x - mapController.listPositionCell[playerController.indexCellPlayer].x;
            // For a move to the left, a positive x offset means the player has not yet reached its
            // cell's position, so the move continues as if the way were open.
            if (distanceTmp2 > 0)
            {
                MoveScalar(DIRECTTION_INPUT.LEFT);
                return;
            }
            {
                // More than distanceAutoMove above the cell position: slide up when
                // Helper.IsNeighborLeftUpAbleMove returns false.
                if (Math.Abs(distanceTmp) > distanceAutoMove && distanceTmp > 0)
                {
                    isObstacles = Helper.IsNeighborLeftUpAbleMove(playerController.indexCellPlayer, mapController.listNoteMap, 17, 11);
                    if (!isObstacles)
                    {
                        MoveScalar(DIRECTTION_INPUT.UP);
                        return;
                    }
                }
                else if (Math.Abs(distanceTmp) > distanceAutoMove && distanceTmp < 0)
                {
                    // More than distanceAutoMove below the cell position: slide down when
                    // Helper.IsNeighborLeftDownAbleMove returns false.
                    isObstacles = Helper.IsNeighborLeftDownAbleMove(playerController.indexCellPlayer, mapController.listNoteMap, 17, 11);
                    if (!isObstacles)
                    {
                        MoveScalar(DIRECTTION_INPUT.DOWN);
                        return;
                    }
                }
                // distanceTmp now holds the x offset, which is zero or negative here.
                distanceTmp = transform.position.x - mapController.listPositionCell[playerController.indexCellPlayer].x;
                // The threshold is negated because moving left produces negative offsets. With a
                // step of 0.1, an offset of -0.15 only turns the player left, while -0.05 goes on
                // to MoveDirection.
                if (distanceTmp < -Time.fixedDeltaTime * playerController.characterInfo.speed)
                {
                    RotationPlayer(directionalVectors[3]);
                    return;
                }

                // Within one step of the cell position: the plain left vector is handed on.
                MoveDirection(directionCurrent);
            }
            
        }
        else
        {
            // Open neighbour: MoveScalar uses the moveHelper vector for moving left.
            MoveScalar(DIRECTTION_INPUT.LEFT);
        }
    }
    /// <summary>
    /// Mirror of MoveUp toward negative z. The left and right slides are checked through the
    /// DownLeft and DownRight helpers.
    /// </summary>
    private void MoveDown()
    {
        ResetAllMoveSpcecial();
        directionCurrent = directionalVectors[1];
        if (IsObstaclesDown(playerController.indexCellPlayer))
        {
            // distanceTmp is the x offset and distanceTmp2 the z offset.
            distanceTmp = transform.position.x - mapController.listPositionCell[playerController.indexCellPlayer].x;
            distanceTmp2 = transform.position.z - mapController.listPositionCell[playerController.indexCellPlayer].z;
            // When moving down, a positive z offset means the cell position is still ahead, so the
            // move continues as if the way were open.
            if (distanceTmp2 > 0)
            {
                MoveScalar(DIRECTTION_INPUT.DOWN);
                return;
            }
            // More than distanceAutoMove left of centre: slide left when
            // Helper.IsNeighborDownLeftAbleMove returns false.
            if (Math.Abs(distanceTmp) > distanceAutoMove && distanceTmp < 0)
            {
                isObstacles = Helper.IsNeighborDownLeftAbleMove(playerController.indexCellPlayer, mapController.listNoteMap, 17, 11);
                if (!isObstacles)
                {
                    MoveScalar(DIRECTTION_INPUT.LEFT);
                    return;
                }
            }
            else if (Math.Abs(distanceTmp) > distanceAutoMove && distanceTmp > 0)
            {
                // More than distanceAutoMove right of centre: slide right when
                // Helper.IsNeighborDownRightAbleMove returns false.
                isObstacles = Helper.IsNeighborDownRightAbleMove(playerController.indexCellPlayer, mapController.listNoteMap, 17, 11);
                if (!isObstacles)
                {
                    MoveScalar(DIRECTTION_INPUT.RIGHT);
                    return;
                }
            }
            // distanceTmp now holds the z offset, which is zero or negative here.
            distanceTmp = transform.position.z - mapController.listPositionCell[playerController.indexCellPlayer].z;
            // Negated threshold, as in MoveLeft: more than one step below the cell position means
            // turn only.
            if (distanceTmp < -Time.fixedDeltaTime * playerController.characterInfo.speed)
            {
                RotationPlayer(directionalVectors[1]);
                return;
            }
            // The plain back vector is handed on.
            MoveDirection(directionCurrent);
        }
        else
        {
            // Open neighbour: MoveScalar uses the moveHelper vector for moving down.
            MoveScalar(DIRECTTION_INPUT.DOWN);
        }
    }
    #region MOVING SLASH
    /// <summary>
    /// Moves up-right as a staircase of cardinal legs between cells. The first call plans up to two
    /// legs from the player's cell, trying up (cell - columns) before right (cell + 1). Later calls
    /// follow the current leg until the remaining z distance (up leg) or x distance (right leg) to
    /// its target cell is under one step. The queued leg then becomes current and the next
    /// follow-up is searched.
    /// </summary>
    void MoveRightUpRight(){
        
        // The flag stays set across calls while the same input is held. Another direction clears
        // it, and the next up-right call plans again from the player's cell.
        if (isDoingUpRight){
            // With no leg planned, because no open neighbour was found when planning, held
            // up-right input leaves the player where it is until another direction resets the
            // state.
            if (indexTarGetDiagonalFisrt != -1) {
                if (directionTargetfisrt == directionalVectors[0])
                {
                    directionCurrent = directionalVectors[0];
                    // GetDirectionCurrent replaces directionCurrent with the moveHelper vector for
                    // UP from the player's current cell and updates directionRocket. The leg
                    // therefore follows the same vector MoveScalar(UP) would use.
                    GetDirectionCurrent(DIRECTTION_INPUT.UP);
                    
                    // On an up leg only the z distance to the target cell counts; any x offset is
                    // ignored.
                    distanceTmp = Math.Abs(transform.position.z - mapController.listPositionCell[indexTarGetDiagonalFisrt].z);
                    // The leg ends once the remaining distance is under one fixed step
                    // (fixedDeltaTime times speed), so it cannot stop short by more than one step.
                    if (distanceTmp < Time.fixedDeltaTime * playerController.characterInfo.speed)
                    {
                        if (indexTarGetDiagonalFinal != -1)
                        {
                            // The queued leg becomes current and the queue is cleared before a new
                            // follow-up is searched from the new target.
                            directionTargetfisrt = directionTargetFinal;
                            indexTarGetDiagonalFisrt = indexTarGetDiagonalFinal;
                            directionTargetFinal = Vector3.zero;
                            indexTarGetDiagonalFinal = -1;

                            // The follow-up search starts from the new target cell and prefers a
                            // turn: after an up leg, right (+1) is tried before up again (-
                            // columns). If neither is open, the queue stays -1.
                            if (directionTargetfisrt == directionalVectors[0])
                            {
                                if (Helper.isAbleMove(AiHelper.GetValueNeighboorRight(indexTarGetDiagonalFisrt, mapController.listNoteMap,mapController.columns, mapController.rows)))
                                {
                                    directionTargetFinal = directionalVectors[2];
                                    indexTarGetDiagonalFinal = indexTarGetDiagonalFisrt + 1;
                                }
                                else if (Helper.isAbleMove(AiHelper.GetValueNeighboorUp(indexTarGetDiagonalFisrt, mapController.listNoteMap, mapController.columns, mapController.rows)))
                                {
                                    directionTargetFinal = directionalVectors[0];
                                    indexTarGetDiagonalFinal = indexTarGetDiagonalFisrt - mapController.columns;
                                }
                            }
                            else if (directionTargetfisrt == directionalVectors[2])
                            {
                                // After a right leg, up is tried before right, so the path
                                // alternates into a staircase. Example with columns = 10 and the
                                // player in cell 35: legs to 25 (up) and 26 (right). On reaching
                                // 25, the leg to 26 becomes current, and the search from 26 tries
                                // 16 first, then 27.
                                if (Helper.isAbleMove(AiHelper.GetValueNeighboorUp(indexTarGetDiagonalFisrt, mapController.listNoteMap, mapController.columns, mapController.rows)))
                                {
                                    directionTargetFinal = directionalVectors[0];
                                    indexTarGetDiagonalFinal = indexTarGetDiagonalFisrt - mapController.columns;
                                }
                                else if (Helper.isAbleMove(AiHelper.GetValueNeighboorRight(indexTarGetDiagonalFisrt, mapController.listNoteMap, mapController.columns, mapController.rows)))
                                {
                                    directionTargetFinal = directionalVectors[2];
                                    indexTarGetDiagonalFinal = indexTarGetDiagonalFisrt + 1;
                                }
                            }
                        }
                        else
                        {
                            // With nothing queued, planning restarts from
                            // playerController.indexCellPlayer exactly as on the first call, with
                            // up preferred over right.
                            if (Helper.isAbleMove(AiHelper.GetValueNeighboorUp(playerController.indexCellPlayer, mapController.listNoteMap, mapController.columns, mapController.rows)))
                            {
                                directionTargetfisrt = directionalVectors[0];
                                indexTarGetDiagonalFisrt = playerController.indexCellPlayer - mapController.columns;

                                // The second leg is queued only when
                                // Helper.isNeighborUpRightAbleMove accepts the diagonal cell, so a
                                // closed corner gives a single-leg path.
                                if (Helper.isNeighborUpRightAbleMove(playerController.indexCellPlayer, mapController.listNoteMap, mapController.columns, mapController.rows))
                                {
                                    indexTarGetDiagonalFinal = playerController.indexCellPlayer - mapController.columns + 1;
                                    directionTargetFinal = directionalVectors[2];
                                }
                            }
                            else if (Helper.isAbleMove(AiHelper.GetValueNeighboorRight(playerController.indexCellPlayer, mapController.listNoteMap, mapController.columns, mapController.rows)))
                            {
                                directionTargetfisrt = directionalVectors[2];
                                indexTarGetDiagonalFisrt = playerController.indexCellPlayer + 1;

                                if (Helper.isNeighborUpRightAbleMove(playerController.indexCellPlayer, mapController.listNoteMap, mapController.columns, mapController.rows))
                                {
                                    indexTarGetDiagonalFinal = playerController.indexCellPlayer - mapController.columns + 1;
                                    directionTargetFinal = directionalVectors[0];
                                }
                            }
                            else
                            {
                                // Neither up nor right is open: return without moving. The reached
                                // target stays current, so the next call tests the same cell
                                // again.
                                return;
                            }

                        }
                    }

                    // This call moves with the directionCurrent set by GetDirectionCurrent above.
                    // After a promotion, this call still moves along the leg just finished, and
                    // the new leg takes over on the next call.
                    MoveDirection(directionCurrent);
                }
                else if (directionTargetfisrt == directionalVectors[2])
                {
                    // Right-leg branch: the same steps as the up branch, using x distances and the
                    // RIGHT lookup.
                    directionCurrent = directionalVectors[2];
                    GetDirectionCurrent(DIRECTTION_INPUT.RIGHT);
                    // On a right leg only the x distance to the target cell counts.
                    distanceTmp = Math.Abs(transform.position.x - mapController.listPositionCell[indexTarGetDiagonalFisrt].x);
                    if (distanceTmp < Time.fixedDeltaTime * playerController.characterInfo.speed)
                    {
                        if (indexTarGetDiagonalFinal != -1)
                        {
                            directionTargetfisrt = directionTargetFinal;
                            indexTarGetDiagonalFisrt = indexTarGetDiagonalFinal;
                            directionTargetFinal = Vector3.zero;
                            indexTarGetDiagonalFinal = -1;

                            if (directionTargetfisrt == directionalVectors[0])
                            {
                                if (Helper.isAbleMove(AiHelper.GetValueNeighboorRight(indexTarGetDiagonalFisrt, mapController.listNoteMap, mapController.columns, mapController.rows)))
                                {
                                    directionTargetFinal = directionalVectors[2];
                                    indexTarGetDiagonalFinal = indexTarGetDiagonalFisrt + 1;
                                }
                                else if (Helper.isAbleMove(AiHelper.GetValueNeighboorUp(indexTarGetDiagonalFisrt, mapController.listNoteMap, mapController.columns, mapController.rows)))
                                {
                                    directionTargetFinal = directionalVectors[0];
                                    indexTarGetDiagonalFinal = indexTarGetDiagonalFisrt - mapController.columns;
                                }
                            }
                            else if (directionTargetfisrt == directionalVectors[2])
                            {
                                if (Helper.isAbleMove(AiHelper.GetValueNeighboorUp(indexTarGetDiagonalFisrt, mapController.listNoteMap, mapController.columns, mapController.rows)))
                                {
                                    directionTargetFinal = directionalVectors[0];
                                    indexTarGetDiagonalFinal = indexTarGetDiagonalFisrt - mapController.columns;
                                }
                                else if (Helper.isAbleMove(AiHelper.GetValueNeighboorRight(indexTarGetDiagonalFisrt, mapController.listNoteMap, mapController.columns, mapController.rows)))
                                {
                                    directionTargetFinal = directionalVectors[2];
                                    indexTarGetDiagonalFinal = indexTarGetDiagonalFisrt + 1;
                                }
                            }
                        }
                        else
                        {
                            // Same replanning from the current cell as in the up branch, with up
                            // preferred over right.
                            if (Helper.isAbleMove(AiHelper.GetValueNeighboorUp(playerController.indexCellPlayer, mapController.listNoteMap, mapController.columns, mapController.rows)))
                            {
                                directionTargetfisrt = directionalVectors[0];
                                indexTarGetDiagonalFisrt = playerController.indexCellPlayer - mapController.columns;

                                if (Helper.isNeighborUpRightAbleMove(playerController.indexCellPlayer, mapController.listNoteMap, mapController.columns, mapController.rows))
                                {
                                    indexTarGetDiagonalFinal = playerController.indexCellPlayer - mapController.columns + 1;
                                    directionTargetFinal = directionalVectors[2];
                                }
                            }
                            else if (Helper.isAbleMove(AiHelper.GetValueNeighboorRight(playerController.indexCellPlayer, mapController.listNoteMap, mapController.columns, mapController.rows)))
                            {
                                directionTargetfisrt = directionalVectors[2];
                                indexTarGetDiagonalFisrt = playerController.indexCellPlayer + 1;

                                if (Helper.isNeighborUpRightAbleMove(playerController.indexCellPlayer, mapController.listNoteMap, mapController.columns, mapController.rows))
                                {
                                    indexTarGetDiagonalFinal = playerController.indexCellPlayer - mapController.columns + 1;
                                    directionTargetFinal = directionalVectors[0];
                                }
                            }
                            else
                            {
                                return;
                            }
                        }
                    }
                    
                    // As in the up branch, this call uses the vector of the leg just followed.
                    MoveDirection(directionCurrent);
                }
            }
        }
        else{
            // First up-right call: clear any previous path before planning this one.
            ResetAllMoveSpcecial();
            
            // Set before planning, so it stays true even when neither neighbour turns out to be
            // open.
            isDoingUpRight = true;
            // Up is preferred for the first leg; the player's cell index minus columns is the cell
            // above.
            if (Helper.isAbleMove(AiHelper.GetValueNeighboorUp(playerController.indexCellPlayer, mapController.listNoteMap, mapController.columns, mapController.rows))) {
                directionTargetfisrt= directionalVectors[0];
                indexTarGetDiagonalFisrt = playerController.indexCellPlayer - mapController.columns;

                // Queue the right leg into the diagonal cell (- columns + 1) only when that corner
                // is accepted.
                if (Helper.isNeighborUpRightAbleMove(playerController.indexCellPlayer, mapController.listNoteMap, mapController.columns, mapController.rows))
                {
                    indexTarGetDiagonalFinal = playerController.indexCellPlayer - mapController.columns + 1;
                    directionTargetFinal = directionalVectors[2];
                }

                directionCurrent = directionalVectors[0];
                // MoveScalar recomputes directionCurrent through moveHelper and starts moving up
                // at once.
                MoveScalar(DIRECTTION_INPUT.UP);

            } else if (Helper.isAbleMove(AiHelper.GetValueNeighboorRight(playerController.indexCellPlayer, mapController.listNoteMap, mapController.columns, mapController.rows))){
                // Up is closed: start with a right leg into cell + 1 and queue an up leg into the
                // same diagonal cell.
                directionTargetfisrt= directionalVectors[2];
                indexTarGetDiagonalFisrt = playerController.indexCellPlayer + 1;

                if (Helper.isNeighborUpRightAbleMove(playerController.indexCellPlayer, mapController.listNoteMap, mapController.columns, mapController.rows))
                {
                    indexTarGetDiagonalFinal = playerController.indexCellPlayer - mapController.columns + 1;
                    directionTargetFinal = directionalVectors[0];
                }
                // MoveScalar sets directionCurrent itself, so this branch needs no earlier
                // assignment.
                MoveScalar(DIRECTTION_INPUT.RIGHT);
            }
        }    
    }


    /// <summary>
    /// Up-left counterpart of MoveRightUpRight. Left legs step the index by -1 and use x distances,
    /// up legs step by - columns and use z distances, and the diagonal cell is - columns - 1.
    /// </summary>
    void MoveLeftUpLeft() {
        
        // Held up-left input keeps following the planned legs while this flag is set; any other
        // direction clears it.
        if (isDoingUpLeft)
        {
            // With no leg planned, the player stays put until another direction resets the state.
            if (indexTarGetDiagonalFisrt != -1)
            {
                // Up-leg branch: follow the leg until the target row is within one step.
                if (directionTargetfisrt == directionalVectors[0])
                {
                    directionCurrent = directionalVectors[0];
                    // Replaces directionCurrent with the moveHelper vector for UP from the current
                    // cell and updates directionRocket.
                    GetDirectionCurrent(DIRECTTION_INPUT.UP);
                    // Only the z distance to the target cell counts on an up leg.
                    distanceTmp = Math.Abs(transform.position.z - mapController.listPositionCell[indexTarGetDiagonalFisrt].z);
                    if (distanceTmp < Time.fixedDeltaTime * playerController.characterInfo.speed)
                    {
                        if (indexTarGetDiagonalFinal != -1)
                        {
                            directionTargetfisrt = directionTargetFinal;
                            indexTarGetDiagonalFisrt = indexTarGetDiagonalFinal;
                            directionTargetFinal = Vector3.zero;
                            indexTarGetDiagonalFinal = -1;

                            // After an up leg, the follow-up search tries left (-1) before up (-
                            // columns), so the path turns when it can.
                            if (directionTargetfisrt == directionalVectors[0])
                            {
                                if (Helper.isAbleMove(AiHelper.GetValueNeighboorLeft(indexTarGetDiagonalFisrt, mapController.listNoteMap, mapController.columns, mapController.rows)))
                                {
                                    directionTargetFinal = directionalVectors[3];
                                    indexTarGetDiagonalFinal = indexTarGetDiagonalFisrt - 1;
                                }
                                else if (Helper.isAbleMove(AiHelper.GetValueNeighboorUp(indexTarGetDiagonalFisrt, mapController.listNoteMap, mapController.columns, mapController.rows)))
                                {
                                    directionTargetFinal = directionalVectors[0];
                                    indexTarGetDiagonalFinal = indexTarGetDiagonalFisrt - mapController.columns;
                                }
                            }
                            else if (directionTargetfisrt == directionalVectors[3])
                            {
                                // After a left leg, up is tried before left. Example with columns
                                // = 10 and a target of 24: the follow-up is 14 if it is open,
                                // otherwise 23.
                                if (Helper.isAbleMove(AiHelper.GetValueNeighboorUp(indexTarGetDiagonalFisrt, mapController.listNoteMap, mapController.columns, mapController.rows)))
                                {
                                    directionTargetFinal = directionalVectors[0];
                                    indexTarGetDiagonalFinal = indexTarGetDiagonalFisrt - mapController.columns;
                                }
                                else if (Helper.isAbleMove(AiHelper.GetValueNeighboorLeft(indexTarGetDiagonalFisrt, mapController.listNoteMap, mapController.columns, mapController.rows)))
                                {
                                    directionTargetFinal = directionalVectors[3];
                                    indexTarGetDiagonalFinal = indexTarGetDiagonalFisrt - 1;
                                }
                            }
                        }
                        else
                        {
                            // Nothing queued: plan again from the player's current cell, up before
                            // left.
                            if (Helper.isAbleMove(AiHelper.GetValueNeighboorUp(playerController.indexCellPlayer, mapController.listNoteMap, mapController.columns, mapController.rows)))
                            {
                                directionTargetfisrt = directionalVectors[0];
                                indexTarGetDiagonalFisrt = playerController.indexCellPlayer - mapController.columns;

                                // The left leg into - columns - 1 is queued only when
                                // Helper.isNeighborUpLeftAbleMove accepts that corner.
                                if (Helper.isNeighborUpLeftAbleMove(playerController.indexCellPlayer, mapController.listNoteMap, mapController.columns, mapController.rows))
                                {
                                    indexTarGetDiagonalFinal = playerController.indexCellPlayer - mapController.columns - 1;
                                    directionTargetFinal = directionalVectors[3];
                                }
                            }
                            else if (Helper.isAbleMove(AiHelper.GetValueNeighboorLeft(playerController.indexCellPlayer, mapController.listNoteMap, mapController.columns, mapController.rows)))
                            {
                                directionTargetfisrt = directionalVectors[3];
                                indexTarGetDiagonalFisrt = playerController.indexCellPlayer - 1;

                                if (Helper.isNeighborUpLeftAbleMove(playerController.indexCellPlayer, mapController.listNoteMap, mapController.columns, mapController.rows))
                                {
                                    indexTarGetDiagonalFinal = playerController.indexCellPlayer - mapController.columns - 1;
                                    directionTargetFinal = directionalVectors[0];
                                }
                            }
                            else
                            {
                                // Neither up nor left is open: no move this call, and the reached
                                // target is tested again next call.
                                return;
                            }
                        }
                    }

                    // Moves with the vector of the leg just followed; a newly promoted leg takes
                    // effect on the next call.
                    MoveDirection(directionCurrent);
                }
                else if (directionTargetfisrt == directionalVectors[3])
                {
                    // Left-leg branch: the same steps as the up branch, using x distances and the
                    // LEFT lookup.
                    directionCurrent = directionalVectors[3];
                    GetDirectionCurrent(DIRECTTION_INPUT.LEFT);
                    // Only the x distance to the target cell counts on a left leg.
                    distanceTmp = Math.Abs(transform.position.x - mapController.listPositionCell[indexTarGetDiagonalFisrt].x);
                    if (distanceTmp < Time.fixedDeltaTime * playerController.characterInfo.speed)
                    {
                        if (indexTarGetDiagonalFinal != -1)
                        {
                            // Promote the queued leg, clear the queue, then search a new follow-up
                            // from the new target.
                            directionTargetfisrt = directionTargetFinal;
                            indexTarGetDiagonalFisrt = indexTarGetDiagonalFinal;
                            directionTargetFinal = Vector3.zero;
                            indexTarGetDiagonalFinal = -1;

                            if (directionTargetfisrt == directionalVectors[0])
                            {
                                if (Helper.isAbleMove(AiHelper.GetValueNeighboorLeft(indexTarGetDiagonalFisrt, mapController.listNoteMap, mapController.columns, mapController.rows)))
                                {
                                    directionTargetFinal = directionalVectors[3];
                                    indexTarGetDiagonalFinal = indexTarGetDiagonalFisrt - 1;
                                }
                                else if (Helper.isAbleMove(AiHelper.GetValueNeighboorUp(indexTarGetDiagonalFisrt, mapController.listNoteMap, mapController.columns, mapController.rows)))
                                {
                                    directionTargetFinal = directionalVectors[0];
                                    indexTarGetDiagonalFinal = indexTarGetDiagonalFisrt - mapController.columns;
                                }
                            }
                            else if (directionTargetfisrt == directionalVectors[3])
                            {
                                if (Helper.isAbleMove(AiHelper.GetValueNeighboorUp(indexTarGetDiagonalFisrt, mapController.listNoteMap, mapController.columns, mapController.rows)))
                                {
                                    directionTargetFinal = directionalVectors[0];
                                    indexTarGetDiagonalFinal = indexTarGetDiagonalFisrt - mapController.columns;
                                }
                                else if (Helper.isAbleMove(AiHelper.GetValueNeighboorLeft(indexTarGetDiagonalFisrt, mapController.listNoteMap, mapController.columns, mapController.rows)))
                                {
                                    directionTargetFinal = directionalVectors[3];
                                    indexTarGetDiagonalFinal = indexTarGetDiagonalFisrt - 1;
                                }
                            }
                        }
                        else
                        {
                            // Same replanning from the current cell as in the up branch.
                            if (Helper.isAbleMove(AiHelper.GetValueNeighboorUp(playerController.indexCellPlayer, mapController.listNoteMap, mapController.columns, mapController.rows)))
                            {
                                directionTargetfisrt = directionalVectors[0];
                                indexTarGetDiagonalFisrt = playerController.indexCellPlayer - mapController.columns;

                                if (Helper.isNeighborUpLeftAbleMove(playerController.indexCellPlayer, mapController.listNoteMap, mapController.columns, mapController.rows))
                                {
                                    indexTarGetDiagonalFinal = playerController.indexCellPlayer - mapController.columns - 1;
                                    directionTargetFinal = directionalVectors[3];
                                }
                            }
                            else if (Helper.isAbleMove(AiHelper.GetValueNeighboorLeft(playerController.indexCellPlayer, mapController.listNoteMap, mapController.columns, mapController.rows)))
                            {
                                directionTargetfisrt = directionalVectors[3];
                                indexTarGetDiagonalFisrt = playerController.indexCellPlayer - 1;

                                if (Helper.isNeighborUpLeftAbleMove(playerController.indexCellPlayer, mapController.listNoteMap, mapController.columns, mapController.rows))
                                {
                                    indexTarGetDiagonalFinal = playerController.indexCellPlayer - mapController.columns - 1;
                                    directionTargetFinal = directionalVectors[0];
                                }
                            }
                            else
                            {
                                return;
                            }
                        }
                    }

                    // Moves with the vector of the leg just followed.
                    MoveDirection(directionCurrent);
                }
            }
        }
        else
        {
            // First up-left call: clear any previous path before planning.
            ResetAllMoveSpcecial();

            // Set before planning, so it stays true even when no neighbour is open, and held input
            // then does nothing.
            isDoingUpLeft = true;
            // Up is preferred for the first leg (cell - columns).
            if (Helper.isAbleMove(AiHelper.GetValueNeighboorUp(playerController.indexCellPlayer, mapController.listNoteMap, mapController.columns, mapController.rows)))
            {
                directionTargetfisrt = directionalVectors[0];
                indexTarGetDiagonalFisrt = playerController.indexCellPlayer - mapController.columns;

                // Queue a left leg into the diagonal cell only when that corner is accepted.
                if (Helper.isNeighborUpLeftAbleMove(playerController.indexCellPlayer, mapController.listNoteMap, mapController.columns, mapController.rows))
                {
                    indexTarGetDiagonalFinal = playerController.indexCellPlayer - mapController.columns - 1;
                    directionTargetFinal = directionalVectors[3];
                }

                directionCurrent = directionalVectors[0];
                // This first step calls GetDirectionCurrent and MoveDirection directly, which
                // gives the same result as MoveScalar(UP).
                GetDirectionCurrent(DIRECTTION_INPUT.UP);
                MoveDirection(directionCurrent);

            }
            else if (Helper.isAbleMove(AiHelper.GetValueNeighboorLeft(playerController.indexCellPlayer, mapController.listNoteMap, mapController.columns, mapController.rows)))
            {
                // Up is closed: start with a left leg into cell - 1.
                directionTargetfisrt = directionalVectors[3];
                indexTarGetDiagonalFisrt = playerController.indexCellPlayer - 1;

                if (Helper.isNeighborUpLeftAbleMove(playerController.indexCellPlayer, mapController.listNoteMap, mapController.columns, mapController.rows))
                {
                    // The queued second leg goes up into the same diagonal cell, - columns - 1.
                    indexTarGetDiagonalFinal = playerController.indexCellPlayer - mapController.columns - 1;
                    directionTargetFinal = directionalVectors[0];
                }

                // Sets directionCurrent to the plain vector, which GetDirectionCurrent then
                // replaces with the moveHelper vector before the move.
                directionCurrent = directionalVectors[3];
                GetDirectionCurrent(DIRECTTION_INPUT.LEFT);
                MoveDirection(directionCurrent);
            }
        }            
    }

    /// <summary>
    /// Down-left counterpart of MoveRightUpRight. Down legs step the index by + columns and use z
    /// distances, left legs step by -1 and use x distances, and the diagonal cell is + columns - 1.
    /// </summary>
    void MoveLeftDownLeft() {
        
        // Held down-left input keeps following the planned legs while this flag is set.
        if (isDoingDownLeft)
        {
            if (indexTarGetDiagonalFisrt != -1)
            {
                // Down-leg branch: follow the leg until the target row is within one step.
                if (directionTargetfisrt == directionalVectors[1])
                {
                    directionCurrent = directionalVectors[1];
                    GetDirectionCurrent(DIRECTTION_INPUT.DOWN);
                    // Only the z distance to the target cell counts on a down leg.
                    distanceTmp = Math.Abs(transform.position.z - mapController.listPositionCell[indexTarGetDiagonalFisrt].z);
                    if (distanceTmp < Time.fixedDeltaTime * playerController.characterInfo.speed)
                    {
                        if (indexTarGetDiagonalFinal != -1)
                        {
                            // Promote the queued leg, clear the queue, then search a new follow-up
                            // from the new target.
                            directionTargetfisrt = directionTargetFinal;
                            indexTarGetDiagonalFisrt = indexTarGetDiagonalFinal;
                            directionTargetFinal = Vector3.zero;
                            indexTarGetDiagonalFinal = -1;

                            // After a down leg, the follow-up search tries left (-1) before down
                            // (+ columns).
                            if (directionTargetfisrt == directionalVectors[1])
                            {
                                if (Helper.isAbleMove(AiHelper.GetValueNeighboorLeft(indexTarGetDiagonalFisrt, mapController.listNoteMap, mapController.columns, mapController.rows)))
                                {
                                    directionTargetFinal = directionalVectors[3];
                                    indexTarGetDiagonalFinal = indexTarGetDiagonalFisrt - 1;
                                }
                                else if (Helper.isAbleMove(AiHelper.GetValueNeighboorDown(indexTarGetDiagonalFisrt, mapController.listNoteMap, mapController.columns, mapController.rows)))
                                {
                                    directionTargetFinal = directionalVectors[1];
                                    indexTarGetDiagonalFinal = indexTarGetDiagonalFisrt + mapController.columns;
                                }
                            }
                            else if (directionTargetfisrt == directionalVectors[3])
                            {
                                // After a left leg, down is tried before left. Example with
                                // columns = 10 and a target of 44: the follow-up is 54 if it is
                                // open, otherwise 43.
                                if (Helper.isAbleMove(AiHelper.GetValueNeighboorDown(indexTarGetDiagonalFisrt, mapController.listNoteMap, mapController.columns, mapController.rows)))
                                {
                                    directionTargetFinal = directionalVectors[1];
                                    indexTarGetDiagonalFinal = indexTarGetDiagonalFisrt + mapController.columns;
                                }
                                else if (Helper.isAbleMove(AiHelper.GetValueNeighboorLeft(indexTarGetDiagonalFisrt, mapController.listNoteMap, mapController.columns, mapController.rows)))
                                {
                                    directionTargetFinal = directionalVectors[3];
                                    indexTarGetDiagonalFinal = indexTarGetDiagonalFisrt - 1;
                                }
                            }
                        }
                        else
                        {
                            // Nothing queued: plan again from the player's current cell, down
                            // before left.
                            if (Helper.isAbleMove(AiHelper.GetValueNeighboorDown(playerController.indexCellPlayer, mapController.listNoteMap, mapController.columns, mapController.rows)))
                            {
                                directionTargetfisrt = directionalVectors[1];
                                // The cell below is the player's index plus columns.
                                indexTarGetDiagonalFisrt = playerController.indexCellPlayer + mapController.columns;

                                // The left leg into + columns - 1 is queued only when
                                // Helper.isNeighborDownLeftAbleMove accepts that corner.
                                if (Helper.isNeighborDownLeftAbleMove(playerController.indexCellPlayer, mapController.listNoteMap, mapController.columns, mapController.rows))
                                {
                                    indexTarGetDiagonalFinal = playerController.indexCellPlayer + mapController.columns - 1;
                                    directionTargetFinal = directionalVectors[3];
                                }
                            }
                            else if (Helper.isAbleMove(AiHelper.GetValueNeighboorLeft(playerController.indexCellPlayer, mapController.listNoteMap, mapController.columns, mapController.rows)))
                            {
                                directionTargetfisrt = directionalVectors[3];
                                indexTarGetDiagonalFisrt = playerController.indexCellPlayer - 1;

                                if (Helper.isNeighborDownLeftAbleMove(playerController.indexCellPlayer, mapController.listNoteMap, mapController.columns, mapController.rows))
                                {
                                    indexTarGetDiagonalFinal = playerController.indexCellPlayer + mapController.columns - 1;
                                    directionTargetFinal = directionalVectors[1];
                                }
                            }
                            else
                            {
                                // Neither down nor left is open: no move this call, and the same
                                // target is tested again next call.
                                return;
                            }
                        }
                    }

                    // Moves with the vector of the leg just followed; a newly promoted leg takes
                    // effect on the next call.
                    MoveDirection(directionCurrent);
                }
                else if (directionTargetfisrt == directionalVectors[3])
                {
                    // Left-leg branch: the same steps as the down branch, using x distances and
                    // the LEFT lookup.
                    directionCurrent = directionalVectors[3];
                    GetDirectionCurrent(DIRECTTION_INPUT.LEFT);
                    // Only the x distance to the target cell counts on a left leg.
                    distanceTmp = Math.Abs(transform.position.x - mapController.listPositionCell[indexTarGetDiagonalFisrt].x);
                    if (distanceTmp < Time.fixedDeltaTime * playerController.characterInfo.speed)
                    {
                        if (indexTarGetDiagonalFinal != -1)
                        {
                            directionTargetfisrt = directionTargetFinal;
                            indexTarGetDiagonalFisrt = indexTarGetDiagonalFinal;
                            directionTargetFinal = Vector3.zero;
                            indexTarGetDiagonalFinal = -1;

                            if (directionTargetfisrt == directionalVectors[1])
                            {
                                if (Helper.isAbleMove(AiHelper.GetValueNeighboorLeft(indexTarGetDiagonalFisrt, mapController.listNoteMap, mapController.columns, mapController.rows)))
                                {
                                    directionTargetFinal = directionalVectors[3];
                                    indexTarGetDiagonalFinal = indexTarGetDiagonalFisrt - 1;
                                }
                                else if (Helper.isAbleMove(AiHelper.GetValueNeighboorDown(indexTarGetDiagonalFisrt, mapController.listNoteMap, mapController.columns, mapController.rows)))
                                {
                                    directionTargetFinal = directionalVectors[1];
                                    indexTarGetDiagonalFinal = indexTarGetDiagonalFisrt + mapController.columns;
                                }
                            }
                            else if (directionTargetfisrt == directionalVectors[3])
                            {
                                if (Helper.isAbleMove(AiHelper.GetValueNeighboorDown(indexTarGetDiagonalFisrt, mapController.listNoteMap, mapController.columns, mapController.rows)))
                                {
                                    directionTargetFinal = directionalVectors[1];
                                    indexTarGetDiagonalFinal = indexTarGetDiagonalFisrt + mapController.columns;
                                }
                                else if (Helper.isAbleMove(AiHelper.GetValueNeighboorLeft(indexTarGetDiagonalFisrt, mapController.listNoteMap, mapController.columns, mapController.rows)))
                                {
                                    directionTargetFinal = directionalVectors[3];
                                    indexTarGetDiagonalFinal = indexTarGetDiagonalFisrt - 1;
                                }
                            }
                        }
                        else
                        {
                            // Same replanning from the current cell as in the down branch.
                            if (Helper.isAbleMove(AiHelper.GetValueNeighboorDown(playerController.indexCellPlayer, mapController.listNoteMap, mapController.columns, mapController.rows)))
                            {
                                directionTargetfisrt = directionalVectors[1];
                                indexTarGetDiagonalFisrt = playerController.indexCellPlayer + mapController.columns;

                                if (Helper.isNeighborDownLeftAbleMove(playerController.indexCellPlayer, mapController.listNoteMap, mapController.columns, mapController.rows))
                                {
                                    indexTarGetDiagonalFinal = playerController.indexCellPlayer + mapController.columns - 1;
                                    directionTargetFinal = directionalVectors[3];
                                }
                            }
                            else if (Helper.isAbleMove(AiHelper.GetValueNeighboorLeft(playerController.indexCellPlayer, mapController.listNoteMap, mapController.columns, mapController.rows)))
                            {
                                directionTargetfisrt = directionalVectors[3];
                                indexTarGetDiagonalFisrt = playerController.indexCellPlayer - 1;

                                if (Helper.isNeighborDownLeftAbleMove(playerController.indexCellPlayer, mapController.listNoteMap, mapController.columns, mapController.rows))
                                {
                                    indexTarGetDiagonalFinal = playerController.indexCellPlayer + mapController.columns - 1;
                                    directionTargetFinal = directionalVectors[1];
                                }
                            }
                            else
                            {
                                return;
                            }
                        }
                    }

                    // Moves with the vector of the leg just followed.
                    MoveDirection(directionCurrent);
                }
            }
        }
        else
        {
            // First down-left call: clear any previous path before planning.
            ResetAllMoveSpcecial();
            
            isDoingDownLeft = true;
            // Down is preferred for the first leg.
            if (Helper.isAbleMove(AiHelper.GetValueNeighboorDown(playerController.indexCellPlayer, mapController.listNoteMap, mapController.columns, mapController.rows)))
            {
                directionTargetfisrt = directionalVectors[1];
                // The first target is the cell below, index + columns.
                indexTarGetDiagonalFisrt = playerController.indexCellPlayer + mapController.columns;

                // Queue the left leg into the diagonal cell only when that corner is accepted.
                if (Helper.isNeighborDownLeftAbleMove(playerController.indexCellPlayer, mapController.listNoteMap, mapController.columns, mapController.rows))
                {
                    indexTarGetDiagonalFinal = playerController.indexCellPlayer + mapController.columns - 1;
                    directionTargetFinal = directionalVectors[3];
                }

                directionCurrent = directionalVectors[1];
                GetDirectionCurrent(DIRECTTION_INPUT.DOWN);
                // Same result as MoveScalar(DOWN): moveHelper vector, directionRocket set to back,
                // then the move.
                MoveDirection(directionCurrent);
            }
            else if (Helper.isAbleMove(AiHelper.GetValueNeighboorLeft(playerController.indexCellPlayer, mapController.listNoteMap, mapController.columns, mapController.rows)))
            {
                // Down is closed: start with a left leg into cell - 1.
                directionTargetfisrt = directionalVectors[3];
                indexTarGetDiagonalFisrt = playerController.indexCellPlayer - 1;

                if (Helper.isNeighborDownLeftAbleMove(playerController.indexCellPlayer, mapController.listNoteMap, mapController.columns, mapController.rows))
                {
                    // The queued second leg goes down into the same diagonal cell, + columns - 1.
                    indexTarGetDiagonalFinal = playerController.indexCellPlayer + mapController.columns - 1;
                    directionTargetFinal = directionalVectors[1];
                }

                directionCurrent = directionalVectors[3];
                GetDirectionCurrent(DIRECTTION_INPUT.LEFT);
                MoveDirection(directionCurrent);
            }
        }        
    }

    /// <summary>
    /// Down-right counterpart of MoveRightUpRight. Down legs add columns and use z distances, right
    /// legs add 1 and use x distances, and the diagonal cell is + columns + 1.
    /// </summary>
    void MoveRightDownRight(){
        
        if (isDoingDownRight){
            if (indexTarGetDiagonalFisrt != -1)
            {
                // Down-leg branch: follow the leg until the target row is within one step.
                if (directionTargetfisrt == directionalVectors[1])
                {
                    directionCurrent = directionalVectors[1];
                    GetDirectionCurrent(DIRECTTION_INPUT.DOWN);
                    // Only the z distance to the target cell counts on a down leg.
                    distanceTmp = Math.Abs(transform.position.z - mapController.listPositionCell[indexTarGetDiagonalFisrt].z);
                    if (distanceTmp < Time.fixedDeltaTime * playerController.characterInfo.speed)
                    {
                        if (indexTarGetDiagonalFinal != -1)
                        {
                            // Promote the queued leg, clear the queue, then search a new follow-up
                            // from the new target.
                            directionTargetfisrt = directionTargetFinal;
                            indexTarGetDiagonalFisrt = indexTarGetDiagonalFinal;
                            directionTargetFinal = Vector3.zero;
                            indexTarGetDiagonalFinal = -1;

                            // After a down leg, the follow-up search tries right (+1) before down
                            // (+ columns).
                            if (directionTargetfisrt == directionalVectors[1])
                            {
                                if (Helper.isAbleMove(AiHelper.GetValueNeighboorRight(indexTarGetDiagonalFisrt, mapController.listNoteMap, mapController.columns, mapController.rows)))
                                {
                                    directionTargetFinal = directionalVectors[2];
                                    indexTarGetDiagonalFinal = indexTarGetDiagonalFisrt + 1;
                                }
                                else if (Helper.isAbleMove(AiHelper.GetValueNeighboorDown(indexTarGetDiagonalFisrt, mapController.listNoteMap, mapController.columns, mapController.rows)))
                                {
                                    directionTargetFinal = directionalVectors[1];
                                    indexTarGetDiagonalFinal = indexTarGetDiagonalFisrt + mapController.columns;
                                }
                            }
                            else if (directionTargetfisrt == directionalVectors[2])
                            {
                                // After a right leg, down is tried before right. Example with
                                // columns = 10 and a target of 46: the follow-up is 56 if it is
                                // open, otherwise 47.
                                if (Helper.isAbleMove(AiHelper.GetValueNeighboorDown(indexTarGetDiagonalFisrt, mapController.listNoteMap, mapController.columns, mapController.rows)))
                                {
                                    directionTargetFinal = directionalVectors[1];
                                    indexTarGetDiagonalFinal = indexTarGetDiagonalFisrt + mapController.columns;
                                }
                                else if (Helper.isAbleMove(AiHelper.GetValueNeighboorRight(indexTarGetDiagonalFisrt, mapController.listNoteMap, mapController.columns, mapController.rows)))
                                {
                                    directionTargetFinal = directionalVectors[2];
                                    indexTarGetDiagonalFinal = indexTarGetDiagonalFisrt + 1;
                                }
                            }
                        }
                        else
                        {
                            // Nothing queued: plan again from the player's current cell, down
                            // before right.
                            if (Helper.isAbleMove(AiHelper.GetValueNeighboorDown(playerController.indexCellPlayer, mapController.listNoteMap, mapController.columns, mapController.rows)))
                            {
                                directionTargetfisrt = directionalVectors[1];
                                indexTarGetDiagonalFisrt = playerController.indexCellPlayer + mapController.columns;

                                // The right leg into + columns + 1 is queued only when
                                // Helper.isNeighborDownRightAbleMove accepts that corner.
                                if (Helper.isNeighborDownRightAbleMove(playerController.indexCellPlayer, mapController.listNoteMap, mapController.columns, mapController.rows))
                                {
                                    indexTarGetDiagonalFinal = playerController.indexCellPlayer + mapController.columns + 1;
                                    directionTargetFinal = directionalVectors[2];
                                }
                            }
                            else if (Helper.isAbleMove(AiHelper.GetValueNeighboorRight(playerController.indexCellPlayer, mapController.listNoteMap, mapController.columns, mapController.rows)))
                            {
                                directionTargetfisrt = directionalVectors[2];
                                indexTarGetDiagonalFisrt = playerController.indexCellPlayer + 1;

                                if (Helper.isNeighborDownRightAbleMove(playerController.indexCellPlayer, mapController.listNoteMap, mapController.columns, mapController.rows))
                                {
                                    indexTarGetDiagonalFinal = playerController.indexCellPlayer + mapController.columns + 1;
                                    directionTargetFinal = directionalVectors[1];
                                }
                            }
                            else
                            {
                                // Neither down nor right is open: no move this call, and the same
                                // target is tested again next call.
                                return;
                            }
                        }
                    }
                    // Moves with the vector of the leg just followed; a newly promoted leg takes
                    // effect on the next call.
                    MoveDirection(directionCurrent);
                }
                else if (directionTargetfisrt == directionalVectors[2])
                {
                    // Right-leg branch: the same steps as the down branch, using x distances and
                    // the RIGHT lookup.
                    directionCurrent = directionalVectors[2];
                    GetDirectionCurrent(DIRECTTION_INPUT.RIGHT);
                    // Only the x distance to the target cell counts on a right leg.
                    distanceTmp = Math.Abs(transform.position.x - mapController.listPositionCell[indexTarGetDiagonalFisrt].x);
                    if (distanceTmp < Time.fixedDeltaTime * playerController.characterInfo.speed)
                    {
                        if (indexTarGetDiagonalFinal != -1)
                        {
                            directionTargetfisrt = directionTargetFinal;
                            indexTarGetDiagonalFisrt = indexTarGetDiagonalFinal;
                            directionTargetFinal = Vector3.zero;
                            indexTarGetDiagonalFinal = -1;

                            if (directionTargetfisrt == directionalVectors[1])
                            {
                                if (Helper.isAbleMove(AiHelper.GetValueNeighboorRight(indexTarGetDiagonalFisrt, mapController.listNoteMap, mapController.columns, mapController.rows)))
                                {
                                    directionTargetFinal = directionalVectors[2];
                                    indexTarGetDiagonalFinal = indexTarGetDiagonalFisrt + 1;
                                }
                                else if (Helper.isAbleMove(AiHelper.GetValueNeighboorDown(indexTarGetDiagonalFisrt, mapController.listNoteMap, mapController.columns, mapController.rows)))
                                {
                                    directionTargetFinal = directionalVectors[1];
                                    indexTarGetDiagonalFinal = indexTarGetDiagonalFisrt + mapController.columns;
                                }
                            }
                            else if (directionTargetfisrt == directionalVectors[2])
                            {
                                if (Helper.isAbleMove(AiHelper.GetValueNeighboorDown(indexTarGetDiagonalFisrt, mapController.listNoteMap, mapController.columns, mapController.rows)))
                                {
                                    directionTargetFinal = directionalVectors[1];
                                    indexTarGetDiagonalFinal = indexTarGetDiagonalFisrt + mapController.columns;
                                }
                                else if (Helper.isAbleMove(AiHelper.GetValueNeighboorRight(indexTarGetDiagonalFisrt, mapController.listNoteMap, mapController.columns, mapController.rows)))
                                {
                                    directionTargetFinal = directionalVectors[2];
                                    indexTarGetDiagonalFinal = indexTarGetDiagonalFisrt + 1;
                                }
                            }
                        }
                        else
                        {
                            // Same replanning from the current cell as in the down branch.
                            if (Helper.isAbleMove(AiHelper.GetValueNeighboorDown(playerController.indexCellPlayer, mapController.listNoteMap, mapController.columns, mapController.rows)))
                            {
                                directionTargetfisrt = directionalVectors[1];
                                indexTarGetDiagonalFisrt = playerController.indexCellPlayer + mapController.columns;

                                if (Helper.isNeighborDownRightAbleMove(playerController.indexCellPlayer, mapController.listNoteMap, mapController.columns, mapController.rows))
                                {
                                    indexTarGetDiagonalFinal = playerController.indexCellPlayer + mapController.columns + 1;
                                    directionTargetFinal = directionalVectors[2];
                                }
                            }
                            else if (Helper.isAbleMove(AiHelper.GetValueNeighboorRight(playerController.indexCellPlayer, mapController.listNoteMap, mapController.columns, mapController.rows)))
                            {
                                directionTargetfisrt = directionalVectors[2];
                                indexTarGetDiagonalFisrt = playerController.indexCellPlayer + 1;

                                if (Helper.isNeighborDownRightAbleMove(playerController.indexCellPlayer, mapController.listNoteMap, mapController.columns, mapController.rows))
                                {
                                    indexTarGetDiagonalFinal = playerController.indexCellPlayer + mapController.columns + 1;
                                    directionTargetFinal = directionalVectors[1];
                                }
                            }
                            else
                            {
                                return;
                            }
                        }
                    }

                    // Moves with the vector of the leg just followed.
                    MoveDirection(directionCurrent);
                }
            }
        }
        else{
            // First down-right call: clear any previous path, then set this handler's flag before
            // planning.
            ResetAllMoveSpcecial();
            
            isDoingDownRight = true;
            // Down is preferred for the first leg.
            if (Helper.isAbleMove(AiHelper.GetValueNeighboorDown(playerController.indexCellPlayer, mapController.listNoteMap, mapController.columns, mapController.rows))){
                directionTargetfisrt = directionalVectors[1];
                // The first target is the cell below, index + columns.
                indexTarGetDiagonalFisrt = playerController.indexCellPlayer + mapController.columns;

                if (Helper.isNeighborDownRightAbleMove(playerController.indexCellPlayer, mapController.listNoteMap, mapController.columns, mapController.rows))
                {
                    // Queue the right leg into the diagonal cell only when that corner is
                    // accepted.
                    indexTarGetDiagonalFinal = playerController.indexCellPlayer + mapController.columns + 1;
                    directionTargetFinal = directionalVectors[2];
                }

                directionCurrent = directionalVectors[1];
                GetDirectionCurrent(DIRECTTION_INPUT.DOWN);
                // Same result as MoveScalar(DOWN).
                MoveDirection(directionCurrent);
            } else if (Helper.isAbleMove(AiHelper.GetValueNeighboorRight(playerController.indexCellPlayer, mapController.listNoteMap, mapController.columns, mapController.rows))){
                // Down is closed: start with a right leg into cell + 1.
                directionTargetfisrt= directionalVectors[2];
                indexTarGetDiagonalFisrt = playerController.indexCellPlayer + 1;

                if (Helper.isNeighborDownRightAbleMove(playerController.indexCellPlayer, mapController.listNoteMap, mapController.columns, mapController.rows))
                {
                    // The queued second leg goes down into the same diagonal cell, + columns + 1.
                    indexTarGetDiagonalFinal = playerController.indexCellPlayer + mapController.columns + 1;
                    directionTargetFinal = directionalVectors[1];
                }

                directionCurrent = directionalVectors[2];
                GetDirectionCurrent(DIRECTTION_INPUT.RIGHT);
                // Same result as MoveScalar(RIGHT). If neither neighbour was open, no move is made
                // and the flag stays set.
                MoveDirection(directionCurrent);
            }
        }    
    }
    #endregion
    /// <summary>
    /// Clears all four diagonal flags and both planned legs: directions to zero, indices to -1.
    /// Cardinal handlers call it every time and diagonal handlers call it before planning, which
    /// keeps one direction's legs out of another's path.
    /// </summary>
    private void ResetAllMoveSpcecial(){
        isDoingUpLeft = false;
        isDoingUpRight = false;
        isDoingDownLeft = false;
        isDoingDownRight = false;
        directionTargetfisrt = Vector3.zero;
        indexTarGetDiagonalFisrt = -1;
        directionTargetFinal = Vector3.zero;
        indexTarGetDiagonalFinal = -1;
    }
    /// <summary>
    /// Keyboard alternative to InputJoyStick. The arrow keys and E, Q, Z, C (up-right, up-left,
    /// down-left, down-right) each call Move while held. It tests nine of the flags
    /// IsPermissionMove checks; isStunByWonder and isDisconnected are not among them. It skips the
    /// isMagic reversal because it sets inputPlayer directly.
    /// </summary>
    protected void InputDirectionPC()
    {
        if (playerState.isDie || playerState.isVictory || playerState.isUseSkill
                || playerState.isTrap3 || playerState.isStunByLoki || playerState.isSkillWonderWoman)
        {
            return;
        }
        if (playerState.isStunByItemMap)
        {
            return;
        }
        if (playerState.isWater || playerState.isIce)
        {
            return;
        }
        // Idle is requested on every permitted call before the keys are read, and a held key then
        // switches to the walk animation. With no key held, isMove is left unchanged.
        playerController.aniController.Idle();

        // Keys are tested one by one, so holding several runs Move once for each, in the order up,
        // down, left, right, E, Q, Z, C, within one call.
        if (Input.GetKey(KeyCode.UpArrow))
        {
            // A cardinal key ends any diagonal path, as the cardinal handlers also do.
            ResetAllMoveSpcecial();

            playerState.isMove = true;
            playerController.aniController.Move();
            inputPlayer = DIRECTTION_INPUT.UP;
            Move();
        }
        if (Input.GetKey(KeyCode.DownArrow))
        {
            ResetAllMoveSpcecial();

            playerState.isMove = true;
            playerController.aniController.Move();
            inputPlayer = DIRECTTION_INPUT.DOWN;
            Move();
        }

        if (Input.GetKey(KeyCode.LeftArrow))
        {
            ResetAllMoveSpcecial();

            playerState.isMove = true;
            playerController.aniController.Move();
            inputPlayer = DIRECTTION_INPUT.LEFT;
            Move();
        }

        if (Input.GetKey(KeyCode.RightArrow))
        {
            ResetAllMoveSpcecial();

            playerState.isMove = true;
            playerController.aniController.Move();
            inputPlayer = DIRECTTION_INPUT.RIGHT;
            Move();
        }

        // Diagonal keys do not reset here. The diagonal handler keeps its planned legs while its
        // own flag is set and plans again when it is not.
        if (Input.GetKey(KeyCode.E))
        {
            playerState.isMove = true;
            playerController.aniController.Move();
            inputPlayer = DIRECTTION_INPUT.UP_RIGHT;
            Move();
        }

        if (Input.GetKey(KeyCode.Q))
        {
            playerState.isMove = true;
            playerController.aniController.Move();
            inputPlayer = DIRECTTION_INPUT.UP_LEFT;
            Move();
        }

        if (Input.GetKey(KeyCode.Z))
        {
            playerState.isMove = true;
            playerController.aniController.Move();
            inputPlayer = DIRECTTION_INPUT.DOWN_LEFT;
            Move();
        }

        if (Input.GetKey(KeyCode.C))
        {
            playerState.isMove = true;
            playerController.aniController.Move();
            inputPlayer = DIRECTTION_INPUT.DOWN_RIGHT;
            Move();
        }
    }


    /// <summary>
    /// Sets directionCurrent from moveHelper for a cardinal direction, stores the matching unit
    /// vector in directionRocket, then moves. The moveHelper codes are UP 2, DOWN 3, RIGHT 0 and
    /// LEFT 1. A diagonal value matches no branch and moves with whatever directionCurrent already
    /// holds; every call in this class passes a cardinal value.
    /// </summary>
    public void MoveScalar(DIRECTTION_INPUT inputDir)
    {
        if (inputDir == DIRECTTION_INPUT.UP)
        {
            directionCurrent = moveHelper.GetDirecttion(transform.position, playerController.indexCellPlayer, 2, mapController);
            directionRocket = Vector3.forward;
        }
        else if (inputDir == DIRECTTION_INPUT.DOWN)
        {
            directionCurrent = moveHelper.GetDirecttion(transform.position, playerController.indexCellPlayer, 3, mapController);
            directionRocket = Vector3.back;
        }
        else if (inputDir == DIRECTTION_INPUT.RIGHT)
        {
            directionCurrent = moveHelper.GetDirecttion(transform.position, playerController.indexCellPlayer, 0, mapController);
            directionRocket = Vector3.right;
        }
        else if (inputDir == DIRECTTION_INPUT.LEFT)
        {
            directionCurrent = moveHelper.GetDirecttion(transform.position, playerController.indexCellPlayer, 1, mapController);
            directionRocket = Vector3.left;
        }
        // Runs even when no branch matched.
        MoveDirection(directionCurrent);
    }


    /// <summary>
    /// Every move in this class reaches playerController.Move through this method, so overriding it
    /// changes how every move is applied.
    /// </summary>
    public virtual void MoveDirection(Vector3 dir)
    {
        playerController.Move(dir);
    }

    /// <summary>
    /// Same direction lookup as MoveScalar, without the move. The diagonal handlers call it to set
    /// directionCurrent and directionRocket and then decide for themselves whether to move.
    /// </summary>
    private void GetDirectionCurrent(DIRECTTION_INPUT inputDir)
    {
        if (inputDir == DIRECTTION_INPUT.UP)
        {
            directionCurrent = moveHelper.GetDirecttion(transform.position, playerController.indexCellPlayer, 2, mapController);
            directionRocket = Vector3.forward;
        }
        else if (inputDir == DIRECTTION_INPUT.DOWN)
        {
            directionCurrent = moveHelper.GetDirecttion(transform.position, playerController.indexCellPlayer, 3, mapController);
            directionRocket = Vector3.back;
        }
        else if (inputDir == DIRECTTION_INPUT.RIGHT)
        {
            directionCurrent = moveHelper.GetDirecttion(transform.position, playerController.indexCellPlayer, 0, mapController);
            directionRocket = Vector3.right;
        }
        else if (inputDir == DIRECTTION_INPUT.LEFT)
        {
            directionCurrent = moveHelper.GetDirecttion(transform.position, playerController.indexCellPlayer, 1, mapController);
            directionRocket = Vector3.left;
        }
    }
    /// <summary>
    /// Turns the character model toward direct without moving it. The cardinal handlers use it when
    /// the way is blocked and the player is already more than one step past its cell position.
    /// </summary>
    private void RotationPlayer(Vector3 direct)
    {
        // The target rotation is stored on playerController.quanternion as well as applied below.
        playerController.quanternion = Quaternion.LookRotation(direct);
        // Slerp clamps its factor to [0, 1]. With deltaTime 0.016 and speed 5 the factor is 1.6,
        // so the model snaps to the target in one frame; with speed 2 it is 0.64 and covers most
        // of the turn.
        playerController.transCharacter.localRotation = Quaternion.Slerp(playerController.transCharacter.localRotation, playerController.quanternion, Time.deltaTime * 20 * playerController.characterInfo.speed);
    }

    /// <summary>
    /// Returns true when the cell right of index blocks this player. The block is ignored while
    /// isThroughWall or isUseSkillThroughWall is set, for a Hulk when IsHulkMove accepts the cell,
    /// and for a bomb push when IsMoveWithIndexBomb accepts the two cells ahead.
    /// </summary>
    public bool IsObstaclesRight(int index)
    {
        int indexChecking = 0;
        // The literals 17 and 11 are passed where the diagonal handlers pass mapController.columns
        // and rows.
        isObstacles = Helper.IsNeighborRightUnableMove(index, mapController.listNoteMap, 17, 11);
        if (isObstacles && !playerState.isThroughWall && !playerState.isUseSkillThroughWall)
        {
            // Only TYPE_PLAYER_HEROS.HULK has a case; other hero types go on to the bomb check.
            switch (playerController.publicController.typePlayer)
            {
                case TYPE_PLAYER_HEROS.HULK:
                    // index + 1 is the right neighbour, the cell the Helper check just tested.
                    if (IsHulkMove(index + 1))
                    {
                        return false;
                    }
                    break;
            }

            if (playerController.playerState.isPushBomb)
            {
                // The push is considered only when AiHelper.GetValueNeighboorRight does not return
                // -1.
                indexChecking = AiHelper.GetValueNeighboorRight(index, mapController.listNoteMap, 17, 11);
                if (indexChecking != -1)
                {
                    // Passes the neighbour and the cell beyond it, index + 2, so
                    // IsMoveWithIndexBomb can check where the bomb would go.
                    if (IsMoveWithIndexBomb(index + 1, index + 2))
                    {
                        return false;
                    }
                }

            }
            // No exception applies, so the neighbour counts as an obstacle.
            return true;
        }
        // The neighbour is open, or a through-wall flag is set.
        return false;
    }
    /// <summary>
    /// Left version of IsObstaclesRight: the neighbour is index - 1 and the cell beyond it index -
    /// 2.
    /// </summary>
    public bool IsObstaclesLeft(int index)
    {
        int indexChecking = 0;
        isObstacles = Helper.IsNeighborLeftUnableMove(index, mapController.listNoteMap, 17, 11);
        if (isObstacles && !playerState.isThroughWall && !playerState.isUseSkillThroughWall)
        {
            switch (playerController.publicController.typePlayer)
            {
                case TYPE_PLAYER_HEROS.HULK:
                    if (IsHulkMove(index - 1))
                    {
                        return false;
                    }
                    break;

            }
            if (playerController.playerState.isPushBomb)
            {
                indexChecking = AiHelper.GetValueNeighboorLeft(index, mapController.listNoteMap, 17, 11);
                if (indexChecking != -1)
                {
                    if (IsMoveWithIndexBomb(index - 1, index - 2))
                    {
                        return false;
                    }
                }
            }
            return true;
        }
        return false;
    }
    /// <summary>
    /// Down version: the neighbour is index + 17 and the cell beyond it index + 34, steps of 17
    /// matching the literal passed to the Helper check. The diagonal handlers step down by
    /// mapController.columns instead.
    /// </summary>
    public bool IsObstaclesDown(int index)
    {
        int indexChecking = 0;
        isObstacles = Helper.IsNeighborDownUnableMove(index, mapController.listNoteMap, 17, 11);
        if (isObstacles && !playerState.isThroughWall && !playerState.isUseSkillThroughWall)
        {
            switch (playerController.publicController.typePlayer)
            {
                case TYPE_PLAYER_HEROS.HULK:
                    if (IsHulkMove(index + 17))
                    {
                        return false;
                    }

                    break;
            }
            if (playerController.playerState.isPushBomb)
            {
                indexChecking = AiHelper.GetValueNeighboorDown(index, mapController.listNoteMap, 17, 11);
                if (indexChecking != -1)
                {
                    if (IsMoveWithIndexBomb(index + 17, index + 34))
                    {
                        return false;
                    }
                }

            }
            return true;
        }
        return false;
    }
    /// <summary>
    /// Up version: the neighbour is index - 17 and the cell beyond it index - 34.
    /// </summary>
    public bool IsObstaclesUp(int index)
    {
        int indexChecking = 0;
        isObstacles = Helper.IsNeighborUpUnableMove(index, mapController.listNoteMap, 17, 11);
        if (isObstacles && !playerState.isThroughWall && !playerState.isUseSkillThroughWall)
        {
            switch (playerController.publicController.typePlayer)
            {
                case TYPE_PLAYER_HEROS.HULK:
                    if (IsHulkMove(index - 17))
                    {
                        return false;
                    }
                    break;


            }
            if (playerController.playerState.isPushBomb)
            {
                indexChecking = AiHelper.GetValueNeighboorUp(index, mapController.listNoteMap, 17, 11);
                if (indexChecking != -1)
                {
                    if (IsMoveWithIndexBomb(index - 17, index - 34))
                    {
                        return false;
                    }
                }

            }
            return true;
        }
        return false;
    }

    /// <summary>
    /// Scratch cell value shared by IsHulkMove and IsMoveWithIndexBomb; it only means something
    /// right after it is read.
    /// </summary>
    int tempInt = -1;
    Vector3 tempVector3 = default(Vector3);
    Vector3 angleT = Vector3.zero;
    /// <summary>
    /// Returns true only while playerState.isSkillHulk is set and the listNoteMap value at index
    /// passes AiHelper.IsElement. The IsObstacles* methods pass the blocked neighbour's index.
    /// </summary>
    private bool IsHulkMove(int index)
    {
        if (!playerState.isSkillHulk)
        {
            return false;
        }
        tempInt = mapController.listNoteMap[index].value;
        if (AiHelper.IsElement(tempInt))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Returns true when the cell at index holds -9 and the cell at indexNext holds 0 or -7. The
    /// IsObstacles* methods pass the blocked neighbour and the next cell in the same direction.
    /// </summary>
    private bool IsMoveWithIndexBomb(int index, int indexNext)
    {
        tempInt = mapController.listNoteMap[index].value;
        if (tempInt == -9)
        {
            tempInt = mapController.listNoteMap[indexNext].value;
            // Two values are accepted for the further cell; any other value keeps the block in
            // place.
            if (tempInt == 0 || tempInt == -7)
            {
                return true;
            }
        }
        return false;
    }

}
