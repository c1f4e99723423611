/*
 * In every mode except PVP, this plays reactions for an object standing on one map cell, found
 * once from its position at Start. Update fires an idle shake (attack1) at random intervals while
 * the player is elsewhere. It fires attack2 when the player steps onto that cell and attack3 when
 * the player leaves. isIntoSnowHouse makes each enter or leave trigger fire once per transition.
 */
using UnityEngine;

public class AnimationController : MonoBehaviour
{
    public Animator ani;
    MapControl mapControl;

    float timeCount = 0;
    int cellMine = -1;
    /// <summary>
    /// Starts at 1 second; after each shake it becomes a random whole number of seconds.
    /// </summary>
    int timeVibrate = 1;

    bool isIntoSnowHouse = false;
    string str_ani_idle = "Idle";
    string str_ani_attack1 = "attack1";
    string str_ani_attack2 = "attack2";
    string str_ani_attack3 = "attack3";

    void Start()
    {
        if (GameManager.instance.type_Mode == TYPE_MODE.PVP)
        {
            return;
        }

        mapControl = MainManage.instance.mapController;
        if (mapControl != null)
        {
            cellMine = mapControl.GetIndexCell(transform.position);
        }
    }

    void Update()
    {
        if (GameManager.instance.type_Mode == TYPE_MODE.PVP)
        {
            return;
        }

        timeCount += Time.deltaTime;

        if (timeCount > timeVibrate)
        {
            timeCount = 0;
            VibrateSnowHouse();
        }
        VisitSnowHouse();
        // Both run every frame. A player who stays on the cell keeps isIntoSnowHouse true, so
        // neither trigger repeats.
        LeaveSnowHouse();
       
    }

    void VibrateSnowHouse()
    {
        if(!isIntoSnowHouse && MainManage.instance.player.indexCellPlayer != cellMine)
        {
            ani.SetTrigger(str_ani_attack1);
        }
        // The integer overload of Random.Range excludes the upper bound, so the next wait is 3 to
        // 6 seconds.
        timeVibrate = Random.Range(3, 7);
    }

    void VisitSnowHouse()
    {
        if(!isIntoSnowHouse && MainManage.instance.player.indexCellPlayer == cellMine)
        {
            isIntoSnowHouse = true;
            ani.SetTrigger(str_ani_attack2);
        }
    }

    void LeaveSnowHouse()
    {
        if (isIntoSnowHouse && MainManage.instance.player.indexCellPlayer != cellMine)
        {
            isIntoSnowHouse = false;
            ani.SetTrigger(str_ani_attack3);
        }
    }
}
