/*
 * A campaign level button that labels itself with its one-based level number and loads the Main
 * scene when clicked. OnComplateSnap makes it clickable only while its index is the centered item
 * of the snap.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

public class ChoiceCampaig : MonoBehaviour {

	public HorizontalScrollSnap snap;
	public int index;
	Text txt;
	Button bt;
	int numDrag;
	// Use this for initialization
	void Start () {
		bt = GetComponent<Button> ();
		bt.onClick.AddListener (Select);
		txt = bt.transform.GetChild (0).gameObject.GetComponent<Text> ();
		// Index 0 shows "Level 1".
		txt.text = "Level " + (index + 1);
	}

	void OnComplateSnap(){
		if (index == snap.GetListIndexOfCurrentCenter ())
			bt.interactable = true;
		else
			bt.interactable = false;
	}

	public void Select(){
		SceneManager.LoadScene ("Main");
	}

	// Update is called once per frame
	void Update () {
		
	}
}
