// The game's own Helper: debug lines, quitting, distances and layers.
using UnityEngine;

public static partial class Helper
{
	public static void ShowDebug(object message)
	{
		Debug.Log(message);
	}

	public static void ShowDebug(object message, object label)
	{
		Debug.Log(label + ": " + message);
	}

	public static void ShowDebugColor(object message)
	{
		Debug.Log(message);
	}

	public static void ShowDebugColor(object message, object label)
	{
		Debug.Log(label + ": " + message);
	}

	public static void QuitGame()
	{
		Application.Quit();
	}

	public static float GetDistance(Vector3 a, Vector3 b)
	{
		return Vector3.Distance(a, b);
	}

	public static float GetDistanceVector2(float x1, float y1, float x2, float y2)
	{
		return Mathf.Sqrt((x2 - x1) * (x2 - x1) + (y2 - y1) * (y2 - y1));
	}

	/// <summary>
	/// Puts the object and everything under it on the layer.
	/// </summary>
	public static void SetLayer(int layer, GameObject obj)
	{
		obj.layer = layer;
		foreach (Transform child in obj.transform)
		{
			SetLayer(layer, child.gameObject);
		}
	}
}
