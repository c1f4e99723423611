// The game's own PlayerPrefsHelper: a profile value kept in PlayerPrefs under its key.
using UnityEngine;

namespace ALLATRO.Sdk
{
	public class PlayerPrefsHelper
	{
		public class IntProfileData
		{
			public string key;

			public int data;

			/// <summary>
			/// Reads PlayerPrefs once, here; when the key is absent, defaultValue is used but not
			/// saved until Set runs.
			/// </summary>
			public IntProfileData(string key, int defaultValue)
			{
				this.key = key;
				data = PlayerPrefs.GetInt(key, defaultValue);
			}

			/// <summary>
			/// Updates the cached data and PlayerPrefs together; later PlayerPrefs writes elsewhere
			/// under this key don't reach data.
			/// </summary>
			public void Set(int value)
			{
				data = value;
				PlayerPrefs.SetInt(key, value);
			}

			/// <summary>
			/// Returns the cached data without re-reading PlayerPrefs.
			/// </summary>
			public static explicit operator int(IntProfileData value)
			{
				return value.data;
			}
		}

		public class StringProfileData
		{
			public string key;

			public string data;

			public StringProfileData(string key, string defaultValue)
			{
				this.key = key;
				data = PlayerPrefs.GetString(key, defaultValue);
			}

			public void Set(string value)
			{
				data = value;
				PlayerPrefs.SetString(key, value);
			}
		}
	}
}
