/*
 * GetUniqueID reads the Android android_id setting through the Unity Java bridge, starting from
 * the current UnityPlayer activity's content resolver, so it works only when running on Android.
 * GetUrl returns a string decrypted by a DataEncryption built from the given password.
 */
using UnityEngine;
using ALLATRO.Sdk.SecurityHelper;

namespace ALLATRO.Sdk.Authentication
{
	public class Utils
	{
		public static string GetUniqueID()
		{
			string uniqueID = string.Empty;
			AndroidJavaClass clsUnity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject objActivity = clsUnity.GetStatic<AndroidJavaObject>("currentActivity");
			AndroidJavaObject objResolver = objActivity.Call<AndroidJavaObject>("getContentResolver");
			AndroidJavaClass clsSecure = new AndroidJavaClass("android.provider.Settings$Secure");
			uniqueID = clsSecure.CallStatic<string>("getString", objResolver, "android_id");
			return uniqueID;
		}

		public static string GetUrl(string password, bool isSandbox = false)
		{
			DataEncryption dataEncryption = new DataEncryption(password, password);
			if (isSandbox)
			{
				return dataEncryption.Decrypt("");
			}

			return dataEncryption.Decrypt("");
		}
	}
}
