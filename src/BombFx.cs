/*
 * Short-lived explosion effect taken from a pool. Init caches the object and its transform, Update
 * counts time against a 0.8-second lifetime, and Despawn hands the object back to its pool and
 * turns it off.
 */
using UnityEngine;

public class BombFx : MonoBehaviour
{
    public bool isInit;
    public GameObject m_gameObj;
    public Transform m_trans;
    public int indexInArr;
    public bool isMid;
    private PoolController poolManager;
    public float timeRunParticleSystem { get; set; }
    public void Init()
    {
        isInit = true;
        m_gameObj = gameObject;
        m_trans = transform;
        TIME_LIFE = 0.8f;
    }
    float TIME_LIFE = 0.8f;
    protected virtual void Update () {
        timeRunParticleSystem += Time.deltaTime;
        if (timeRunParticleSystem > TIME_LIFE)
        {
            // The timer is reset so a reused pooled object starts counting from zero.
            timeRunParticleSystem = 0;
            Despawn();
        }
    }
    protected virtual void Despawn()
    {
        // isMid picks the mid or aura pool list, and indexInArr must be a valid index into that
        // list.
        if (isMid)
            MainManage.instance.poolManager.bombFxMidObjs[indexInArr].Store(m_gameObj);
        else
            MainManage.instance.poolManager.bombFxAuraObjs[indexInArr].Store(m_gameObj);
        m_gameObj.SetActive(false);
    }
}
