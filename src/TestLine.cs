/*
 * Runs two parallel tracks of a travelling line across the map grid and applies its effect cell by
 * cell. Init must run before the object is enabled, because it sets direction, step length, step
 * count and which track also checks a neighbouring cell. OnEnable starts one SetLine coroutine per
 * track; each step moves a marker, maps its position to a cell index through controlMap, flags
 * bombs in listBomb for explosion where the cell value is -9, and passes damage to player.HP when
 * the player stands in that cell.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TestLine : MonoBehaviour {

    public GameObject parTest1, parTest2;

    private MapControl controlMap;
    private PlayerBehavior player;

    private float distance;
    private float damage;

    public float time = 0.1f;
    public bool isVertical = true;
    private int vertexCount = 10;
    /// <summary>
    /// Starting points of the two tracks, 0.4 units either side of the point given to Init, across
    /// the travel direction.
    /// </summary>
    private Vector3 firstVertexPositionLeft = Vector3.zero, firstVertexPositionRight = Vector3.zero;
    /// <summary>
    /// Decides which track checks the neighbour cell: the left track gets this value and the right
    /// track its negation.
    /// </summary>
    private bool isCheckMid = true;
    /// <summary>
    /// Offset direction to that neighbour cell: +1 when the probe in Init lands inside the grid, -1
    /// otherwise.
    /// </summary>
    private int sign = 1;
    void OnEnable()
    {
        // Map and player references are cached once from MainManage.instance; Init does the same
        // if it runs first.
        if (player == null)
        {
            controlMap = MainManage.instance.mapController;
            player = MainManage.instance.player;
        }

        parTest1.SetActive(false);
        parTest2.SetActive(false);

        // Vector3 and bool are passed by value, so each coroutine keeps the values current at
        // enable time even if Init runs again while it is moving.
        StartCoroutine(SetLine(firstVertexPositionLeft, parTest1, isCheckMid));
        StartCoroutine(SetLine(firstVertexPositionRight, parTest2, !isCheckMid));
    }

    void CheckPositionBoss()
    {
        print("distance" + distance + "__ "+ firstVertexPositionLeft);
        Vector3 target = Vector3.zero;
    }

    public void Init(int area, Vector3 _firstVertexPosition,float _damage)
    {
        Vector3 targer = Vector3.zero;
        int index = 0;
        if (player == null)
        {
            controlMap = MainManage.instance.mapController;
            player = MainManage.instance.player;
        }
        damage = _damage;
        firstVertexPositionLeft = _firstVertexPosition;
        firstVertexPositionRight = _firstVertexPosition;
        // Areas 0 and 2 travel along z (negative, then positive), area 3 along negative x, and any
        // other value along positive x; vertical runs take 12 steps and horizontal runs 18.
        if (area == 0)
        {
            isVertical = true;
            firstVertexPositionLeft.x = _firstVertexPosition.x - 0.4f;
            firstVertexPositionRight.x = _firstVertexPosition.x + 0.4f;
            vertexCount = 13;
            distance = -0.4f;

            // Probes the cell two steps ahead of the left track with the same random sideways
            // jitter used while moving; an index outside 0 to 186 hands the neighbour check to the
            // right track with sign -1.
            targer.z = firstVertexPositionLeft.z + distance * 2;
            targer.x = firstVertexPositionLeft.x + Random.Range(-0.2f, 0.2f);

            index = controlMap.GetIndexCell(targer);
            if (index > 186 || index < 0)
            {
                sign = -1;
                isCheckMid = false;
                print("posss1");
            }
            else
            {
                sign = 1;
                isCheckMid = true;
            }
        }
        else if (area == 2)
        {
            isVertical = true;
            firstVertexPositionLeft.x = _firstVertexPosition.x - 0.4f;
            firstVertexPositionRight.x = _firstVertexPosition.x + 0.4f;
            vertexCount = 13;
            distance = 0.4f;

            targer.z = firstVertexPositionLeft.z + distance * 2;
            targer.x = firstVertexPositionLeft.x + Random.Range(-0.2f, 0.2f);

            index = controlMap.GetIndexCell(targer);
            if (index > 186 || index < 0)
            {
                isCheckMid = false;
                sign = -1;
                print("posss1");
            }
            else
            {
                sign = 1;
                isCheckMid = true;
                print("posss2");
            }
        }
        else if (area == 3)
        {
            isVertical = false;
            firstVertexPositionLeft.z = _firstVertexPosition.z - 0.4f;
            firstVertexPositionRight.z = _firstVertexPosition.z + 0.4f;
            vertexCount = 19;
            distance = -0.4f;

            targer.x = firstVertexPositionLeft.x + distance * 2;
            targer.z = firstVertexPositionLeft.z + Random.Range(-0.2f, 0.2f);

            index = controlMap.GetIndexCell(targer);
            if (index > 186 || index < 0)
            {
                sign = -1;
                isCheckMid = false;
                print("posss1");
            }
            else
            {
                sign = 1;
                isCheckMid = true;
                print("posss2");
            }
        }
        else
        {
            isVertical = false;
            firstVertexPositionLeft.z = _firstVertexPosition.z - 0.4f;
            firstVertexPositionRight.z = _firstVertexPosition.z + 0.4f;
            vertexCount = 19;
            distance = 0.4f;

            targer.x = firstVertexPositionLeft.x + distance * 2;
            targer.z = firstVertexPositionLeft.z + Random.Range(-0.2f, 0.2f);

            index = controlMap.GetIndexCell(targer);
            if (index > 186 || index < 0)
            {
                sign = -1;
                isCheckMid = false;
                print("posss1");
            }
            else
            {
                sign = 1;
                isCheckMid = true;
                print("posss2");
            }
        }
    }

    IEnumerator SetLine(Vector3 firstVertexPosition,GameObject parTest, bool isCheckMid)
    {
        Vector3 vertices = firstVertexPosition;
        parTest.SetActive(true);
        // Vertical example: start z 5 and distance -0.4 give z 4.6, 4.2 … 0.2 for i = 1 to 12, and
        // the last marker is pushed a further half step to 0.0.
        for (int i = 1; i < vertexCount; i++)
        {
            int indexCell;
            int indexCellPlayer;
            if (isVertical)
            {
                vertices.z = firstVertexPosition.z + distance * i;
                vertices.x = firstVertexPosition.x + Random.Range(-0.2f, 0.2f);
                indexCell = controlMap.GetIndexCell(vertices);
                indexCellPlayer = controlMap.GetIndexCell(player.transform.position);
                // The first step is never applied, and only indices 1 to 186 are checked, so cell
                // 0 and positions off the grid are skipped.
                if (i > 1 && indexCell < 187 && indexCell > 0)
                {
                    if (controlMap.listNoteMap[indexCell].value == -9 && MainManage.instance.listBomb[indexCell] != null)
                    {
                        MainManage.instance.listBomb[indexCell].isCheckExplosion = true;
                    }

                    // The track chosen by isCheckMid also checks the cell at indexCell + sign,
                    // both for bombs and for the player.
                    if (isCheckMid && controlMap.listNoteMap[indexCell + sign].value == -9 && MainManage.instance.listBomb[indexCell + sign] != null)
                    {
                        MainManage.instance.listBomb[indexCell + sign].isCheckExplosion = true;
                    }

                    // Damage is passed at most once per step per track, even when the player is in
                    // both the line cell and its neighbour.
                    if (indexCellPlayer == indexCell)
                    {
                        player.HP(damage);
                    }
                    else if (isCheckMid && indexCellPlayer == indexCell + sign)
                    {
                        player.HP(damage);
                    }
                }

                // Moves only the final marker half a step further; the cells already checked are
                // not affected.
                if (i == vertexCount - 1)
                {
                    vertices.z += distance / 2;
                }
            }
            else
            {
                vertices.x = firstVertexPosition.x + distance * i;
                vertices.z = firstVertexPosition.z + Random.Range(-0.2f, 0.2f);
                indexCell = controlMap.GetIndexCell(vertices);
                indexCellPlayer = controlMap.GetIndexCell(player.transform.position);
                if (i > 1 && indexCell < 187 && indexCell > 0)
                {
                    if (controlMap.listNoteMap[indexCell].value == -9 && MainManage.instance.listBomb[indexCell] != null)
                    {
                        MainManage.instance.listBomb[indexCell].isCheckExplosion = true;
                    }
                    // Along x the neighbour cell is 17 indices away, in the direction set by sign.
                    if (isCheckMid && controlMap.listNoteMap[indexCell - 17 * sign].value == -9 && MainManage.instance.listBomb[indexCell - 17 * sign] != null)
                    {
                        MainManage.instance.listBomb[indexCell - 17 * sign].isCheckExplosion = true;
                    }
                    if (indexCellPlayer == indexCell)
                    {
                        player.HP(damage);
                    }
                    else if (isCheckMid && indexCellPlayer == indexCell - 17 * sign)
                    {
                        player.HP(damage);
                    }

                }
                if (i == vertexCount - 1)
                {
                    vertices.x += distance / 2;
                }
            }
            parTest.transform.position = vertices;
            yield return new WaitForSeconds(time);
        }
        // Deactivating the GameObject also stops any coroutine still running on it, so whichever
        // track gets here first ends both.
        yield return new WaitForSeconds(0.2f);
        gameObject.SetActive(false);
    }

}
