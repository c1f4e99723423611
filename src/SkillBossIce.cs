/*
 * On enable, records the map cell under the object. After 2 s it clears that cell in listElement,
 * sets its note value to 0 and deactivates itself. Disabling returns the object to the ice pool
 * and stops the timer if it is still waiting.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SkillBossIce : MonoBehaviour
{
    private IEnumerator hideIceIE;
    private WaitForSeconds timeHideIce = new WaitForSeconds(2);
    private int index;
    private MapControl controlMap;

    private void OnEnable()
    {
        if (controlMap == null)
        {
            controlMap = MainManage.instance.mapController;
        }
        index = controlMap.GetIndexCell(transform.position);
        HideIce();
    }

    public void HideIce()
    {
        hideIceIE = DisableHideIce();
        StartCoroutine(hideIceIE);
    }

    IEnumerator DisableHideIce()
    {
        yield return timeHideIce;
        controlMap.listElement[index] = null;
        controlMap.listNoteMap[index].value = 0;
        gameObject.SetActive(false);
    }


    public void OnDisable()
    {
        MainManage.instance.poolManager.iceBoss.Store(gameObject);
        if (hideIceIE != null)
            StopCoroutine(hideIceIE);
    }
}
