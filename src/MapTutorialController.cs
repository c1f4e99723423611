/*
 * Tutorial map controller with only an empty constructor; everything else is inherited from
 * MapControl.
 */
using UnityEngine;

public class MapTutorialController : MapControl {
	public MapTutorialController ()
	{
	}
}
