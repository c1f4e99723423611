/*
 * Writes to the Unity console only when DEBUG_ENABLE is defined. Otherwise calls to Log, including
 * the evaluation of their arguments, are skipped.
 */
using System.Diagnostics;
using UnityEngine;

namespace ALLATRO.Sdk.AssetBundlesHelper 
{
	public class Logger 
	{
		[Conditional("DEBUG_ENABLE")]
		public static void Log(object message) 
		{
			UnityEngine.Debug.Log(message);
		}
	}
}
