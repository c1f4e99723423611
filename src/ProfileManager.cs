// The game's own ProfileManager (missing from the first commit): the player's profile on this device, read from
// PlayerPrefs at start and written back through it.
using UnityEngine;

public static class ProfileManager
{
	public static UserProfile userProfile;

	/// <summary>
	/// The user and secret strings are kept as the caller gives them; the profile's values are plain PlayerPrefs keys.
	/// </summary>
	public static string user;

	public static string secret;

	public static void Init(string user, string secret)
	{
		ProfileManager.user = user;
		ProfileManager.secret = secret;
		userProfile = new UserProfile();
	}

	public static void SaveAll()
	{
		PlayerPrefs.Save();
	}
}
