/*
 * Drives a mini-game character's Animator through named triggers and swaps its face objects to
 * match. Enabling the component plays the greeting and shows the normal face. A happy reaction
 * shows the funny face and eyes, then a coroutine restores the normal look after two seconds.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
public class AniControllerMiniGame : MonoBehaviour {
	public Animator ani;
	public GameObject faceFunny;
	public GameObject faceNormal;
	public GameObject eyes;

	string aniIdle = "isIdle";
	string aniSpinning = "isSpinig"; 
	string aniLose = "isLose";
	string aniHello = "isHello";
	string aniHappy = "isHappy";

	private void OnEnable(){
		PlayHello ();
		faceFunny.SetActive (false);
		faceNormal.SetActive (true);
		eyes.SetActive (false);
	}
	public void PlaySpining(){
		if (ani != null) {
			ani.SetTrigger(aniSpinning);
		}
	}

	public void PlayLose(){
		if (ani != null) {
			ani.SetTrigger(aniLose);
		}
	}

	public void PlayHello(){
		if (ani != null) {
			ani.SetTrigger(aniHello);
		}
	}

	public void PlayHappy(){
		if (ani != null) {
			ani.SetTrigger(aniHappy);
			// These swaps sit inside the null check on ani, so without an Animator the face never
			// changes.
			faceFunny.SetActive(true);
			faceNormal.SetActive(false);
			eyes.SetActive(true);
			StartCoroutine(HideFunny());
		}
	}

	IEnumerator HideFunny(){
		yield return new WaitForSeconds(2);
		faceFunny.SetActive (false);
		faceNormal.SetActive (true);
		eyes.SetActive (false);
	}
}
