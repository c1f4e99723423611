/*
 * Saves and reads a hero index under the PlayerPrefs key HeroNew, defaulting to 0.
 */
using UnityEngine;

public static class UIPlayerPref{
	public static void SetUINewHero(int index){
		PlayerPrefs.SetInt ("HeroNew", index);
	}

	public static int GetUINewHero(){
		return PlayerPrefs.GetInt ("HeroNew", 0);
	}
}
