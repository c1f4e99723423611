/*
 * Shows one tip object from listTipContent for three seconds. Each ShowTipContent call first stops
 * the pending hide coroutine and hides every tip, so only the latest tip shows and it gets the
 * full three seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TipContentController : MonoBehaviour {
	public List<GameObject> listTipContent;
	WaitForSeconds timeHide;
	// Use this for initialization
	void Start () {
		timeHide = new WaitForSeconds (3f);
	}

	public void ShowTipContent(int index){
		ResetTip ();
		StartCoroutine (WaitHideTip (index));
	}

	IEnumerator WaitHideTip(int index){
		listTipContent [index].SetActive (true);
		yield return timeHide;
		listTipContent [index].SetActive (false);
	}

	void ResetTip(){
		StopAllCoroutines ();
		for(int i = 0;i< listTipContent.Count;i++){
			listTipContent[i].SetActive(false);
		}
	}

}
