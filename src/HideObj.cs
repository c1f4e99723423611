/*
 * Deactivates its own GameObject timeHideObj seconds after each enable.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
public class HideObj : MonoBehaviour {

    public float timeHideObj = 0.1f;
    IEnumerator coroutine;

    void OnEnable() {
        // A timer still held from an earlier enable is stopped first, so only the fresh one runs.
        if (coroutine != null) {
            StopCoroutine(coroutine);
            coroutine = HideGameObj();
        } else {
            coroutine = HideGameObj();
        }
        StartCoroutine(coroutine);
    }

    IEnumerator HideGameObj() {
        yield return new WaitForSeconds(timeHideObj);
        gameObject.SetActive(false);
    }
}
