/*
 * PvE map controller with only an empty constructor; everything else is inherited from MapControl.
 */
using UnityEngine;

public class MapPVEController : MapControl {
	public MapPVEController ()
	{
	}
}
