// The game's own Common: time texts, coloured rich text and the shop's analytics.
using System;

public static class Common
{
	/// <summary>
	/// "hh:mm:ss"; nothing left shows as "00:00:00".
	/// </summary>
	public static string SecondToHourString(double seconds)
	{
		TimeSpan t = TimeSpan.FromSeconds(Math.Max(0, Math.Floor(seconds)));
		return string.Format("{0:00}:{1:00}:{2:00}", (int)t.TotalHours, t.Minutes, t.Seconds);
	}

	/// <summary>
	/// "mm:ss".
	/// </summary>
	public static string SecondToString(float seconds)
	{
		TimeSpan t = TimeSpan.FromSeconds(Math.Max(0, Math.Floor(seconds)));
		return string.Format("{0:00}:{1:00}", (int)t.TotalMinutes, t.Seconds);
	}

	public static string DateTimeToString(DateTime time)
	{
		return time.ToLocalTime().ToString("dd/MM/yyyy HH:mm");
	}

	public static string ColorString(string text, string color)
	{
		return "<color=" + color + ">" + text + "</color>";
	}

	public static void PushGABuyShop(int productId)
	{
		GAManager.TrackEvent("Shop", "Buy_product", productId.ToString());
	}
}
