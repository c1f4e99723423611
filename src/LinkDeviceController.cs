/*
 * Runs the link-device panel, which has three pages. The info page comes first, the old-device
 * page shows a server-issued code with a live expiry countdown, and the new-device page sends a
 * typed code. Server replies arrive through two game-connector callbacks. These are subscribed
 * while the panel is enabled and removed when it is disabled. Opening either device page shows the
 * Back button, and Back or Close return to the info page.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class LinkDeviceController : MonoBehaviour {
   
    public Button btBack;
    public Button btClose;
    public GameObject objPanelInfo;
    public GameObject objPanelNew;
    public GameObject objPanelOld;
    [Space(10)]
    [Header("INFO")]
    public Button btOldDevice;
    public Button btNewDevice;
    [Space(10)]
    [Header("OLD")]
    public Text txtOldCode;
    public Text txtTimeValid;
    [Space(10)]
    [Header("NEW")]
    public Text txtNewCode;
    public InputField inputFied;
    public Button btOk;
    public Sprite spriteOk;
    public Sprite spriteNotOk;
    public Image imgCheckValid;
    /// <summary>
    /// One WaitForSeconds instance is reused for every one-second countdown tick.
    /// </summary>
    WaitForSeconds timeSeconds = new WaitForSeconds(1f);
    GameObject objPanel;
    GameObject objBtBack;
    GameObject objImgVaild;
    int secondsValid;
    int minute;
    int seconds;
    string txtCodeSend;
	/// <summary>
	/// Listeners are bound once here, and the panel opens on the info page.
	/// </summary>
	void Start () {
        objPanel = this.gameObject;
        objBtBack = btBack.gameObject;
        objImgVaild = imgCheckValid.gameObject;
        btBack.onClick.AddListener(() => this.Back());
        btClose.onClick.AddListener(() => this.Close());
        btOldDevice.onClick.AddListener(() => this.OpenOldDevice());
        btNewDevice.onClick.AddListener(() => this.OpenNewDevice());
        btOk.onClick.AddListener(() => this.SwapDeveice());
        OpenInfo();
    }
    private void OnEnable()
    {
        GameManager.instance.gameConnector.callBackSwapDevice += CallBackSwapLinkDeveice;
        GameManager.instance.gameConnector.callBackGetLinkdeviceCode += CallBackGetLinkDeviceCode;
        // Any countdown left running is stopped so a reopened panel starts without one.
        StopAllCoroutines();
    }
    private void OnDisable()
    {
        GameManager.instance.gameConnector.callBackSwapDevice -= CallBackSwapLinkDeveice;
        GameManager.instance.gameConnector.callBackGetLinkdeviceCode -= CallBackGetLinkDeviceCode;
        StopAllCoroutines();
    }
    void Close()
    {
        if (objBtBack.activeInHierarchy)
        {
            objBtBack.SetActive(false);
        }
        objPanelInfo.SetActive(true);
        objPanelNew.SetActive(false);
        objPanelOld.SetActive(false);
        // Deactivating the panel triggers OnDisable, which unsubscribes both callbacks and stops
        // the countdown. The info page is restored first so the next open starts there.
        objPanel.SetActive(false);
    }
    void OpenInfo()
    {
        if (objBtBack.activeInHierarchy)
        {
            objBtBack.SetActive(false);
        }
        objPanelInfo.SetActive(true);
        objPanelNew.SetActive(false);
        objPanelOld.SetActive(false);
    }
    void OpenOldDevice()
    {
        if (!objBtBack.activeInHierarchy)
        {
            objBtBack.SetActive(true);
        }
        objPanelInfo.SetActive(false);
        objPanelOld.SetActive(true);
        // The code and its lifetime arrive later in CallBackGetLinkDeviceCode.
        GetCode();
    }
    void OpenNewDevice()
    {
        if (!objBtBack.activeInHierarchy)
        {
            objBtBack.SetActive(true);
        }
        objPanelInfo.SetActive(false);
        objPanelNew.SetActive(true);
        objImgVaild.SetActive(false);
    }
    public void Back()
    {
        // Ends the countdown before leaving the old-device page.
        StopAllCoroutines();
        OpenInfo();
    }
    void SwapDeveice()
    {
        txtCodeSend = inputFied.text;
        // The result arrives in CallBackSwapLinkDeveice.
        GameManager.instance.gameConnector.requestServer.RequestLinkDeviceSendCode(txtCodeSend);
    }
    void GetCode()
    {
        GameManager.instance.gameConnector.requestServer.RequestGetLinkDeviceCode();
    }
    void CallBackSwapLinkDeveice(int inputCode)
    {
        // Only 0 counts as success; any other code is logged, reported as a failure and shown with
        // the not-ok sprite.
        if (inputCode == 0)
        {          
            objImgVaild.SetActive(true);
            imgCheckValid.sprite = spriteOk;
            DialogBehaviour.Instance.ShowDialog("MESSAGE", "Change Account sucess!");
            GAManager.TrackEvent("Setting", "Link_Device");
        }
        else
        {
            Helper.ShowDebug(inputCode);
            DialogBehaviour.Instance.ShowDialog("MESSAGE", "Change Account Fail!");
            objImgVaild.SetActive(true);
            imgCheckValid.sprite = spriteNotOk;
        }
    }
    void CallBackGetLinkDeviceCode(DataLinkDeviceReceiveCode data)
    {
        txtOldCode.text = data.strCode;
        secondsValid = data.timeLife;
        SetTimeValid(secondsValid);
        // Shows the full lifetime at once, then CountDown refreshes it every second.
        StartCoroutine(CountDown());
    }
    void SetTimeValid(int inputSeconds)
    {
        // Splits the seconds for display, e.g. 125 gives "2 MIN 5 SEC".
        minute = inputSeconds / 60;
        seconds = inputSeconds % 60;
        txtTimeValid.text = minute.ToString() + " MIN " + seconds.ToString() + " SEC";
    }
    IEnumerator CountDown()
    {
        // Waits one second, decrements, redraws, then starts a fresh copy of itself while time
        // remains. Once the value reaches 0 or below it calls Back, which stops coroutines and
        // shows the info page. From 2: the ticks show 0 MIN 1 SEC, then 0 MIN 0 SEC, then Back
        // runs.
        yield return timeSeconds;
        secondsValid--;
        SetTimeValid(secondsValid);
        if (secondsValid > 0)
        {
            StartCoroutine(CountDown());
        }
        else
        {
            Back();
        }
    }
}
