// The game's own ProfileManager: the player's profile on this device, read from
// PlayerPrefs at start and written back through it.
using UnityEngine;

public static class ProfileManager
{
	public static UserProfile userProfile;

	/// <summary>
	/// The profile's values are plain PlayerPrefs keys: the user and secret strings are not used.
	/// </summary>
	public static void Init(string user, string secret)
	{
		userProfile = new UserProfile();
	}

	public static void SaveAll()
	{
		PlayerPrefs.Save();
	}
}
