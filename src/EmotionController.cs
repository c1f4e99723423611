#region Header
/*
 * Explain: 
    - Script hiển thị các biểu tượng emotion
 * Params:
 *      trans : đối tượng dạng Transfom => thay vì ta sử dụng biến transform của unity khi dùng 1 biến khác ta có thể đa dạng hóa các đối tượng của mình.
 * Function:
       IEDisableObj():  coroutine - trả về biến định dạng enumerator giúp ta không cần tạo biến coroutine. Sau 2s hàm sẽ tắt gameobj , sau khi tắt, hàm store đối tượng đó lại.
 */
#endregion

using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Pooled emotion icon: each instance is taken from and returned to a pool chosen by idMotion, or
/// to the motionDie pool.
/// </summary>
public class EmotionController : MonoBehaviour
{
    #region Define
    public Transform trans;
    Vector3 tempVector3 = new Vector3(0, 0, 0);
    public int idMotion;
    private GameObject gameObj;

    public IEnumerator IEDisAbleMotionFun;
    public float timeVisibleMotion = 1;
    #endregion
    #region Property

    public GameObject GameObj {
        get {
            if(gameObj == null) {
                gameObj = this.gameObject;
            }
            return gameObj;
        }
    }
    #endregion
    #region MonoBehaviour
    void Start()
    {
        trans = this.transform;
        gameObj = gameObject;
    }
    #endregion
    #region Public Method
    public void DisableGameObj(int id) {
        idMotion = id;
        IEDisAbleMotionFun = IEDisableObj();
        StartCoroutine(IEDisAbleMotionFun);
    }
    public void DisableGameObjNow() {
        gameObj.SetActive(false);
        // idMotion must already be set by DisableGameObj, otherwise the icon is stored in the pool
        // for the default id 0.
        MainManage.instance.poolManager.motion[idMotion].Store(this);
    }
    public void SetPosition() {
        // Re-caches the references because SetPosition can be called before Start has run on a
        // freshly pooled object.
        if(trans == null || gameObj == null) {
            trans = this.transform;
            gameObj = this.gameObject;
        }
        tempVector3.x = 0;
        tempVector3.z = 0;
        // Keeps the current world height, so only x and z move; the local version also zeroes x
        // and z, centring on the parent.
        tempVector3.y = trans.position.y;
        trans.localPosition = tempVector3;
    }
    public void SetPosition(Vector3 inputVector) {
        if(trans == null || gameObj == null) {
            trans = this.transform;
            gameObj = this.gameObject;
        }
        tempVector3.x = inputVector.x;
        tempVector3.z = inputVector.z;
        tempVector3.y = trans.position.y;
        trans.position = tempVector3;
    }
    #endregion
    #region Private Method
    IEnumerator IEDisableObj() {
        // Hard-coded 2 s delay; timeVisibleMotion is not read here, so changing it has no effect
        // on this timeout.
        yield return new WaitForSeconds(2);
        gameObj.SetActive(false);
        MainManage.instance.poolManager.motion[idMotion].Store(this);
    }
    public void InvisiableMotionDie(float inputTime) {
        StartCoroutine(IEInvisiableMotionDie(inputTime));
    }
    IEnumerator IEInvisiableMotionDie(float inputTime) {
        yield return new WaitForSeconds(inputTime);
        // The object is hidden first and then stored, so it never sits in the pool while still
        // visible.
        gameObj.SetActive(false);
        MainManage.instance.poolManager.motionDie.Store(gameObj);
    }
    #endregion
}
