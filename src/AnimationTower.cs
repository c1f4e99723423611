/*
 * Spawns broken-ice effects through the shared pool manager at preset points. Break1 spawns one
 * copy at pos1, while Break2 and Break3 spawn two copies each at their own pair of points.
 */
using UnityEngine;

public class AnimationTower : MonoBehaviour
{
    public GameObject effectBreak;
    public Transform pos1;
    public Transform pos21;
    public Transform pos22;
    public Transform pos31;
    public Transform pos32;
     
    public void Break1()
    {
        MainManage.instance.poolManager.SpawnEffectBrokeDefenceIce(effectBreak, pos1.position);
    }

    public void Break2()
    {
        MainManage.instance.poolManager.SpawnEffectBrokeDefenceIce(effectBreak, pos21.position);
        MainManage.instance.poolManager.SpawnEffectBrokeDefenceIce(effectBreak, pos22.position);
    }

    public void Break3()
    {
        MainManage.instance.poolManager.SpawnEffectBrokeDefenceIce(effectBreak, pos31.position);
        MainManage.instance.poolManager.SpawnEffectBrokeDefenceIce(effectBreak, pos32.position);
    }
}
