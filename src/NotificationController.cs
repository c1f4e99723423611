/*
 * Shows messages one at a time as a banner that slides in from above, stays briefly and slides
 * back out. The first AddNotify starts the show coroutine. Messages arriving while it runs are
 * queued in strNotifies, and the coroutine chains to the oldest one when it finishes. The
 * component persists across scene loads and is found lazily through instance.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class NotificationController : MonoBehaviour
{
    public Text txtNotifyTemp;
    public Text txtNotify;
    public GameObject gNotify;
    List<string> strNotifies;
    IEnumerator enumeratorShowNotify;

    private static NotificationController _instance;

    public static NotificationController instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<NotificationController>();
            }
            return _instance;
        }
    }

    void Awake()
    {
        DontDestroyOnLoad(this);
        strNotifies = new List<string>();
    }

    public void AddNotify(string msg)
    {
        // A non-null enumeratorShowNotify means a banner is on screen, so the message waits in the
        // queue.
        if (enumeratorShowNotify == null)
        {
            enumeratorShowNotify = WaitShowNotify(msg);
            StartCoroutine(enumeratorShowNotify);
        }
        else
        {
            strNotifies.Add(msg);
        }
    }

    IEnumerator WaitShowNotify(string msg)
    {
        gNotify.transform.localPosition = new Vector3(0, 100, 0);
        gNotify.SetActive(true);
        txtNotifyTemp.text = msg;
        txtNotify.text = msg;
        // Slides in over 0.2 s and stays until 0.8 s have passed, then takes 0.2 s to slide out,
        // so each message lasts about one second.
        LeanTween.moveLocal(gNotify, new Vector3(0, -45, 0), 0.2f);
        yield return new WaitForSeconds(0.8f);
        LeanTween.moveLocal(gNotify, new Vector3(0, 100, 0), 0.2f);
        yield return new WaitForSeconds(0.2f);

        // When the queue is empty, clearing enumeratorShowNotify lets the next AddNotify start a
        // banner directly.
        if (strNotifies.Count > 0)
        {
            var strDone = strNotifies[0];
            strNotifies.RemoveAt(0);
            enumeratorShowNotify = WaitShowNotify(strDone);
            StartCoroutine(enumeratorShowNotify);
        }
        else
        {
            enumeratorShowNotify = null;
            gNotify.SetActive(false);
        }
    }
}
