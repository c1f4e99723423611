/*
 * Returns a pooled effect object to its pool once a set lifetime has passed. Init arms a timer
 * that Update advances every frame; when the timer passes TIME_LIFE, Despawn stores the GameObject
 * in the pool picked by typePool and deactivates it.
 */
using UnityEngine;


public class HideObjPool : MonoBehaviour
{
    public TYPE_POOL typePool;
    public float TIME_LIFE;
    public GameObject m_gameObj;
    public Transform m_trans;
    public bool isInitUpdate;
    public bool isInintObj;
    public int index;
    float timeRunParticleSystem;

    public void Init(float timeLeft)
    {
        isInitUpdate = true;
        TIME_LIFE = timeLeft;
        InitObj();
    }

    void InitObj()
    {
        // Caches gameObject and transform only once, even when Init is called again each time the
        // object is reused.
        if (isInintObj)
        {
            return;
        }
        isInintObj = true;
        m_gameObj = this.gameObject;
        m_trans = this.transform;
    }
    void Update()
    {
        if (!isInitUpdate)
        {
            return;
        }
        timeRunParticleSystem += Time.deltaTime;
        if (timeRunParticleSystem > TIME_LIFE)
        {
            // Reset before despawning, so a reused object counts its lifetime from zero after its
            // next Init.
            timeRunParticleSystem = 0;
            Despawn(index);
        }
    }
    protected virtual void Despawn(int index)
    {
        switch (typePool)
        {
            case TYPE_POOL.ITEM_IN_MAP:
                {
                    // Only ITEM_IN_MAP uses the index field, to pick one pool in FxItemInMap. A
                    // type with no case stores nothing but is still deactivated.
                    MainManage.instance.poolManager.FxItemInMap[index].Store(m_gameObj);
                    break;
                }
            case TYPE_POOL.SHIELD:
                {
                    MainManage.instance.poolManager.fxShield.Store(m_gameObj);
                    break;
                }
        }
        isInitUpdate = false;
        m_gameObj.SetActive(false);
    }
}
