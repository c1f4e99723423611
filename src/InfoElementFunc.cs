/*
 * Pairs an icon sprite with a display name for one entry.
 */
using UnityEngine;

public class InfoElementFunc {
	public Sprite icon;
	public string name;
}
