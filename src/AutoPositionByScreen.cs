/*
 * On Awake, sorts the screen's width-to-height ratio into one of four screen types, then applies
 * the first matching entry from the position list and the size list. An entry is applied only when
 * its list is assigned and holds a matching type.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

public class AutoPositionByScreen : MonoBehaviour {
	[System.Serializable]
	public enum ScreenType
	{
		NORMAL,
		IPAD , //4x3
		IPHONE4 ,
		TAB
	}
	[System.Serializable]
	public class PositionByScreen
	{
		public ScreenType type;
		public Vector3 pos;
	}
	[System.Serializable]
	public class SizeByScreen
	{
		public ScreenType type;
		public Vector2 size;
	}
	public List<PositionByScreen> pos;
	public List<SizeByScreen> sizes;
	// Use this for initialization
	void Awake () {
		
		// Example: 1920x1080 gives about 1.78, which is NORMAL. 960x640 gives 1.5, which is
		// IPHONE4. 2048x1536 gives about 1.33, which falls through to IPAD.
		var idealScale = Screen.width / (float)Screen.height;

		ScreenType type = ScreenType.NORMAL;
		if (idealScale >= 1.7f) { 
			type = ScreenType.NORMAL;
		} else if (idealScale >= 1.6f) {
			type = ScreenType.TAB;
		} else if (idealScale >= 1.5f) {
			type = ScreenType.IPHONE4;
		} else {
			type = ScreenType.IPAD; 
		}
		if (pos != null)
		{
			var p = GetPos(type);
			if (p != null)
			{
				var rect = GetComponent<RectTransform>();
				if (rect != null)
				{
					// UI objects take the position as an anchor-relative offset, and other objects
					// take it as a local position.
					rect.anchoredPosition = p.pos;
				}
				else
				{
					transform.localPosition = p.pos;
				}
			}
		}
		
		if (sizes != null)
		{
			var s = GetSize(type);
			if (s != null)
			{
				GetComponent<RectTransform>().sizeDelta = s.size;
			}
		}
	}

	PositionByScreen GetPos(ScreenType type)
	{
		// The first entry with this type wins and later duplicates are ignored. It returns null
		// when no entry matches.
		return pos.FirstOrDefault(a => a.type == type);
	}
	SizeByScreen GetSize(ScreenType type)
	{
		return sizes.FirstOrDefault(a => a.type == type);
	}
}
