// Stand-in for the Android local-notification plugin: records what it is asked to schedule and prints a line. Not the real library.
using System.Collections.Generic;
using UnityEngine;

public static class LocalNotification
{
	public class Scheduled
	{
		public int id;
		public long delaySeconds;
		public string title;
		public string message;
	}

	public static readonly List<Scheduled> scheduled = new List<Scheduled>();

	public static void SendNotification(int id, long delay, string title, string message, Color32 bgColor, bool sound = true, bool vibrate = true, bool lights = true, string bigIcon = "")
	{
		scheduled.RemoveAll(n => n.id == id);
		scheduled.Add(new Scheduled { id = id, delaySeconds = delay, title = title, message = message });
		Debug.Log("Notification " + id + " in " + delay + " s: " + title + ": " + message);
	}

	public static void ClearNotifications()
	{
		scheduled.Clear();
		Debug.Log("Notifications cleared");
	}
}
