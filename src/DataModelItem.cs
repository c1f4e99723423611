/*
 * Holds item preview objects and recenters their rect to the origin.
 */
using UnityEngine;

public class DataModelItem : MonoBehaviour
{
    public GameObject[] listObjItem;
    public RectTransform rectTrans;

    public void ResetPosition () {
        rectTrans.localPosition = Vector3.zero;
    }
}
