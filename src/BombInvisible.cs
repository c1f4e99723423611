using UnityEngine;

/// <summary>
/// The bomb the local PVP hero sees at once when placing, before the server's place-bomb message
/// replaces it (EventGeneralController.dicBombInvisiable). DisableBomb hides it and returns it to
/// the pool bombInvisible.
/// </summary>
public class BombInvisible : MonoBehaviour
{
    public bool isInit;
    public Transform m_trans;
    public GameObject m_gameObj;

    public void Init()
    {
        isInit = true;
        m_trans = transform;
        m_gameObj = gameObject;
    }

    public void Active(Vector3 pos)
    {
        m_trans.position = pos;
        m_gameObj.SetActive(true);
    }

    public void DisableBomb()
    {
        m_gameObj.SetActive(false);
        MainManage.instance.poolManager.bombInvisible.Store(this);
    }
}
