/*
 * Shows a notice text for one second; each new notice replaces the text and restarts the hide
 * timer.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class NoticeController : MonoBehaviour
{
    public Text txtNoice;
    IEnumerator iEPopUpNoice;
    GameObject gameObj;

    void Start()
    {
        // The text object is cached in Start, so PopupNotice must not be called before Start has
        // run.
        gameObj = txtNoice.gameObject;
    }

    public void PopupNotice(string str)
    {
        // Turning the text off and on again restarts it even when it is already visible.
        if (gameObj.activeSelf)
        {
            gameObj.SetActive(false);
        }

        gameObj.SetActive(true);
        txtNoice.text = str;
        // The previous hide coroutine is stopped, so a newer notice keeps its full second.
        if (this.iEPopUpNoice != null)
        {
            StopCoroutine(iEPopUpNoice);
        }
        this.iEPopUpNoice = this.HidePopup();
        StartCoroutine(iEPopUpNoice);
    }

    IEnumerator HidePopup()
    {
        yield return new WaitForSeconds(1);
        gameObj.SetActive(false);
    }

    private void OnDisable()
    {
        if (this.iEPopUpNoice != null)
        {
            StopCoroutine(iEPopUpNoice);
        }
    }
}
