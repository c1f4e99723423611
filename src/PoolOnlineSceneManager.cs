using UnityEngine;

/// <summary>
/// This component has no behaviour of its own; bomb and effect pools are reached through
/// MainManage.instance.poolManager.
/// </summary>
public class PoolOnlineSceneManager : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
