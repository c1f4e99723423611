/*
 * Runs a particle effect's lifetime. After currentTimeEffect seconds the effect returns itself to
 * its pool when isPool is set, and then deactivates. Outside PVP mode, a bomb effect also watches
 * MainManage's explosion array at the map cell where it appeared. It clears that cell's entry once
 * it has run for time_ seconds.
 */
using UnityEngine;

public class FX : MonoBehaviour
{
    public TypePool typePool;
    public float currentTimeEffect = 1;
    private float timeRunParticleSystem = 0;
    public bool isEffectBomb = true;
    public bool isPool = true;
    private ParticleSystem par;
    private int indexCell;
    private bool isCheckFXBomb;
    private PoolController poolManager;
    private float time_ = .2f;
    void Awake()
    {
        par = GetComponent<ParticleSystem>();
    }
    void OnEnable()
    {
        timeRunParticleSystem = 0;
        // In PVP the map cell is not looked up, and Update also returns before the bomb check.
        if (GameManager.instance.type_Mode == TYPE_MODE.PVP) return;
        if (MainManage.instance.mapController.isIntializeMap)
        {
            // While the map is not initialised, indexCell keeps its value from an earlier enable,
            // which is 0 the first time.
            indexCell = MainManage.instance.mapController.GetIndexCell(transform.position);
        }
        isCheckFXBomb = isEffectBomb;
    }
	void Update ()
    {
        timeRunParticleSystem += Time.deltaTime;
        if (timeRunParticleSystem > currentTimeEffect)
        {
            timeRunParticleSystem = 0;
            if (isPool)
            {
                Despawn(typePool);
            }
            isCheckFXBomb = isEffectBomb;
            this.gameObject.SetActive(false);
        }
        if (GameManager.instance.type_Mode == TYPE_MODE.PVP) return;
        if (isCheckFXBomb)
        {
            if (MainManage.instance.arrExploision[indexCell] != 0)
            {
                if (timeRunParticleSystem > time_)
                {
                    // Resetting the timer also restarts the lifetime count. With currentTimeEffect
                    // 1 and time_ 0.2, clearing at 0.2 s makes the effect last about 1.2 s in
                    // total.
                    timeRunParticleSystem = 0;
                    MainManage.instance.arrExploision[indexCell] = 0;
                }
            }
            else
            {
                // Once the cell reads 0, the check stops for the rest of this lifetime.
                isCheckFXBomb = false;
            }
        }
    }

    void Despawn(TypePool typePool)
    {
        Debug.LogError("Can gop lai 1 pool");
        if(GameManager.instance.type_Mode == TYPE_MODE.PVP)
        {
            poolManager = MainManage.instance.poolManager;
        }
        else
        {
            poolManager = MainManage.instance.poolManager;
        }
        // Only the skill attack end, meteorite end and ice-defence effects are stored back in a
        // pool. Every other type is only deactivated.
        switch (typePool)
        {
            case TypePool.EFFECT_BOMB_AURA_PLAYER:

                break;
            case TypePool.EFFECT_BOMB_MID_PLAYER:

                break;
            case TypePool.EFFECT_BOMB_AURA_ENEMY:

                break;
            case TypePool.EFFECT_BOMB_MID_ENEMY:
                
                break;

            case TypePool.EFFECT_BOMB_MID_PVE:

                break;

            case TypePool.EFFECT_BOMB_AURA_PVE:

                break;
            case TypePool.EFFECT_SKILL_ATTACKEND:
                poolManager.attackEnd.Store(this.gameObject);
                break;
            case TypePool.EFFECT_METEORITEEND:
                poolManager.meteoriteEnd.Store(this.gameObject);
                break;
            case TypePool.EFFECT_BROKE_DEFENCE_ICE:
                poolManager.effectBrokeDefenceIce.Store(this.gameObject);
                break;

            case TypePool.NULL:
                break;
            default:
                break;
        }
    }
}
