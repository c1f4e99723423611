using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A "- hp" label over a hit character (UISubHp.SetHp). It shows for timeLife seconds and goes
/// back to the pool poolManager.subHP.
/// </summary>
public class ElementSubHp : MonoBehaviour
{
    public Text txtHp;
    public float timeLife = 0.8f;

    private void OnEnable()
    {
        Invoke("Despawn", timeLife);
    }

    private void Despawn()
    {
        gameObject.SetActive(false);
        MainManage.instance.poolManager.subHP.Store(this);
    }
}
