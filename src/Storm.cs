/*
 * Moves a storm effect cell by cell along one of three fixed paths of map cell indices, chosen by
 * the boss's current area. It starts at a random one of the path's first four entries. FixedUpdate
 * moves on to the next cell when the current target is reached, interpolates at speed units per
 * second, and damages a player standing on the storm's cell at most once per second. At the end of
 * the path the object returns to its pool and deactivates.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Storm : MonoBehaviour
{
    private Vector3 startMarker;
    private Vector3 endMarker;
    private float startTime;
    private float journeyLength;
    private float distCovered;
    private float fracJourney;
    private int indexCell;
    private int[] pathStorm;
    private PlayerBehavior player;
    public float damage = 80;
    private float speed = 1;
    private int[] pathStormUp = new int[] { 67,186,170,68,82,150,138,104,113 };
    private int[] pathStormLeft = new int[] { 183,170,  0, 11,147,138, 36, 43,111,107, 73, 75 };
    private int[] pathStormRight = new int[] { 173,186, 16,  5,141,150, 48, 41,109,113, 79, 77 };

    private bool isAttack = true;

	void Start ()
    {
        player = MainManage.instance.player;
    }
    private void OnEnable()
    {
        // Reset here because disabling the object stops the coroutine that would set this flag
        // back.
        isAttack = true;
        Init(MainManage.instance.mapController);
    }
    void Init(MapControl controlMap)
    {
        if (controlMap.isIntializeMap)
        {
            // Random.Range with ints excludes 4, so the start is one of entries 0 to 3.
            indexCell = Random.Range(0, 4);
            GetPath(MainManage.instance.campaignSceneManager.boss.areaCurent);
            // Placing the storm on its target cell makes the first FixedUpdate's Reset treat it as
            // arrived and set up the first leg.
            transform.position = controlMap.listPositionCell[pathStorm[indexCell]];
        } 
    }
    void GetPath(int area)
    {
        switch (area)
        {
            case 0:
                pathStorm = pathStormUp;
                break;
            case 1:
                pathStorm = pathStormRight;
                break;
            case 2:
                pathStorm = pathStormLeft;
                break;
            // Other areas leave pathStorm as it was, which is null on a first enable.
            default:
                break;
        }
    }

    void Reset(MapControl controlMap)
    {
        if (Helper.GetDistance(transform.position, controlMap.listPositionCell[pathStorm[indexCell]]) < 0.01f)
        {
            indexCell++;
            // For example, pathStormUp has 9 entries: starting at entry 2, the storm visits
            // entries 3 to 8 and is then stored.
            if (indexCell < pathStorm.Length)
            {
                startTime = Time.fixedTime;
                startMarker = transform.position;
                endMarker = controlMap.listPositionCell[pathStorm[indexCell]];
                journeyLength = Vector3.Distance(startMarker, endMarker);
            }
            else
            {
                MainManage.instance.poolManager.effectStorm.Store(this.gameObject);
                this.gameObject.SetActive(false);
            }
        }
    }
    private void FixedUpdate()
    {
        Reset(MainManage.instance.mapController);
        distCovered = (Time.fixedTime - startTime) * speed;
        fracJourney = distCovered / journeyLength;
        // Lerp clamps the fraction at 1, so the storm stays on endMarker until Reset picks the
        // next cell.
        transform.position = Vector3.Lerp(startMarker, endMarker, fracJourney);

        CheckCollider();
    }

    void CheckCollider()
    {
        if(player == null || player.playerState.isDie)
        {
            return;
        }
        if (isAttack)
        {
            if (player.indexCellPlayer == MainManage.instance.mapController.GetIndexCell(transform.position))
            {
                StartCoroutine(ActiveAttack());
                isAttack = false;
                // isAttack is cleared above, so this damage lands once and the next hit waits for
                // ActiveAttack's one-second delay.
                player.HP(damage);
            }
        }
    }
    IEnumerator ActiveAttack()
    {
        yield return new WaitForSeconds(1);
        isAttack = true;
    }

}
