/*
 * Shows one day of the daily gift strip. It sets the day number and background by the day's
 * position relative to the login day, and lifts the current day's background. A click asks the
 * gift controller to select this day unless it is already selected.
 */
using UnityEngine;
using UnityEngine.UI;

public class ElementUIDailyGiftDay : MonoBehaviour {
	public Button btSelect;
	public Sprite[] sprBackgrounds;
	
	public Image imgBackground;
	public Text txtNum;

	bool isSelected;

	int day;

	void Start(){
		btSelect.onClick.AddListener (()=>{
			this.ClickSelectDay();
		});
	}

	public void SetDay(int day, int currentDay){
		this.day = day;
		this.isSelected = false;

		txtNum.text = "" + day;
		imgBackground.transform.localPosition = Vector3.zero;
		// Example with login day 3: days 1 and 2 use sprite 0, days 3 to 6 use sprite 1, and day 7
		// always uses sprite 2.
		if (day >= 7) {
			imgBackground.sprite = sprBackgrounds [2];
		} else if (day < currentDay) {
			imgBackground.sprite = sprBackgrounds [0];
		} else {
			imgBackground.sprite = sprBackgrounds [1];
		}
		// Lifts the current day by 10 units. Day 7 is also lifted once the login count is 7 or
		// more.
		if (currentDay == day || (currentDay >= 7 && day >= 7) ) {
			imgBackground.transform.localPosition = new Vector3 (0, 10, 0);
		}
	}

	public void SetToDay(GameObject gSelected){
		this.isSelected = true;
		gSelected.transform.SetParent (imgBackground.transform);
		gSelected.transform.localPosition = Vector3.zero;
	}

	public void ResetToDay(){
		this.isSelected = false;
	}


	/* Events */
	void ClickSelectDay(){
		// Clicks on the day that is already selected are ignored.
		if (this.isSelected) {
			return;
		}
		SceneUIController.instance.giftControler.SelectDay (day);
	}
}
