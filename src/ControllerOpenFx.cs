/*
 * Shows and hides the fx object on timers that start each time this component is enabled. It
 * either shows fx once after timeOpen, optionally hiding it timeClose later, or steps through
 * paired times in listTimeOpen and listTimeClose, measured from enable. Disabling cancels the
 * timers and hides fx.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ControllerOpenFx : MonoBehaviour
{
    public GameObject fx;
    public bool isLoop=false;
    public List<float> listTimeOpen;
    public List<float> listTimeClose;
    public float timeOpen = 1.0f;
    public float timeClose = 1.0f;
    public bool isOnlyOpen = true;
    private void OnEnable()
    {
        if (isLoop)
        {
            StartCoroutine(LoopFx());
        }else
        {
            StartCoroutine(OpenFx());
        }
    }
    private void OnDisable()
    {
        StopAllCoroutines();
        fx.SetActive(false);
    }
    private IEnumerator OpenFx()
    {
        yield return new WaitForSeconds(this.timeOpen);
        fx.SetActive(true);
        if (!isOnlyOpen)
        {
            yield return new WaitForSeconds(this.timeClose);
            fx.SetActive(false);
        }
    }
    private IEnumerator LoopFx()
    {
        for (var i = 0; i < listTimeOpen.Count; i++)
        {
            if (i == 0)
            {
                yield return new WaitForSeconds(listTimeOpen[i]);
            }else
            {
                // Times are measured from enable. With open {1, 5} and close {2, 7}, it waits 1
                // and shows, waits 1 and hides, waits 3 and shows, then waits 2 and hides.
                yield return new WaitForSeconds(listTimeOpen[i] - listTimeClose[i - 1]);
            }
            fx.SetActive(true);
            yield return new WaitForSeconds(listTimeClose[i] - listTimeOpen[i]);
            fx.SetActive(false);
            
        }

    }
}
