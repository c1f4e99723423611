/*
 * Shows three start messages from Config.listTextStart, three seconds apart, and forwards connect
 * requests to the game connector.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UILogin : MonoBehaviour
{

    public Text txtStart;
    /// <summary>
    /// One WaitForSeconds instance is reused for both pauses.
    /// </summary>
    private WaitForSeconds timeWait;

    private void Awake()
    {
        timeWait = new WaitForSeconds(3f);
    }
    // Use this for initialization
    IEnumerator Start()
    {
        txtStart.text = Config.listTextStart[0];
        yield return timeWait;

        txtStart.text = Config.listTextStart[1];
        yield return timeWait;
        txtStart.text = Config.listTextStart[2];
     
    }
    public void ConnectServer()
    {
        GameManager.instance.gameConnector.Connect();
    }
}
