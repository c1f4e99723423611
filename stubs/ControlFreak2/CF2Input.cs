// Stand-in for ControlFreak2: CF2Input reads the engine stand-in's Input. Not the real library.
using UnityEngine;

namespace ControlFreak2
{
	public static class CF2Input
	{
		public static float GetAxis(string axisName)
		{
			return Input.GetAxis(axisName);
		}
	}
}
