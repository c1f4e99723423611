/*
 * Holds a link-device code reply; Init sets the fields to -1, -1 and empty.
 */
using UnityEngine;

public class DataLinkDeviceReceiveCode {
    
    public int errorCode;
    public int timeLife;
    public string strCode;
    public void Init()
    {
        errorCode = -1;
        timeLife = -1;
        strCode = string.Empty;
    }
}
