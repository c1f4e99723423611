// Stand-in for the Unity UI Extensions HorizontalScrollSnap (the game's variant): snaps its content to a page and fires onSnapComplete. Not the real library.
using System;

namespace UnityEngine.UI
{
	public class HorizontalScrollSnap : MonoBehaviour
	{
		public int StartingScreen;
		public GameObject particle;
		public Action onSnapComplete;

		private int currentPage;
		private bool snapped;

		private Transform Screens
		{
			get
			{
				ScrollRect scroll = GetComponent<ScrollRect>();
				return scroll != null && scroll.content != null ? scroll.content : transform;
			}
		}

		void Start()
		{
			GoToScreen(StartingScreen);
		}

		public void GoToScreen(int screenIndex)
		{
			Transform screens = Screens;
			if (screens.childCount == 0)
			{
				return;
			}
			currentPage = Mathf.Clamp(screenIndex, 0, screens.childCount - 1);
			Vector3 position = screens.localPosition;
			position.x = -screens.GetChild(currentPage).localPosition.x;
			screens.localPosition = position;
			snapped = true;
		}

		void LateUpdate()
		{
			if (snapped)
			{
				snapped = false;
				if (onSnapComplete != null)
				{
					onSnapComplete();
				}
			}
		}

		public int GetListIndexOfCurrentCenter()
		{
			return currentPage;
		}

		public int GetIndexLeftOfCenter(int index)
		{
			return index - 1;
		}

		public int GetIndexRightOfCenter(int index)
		{
			return index + 1 < Screens.childCount ? index + 1 : -1;
		}

		public int GetIndexRightRightOfCenter(int indexRight)
		{
			return indexRight < 0 ? -1 : GetIndexRightOfCenter(indexRight);
		}
	}
}
