using UnityEngine;
using System.Collections;

public class MarkCellController : MonoBehaviour
{
    
    /// <summary>
    /// 按钮需要透过脚本连接动画
    /// </summary>
    public Animator ani;    
    private GameObject obj;
    private Transform tras;
    private float timeHide = 0.4f;
    /// <summary>
    /// This cached wait stays 0.4 seconds and ignores timeHide if that is changed.
    /// </summary>
    private WaitForSeconds ieHideObj = new WaitForSeconds(0.4f);

    private void Start()
    {
        obj = this.gameObject;
        tras = this.transform;

    }
    private void OnEnable()
    {
        // Disabling the object halts its coroutines anyway; this also cancels a pending hide when
        // the marker is shown again.
        this.StopAllCoroutines();
    }
    /// <summary>
    /// animation script is in the event system
    /// </summary>
    public void SetAniOutCell()
    {
        ani.SetTrigger("OutCell");
    }
    /// <summary>
    /// animation script is in the event system
    /// </summary>
    public void SetAniIncell()
    {
        ani.SetTrigger("InCell");
    }

    public void ActiveObj()
    {
        // ActiveObj can run on an inactive object before Start has cached obj, so it is fetched
        // here.
        if (obj == null)
        {
            obj = this.gameObject;
        }
        obj.SetActive(true);

    }
    /// <summary>
    /// Hides the object after a short delay.
    /// </summary>
    public void HideMarkCell()
    {
        StartCoroutine(HideObj());
    }
    public void SetPosition(Vector3 inputVector)
    {

        if (tras == null)
        {
            tras = this.transform;
        }
        tras.position = inputVector;

    }

    private IEnumerator HideObj()
    {

        yield return ieHideObj;
        obj.SetActive(false);

    }


}
